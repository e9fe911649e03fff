/*
 * Holds the connection settings for reaching a printer. CommunicationType picks the channel, and
 * each channel has its own options: serial port, parallel port, network address and port, or a
 * caller-supplied stream. Every option keeps its value whatever type is chosen. No connection is
 * opened here.
 */
using System.IO;
using System.Net;



namespace Neodynamic.SDK.ZPLPrinter.Printing
{
	public class PrinterCommunication
	{
        /// <summary>
        /// Starts as None, so a caller must choose a channel explicitly.
        /// </summary>
        CommunicationType _commType = CommunicationType.None;

        public PrinterCommunication()
        {
        }

        #region "Options for Serial Port connection"

        /// <summary>
        /// Serial defaults are COM1 at 9600 baud with 8 data bits, no parity, one stop bit and
        /// XOn/XOff flow control.
        /// </summary>
        string _serialPortName = "COM1";
        int _serialPortBaudRate = 9600;
        SerialPortParity _serialPortParity = SerialPortParity.None;
        SerialPortStopBits _serialPortStopBits = SerialPortStopBits.One;
        int _serialPortDataBits = 8;
        SerialPortHandshake _serialPortFlowControl = SerialPortHandshake.XOnXOff;

        public CommunicationType CommunicationType { get { return _commType; } set { _commType = value; } }
        public string SerialPortName { get { return _serialPortName; } set { _serialPortName = value; } }
        public int SerialPortBaudRate { get { return _serialPortBaudRate; } set { _serialPortBaudRate = value; } }
        public SerialPortParity SerialPortParity { get { return _serialPortParity; } set { _serialPortParity = value; } }
        public SerialPortStopBits SerialPortStopBits { get { return _serialPortStopBits; } set { _serialPortStopBits = value; } }
        public int SerialPortDataBits { get { return _serialPortDataBits; } set { _serialPortDataBits = value; } }
        public SerialPortHandshake SerialPortFlowControl { get { return _serialPortFlowControl; } set { _serialPortFlowControl = value; } }

        #endregion

        #region "Options for Parallel Port connection"
        string _parallelPortName = "LPT1";
        public string ParallelPortName { get { return _parallelPortName; } set { _parallelPortName = value; } }
        #endregion

        #region "Options for Network connection"

        /// <summary>
        /// IPAddress.None with port 0 means no network target is set yet.
        /// </summary>
        IPAddress _networkIPAddress = IPAddress.None;
        int _networkPort = 0;
        int _networkTimeout = 1500;

        public IPAddress NetworkIPAddress { get { return _networkIPAddress; } set { _networkIPAddress = value; } }
        /// <summary>
        /// Values outside 0 to 65535 throw and leave the previous port unchanged.
        /// </summary>
        public int NetworkPort { get { return _networkPort; } set { if (value >= 0 && value <= 65535) _networkPort = value; else throw new System.ArgumentOutOfRangeException("Network port must be an integer between 0 and 65535."); } }
        /// <summary>
        /// Negative timeouts are clamped, so -5 is stored as 0.
        /// </summary>
        public int NetworkTimeout { get { return _networkTimeout; } set { _networkTimeout = (value < 0 ? 0 : value); } }

        #endregion
        
        #region "Options for Input/Output Stream"

        /// <summary>
        /// This class only holds the stream reference; nothing here opens or disposes it.
        /// </summary>
        Stream _stream;

        public Stream Stream { get { return _stream; } set { _stream = value; } }

        #endregion
    }
}
