/*
 * Validates content for the inherited Code39Barcode and builds the string it draws. SetContent
 * passes input through AppendCheckChar with a resource string, accepts it if it matches any of
 * four resource patterns, and stores it in a private field. BuildBars puts that same resource
 * string in front of the stored field and appends a computed check character. It then hands the
 * result to the base for drawing and, when guards are shown, sets the label.
 */
using System.Linq;
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class PlainBarcode : Code39Barcode
    {
        private bool humanTextVisible = true;
        /// <summary>
        /// Keeps the accepted input. BuildBars rebuilds the drawn text from this field on every
        /// call instead of reading the base content.
        /// </summary>
        private string content = string.Empty;

        public PlainBarcode()
        {
        }

        public bool IsHumanTextVisible()
        {
            return humanTextVisible;
        }

        public void SetHumanTextVisible(bool value)
        {
            humanTextVisible = value;
        }

        public override string GetContent()
        {
            return base.GetContent();
        }

        public override void SetContent(string value)
        {
            // The input needs a match with any one of the four patterns; otherwise CODE_NOT_VALID
            // is thrown.
            content = CheckCharCalculator.AppendCheckChar(value, ResourceStrings.GetString(-1988569857));
            if (BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569980)) || (BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569988)) || BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988570149)) || BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988570185))))
            {
                base.SetContent(content);
                return;
            }
            else
            {
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }

        protected override void BuildBars()
        {
            // Inversion and table use are switched off on every build, before the base draws.
            SetInverted(false);
            SetUseTable(false);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(ResourceStrings.GetString(-1988569857));
            builder.Append(content);
            // The check character is computed over the resource prefix plus the stored content.
            builder.Append(CheckCharCalculator.ComputeCheckChar(builder.ToString()));
            base.SetContent(builder.ToString());
            base.BuildBars();
            if (GetShowGuards())
            {
                if (humanTextVisible)
                {
                    SetLabel(CheckCharCalculator.StripMarkers(base.GetContent()));
                }
                else
                {
                    SetLabel(base.GetContent());
                }
            }
        }
    }
}
