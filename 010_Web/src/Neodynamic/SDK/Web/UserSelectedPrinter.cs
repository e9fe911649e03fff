using Neodynamic.SDK.Web;

namespace Neodynamic.SDK.Web
{
    /// <summary>
    /// A printer (in client computer) that shows the Browser Print Dialog UI to indicate target printer before sending the job to printer.
    /// </summary>
    public class UserSelectedPrinter : ClientPrinter
    {
        /// <summary>
        /// Creates an instance of UserSelectedPrinter class.
        /// </summary>
        public UserSelectedPrinter() : base()
        {
        }

        /// <summary>
        /// Type code 0x05 identifies this kind; it must not collide with 0x01 or 0x03 used by the
        /// other printer classes.
        /// </summary>
        internal override byte GetPrinterType()
        {
            return 0x05;
        }
    }
}
