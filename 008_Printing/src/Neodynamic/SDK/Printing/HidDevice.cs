/*
 * Describes one HID device by its path, vendor and product ids, product name, usage page and id,
 * and input and output report lengths. Every value is fixed by the constructor, which only code in
 * this assembly can call, and is exposed read-only.
 */
using System;
using System.Globalization;

namespace Neodynamic.SDK.Printing
{
    public class HidDevice
    {
        private string _devicePath;
        private int _vendorId;
        private int _productId;
        private string _productName;
        private int _usagePage;
        private int _usageId;
        private int _outputReportLength;
        private int _inputReportLength;

        internal HidDevice(string devicePath, int vendorId, int productId, string productName, int usagePage, int usageId, int outputReportLength, int inputReportLength)
        {
            _devicePath = devicePath;
            _vendorId = vendorId;
            _productId = productId;
            _productName = productName;
            _usagePage = usagePage;
            _usageId = usageId;
            _outputReportLength = outputReportLength;
            _inputReportLength = inputReportLength;
        }

        public string DevicePath { get { return _devicePath; } }
        public int VendorId { get { return _vendorId; } }
        public int ProductId { get { return _productId; } }
        public string ProductName { get { return _productName;} }
        public int UsagePage { get { return _usagePage; } }
        public int UsageId { get { return _usageId;} }
        public int OutputReportLength { get { return _outputReportLength; } }
        public int InputReportLength { get { return _inputReportLength;} }

        public override string ToString()
        {
            // Uses the invariant culture so the text is the same in every locale. A null or empty
            // name shows as <unknown>, e.g. "<unknown>, VendorId=1234, ProductId=5".
            return String.Format(CultureInfo.InvariantCulture, "{0}, VendorId={1}, ProductId={2}", String.IsNullOrEmpty(ProductName) ? "<unknown>" : ProductName, VendorId, ProductId);
        }

    }
}
