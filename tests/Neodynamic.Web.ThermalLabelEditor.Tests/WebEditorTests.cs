/*
 * Two checks of the web label editor. The first parses a designer JSON string with
 * ThermalLabelParser, checks item types, order and chosen fields on the resulting ThermalLabel,
 * then writes it to an XML template and loads that back. The second starts the example WebHost as
 * a child process on a free loopback port, polls the editor handler until it answers, and expects
 * a 500 error page naming the string cache and ProcessRequest.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Neodynamic.SDK.Printing;
using Neodynamic.Web.ThermalLabelEditor;
using Xunit;

// The web label editor's jobs that run here: the designer's JSON label parsed into the printing
// library's objects, and a request through the example site's handler (every ProcessRequest mode
// is stopped by the hidden string table, which the answer names).
public class WebEditorTests
{
    // The designer's JSON label becomes a ThermalLabel with every item type, in order.
    [Fact]
    public void DesignerJsonBecomesThermalLabel()
    {
        // Enum values are spliced in as integers, so the JSON follows the enums' numbering. The
        // name "total_x0020_sum" uses the XML name escape for a space and is expected back as
        // "total sum".
        string json = @"{""width"":4,""height"":3,""unitType"":0,""gapLength"":0.12,""labelsPerRow"":2,
            ""marginLeft"":0.1,""marginTop"":0.2,""marginRight"":0.3,""marginBottom"":0.4,""expressions"":[""total_x0020_sum""],
            ""items"":[
              {""itemType"":""TextItem"",""x"":0.2,""y"":0.3,""width"":3,""height"":0.5,""text"":""Batch 7"",""fontName"":""Arial"",""fontSize"":12,""fontIsBitmapFont"":true,""fontNameAtPrinterStorage"":""E:ARIAL.TTF""},
              {""itemType"":""BarcodeItem"",""code"":""ABC-123"",""symbology"":" + (int)BarcodeSymbology.QRCode + @",""barHeight"":0.75},
              {""itemType"":""ImageItem"",""sourceBase64"":""iVBORw0KGgo="",""ditherMethod"":1,""threshold"":70,""hideIfNotFound"":true},
              {""itemType"":""RFIDTagItem"",""dataToEncode"":""3034"",""dataFormat"":1,""EPCDataStructure"":""96,8,3,3,20,24,38"",""numberOfBytes"":12,""lockMemoryBankEPC"":2,""applyPermaLockMemoryBank"":true},
              {""itemType"":""RectangleShapeItem"",""width"":3.8,""height"":2.8},
              {""itemType"":""LineShapeItem"",""orientation"":" + (int)LineOrientation.Vertical + @"},
              {""itemType"":""EllipseShapeItem"",""strokeThickness"":0.02},
              {""itemType"":""RepeaterItem"",""name"":""rep""},
              {""itemType"":""NoSuchItem""}],
            ""pages"":[{""width"":4,""height"":3}]}";

        ThermalLabel label = ThermalLabelParser.CreateThermalLabelFromJSON(json);

        // The JSON has nine items but only eight types are expected: the unknown "NoSuchItem" must
        // be dropped without an exception, and the rest keep their JSON order.
        Assert.Equal(new[] { "TextItem", "BarcodeItem", "ImageItem", "RFIDTagItem", "RectangleShapeItem", "LineShapeItem", "EllipseShapeItem", "RepeaterItem" }, label.Items.Select(i => i.GetType().Name));
        Assert.Equal(0.12, label.GapLength);
        Assert.Equal(0.3, label.Margin.Right);
        Assert.Equal("total sum", label.Expressions.Single());
        Assert.Single(label.Pages);
        TextItem text = (TextItem)label.Items[0];
        Assert.Equal("Batch 7", text.Text);
        Assert.Equal(0.3, text.Y);
        Assert.True(text.Font.IsBitmapFont);
        Assert.Equal("E:ARIAL.TTF", text.Font.NameAtPrinterStorage);
        Assert.Equal(BarcodeSymbology.QRCode, ((BarcodeItem)label.Items[1]).Symbology);
        ImageItem image = (ImageItem)label.Items[2];
        // The numeric codes map to enum members: ditherMethod 1 to PatternDiffusion, dataFormat 1
        // to ASCII, lockMemoryBankEPC 2 to Lock.
        Assert.Equal(DitherMethod.PatternDiffusion, image.MonochromeSettings.DitherMethod);
        Assert.Equal(70, image.MonochromeSettings.Threshold);
        Assert.True(image.HideIfNotFound);
        RFIDTagItem tag = (RFIDTagItem)label.Items[3];
        Assert.Equal(RFIDTagDataFormat.ASCII, tag.DataFormat);
        Assert.Equal(12, tag.NumberOfBytes);
        Assert.Equal(RFIDLockValue.Lock, tag.LockMemoryBank.EPCMemoryBank);
        Assert.True(tag.PermaLockMemorySection.Apply);
        Assert.Equal(LineOrientation.Vertical, ((LineShapeItem)label.Items[5]).Orientation);

        // What the editor's save mode writes: the label as an XML template that loads back.
        ThermalLabel back = ThermalLabel.CreateFromXmlTemplate(label.GetXmlTemplate());
        // Types are compared rather than the items themselves, because loading the template builds
        // new objects.
        Assert.Equal(label.Items.Select(i => i.GetType()), back.Items.Select(i => i.GetType()));
        Assert.Equal("ABC-123", ((BarcodeItem)back.Items[1]).Code);
    }

    // Jobs 2: a designer request through the example site's handler on the example web host. The
    // handler runs ProcessRequest, which reads its mode names from the hidden string table.
    [Fact]
    public void SiteHandlerRunsTheEditorRequest()
    {
        // Climbs from the test binaries' folder until the folder holding All.sln is found, so the
        // site path works from any build output depth.
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "All.sln"))) dir = Path.GetDirectoryName(dir);
        string site = Path.Combine(dir, "examples", "WebHost", "sites", "005");
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebHost.exe");
        // Binding port 0 makes the system pick a free port; the listener is stopped so the host
        // can bind that port itself.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // Under Mono the host is started through the mono command, with the exe path as its first
        // argument.
        bool mono = Type.GetType("Mono.Runtime") != null;
        var psi = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "\"" + site + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (Process host = Process.Start(psi))
        {
            // Empty handlers with asynchronous reads keep the redirected output and error streams
            // drained, so the host cannot block on a full pipe.
            host.OutputDataReceived += delegate { };
            host.ErrorDataReceived += delegate { };
            host.BeginOutputReadLine();
            host.BeginErrorReadLine();
            // The finally block kills the host so it does not outlive the test, whatever the
            // outcome.
            try
            {
                // Up to 241 tries, 500 ms apart (about two minutes), while the host starts. A
                // WebException with no response, such as a refused connection, is retried; once i
                // reaches 240 or the host has exited, the filter no longer matches and the
                // exception fails the test.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        using (var wc = new WebClient()) wc.DownloadString("http://127.0.0.1:" + port + "/ThermalLabelWebEditor.ashx?mode=keyvalue");
                        // Assert.Fail throws an xUnit exception, not a WebException, so neither
                        // catch clause swallows it.
                        Assert.Fail("the hidden mode names cannot be read, so the editor cannot answer");
                    }
                    catch (WebException ex) when (ex.Response != null)
                    {
                        Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)ex.Response).StatusCode);
                        string page = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                        Assert.Contains("string table (ResourceStringCache) is not available", page);
                        Assert.Contains("ThermalLabelWebEditorHandler.ProcessRequest", page);
                        return;
                    }
                    catch (WebException) when (i < 240 && !host.HasExited) { Thread.Sleep(500); }
                }
            }
            finally { if (!host.HasExited) host.Kill(); }
        }
    }
}
