/*
 * Turns a print job into one text string and rebuilds a job from such a string. The job holds one
 * label or a group of labels with their data, the printer settings, copies, replicates,
 * orientation and license values. ToString writes the sections in a fixed order, separated by ':'.
 * CreateFromString splits on the same characters and reads the sections back in that order, so the
 * two methods must change together. ToString also writes defaults into the object's own fields, so
 * calling it changes the object's state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;

namespace Neodynamic.SDK.Printing { 

    public class WebPrintJob {
        #region Private Members
        /// <summary>
        /// Top-level section separator. Sections holding templates or printer settings are base64
        /// text, which never contains ':', so splitting on it stays aligned. Inside the decoded
        /// printer-settings block, the same character separates the sub-fields of a communication
        /// type.
        /// </summary>
        private char separator = ':';
        /// <summary>
        /// Separates the fields of the printer-settings block. CreateFromString splits on a literal
        /// '|', so both must stay the same.
        /// </summary>
        private char dataFieldsSeparator = '|';
        /// <summary>
        /// Within a group, separates a label's template from its data.
        /// </summary>
        private char dataRecordsSeparator = '^';
        /// <summary>
        /// Within a group, separates one label from the next.
        /// </summary>
        private char labelsSeparator = '~';
        private ThermalLabel _thermalLabel;
        /// <summary>
        /// Defaults to one copy; the setter never lets it go below 1.
        /// </summary>
        private int _copies = 1;
        private int _replicates;
        private PrintOrientation _orientation;
        private PrinterSettings _printerSettings;
        private bool _showPrintDialog;
        private List<ThermalLabel> _thermalLabels = new List<ThermalLabel>();
        /// <summary>
        /// An empty value makes ToString fall back to the application settings.
        /// </summary>
        private string _licenseOwner = string.Empty;
        private string _licenseKey = string.Empty;

        #endregion


        public WebPrintJob(){}

        /// <summary>
        /// When true, ToString adds a trailing "UI" section. ToString also forces it true when no
        /// printer settings were given.
        /// </summary>
        public bool ShowPrintDialog {
            get {

                return _showPrintDialog;
            }
            set {    
                _showPrintDialog = value;
            }
        }    

        public PrintOrientation PrintOrientation {
            get {
                return _orientation;
            }

            set {
                _orientation = value;
            }
        }

        /// <summary>
        /// Rejects values below 1 with an ArgumentException.
        /// </summary>
        public int Copies {
            get {
                return _copies;
            }

            set {
                if (value < 1) {
                    throw new ArgumentException("The minimum value per Copies argument is 1");    
                }
                _copies = value;
            }
        }


        /// <summary>
        /// Zero is allowed; negative values throw.
        /// </summary>
        public int Replicates {
            get {
                return _replicates;
            }

            set {
                if (value < 0) {
                    throw new ArgumentException("The minimum value per Replicates argument is 0");    
                }
                _replicates = value;
            }
        }

        public PrinterSettings PrinterSettings {
            get {
                return _printerSettings;
            }

            set {
                _printerSettings = value;
            }
        }


        /// <summary>
        /// When set, this single label takes precedence: the group list is then ignored by
        /// ToString.
        /// </summary>
        public ThermalLabel ThermalLabel {
            get { 
                return _thermalLabel;
            }
            set {
                _thermalLabel = value;
            }
        } 


        /// <summary>
        /// Returns the live list, so callers add labels to it directly; there is no setter.
        /// </summary>
        public List<ThermalLabel> ThermalLabelGroup {
            get { 
                return _thermalLabels;
            }
        } 

        public string LicenseOwner {
            get { 
                return _licenseOwner;
            }
            set {
                _licenseOwner = value;
            }
        } 

        public string LicenseKey {
            get {
                return _licenseKey;
            }
            set {
                _licenseKey = value;
            }
        }



        /// <summary>
        /// Throws if the job has neither a single label nor a group, or if the communication type
        /// is Stream.
        /// </summary>
        public override string ToString(){
            return ToStringInternal();
        }

        /// <summary>
        /// Example for one label without data, no printer settings, 1 copy and 0 replicates:
        /// "&lt;b64 template&gt;:null:&lt;b64
        /// settings&gt;:1:0:&lt;orientation&gt;:&lt;owner&gt;:&lt;key&gt;:UI". "UI" appears because
        /// the missing settings turn the dialog flag on.
        /// </summary>
        private string ToStringInternal(){
            if (_thermalLabel == null && _thermalLabels.Count == 0)
                throw new ArgumentNullException("ThermalLabel", "Missing Thermal Label in WebPrintJob.");

            StringBuilder pjs = new StringBuilder();

            //Thermal Label ------------
            if (_thermalLabel != null) {
                // The XML template is UTF-8 encoded and then base64 encoded, so it carries no
                // separator characters.
                pjs.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(_thermalLabel.GetXmlTemplate())));
                pjs.Append(separator);
                // Without a data source the literal "null" is written, and the reader skips that
                // value.
                if (_thermalLabel.DataSource != null) {
                    pjs.Append(LabelGroupDataFormatter.Normalize(LabelGroupDataFormatter.GetRaw(_thermalLabel.DataSource, _thermalLabel.DataMember)));
                }
                else
                    pjs.Append("null");
            }
            else if (_thermalLabels.Count > 0) {
                // The "group" prefix marks the group form, which CreateFromString detects with
                // StartsWith. The labels follow in the same section as "template^data", joined by
                // '~'.
                pjs.Append("group");
                for (int i = 0; i < _thermalLabels.Count; i++){
                    ThermalLabel tl = _thermalLabels[i];
                    pjs.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(tl.GetXmlTemplate())));
                    pjs.Append(dataRecordsSeparator);
                    if (tl.DataSource != null) {
                        pjs.Append(LabelGroupDataFormatter.Normalize(LabelGroupDataFormatter.GetRaw(tl.DataSource, tl.DataMember)));
                    }
                    else
                        pjs.Append("null");

                    // '~' is written only between labels, never after the last one.
                    if (i + 1 < _thermalLabels.Count) {
                        pjs.Append(labelsSeparator);
                    }
                }
            }


            // The single form writes two sections (template, then data) while the group form
            // writes one. The reader advances its index one extra step only on the single path.
            pjs.Append(separator);


            //Printer Setting  ------------
            if (_printerSettings == null){
                // These defaults are stored into the object's fields, so the job keeps them after
                // ToString returns.
                _printerSettings = new PrinterSettings();
                _showPrintDialog = true;
            }

            CommunicationType commType = _printerSettings.Communication.CommunicationType;

            // Stream is the only communication type rejected here.
            if (commType == CommunicationType.Stream) {
                throw new ArgumentException("Communication Type STREAM is not currently supported for WebPrintJob. Use PrintToStream method.");
            }

            // Builds "type|address|default|language|dpi", for example "Network|<b64
            // ip>:9100:…:name|0|…|203".
            StringBuilder printerSettingsInfo = new StringBuilder();
            printerSettingsInfo.Append(commType.ToString());
            printerSettingsInfo.Append(dataFieldsSeparator);
            if (commType == CommunicationType.PrinterDriver || commType == CommunicationType.NotDefined) {
                printerSettingsInfo.Append(_printerSettings.PrinterName);
            }
            else if (commType == CommunicationType.Network) {
                // The IP address is written as base64 of its raw bytes (4 for IPv4, 16 for IPv6).
                // IPv6 text form contains ':', which would break the sub-field split.
                printerSettingsInfo.Append(Convert.ToBase64String(_printerSettings.Communication.NetworkIPAddress.GetAddressBytes()));
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.Communication.NetworkPort.ToString());
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.Communication.NetworkTimeout.ToString());
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.PrinterName);
            }
            else if (commType == CommunicationType.Parallel) {
                printerSettingsInfo.Append(_printerSettings.Communication.ParallelPortName);
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.PrinterName);
            }
            else if (commType == CommunicationType.Serial) {
                // The enum values are written by name so the reader can use Enum.Parse. There are
                // six sub-fields in a fixed order.
                printerSettingsInfo.Append(_printerSettings.Communication.SerialPortName);
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.Communication.SerialPortBaudRate.ToString());
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.Communication.SerialPortParity.ToString());
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.Communication.SerialPortStopBits.ToString());
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.Communication.SerialPortDataBits.ToString());
                printerSettingsInfo.Append(separator);
                printerSettingsInfo.Append(_printerSettings.Communication.SerialPortFlowControl.ToString());
            }

            // For any communication type not matched above, the address field stays empty,
            // producing "type||…", which the reader skips.
            printerSettingsInfo.Append(dataFieldsSeparator);
            printerSettingsInfo.Append(_printerSettings.UseDefaultPrinter ? "1" : "0");
            printerSettingsInfo.Append(dataFieldsSeparator);
            printerSettingsInfo.Append(_printerSettings.ProgrammingLanguage.ToString());
            printerSettingsInfo.Append(dataFieldsSeparator);
            printerSettingsInfo.Append(_printerSettings.Dpi.ToString());

            // The whole block is base64 encoded so its own ':' and '|' characters don't split the
            // top-level string.
            pjs.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(printerSettingsInfo.ToString())));


            // Ends the printer-settings section.
            pjs.Append(separator);


            //Copies and Orientation  ------------
            pjs.Append(_copies > 1 ? _copies.ToString() : "1");
            pjs.Append(separator);
            // Copies are written as at least 1 and replicates as at least 0, matching the limits
            // the setters enforce.
            pjs.Append(_replicates > 0 ? _replicates.ToString() : "0");
            pjs.Append(separator);
            // Orientation is written by enum name for Enum.Parse on the reader side.
            pjs.Append(_orientation.ToString());
            pjs.Append(separator);

            //License ------------
            string str;
            // An empty owner is replaced with the app-settings value, or with an empty string if
            // that key is missing. The result is kept in the field.
            if (string.IsNullOrEmpty(_licenseOwner)){
                str = ConfigurationManager.AppSettings[PrinterSetupConfigurationStrings.LicenseOwner];
                _licenseOwner = string.IsNullOrEmpty(str) ? string.Empty : str;
            }
            // ProtectionHelper.Encrypt protects the license values; CreateFromString reverses them
            // with ProtectionHelper.Decrypt.
            pjs.Append(ProtectionHelper.Encrypt(_licenseOwner));
            pjs.Append(separator);

            if (string.IsNullOrEmpty(_licenseKey)) {
                str = ConfigurationManager.AppSettings[PrinterSetupConfigurationStrings.LicenseKey];
                _licenseKey = string.IsNullOrEmpty(str) ? string.Empty : str;
            }
            pjs.Append(ProtectionHelper.Encrypt(_licenseKey));

            // An optional final section; when the flag is off, the string ends after the license
            // key.
            if (_showPrintDialog) {
                pjs.Append(separator);
                pjs.Append("UI");
            }

            return pjs.ToString();
        }


        /// <summary>
        /// Fills this object from a string made by ToString. Group labels are appended to the
        /// existing list without clearing it first. Bad base64, enum names or numbers throw.
        /// </summary>
        public void CreateFromString(string webPrintJobData){
            CreateFromStringInternal(webPrintJobData);          
        }

        private void CreateFromStringInternal(string webPrintJobData){

            // Null or empty input returns at once and leaves the object unchanged.
            if (string.IsNullOrEmpty(webPrintJobData))
                return;


            string[] parts = webPrintJobData.Split(separator);
            if (parts == null || parts.Length == 0)
                return;

            int i = 0;

            // A "group" prefix selects the group form; otherwise the first section is a single
            // template.
            if (parts[i].StartsWith("group")) {
                // Strips the "group" prefix and splits the remainder on '~' into one entry per
                // label.
                string[] labels = parts[i].Substring("group".Length).Split(labelsSeparator);

                string[] lblParts;
                foreach (string lbl in labels) {
                    lblParts = lbl.Split(dataRecordsSeparator);

                    string tlTemplate = Encoding.UTF8.GetString(Convert.FromBase64String(lblParts[0]));
                    // Parsing starts at "<ThermalLabel", dropping any text before it. If that text
                    // is absent, IndexOf returns -1 and Substring throws.
                    int index = tlTemplate.IndexOf("<ThermalLabel");

                    ThermalLabel thermalLabel = ThermalLabel.CreateFromXmlTemplate(tlTemplate.Substring(index));

                    // Data is restored only when the field splits on '|' into exactly two base64
                    // parts; any other shape leaves the label without data.
                    if (!string.IsNullOrEmpty(lblParts[1]) && lblParts[1] != "null") {
                        string[] raw = lblParts[1].Split(new char[] { '|' });
                        if (raw.Length == 2)
                            thermalLabel.DataSource = LabelGroupDataFormatter.Denormalize(Convert.FromBase64String(raw[0]), Convert.FromBase64String(raw[1]));
                    }
                    this._thermalLabels.Add(thermalLabel);
                }
            }
            else {
                string tlTemplate = Encoding.UTF8.GetString(Convert.FromBase64String(parts[i]));
                int index = tlTemplate.IndexOf("<ThermalLabel");
                _thermalLabel = new ThermalLabel();
                _thermalLabel.LoadXmlTemplate(tlTemplate.Substring(index));

                // The single form keeps its data in a separate section, so the index moves on to
                // it.
                i++;

                if (!string.IsNullOrEmpty(parts[i]) && parts[i] != "null") {
                    string[] raw = parts[i].Split(new char[] { '|' });
                    if (raw.Length == 2)
                        _thermalLabel.DataSource = LabelGroupDataFormatter.Denormalize(Convert.FromBase64String(raw[0]), Convert.FromBase64String(raw[1]));
                }
            }
         


            // The settings are built in a local object and stored only after every field parses. A
            // failure therefore keeps the previous settings, although labels may already have been
            // loaded.
            PrinterSettings ps = new PrinterSettings();

            // The settings section is at index 1 for the group form and 2 for the single form.
            i++;

            string[] ssStr = Encoding.UTF8.GetString(Convert.FromBase64String(parts[i])).Split(new char[] { '|' });

            // The type name must match an enum member; an unknown name makes Enum.Parse throw.
            CommunicationType commType = (CommunicationType)Enum.Parse(typeof(CommunicationType), ssStr[0]);
            ps.Communication.CommunicationType = commType;

            // Index of the next '|' field; the address field is at 1 for every type.
            int j = 1;

            if (commType == CommunicationType.PrinterDriver || commType == CommunicationType.NotDefined) {
                ps.PrinterName = ssStr[j];
                j++;
            }
            else if (commType == CommunicationType.Network) {
                // Network sub-fields are read in the order they are written: address, port,
                // timeout, printer name.
                string[] ss = ssStr[j].Split(new char[] { ':' });
                j++;
                ps.Communication.NetworkIPAddress = new System.Net.IPAddress(Convert.FromBase64String(ss[0]));
                ps.Communication.NetworkPort = int.Parse(ss[1]);
                ps.Communication.NetworkTimeout = int.Parse(ss[2]);
                ps.PrinterName = ss[3];
            }
            else if (commType == CommunicationType.Parallel) {
                string[] ss = ssStr[j].Split(new char[] { ':' });
                j++;
                ps.Communication.ParallelPortName = ss[0];
                ps.PrinterName = ss[1];
            }
            else if (commType == CommunicationType.Serial) {
                string[] ss = ssStr[j].Split(new char[] { ':' });
                j++;
                ps.Communication.SerialPortName = ss[0];
                ps.Communication.SerialPortBaudRate = int.Parse(ss[1]);
                ps.Communication.SerialPortParity = (SerialPortParity)Enum.Parse(typeof(SerialPortParity), ss[2]);
                ps.Communication.SerialPortStopBits = (SerialPortStopBits)Enum.Parse(typeof(SerialPortStopBits), ss[3]);
                ps.Communication.SerialPortDataBits = int.Parse(ss[4]);
                ps.Communication.SerialPortFlowControl = (SerialPortHandshake)Enum.Parse(typeof(SerialPortHandshake), ss[5]);
            }
            else {
                // ToString writes this field empty for the other types (USB, shared printer...).
                j++;
            }

            // Only "1" means true; any other text reads as false.
            ps.UseDefaultPrinter = ssStr[j] == "1";
            j++;

            ps.ProgrammingLanguage = (ProgrammingLanguage)Enum.Parse(typeof(ProgrammingLanguage), ssStr[j]);
            j++;
            ps.Dpi = int.Parse(ssStr[j]);


            _printerSettings = ps;

            // The remaining sections are read in the order ToString writes them: copies,
            // replicates, orientation, owner, key.
            i++;
            _copies = int.Parse(parts[i]);
            i++;
            _replicates = int.Parse(parts[i]);
            i++;
            _orientation = (PrintOrientation)Enum.Parse(typeof(PrintOrientation), parts[i]);
            i++;
            _licenseOwner = ProtectionHelper.Decrypt(parts[i]);
            i++;
            _licenseKey = ProtectionHelper.Decrypt(parts[i]);
            i++;
            
            // The dialog flag is set only when exactly one section remains and it reads "UI".
            // Otherwise the flag keeps its current value.
            if (parts.Length == (i + 1) && parts[i] == "UI") {
                _showPrintDialog = true;
            }
        }

    }
}
