/*
 * Converts ClientPrinter objects to bytes and back. The form is one id byte followed by UTF-8 text
 * whose fields are joined with Misc.SER_SEP. Serialize throws ArgumentException when a required
 * name or address is missing. Deserialize reverses the layout and returns null for empty data, an
 * unknown id or a wrong field count. Ids 0 and 5 carry no text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace Neodynamic.SDK.Web
{

	class ClientPrinterSerializer
	{

		internal static byte[] Serialize(ClientPrinter cp)
		{
			List<byte> buffer = new List<byte>();
			// The id byte always comes first, even for printers that add no text.
			buffer.Add(cp.Id);

			switch (cp.Id)
			{
				case 0: //defaultprinter,
					break;
				case 1:
                    //InstalledPrinter
                    {
                    // WindowsDriverPrinter shares Id 1 and is sent as an InstalledPrinter of the same name.
                    if (cp is WindowsDriverPrinter) cp = new InstalledPrinter(((WindowsDriverPrinter)cp).PrinterName);
                    // This cast holds because any Id 1 printer has just become an
                    // InstalledPrinter. Another class reporting Id 1 would throw
                    // InvalidCastException.
                    string printerName = ((InstalledPrinter)cp).PrinterName;
                    if (string.IsNullOrEmpty(printerName))
				        throw new ArgumentException("The specified printer name is null or empty.");

                    // For name "Label1" with fallback on, no tray and paper "A4", the text becomes
                    // "Label1|1|def|A4".
                    if(((InstalledPrinter)cp).PrintToDefaultIfNotFound)
                        printerName += "|1";
                    else
                        printerName += "|0";

                    if (string.IsNullOrEmpty(((InstalledPrinter)cp).TrayName))
                        printerName += "|def";
                    else
                        printerName += "|" + ((InstalledPrinter)cp).TrayName;
                   
                    if (string.IsNullOrEmpty(((InstalledPrinter)cp).PaperName))
                        printerName += "|def";
                    else
                        printerName += "|" + ((InstalledPrinter)cp).PaperName;

                    buffer.AddRange(Misc.GetBytes(printerName));

					break;
                    }
                case 2:
                    //ParallelPortPrinter
                    {
					string printerName = ((ParallelPortPrinter)cp).PortName;
					if (string.IsNullOrEmpty(printerName))
						throw new ArgumentException("The specified parallel port name is null or empty.");

					buffer.AddRange(Misc.GetBytes(printerName));

					break;
                    }
                
                case 3:
                    //SerialPortPrinter
                    {
                    
                    string portName = ((SerialPortPrinter)cp).PortName;
					if (string.IsNullOrEmpty(portName))
						throw new ArgumentException("The specified serial port name is null or empty.");

                    // Field order is port, baud rate, data bits, flow control, parity, stop bits,
                    // with enums written as their integer values. Deserialize reads the fields by
                    // these positions.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(portName);
                    sb.Append(Misc.SER_SEP);
                    sb.Append(((SerialPortPrinter)cp).BaudRate.ToString());
                    sb.Append(Misc.SER_SEP);
                    sb.Append(((SerialPortPrinter)cp).DataBits.ToString());
                    sb.Append(Misc.SER_SEP);
                    sb.Append(((int)((SerialPortPrinter)cp).FlowControl).ToString());
                    sb.Append(Misc.SER_SEP);
                    sb.Append(((int)((SerialPortPrinter)cp).Parity).ToString());
                    sb.Append(Misc.SER_SEP);
                    sb.Append(((int)((SerialPortPrinter)cp).StopBits).ToString());
           
					buffer.AddRange(Misc.GetBytes(sb.ToString()));

					break;
                    }
				case 4:
                    //NetworkPrinter
                {
					// Rejects only when there is neither an address nor a DNS name. The default
					// IPAddress.None is not null, so it passes this check.
					if (((NetworkPrinter)cp).IPAddress == null && string.IsNullOrEmpty(((NetworkPrinter)cp).DnsName))
						throw new ArgumentException("The specified network printer settings is not valid.");

                    StringBuilder sb = new StringBuilder();
  
                    // Field order is DNS name, address, port. A null address becomes an empty
                    // field so there are always three fields.
                    sb.Append(((NetworkPrinter)cp).DnsName);
                    sb.Append(Misc.SER_SEP);
                    sb.Append(((NetworkPrinter)cp).IPAddress == null ? string.Empty : ((NetworkPrinter)cp).IPAddress.ToString());
                    sb.Append(Misc.SER_SEP);
                    sb.Append(((NetworkPrinter)cp).Port.ToString());
             
					buffer.AddRange(Misc.GetBytes(sb.ToString()));

					break;
                }
				case 5:

                    //UserSelectedPrinter
					break;

			}

			return buffer.ToArray();

		}

		internal static ClientPrinter Deserialize(byte[] data)
		{
			if (data == null || data.Length == 0)
				return null;

			byte id = data[0];

			if (id == 0) //DefaultPrinter
				return new DefaultPrinter();
			else if(id == 5) //UserSelectedPrinter
				return new UserSelectedPrinter();
			else
			{
				// Everything after the id byte is decoded as one UTF-8 string.
				int len = data.Length - 1;
				byte[] pn = new byte[len];
				Buffer.BlockCopy(data, 1, pn, 0, len);
				string s = Misc.GetString(pn);

                // Serialize writes "name|flag|tray|paper", with "def" for no tray or paper.
                if(id == 1) //InstalledPrinter
                {
                    string[] f = s.Split(Misc.SER_SEP);
                    // When there are exactly four fields, "def" becomes a null tray or paper,
                    // which Serialize writes back as "def". Any other field count, such as a name
                    // containing '|', makes the whole text the printer name.
                    return f.Length == 4 ? new InstalledPrinter(f[0], f[1] == "1", f[2] == "def" ? null : f[2], f[3] == "def" ? null : f[3]) : new InstalledPrinter(s);
                }
                else if(id == 2) //ParallelPortPrinter
					return new ParallelPortPrinter(s);
				else if(id == 3) //SerialPortPrinter
				{
					// Reorders the positional fields into constructor order: parity from index 4,
					// stop bits from 5, data bits from 2 and flow control from 3. A non-numeric
					// field makes int.Parse throw FormatException.
					string[] serialSettings = s.Split(Misc.SER_SEP);
					if (serialSettings.Length == 6)
						return new SerialPortPrinter(serialSettings[0],
													int.Parse(serialSettings[1]),
													(SerialPortParity) int.Parse(serialSettings[4]),
													(SerialPortStopBits)int.Parse(serialSettings[5]),
													int.Parse(serialSettings[2]),
													(SerialPortHandshake) int.Parse(serialSettings[3])
													);
					else
						return null;
				}
				else if(id == 4) //NetworkPrinter
				{
					string[] networkSettings = s.Split(Misc.SER_SEP);
					// Any count other than three fields yields null, and so does an unknown id.
					if (networkSettings.Length == 3)
					{
						NetworkPrinter np = null;

						// An empty DNS field means the address is read from field 1, in the dotted
						// text that Serialize writes.
						if (string.IsNullOrEmpty(networkSettings[0]))
							np = new NetworkPrinter(IPAddress.Parse(networkSettings[1]), int.Parse(networkSettings[2]));
                        else                        
                            np = new NetworkPrinter(networkSettings[0], int.Parse(networkSettings[2]));

						return np;
					}
					else
						return null;
				}
				else
					return null;
			}
		}
	}

}
