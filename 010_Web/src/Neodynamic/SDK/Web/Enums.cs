namespace Neodynamic.SDK.Web
{
    /// <summary>
    /// Possible values for TextAlignment
    /// </summary> 
    public enum TextAlignment
    {
        /// <summary>
        /// These numbers are cast to int and written into the text settings header, so keep the
        /// values stable. Center is 1 and Right is 2, whatever order they are listed in.
        /// </summary>
        Left = 0x00,
        Right = 0x02,
        Center = 0x01,
        Justify = 0x03,
        None = 0x04
    }

    /// <summary>
    /// Possible values for Parity flow control
    /// </summary> 
    public enum SerialPortParity
    {
        /// <summary>
        /// None is 0, so an unassigned SerialPortParity field means no parity.
        /// </summary>
        None = 0x00,
        Odd = 0x01,
        Even = 0x02,
        Mark = 0x03,
        Space = 0x04
    }
    
    /// <summary>
    /// Possible values for StopBits
    /// </summary> 
    public enum SerialPortStopBits
    {
        /// <summary>
        /// None is 0, but SerialPortPrinter starts with One explicitly rather than relying on the
        /// zero default.
        /// </summary>
        None = 0x00,
        One = 0x01,
        Two = 0x02,
        OnePointFive = 0x03
    }
    
    /// <summary>
    /// Possible values for Handshake
    /// </summary> 
    public enum SerialPortHandshake
    {
        /// <summary>
        /// RequestToSendXOnXOff is 3, the sum of RequestToSend (2) and XOnXOff (1).
        /// </summary>
        None = 0x00,
        XOnXOff = 0x01,
        RequestToSend = 0x02,
        RequestToSendXOnXOff = 0x03
    }

    /// <summary>
    /// Possible values for Sizing
    /// </summary>
    public enum Sizing
    {
        /// <summary>
        /// No sizing will be done. The file will be printed using the printer's preferences.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// The file will be sized to fit the printable area.
        /// </summary>
        Fit = 0x01,
    }

    /// <summary>
    /// Possible values for PrintOrientation
    /// </summary>
    public enum PrintOrientation
    {
        /// <summary>
        /// Portrait mode.
        /// </summary>
        Portrait = 0x00,
        /// <summary>
        /// Landscape mode.
        /// </summary>
        Landscape = 0x01
    }

    /// <summary>
    /// Possible values for PrintRotation
    /// </summary>
    public enum PrintRotation
    {
        /// <summary>
        /// No rotation.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Rotation of 90 degrees (quarter turn).
        /// </summary>
        Rot90 = 0x01,
        /// <summary>
        /// Rotation of 180 degrees (half turn).
        /// </summary>
        Rot180 = 0x02,
        /// <summary>
        /// Rotation of 270 degrees (three quarter turn).
        /// </summary>
        Rot270 = 0x03
    }

    

    /// <summary>
    /// Possible values for Duplex
    /// </summary>
    public enum Duplex
    {
        /// <summary>
        /// Uses the printer's current duplex mode, which is typically set as a user preference.
        /// </summary>
        Default = 0x00,
        /// <summary>
        /// Prints on only one side of the paper.
        /// </summary>
        Simplex = 0x01,
        /// <summary>
        /// Prints on both sides of the paper so that you bind it along the vertical edge.
        /// </summary>
        Vertical = 0x02,
        /// <summary>
        /// Prints on both sides of the paper so that you bind it along the horizontal edge.
        /// </summary>
        Horizontal = 0x03
    }
}
