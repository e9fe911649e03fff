/*
 * Holds one device's path, identifiers, usage values and report lengths, which are set once
 * through the constructor and only read afterwards. ToString turns the name and IDs into a line of
 * text.
 */
using System.Globalization;
using System.Text;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Represents a Human Interface Device (HID).
    /// </summary>
    public class HidDevice
    {
        public string DevicePath { get; private set; }
        public int VendorId { get; private set; }
        public int ProductId { get; private set; }
        public string ProductName { get; private set; }
        public int UsagePage { get; private set; }
        public int UsageId { get; private set; }
        public int OutputReportLength { get; private set; }
        public int InputReportLength { get; private set; }

        /// <summary>
        /// Internal, so only code in this assembly can create instances. Each value is stored
        /// exactly as passed, with no validation or range checks.
        /// </summary>
        internal HidDevice(string devicePath, int vendorId, int productId, string productName, int usagePage, int usageId, int outputReportLength, int inputReportLength)
        {
            DevicePath = devicePath;
            VendorId = vendorId;
            ProductId = productId;
            ProductName = productName;
            UsagePage = usagePage;
            UsageId = usageId;
            OutputReportLength = outputReportLength;
            InputReportLength = inputReportLength;
        }

        public override string ToString()
        {
            // The invariant culture keeps the formatted numbers the same under any current locale.
            // A null or empty ProductName is replaced by a second resource string, and the vendor
            // and product IDs follow as further format arguments.
            return string.Format(CultureInfo.InvariantCulture, global::StringResources.GetString(1567749044), string.IsNullOrEmpty(this.ProductName) ? global::StringResources.GetString(1567748690) : this.ProductName, this.VendorId, this.ProductId);
        }
    }
}
