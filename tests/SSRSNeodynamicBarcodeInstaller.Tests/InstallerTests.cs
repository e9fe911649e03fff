/*
 * Builds a report server install and a designer install inside a temporary folder and its own
 * registry, then finds them through the installer. It registers the barcode item twice and checks
 * that each config entry exists once and that the DLL is copied to both installs. It then
 * unregisters and checks that the entries and the DLL copies are gone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using SSRSNeodynamicBarcodeInstaller;
using Xunit;

public class InstallerTests
{
    /// <summary>
    /// A minimal security policy: a PolicyLevel holding one FirstMatchCodeGroup with a single
    /// child. It is written to both policy files.
    /// </summary>
    const string Policy = "<configuration><mscorlib><security><policy><PolicyLevel version=\"1\"><CodeGroup class=\"FirstMatchCodeGroup\" version=\"1\"><CodeGroup class=\"FirstMatchCodeGroup\" version=\"1\" /></CodeGroup></PolicyLevel></policy></security></mscorlib></configuration>";

    /// <summary>
    /// Reloads the file on each call, so the count reflects what is on disk after a run; it returns
    /// 0 when the XPath matches nothing.
    /// </summary>
    static int Count(string file, string xPath)
    {
        XmlDocument document = new XmlDocument();
        document.Load(file);
        return document.SelectNodes(xPath).Count;
    }

    // Mono keeps the registry in files; MONO_REGISTRY_PATH (read at first use) moves it into the
    // test's own folder. The keys point at a report server 2005 install and a Visual Studio 2010
    // designer install made of minimal config files.
    [Fact]
    public void RegisterAddsEachEntryOnceAndUnregisterRemovesThem()
    {
        // A new GUID in the N format keeps each run's registry and files apart from other runs.
        string root = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
        RegistryKey setup = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\MSSQL.3\Setup");
        setup.SetValue("SQLPath", root + "/Reporting Services/");
        setup.SetValue("Version", "9.00.1399.06");
        Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\10.0").SetValue("InstallDir", root + "/IDE/");
        // Utilities joins with backslashes: mono.runsettings sets MONO_IOMAP so that Mono maps them.
        Directory.CreateDirectory(root + "/Reporting Services/ReportServer/bin");
        // File.WriteAllText does not create folders, so these must exist before the config files
        // are written.
        Directory.CreateDirectory(root + "/IDE/PrivateAssemblies");

        string server = Utilities.GetSQLServer2005Path();
        string designer = Utilities.GetVS2010InstallPath();
        File.WriteAllText(server + Utilities.RSreportserver, "<Configuration><Extensions /></Configuration>");
        File.WriteAllText(server + Utilities.RSsrvpolicy, Policy);
        File.WriteAllText(designer + Utilities.RSReportDesigner, "<Configuration><Extensions /></Configuration>");
        File.WriteAllText(designer + Utilities.RSPreviewPolicy, Policy);
        // An empty file stands for the designer DLL; the test never reads its contents.
        File.WriteAllText(designer + Utilities.RSDesignerDLL, "");

        // One install is expected for each of the two registry entries set above.
        List<MainForm.Install> installs = MainForm.FindInstalls();
        Assert.Equal(2, installs.Count);

        MainForm.Run(SSRSNeodynamicBarcodeInstaller.Action.Register, installs);
        // Register runs twice and only the second log is checked, so the counts of 1 below show
        // that a repeat run adds no duplicates.
        List<string> log = MainForm.Run(SSRSNeodynamicBarcodeInstaller.Action.Register, installs);
        Assert.All(log, line => Assert.EndsWith(": done", line));
        Assert.Equal(1, Count(server + Utilities.RSreportserver, Utilities.RSReportServerBarcodeReportItemPath));
        Assert.Equal(1, Count(server + Utilities.RSsrvpolicy, Utilities.RSsrvpolicyCodeGroupBarcodePath));
        Assert.Equal(1, Count(designer + Utilities.RSReportDesigner, Utilities.RSReportDesignerBarcodeReportItemPath));
        Assert.Equal(1, Count(designer + Utilities.RSReportDesigner, Utilities.RSReportDesignerBarcodeReportItemDesignerPath));
        Assert.Equal(1, Count(designer + Utilities.RSPreviewPolicy, Utilities.RSPreviewCodeGroupBarcodePath));
        Assert.True(File.Exists(server + "bin/" + MainForm.BarcodeDLL) && File.Exists(designer + MainForm.BarcodeDLL));

        log = MainForm.Run(SSRSNeodynamicBarcodeInstaller.Action.UnRegister, installs);
        Assert.All(log, line => Assert.EndsWith(": done", line));
        // The starting configs hold no ReportItem, so counting every ReportItem checks that
        // nothing added by Register is left behind.
        Assert.Equal(0, Count(server + Utilities.RSreportserver, "//ReportItem"));
        Assert.Equal(0, Count(server + Utilities.RSsrvpolicy, Utilities.RSsrvpolicyCodeGroupBarcodePath));
        Assert.Equal(0, Count(designer + Utilities.RSReportDesigner, "//ReportItem"));
        Assert.Equal(0, Count(designer + Utilities.RSPreviewPolicy, Utilities.RSPreviewCodeGroupBarcodePath));
        Assert.False(File.Exists(server + "bin/" + MainForm.BarcodeDLL) || File.Exists(designer + MainForm.BarcodeDLL));
        Directory.Delete(root, true);
    }
}
