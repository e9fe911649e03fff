using System;

namespace Neodynamic.SDK.Web
{
    /// <summary>
    /// Define the serial port which is connected to a Windows printer (driver) to allow printing via driver RAW printing.
    /// Why/When send RAW data to a serial port?
    /// The most common scenario is for Point of Sale applications printing to printers connected to computer serial ports or connected to USB port emulating a serial port.
    /// </summary>
    public class SerialPortPrinter : ClientPrinter
    {
        /// <summary>
        /// Parity defaults to None through zero-initialization; the other fields give 9600 baud, 8
        /// data bits, one stop bit and XOnXOff.
        /// </summary>
        private SerialPortParity fSerialPortParity;
        private string fSerialPortName = ResourceStrings.aq(1027973841);
        private int fSerialPortBaudRate = 9600;
        private SerialPortStopBits fSerialPortStopBits = SerialPortStopBits.One;
        private int fSerialPortDataBits = 8;
        private SerialPortHandshake fSerialPortHandshake = SerialPortHandshake.XOnXOff;



        /// <summary>
        /// Creates an SerialPortPrinter object
        /// </summary>
        public SerialPortPrinter() : base()
        {
        }

        /// <summary>
        /// Creates an SerialPortPrinter object with specified values
        /// </summary>
        /// <param name="portName">The name of the serial port to be used.</param>
        /// <param name="baudRate">The baud rate to be used.</param>
        /// <param name="parity">The parity mode to be used.</param>
        /// <param name="stopBits">The stop bits value to be used.</param>
        /// <param name="dataBits">The data bits value.</param>
        /// <param name="flowControl">The handshake protocol to be used.</param>
        public SerialPortPrinter(string portName, int baudRate, SerialPortParity parity, SerialPortStopBits stopBits, int dataBits, SerialPortHandshake flowControl)
            : base()
        {
            // Only the port name is validated. Baud rate and data bits are stored without any
            // range check.
            if (string.IsNullOrEmpty(portName))
                throw new ArgumentException(ResourceStrings.aq(1027974418));
            
            fSerialPortName = portName;
            fSerialPortBaudRate = baudRate;
            fSerialPortParity = parity;
            fSerialPortStopBits = stopBits;
            fSerialPortDataBits = dataBits;
            fSerialPortHandshake = flowControl;
        }

        /// <summary>
        /// Type code 0x03 identifies this printer kind. It must stay distinct from 0x01
        /// (WindowsDriverPrinter) and 0x05 (UserSelectedPrinter).
        /// </summary>
        internal override byte GetPrinterType()
        {
            return 0x03;
        }
        
        /// <summary>
        /// Gets the port name.        
        /// </summary>
        public string PortName
        {
            get
            {
                return fSerialPortName;
            }
            set
            {
                // Unlike the constructor, this setter accepts null or empty.
                fSerialPortName = value;
            }
        }
     
        /// <summary>
        /// Gets baud rate.
        /// </summary> 
        public int BaudRate
        {
            get
            {
                return fSerialPortBaudRate;
            }
            set
            {
                fSerialPortBaudRate = value;
            }
        }

        
        /// <summary>
        /// Gets the parity mode.
        /// </summary>
        public SerialPortParity Parity
        {
            get
            {
                return fSerialPortParity;
            }
            set
            {
                fSerialPortParity = value;
            }
        }
        
        /// <summary>
        /// Gets the stop bits value.
        /// </summary>
        public SerialPortStopBits StopBits
        {
            get
            {
                return fSerialPortStopBits;
            }
            set
            {
                fSerialPortStopBits = value;
            }
        }
        
        /// <summary>
        /// Gets the data bits value.
        /// </summary>
        public int DataBits
        {
            get
            {
                return fSerialPortDataBits;
            }
            set
            {
                fSerialPortDataBits = value;
            }
        }
        
        /// <summary>
        /// Gets the flow control protocol.
        /// </summary> 
        public SerialPortHandshake FlowControl
        {
            get
            {
                return fSerialPortHandshake;
            }
            set
            {
                fSerialPortHandshake = value;
            }
        }
    }
}
