namespace Neodynamic.SDK.Printing

{
    /// <summary>

    /// Struct containing information about USB devices connected to the same PC as the application using this library is running on.

    /// </summary>

    public struct UsbDevice

    {

        /// <summary>
        /// Being a struct, every assignment or argument pass copies all three fields, so changing a
        /// property on a copy leaves the original value unchanged.
        /// </summary>
        private string deviceName;



        private string devicePath;



        private int portNumber;



        /// <summary>

        /// Creates a new instance of the USBDevice class.

        /// </summary>

        /// <param name="name">The Name of this UsbDevice. E.g. Zebra ZT410.</param>

        /// <param name="devicePath">The DevicePath of this UsbDevice. E.g. \\?\usb#vid_0a5f&amp;pid_00a6#efzt41907012419#{086e557b-8341-4b2f-80a4-2ad1b4d12c40}/p1.</param>

        /// <param name="portNumber">The port number where the Zebra printer device is connected in the PC. E.g. 1.</param>

        public UsbDevice(string name, string devicePath, int portNumber)

        {

            // No checks are made here: null or empty strings and zero or negative port numbers are
            // stored as given.
            this.deviceName = name;

            this.devicePath = devicePath;

            this.portNumber = portNumber;

        }



        /// <summary>

        /// Gets or sets the Name of this UsbDevice.

        /// </summary>

        /// <value>The Name of the this UsbDevice.</value>

        public string Name

        {

            get { return deviceName; }

            set { deviceName = value; }

        }



        /// <summary>

        /// Gets or sets the DevicePath of this UsbDevice.

        /// </summary>

        /// <value>The DevicePath of the this UsbDevice.</value>

        public string DevicePath

        {

            // The default struct value has a null DevicePath and PortNumber 0, so callers must not
            // assume a path is set.
            get { return devicePath; }

            set { devicePath = value; }

        }



        /// <summary>

        /// Gets or sets the port number of this UsbDevice.

        /// </summary>

        /// <value>The port number of the this UsbDevice.</value>

        public int PortNumber

        {

            get { return portNumber; }

            set { portNumber = value; }

        }

    }

}
