/*
 * Lists the printers and devices the print paths can target. Off Windows it asks CUPS, through a
 * shell, for the names of configured printers. On Windows it walks the SetupAPI device interfaces
 * of one class and returns their paths. GetUsbDeviceList and GetHidDevicePaths both go through
 * GetDevicePaths, which holds the device information set for the length of one walk. GetHidDevice
 * then opens a single HID path to read its ids, product string and capabilities. A failed CUPS
 * query or a HID device that cannot be opened yields null instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace Neodynamic.SDK.Printing
{
    /// <summary>
    /// The CUPS printer listing of part 004 (lpstat), used by GetInstalledPrinters off Windows, and the
    /// device enumeration helpers GetUsbDevices/GetHidDevices call.
    /// </summary>
    public partial class PrintUtils
    {
        /// <summary>
        /// Runs lpstat through /bin/sh with grep keeping only lines that contain a colon, then
        /// keeps the name part of each "device for NAME: URI" line. Returns null on any failure and
        /// an empty array when no line matches.
        /// </summary>
        internal static string[] GetCupsPrinters()
        {
            string[] printersNames = null;
            try
            {
				var startInfo = new System.Diagnostics.ProcessStartInfo
				{
					FileName = "/bin/sh",
					Arguments = "-c \"lpstat -a -s | grep ':'\"", 
					UseShellExecute = false,
					CreateNoWindow = true,
					RedirectStandardOutput = true,
				};
				// Forcing the C locale keeps lpstat's wording untranslated, so the "device for"
				// prefix test below can match.
				startInfo.EnvironmentVariables["LC_ALL"] = "C";

				using (System.Diagnostics.Process process = new System.Diagnostics.Process {StartInfo = startInfo})
				{
					var printers = new System.Collections.Generic.List<string>();
					process.Start();
					// The whole output is read before WaitForExit, so a child process that fills
					// the redirected pipe cannot block while the parent waits.
					var output = process.StandardOutput.ReadToEnd();
					process.WaitForExit();
					printersNames = output.Split('\n');
					for(int i=0; i < printersNames.Length; i++)
					{
						var pname = printersNames[i].Trim();
						// Worked example: "device for Lbl: usb" drops its 11-character prefix to
						// become "Lbl: usb"; the colon is at index 3, so "Lbl" is added. A line
						// whose colon is at index 0 is skipped.
						if(pname.StartsWith("device for", StringComparison.Ordinal))
						{
							pname = pname.Substring(11);
							var di = pname.IndexOf(':');
							if(di > 0)
								printers.Add(pname.Substring(0, di));
						}
					}
					printersNames = printers.ToArray();
				}
			}
            catch
            {
                // Null rather than an empty array lets callers tell "query failed" from "no
                // printers".
                printersNames = null;
            }

            return printersNames;
        }

        /// <summary>
        /// These flags restrict the set to devices that are present and make it enumerate device
        /// interfaces of the given class GUID.
        /// </summary>
        private const int DIGCF_PRESENT = 2, DIGCF_DEVICEINTERFACE = 16;
        private static readonly Guid UsbPrintGuid = new Guid("28d78fad-5a12-11d1-ae5b-0000f803a8c2");

        /// <summary>Device interface paths of one class (SetupAPI).</summary>
        private static List<string> GetDevicePaths(Guid classGuid)
        {
            List<string> paths = new List<string>();
            IntPtr set = SetupDiGetClassDevs(ref classGuid, IntPtr.Zero, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
            // The try/finally releases the device information set even if a call inside the loop
            // throws.
            try
            {
                // The index keeps rising until SetupDiEnumDeviceInterfaces returns false, which
                // ends the walk; there is no fixed count.
                for (int i = 0; ; i++)
                {
                    DeviceInfoData data = new DeviceInfoData();
                    data.Size = System.Runtime.InteropServices.Marshal.SizeOf(data);
                    if (!SetupDiEnumDeviceInterfaces(set, IntPtr.Zero, ref classGuid, i, ref data)) break;
                    DeviceInterfaceDetail detail = new DeviceInterfaceDetail();
                    // The detail header size is the Win32 value (8 on 64-bit, 6 on 32-bit), not
                    // Marshal.SizeOf, which would also count the path buffer.
                    detail.Size = IntPtr.Size == 8 ? 8 : 6;
                    int required = 0;
                    SpDeviceInterfaceData info = new SpDeviceInterfaceData();
                    info.Size = System.Runtime.InteropServices.Marshal.SizeOf(info);
                    // An interface whose detail call fails is skipped, so the list can be shorter
                    // than the number of interfaces enumerated.
                    if (SetupDiGetDeviceInterfaceDetail(set, ref data, ref detail, System.Runtime.InteropServices.Marshal.SizeOf(detail), ref required, ref info))
                        paths.Add(detail.DevicePath);
                }
            }
            finally { SetupDiDestroyDeviceInfoList(set); }
            return paths;
        }

        internal static List<UsbDevice> GetUsbDeviceList()
        {
            List<UsbDevice> list = new List<UsbDevice>();
            int port = 0;
            // Port numbers start at 1 and follow the enumeration order, so they can change when
            // devices are added or removed; the path serves as both the first and second
            // constructor argument.
            foreach (string path in GetDevicePaths(UsbPrintGuid))
                list.Add(new UsbDevice(path, path, ++port));
            return list;
        }

        internal static List<string> GetHidDevicePaths()
        {
            Guid hid;
            // The class GUID comes from the HID library at run time rather than from a constant.
            HidD_GetHidGuid(out hid);
            return GetDevicePaths(hid);
        }

        /// <summary>The HID device's ids, product name, usages and report sizes; null when it cannot be opened.</summary>
        internal static HidDevice GetHidDevice(string devicePath)
        {
            // Access 0 only queries the device without reading or writing; share mode 3 allows
            // others to read and write; disposition 3 opens an existing device only.
            using (SafeFileHandle h = CreateFile(devicePath, 0, 3, IntPtr.Zero, 3, 0, IntPtr.Zero))
            {
                if (h.IsInvalid) return null;
                HiddAttributes attr = new HiddAttributes();
                attr.Size = System.Runtime.InteropServices.Marshal.SizeOf(attr);
                if (!HidD_GetAttributes(h, ref attr)) return null;
                System.Text.StringBuilder name = new System.Text.StringBuilder(256);
                // The length is given in bytes: 256 UTF-16 characters makes 512. Its result is not
                // checked, so the name can be empty.
                HidD_GetProductString(h, name, name.Capacity * 2);
                IntPtr pre;
                HidpCaps caps = new HidpCaps();
                // If preparsed data is unavailable, caps stays zeroed and the usages and report
                // sizes come out as 0. The data is freed as soon as the caps have been read.
                if (HidD_GetPreparsedData(h, out pre))
                {
                    HidP_GetCaps(pre, out caps);
                    HidD_FreePreparsedData(pre);
                }
                return new HidDevice(devicePath, attr.VendorId, attr.ProductId, name.ToString(), caps.UsagePage, caps.Usage, caps.OutputReportByteLength, caps.InputReportByteLength);
            }
        }
    }
}
