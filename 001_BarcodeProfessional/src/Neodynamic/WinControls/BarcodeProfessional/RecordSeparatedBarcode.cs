/*
 * Rewrites '|'-separated content as newline-separated text for the inherited QR symbol, only while
 * the base ResetShapes runs, and then restores the original content. The rewritten text is a
 * resource header, the first field, the digit '2', a second resource string, and then each
 * remaining field on its own line.
 */
using System.Linq;
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class RecordSeparatedBarcode : QRCodeSymbol
    {
        internal override void ResetShapes()
        {
            if (GetContent() == null || GetContent().Length == 0)
            {
                throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
            }

            char separator = '\n';
            string[] fields = GetContent().Split(new char[] {
                '|'
            });
            // At least one '|' is required; content without one is rejected with CODE_NOT_VALID.
            if (fields.Length < 2)
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }

            System.Text.StringBuilder builder = new
            System.Text.StringBuilder(ResourceStrings.GetString(-1988572922));
            builder.Append(separator);
            builder.Append(fields[0]);
            builder.Append(separator);
            builder.Append('2');
            builder.Append(separator);
            builder.Append(ResourceStrings.GetString(-1988572916));
            for (int i = 1; i < fields.Length; i++)
            {
                builder.Append(separator);
                builder.Append(fields[i]);
            }

            string original = GetContent();
            base.SetContent(builder.ToString());
            // The finally block restores the original content even when the base build throws, so
            // the rewritten text never remains as the content.
            try
            {
                base.ResetShapes();
            }
            finally
            {
                base.SetContent(original);
            }
        }
    }
}
