/*
 * Prepares the content for the inherited Data Matrix build. When force-encode is on, the content's
 * AI sequence is validated first. If guards are shown and no label is set, the label gets a
 * parenthesized form of the content. Escapes are then turned on and the content is stored
 * expanded, behind a resource prefix.
 */
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class ImageEncodedBarcode : DataMatrixBarcode
    {
        private bool forceEncode;

        public bool IsForceEncode()
        {
            return forceEncode;
        }

        public void SetForceEncode(bool value)
        {
            forceEncode = value;
        }

        protected override void BuildElements()
        {
            if (IsForceEncode())
            {
                Gs1128Barcode.ValidateAiSequence(GetContent());
            }

            if (GetShowGuards() && string.IsNullOrEmpty(GetLabel()))
            {
                SetLabel(Gs1128Barcode.ToParenthesizedAi(GetContent()));
            }

            SetEscapesEnabled(true);
            string expanded = Gs1128Barcode.ExpandAiString(GetContent());
            // Each 'È' is replaced by the same resource string used as the leading prefix, not by
            // a single control character.
            SetContent(ResourceStrings.GetString(-1988571924) + expanded.Replace('È'.ToString(), ResourceStrings.GetString(-1988571924)));
            base.BuildElements();
        }
    }
}
