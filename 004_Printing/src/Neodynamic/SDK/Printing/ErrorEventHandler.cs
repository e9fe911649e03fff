namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Represents the method that will handle errors while sending data to the printer or receiving data from printer.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An object that contains the event data.</param>
    public delegate void ErrorEventHandler(object sender, BidiCommErrorEventArgs e);


}
