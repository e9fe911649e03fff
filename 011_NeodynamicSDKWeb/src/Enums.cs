namespace Neodynamic.SDK.Web
{
	/// <summary>
	/// This class represents the available print rotations.
	/// </summary>
	public enum PrintRotation
	{
		/// <summary>
		/// No rotation
		/// </summary>
		None = 0,
		/// <summary>
		/// Rotate 90 degrees
		/// </summary>
		Rot90 = 1,		
		/// <summary>
		/// Rotate 180 degrees
		/// </summary>
		Rot180 = 2,		
		/// <summary>
		/// Rotate 270 degrees
		/// </summary>
		Rot270 = 3
	}
	/// <summary>
	/// This class represents the available text alignments.
	/// </summary>
	public enum TextAlignment
	{
        ///<remarks>align the text to the left</remarks>
        Left = 0,
        ///<remarks>align the text to the right</remarks>
        Right = 2,
        ///<remarks>align the text around the center</remarks>
        Center = 1,
        ///<remarks>distribute the textlines widths evenly so that the text fits perfectly</remarks>
        Justify = 3,
    }	

	/// <summary>
    /// This class represents the available serial ports Parity options.
	/// </summary>
	public enum SerialPortParity
	{
		///<remarks>No parity check occurs.</remarks>
		None = 0,
		///<remarks>Sets the parity bit so that there is an odd number of 1 bits.</remarks>
		Odd = 1,
		///<remarks>A parity bit is set if there is an even number of 1 bits.</remarks>
		Even = 2,
		///<remarks>A parity bit is 1.</remarks>
		Mark = 3,
		///<remarks>A parity bit is 0.</remarks>
		Space = 4
	}
	
	/// <summary>
    /// This class represents the available serial ports StopBits options.
	/// </summary>
	public enum SerialPortStopBits
	{
		///<remarks>No stop bits are used. This value is not supported by the stopBits property. Use the none value for the stopBitsString property.</remarks>
		None = 0,
		///<remarks>One stop bit is used.</remarks>
		One = 1,
		///<remarks>Two stop bits are used.</remarks>
		Two = 2,
		///<remarks>1.5 stop bits are used. OnePointFive is not supported by the stopBits property. Use the onePointFive value for the stopBitString property.</remarks>
		OnePointFive = 3
	}

	/// <summary>
    /// This class represents the available serial ports Handshake options.
	/// </summary>
	public enum SerialPortHandshake
	{
		/// <summary>
		/// No flow control is used.
		/// </summary>
		None = 0,
		///<remarks>Uses the XOn/XOff protocol for flow control.</remarks>
		XOnXOff = 1,
		///<remarks>Uses the request-to-send/request-to-send (RTS/CTS) protocol for flow control.</remarks>
		RequestToSend = 2,
		///<remarks>Uses the request-to-send/request-to-send (RTS/CTS) protocol for flow control and the XOn/XOff protocol for flow control.</remarks>
		RequestToSendXOnXOff = 3
	}
	
	/// <summary>
	/// This class represents the available printer's orientation options.
	/// </summary>
	public enum PrintOrientation: int{ 
		///<remarks>Portrait mode (high is greater than width).</remarks>
		Portrait=0,
		///<remarks>Landscape mode (width is greater than high).</remarks>
		Landscape=1
	}
	
	/// <summary>
	/// This class represents the available ProcessRequestTypes.
	/// </summary>
	public enum RequestType: int{
        ///<remarks>Generates the print script.</remarks>
        GenPrintScript=0,
        ///<remarks>Generates the WCPP detect script.</remarks>
        GenWcppDetectScript=1,
		///<remarks>Informs about available printers at the client side.</remarks>
		ClientSetInstalledPrinters=2,
		///<remarks>Informs that available printers at the client side are requested.</remarks>
		ClientGetInstalledPrinters=3,
		///<remarks>Informs about the WebClientPrint App version installed at the client side.</remarks>
		ClientSetWcppVersion=4,
		///<remarks>Informs that WebClientPrint App version installed at the client side is requested.</remarks>
		ClientGetWcppVersion=5,
		///<remarks>Informs about available printers at the client side (extended version with printers info).</remarks>
		ClientSetInstalledPrintersInfo=6,
		///<remarks>Inforns that available printers at the client side are requested (extended version with printers info)</remarks>
		ClientGetInstalledPrintersInfo=7
	}
}
