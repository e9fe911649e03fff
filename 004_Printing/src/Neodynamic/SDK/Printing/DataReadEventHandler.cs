namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Represents the method that will handle receiving data from the printer.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">An object that contains the event data.</param>
    public delegate void DataReadEventHandler(object sender, BidiCommEventArgs e);

}
