/*
 * Describes where the client should print. Each subclass reports an internal one-byte Id, and
 * ClientPrinterSerializer writes it first and switches on it. The ids are 0 default, 1 installed
 * printer (also the obsolete WindowsDriverPrinter), 2 parallel port, 3 serial port, 4 network and
 * 5 user-selected. The subclasses only hold settings. Constructors reject empty names, and the
 * serializer checks again, since the property setters do not.
 */
using System;
using System.Net;

namespace Neodynamic.SDK.Web
{
	public abstract class ClientPrinter
	{
		/// <summary>
		/// This tag selects both the serialized field layout and the type Deserialize rebuilds, so
		/// each value must match a case in ClientPrinterSerializer.
		/// </summary>
		internal abstract byte Id {get;}

		/// <summary>
		/// Protected, so instances come only from the subclasses.
		/// </summary>
		protected ClientPrinter(){}
	}

	/// <summary>
	/// Carries no settings and serializes to the id byte 0 alone.
	/// </summary>
	public class DefaultPrinter : ClientPrinter
	{
		internal override byte Id{get{return 0;}}
	}

	[Obsolete("Use InstalledPrinter class instead.", false)]
	public class WindowsDriverPrinter : ClientPrinter
	{
		/// <summary>
		/// Shares Id 1 with InstalledPrinter; the serializer sends it as an InstalledPrinter of the same name.
		/// </summary>
		internal override byte Id{get{return 1;}}

		/// <summary>
		/// The setter accepts an empty name, which Serialize then rejects. Only this name is
		/// carried over when the printer is sent as an InstalledPrinter.
		/// </summary>
		public string PrinterName
		{
			get{return _printerName;}
			set{_printerName = value;}
		}

		string _printerName = "";

        public WindowsDriverPrinter() { }

        public WindowsDriverPrinter(string printerName)
        {
			if (string.IsNullOrEmpty(printerName))
				throw new ArgumentException("The specified printer name is null or empty.");
				
			_printerName = printerName;
        }
	}

	/// <summary>
	/// Serialized as "name|flag|tray|paper", and Deserialize rebuilds it from those four fields.
	/// </summary>
	public class InstalledPrinter : ClientPrinter
	{
		internal override byte Id{get{return 1;}}

		public string PrinterName
		{
			get{return _printerName;}
			set{_printerName = value;}
		}

		/// <summary>
		/// Written as "1" or "0" in the serialized text.
		/// </summary>
		public bool PrintToDefaultIfNotFound
		{
			get { return _printToDefaultIfNotFound; }
			set { _printToDefaultIfNotFound = value; }
		}


		string _printerName = "";
		/// <summary>
		/// An empty or null tray or paper is serialized as "def".
		/// </summary>
		string _trayName = "";
		string _paperName = "";
		bool _printToDefaultIfNotFound = false;


		/// <summary>
		/// Leaves the name empty, so Serialize throws unless PrinterName is set first.
		/// </summary>
		public InstalledPrinter() {}

		public InstalledPrinter(string printerName)
		{
			if (string.IsNullOrEmpty(printerName))
				throw new ArgumentException("The specified printer name is null or empty.");

			_printerName = printerName;
		}

		public InstalledPrinter(string printerName, bool printToDefaultIfNotFound): this(printerName)
		{
			_printToDefaultIfNotFound = printToDefaultIfNotFound;
		}

		/// <summary>
		/// Tray and paper are not validated. Null is allowed and is written as "def".
		/// </summary>
		public InstalledPrinter(string printerName, bool printToDefaultIfNotFound, string trayName, string paperName)
			: this(printerName, printToDefaultIfNotFound)
		{
			_trayName = trayName;
			_paperName = paperName;
		}

		public string TrayName
		{
			get { return _trayName; }
			set { _trayName = value; }
		}

		public string PaperName
		{
			get { return _paperName; }
			set { _paperName = value; }
		}


	}

	public class ParallelPortPrinter : ClientPrinter
	{
		internal override byte Id{get{return 2;}}

		public string PortName
		{
			get{return _parallelPortName;}
			set{_parallelPortName = value;}
		}

		/// <summary>
		/// Defaults to "LPT1" when the parameterless constructor is used.
		/// </summary>
		string _parallelPortName = "LPT1";

