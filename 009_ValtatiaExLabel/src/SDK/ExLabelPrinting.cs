using System;
using System.Data;
using System.Linq;
using System.Management;
using System.Net;
using Neodynamic.SDK.Printing;

namespace Valtatia.ExLabel.SDK
{
    /// <summary>
    /// Prints a label file with no window: the records come from a given table, a text data
    /// file, or the label's own data binding. A printer name "address:port" is a network printer
    /// reached directly; any other name is a printer driver of this system.
    /// </summary>
    public class ExLabelPrinting : IDisposable
    {
        public string ExLabelFilePath { get; set; }
        public string DataTextFilePath { get; set; }
        public string PrinterName { get; set; }
        public int NumberOfCopies { get; set; }

        public ExLabelPrinting()
        {
            ExLabelFilePath = "";
            DataTextFilePath = "";
            PrinterName = "";
            NumberOfCopies = 1;
        }

        /// <summary>
        /// Loads the label, binds its records and sends it to the printer. The printer name and
        /// copies set here win over those saved in the label. strFilter is a DataTable row filter
        /// applied to the records when not empty.
        /// </summary>
        public void PrintLabel(DataTable dtData, string strFilter)
        {
            LabelContainer lc = LabelContainer.LoadLabel(ExLabelFilePath);
            if (dtData == null)
            {
                if (!string.IsNullOrEmpty(DataTextFilePath))
                    dtData = GeneralMethods.ReadTextFileToDataTable(DataTextFilePath, "Data", true);
                else
                    dtData = LabelContainer.GetLabelDataSource(lc.LabelDatabase);
            }
            if (!string.IsNullOrEmpty(strFilter))
            {
                var view = new DataView(dtData) { RowFilter = strFilter };
                dtData = view.ToTable();
            }
            if (!string.IsNullOrEmpty(PrinterName)) lc.PrinterSettings.PrinterName = PrinterName;
            if (NumberOfCopies > 0) lc.Copies = NumberOfCopies;

            bool blnContainPageNumber = lc.ContainPageNumberVariable;
            lc.ProcessData(dtData, ref blnContainPageNumber);
            lc.ContainPageNumberVariable = blnContainPageNumber;
            if (dtData.Rows.Count > 0) lc.ThermalLabel.DataSource = dtData;
            SendPrintJobToPrinter(lc);
        }

        /// <summary>
        /// "host:port" with an IP address or host name gives the network end point; else null.
        /// </summary>
        public static IPEndPoint GetNetworkPrinter(string strPrinterName)
        {
            string s = (strPrinterName ?? "").Trim();
            if (s.StartsWith("tcp://", StringComparison.OrdinalIgnoreCase)) s = s.Substring(6);
            int i = s.LastIndexOf(':');
            if (i <= 0 || !int.TryParse(s.Substring(i + 1), out int port) || port <= 0 || port > 65535) return null;
            string host = s.Substring(0, i);
            if (!IPAddress.TryParse(host, out IPAddress ip))
            {
                try { ip = Dns.GetHostAddresses(host).FirstOrDefault(); }
                catch (Exception) { return null; }
            }
            return ip == null ? null : new IPEndPoint(ip, port);
        }

        /// <summary>
        /// Sends the container's label to its printer with its copies, as printer commands or as
        /// a graphic.
        /// </summary>
        public static void SendPrintJobToPrinter(LabelContainer lc)
        {
            var ps = lc.PrinterSettings;
            IPEndPoint ep = GetNetworkPrinter(ps.PrinterName);
            if (ep != null)
            {
                ps.Communication.CommunicationType = CommunicationType.Network;
                ps.Communication.NetworkIPAddress = ep.Address;
                ps.Communication.NetworkPort = ep.Port;
                // A direct job has no graphic mode of its own: each item is then sent as a graphic.
                if (lc.PrintAsGraphic)
                    foreach (Item item in lc.ThermalLabel.Items) item.PrintAsGraphic = true;
                using (var pj = new PrintJob(ps))
                {
                    pj.Copies = lc.Copies;
                    pj.Print(lc.ThermalLabel);
                }
            }
            else
            {
                using (var pj = new WindowsPrintJob(ps))
                {
                    pj.Copies = lc.Copies;
                    if (lc.PrintAsGraphic) pj.PrintAsGraphic(lc.ThermalLabel);
                    else pj.Print(lc.ThermalLabel);
                }
            }
        }

        /// <summary>
        /// Driver, port, state and resolution of a printer; parts this system does not report
        /// stay empty, and the resolution then comes from the printer's page settings.
        /// </summary>
        public static PrinterInfo GetPrinterInfo(string strPrinterName)
        {
            var info = new PrinterInfo { PrinterName = strPrinterName, PrinterDriverName = "", PrinterPort = "", PrinterDPI = 203 };
            try
            {
                var ps = new System.Drawing.Printing.PrinterSettings { PrinterName = strPrinterName };
                info.PrinterReady = ps.IsValid;
                if (ps.IsValid && ps.DefaultPageSettings.PrinterResolution.X > 0)
                    info.PrinterDPI = ps.DefaultPageSettings.PrinterResolution.X;
            }
            catch (Exception)
            {
            }
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT DriverName, PortName, WorkOffline FROM Win32_Printer WHERE Name = '" + (strPrinterName ?? "").Replace("\\", "\\\\").Replace("'", "\\'") + "'"))
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        info.PrinterDriverName = Convert.ToString(mo["DriverName"]) ?? "";
                        info.PrinterPort = Convert.ToString(mo["PortName"]) ?? "";
                        info.PrinterReady = info.PrinterReady && !Convert.ToBoolean(mo["WorkOffline"]);
                    }
            }
            catch (Exception)
            {
            }
            return info;
        }

        public void Dispose()
        {
        }
    }
}
