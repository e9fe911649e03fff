/*
 * Prepares the content for the inherited QR symbol before drawing. When binary mode is on, the
 * content's AI sequence is validated first. If guards are shown and no label is set, the label
 * gets a parenthesized form of the content. Escapes are then turned on and the content is replaced
 * by its expanded form behind a resource prefix.
 */
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class BinaryImageBarcode : QRCodeSymbol
    {
        private bool binaryMode;

        public bool IsBinaryMode()
        {
            return binaryMode;
        }

        public void SetBinaryMode(bool value)
        {
            binaryMode = value;
        }

        protected override void DrawModules()
        {
            if (IsBinaryMode())
            {
                Gs1128Barcode.ValidateAiSequence(GetContent());
            }

            if (GetShowGuards() && string.IsNullOrEmpty(GetLabel()))
            {
                SetLabel(Gs1128Barcode.ToParenthesizedAi(GetContent()));
            }

            SetEscapeEnabled(true);
            string expanded = Gs1128Barcode.ExpandAiString(GetContent());
            // Each 'È' in the expanded text becomes the group separator U+001D, and the resource
            // prefix is placed in front. SetContent stores this encoded text as the content that
            // base.DrawModules draws.
            SetContent(ResourceStrings.GetString(-1988571924) + expanded.Replace('È', '\u001D'));
            base.DrawModules();
        }
    }
}
