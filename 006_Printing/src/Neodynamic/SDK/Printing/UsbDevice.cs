/*
 * Bundles a USB device's name, device path and port number in a mutable value type whose
 * properties read and write their fields directly.
 */
using System;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// Because this is a struct, each copy is independent, so setting a property on a copy leaves
    /// the original unchanged.
    /// </summary>
    public struct UsbDevice
    {
        string _name;
        string _devicePath;
        int _portNumber;


        public UsbDevice(string name, string devicePath, int portNumber)
        {
            _name = name;
            _devicePath = devicePath;
            _portNumber = portNumber;
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }


        public String DevicePath
        {
            get { return _devicePath; }
            set { _devicePath = value; }
        }


        public int PortNumber
        {
            get { return _portNumber; }
            set { _portNumber = value; }
        }
    }
}
