/*
 * Needs text with at least two '|'-separated parts and rebuilds it as newline-separated lines: a
 * cached header, the first part, "2", a second cached string, and then each remaining part. The
 * rebuilt text replaces the original before the base QR code encoder runs.
 */
using System;
using System.Text;
using Neodynamic.WPF;

/// <summary>
/// Builds a delimited message from pipe-separated text and encodes it as a QR code
/// </summary>
internal sealed class TextBarcodeBase : QrCodeBarcode {
    internal override void ResetElements() {
        char _DELIMITER = '\n';

        if (base.GetText() == null || base.GetText().Length == 0)
            throw new BarcodeException(10000);

        string[] parts = GetText().Split(new char[] { '|' });

        if (parts.Length < 2)
            throw new BarcodeException(11000);

        StringBuilder sb = new StringBuilder(StringTable.GetCachedString(-809532987));
        sb.Append(_DELIMITER);
        sb.Append(parts[0]);
        sb.Append(_DELIMITER);
        sb.Append('2');
        sb.Append(_DELIMITER);
        sb.Append(StringTable.GetCachedString(-809532973));
        for (int i = 1; i < parts.Length; i++) {
            sb.Append(_DELIMITER);
            sb.Append(parts[i]);
        }
        // For example, "A|B" becomes the header, A, 2, the second cached string and B, each on its
        // own line.
        base.SetText(sb.ToString());

        base.ResetElements();
    }
}