		public ParallelPortPrinter() {}

		public ParallelPortPrinter(string portName)
		{
			if (string.IsNullOrEmpty(portName))
				throw new ArgumentException("The specified parallel port name is null or empty.");

			_parallelPortName = portName;
		}
	}


	public class SerialPortPrinter : ClientPrinter
	{
		internal override byte Id{get{return 3;}}

		public string PortName
		{
			get{return _serialPortName;}
			set{_serialPortName = value;}
		}

		public int BaudRate
		{
			get{return _serialPortBaudRate;}
			set{_serialPortBaudRate = value;}
		}

		public SerialPortParity Parity
		{
			get{return _serialPortParity;}
			set{_serialPortParity = value;}
		}

		public SerialPortStopBits StopBits
		{
			get{return _serialPortStopBits;}
			set{_serialPortStopBits = value;}
		}

		public int DataBits
		{
			get{return _serialPortDataBits;}
			set{_serialPortDataBits = value;}
		}

		public SerialPortHandshake FlowControl
		{
			get{return _serialPortFlowControl;}
			set{_serialPortFlowControl = value;}
		}


		/// <summary>
		/// The defaults are COM1, 9600 baud, 8 data bits, one stop bit and XOnXOff. Parity keeps
		/// the default value of SerialPortParity.
		/// </summary>
		string _serialPortName = "COM1";
		int _serialPortBaudRate = 9600;
		SerialPortParity _serialPortParity;
		SerialPortStopBits _serialPortStopBits = SerialPortStopBits.One;
		int _serialPortDataBits = 8;
		SerialPortHandshake _serialPortFlowControl = SerialPortHandshake.XOnXOff;


		public SerialPortPrinter() {}

		/// <summary>
		/// Only the port name is checked. The numeric settings are stored as given.
		/// </summary>
		public SerialPortPrinter(string portName,
								int baudRate, 
								SerialPortParity parity,
								SerialPortStopBits stopBits,
								int dataBits,
								SerialPortHandshake flowControl
								)
		{
			if (string.IsNullOrEmpty(portName))
				throw new ArgumentException("The specified serial port name is null or empty.");

			_serialPortName = portName;
			_serialPortBaudRate = baudRate;
			_serialPortParity = parity;
			_serialPortStopBits = stopBits;
			_serialPortDataBits = dataBits;
			_serialPortFlowControl = flowControl;
		}
	}

	public class NetworkPrinter : ClientPrinter
	{
		internal override byte Id{get{return 4;}}

		public string DnsName
		{
			get{return _dnsName;}
			set{_dnsName = value;}
		}

		public System.Net.IPAddress IPAddress
		{
			get{return _networkIPAddress;}
			set{_networkIPAddress = value;}
		}

		public int Port
		{
			get{return _networkPort;}
			set
			{
				// Only this setter checks the 0 to 65535 range, because the constructors assign
				// _networkPort directly.
				if (value >= 0 && value <= 65535)
					_networkPort = value;
				else
					throw new ArgumentOutOfRangeException("NetworkPort");
			}
		}

		/// <summary>
		/// The default is IPAddress.None rather than null. When no address is set, Serialize writes
		/// the text of IPAddress.None in the address field.
		/// </summary>
		IPAddress _networkIPAddress = IPAddress.None;
		string _dnsName = "";
		int _networkPort;

		public NetworkPrinter() {}

		/// <summary>
		/// Rejects a null address, and the port is stored unchecked. The DNS name stays empty,
		/// which tells Deserialize to read the address field.
		/// </summary>
		public NetworkPrinter(IPAddress ipAddress, int port)
		{
			if (ipAddress == null)
				throw new ArgumentException("The specified IPAddress is null (Nothing).");

			_networkIPAddress = ipAddress;
			_networkPort = port;
		}

		public NetworkPrinter(string dnsName, int port)
		{
			if (string.IsNullOrEmpty(dnsName))
				throw new ArgumentException("The specified DNS is null or empty.");

			_dnsName = dnsName;
			_networkPort = port;
		}
	}

	public class UserSelectedPrinter : ClientPrinter
	{
		/// <summary>
		/// Only the id byte is sent, with no settings. The group serializer picks this printer when
		/// a job has none.
		/// </summary>
		internal override byte Id{get{return 5;}}
	}

}
