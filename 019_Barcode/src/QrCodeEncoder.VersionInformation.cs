using System;
using System.Text;

    /// <summary>
    /// The version-information writer that BuildModules calls; this piece of the class is not in
    /// the sources (the finder and alignment writers it calls are in QrSegmentEncoder).
    /// </summary>
    internal partial class QrCodeEncoder
    {
        /// <summary>The version BuildModules starts from.</summary>
        private int requestedVersion;

        /// <summary>
        /// The 18 version-information bits of versions 7 to 40, most significant first: the version
        /// in six bits followed by the remainder of the (18,6) BCH code with generator 0x1F25.
        /// </summary>
        private string GetVersionInformation(int version)
        {
            int remainder = version << 12;
            for (int bit = 17; bit >= 12; bit--)
            {
                if ((remainder & (1 << bit)) != 0)
                {
                    remainder ^= 0x1F25 << (bit - 12);
                }
            }
            return Convert.ToString((version << 12) | remainder, 2).PadLeft(18, '0');
        }
    }
