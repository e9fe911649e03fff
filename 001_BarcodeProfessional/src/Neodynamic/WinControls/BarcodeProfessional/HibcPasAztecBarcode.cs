/*
 * Validates content for the inherited Aztec generator and builds the string it renders. SetContent
 * passes input through AppendCheckChar, accepts it if it matches any of four resource patterns,
 * and keeps it in a private field; on rejection it restores the previous value. RenderModules
 * prefixes a resource string, appends a computed check character and, when add-on is enabled,
 * wraps the result in an escape envelope. It then renders and, when guards are shown, sets the
 * label from a delimited copy.
 */
using System.Linq;
using System.Text;

namespace Neodynamic.WinControls.BarcodeProfessional
{
    internal sealed class HibcPasAztecBarcode : AztecCodeGenerator
    {
        /// <summary>
        /// True wraps the encoded text in the escape envelope and turns escape handling on before
        /// rendering.
        /// </summary>
        private bool addOnEnabled;
        private bool humanReadableEnabled = true;
        private string content = string.Empty;

        public HibcPasAztecBarcode()
        {
        }

        public bool IsHumanReadableEnabled()
        {
            return humanReadableEnabled;
        }

        public void SetHumanReadableEnabled(bool value)
        {
            humanReadableEnabled = value;
        }

        public bool IsAddOnEnabled()
        {
            return addOnEnabled;
        }

        public void SetAddOnEnabled(bool value)
        {
            addOnEnabled = value;
        }

        public override string GetContent()
        {
            return base.GetContent();
        }

        public override void SetContent(string value)
        {
            // The old value is kept so that rejected input leaves the stored content as it was.
            string previous = content;
            content = CheckCharCalculator.AppendCheckChar(value, ResourceStrings.GetString(-1988569857));
            if (BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569980)) || (BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569988)) || BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988570149)) || BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988570185))))
            {
                base.SetContent(content);
                return;
            }
            else
            {
                content = previous;
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }

        protected override void RenderModules()
        {
            System.Text.StringBuilder builder = new
            System.Text.StringBuilder(ResourceStrings.GetString(-1988569857));
            builder.Append(content);
            // The check character covers both the resource prefix and the stored content.
            builder.Append(CheckCharCalculator.ComputeCheckChar(builder.ToString()));
            base.SetContent(builder.ToString());
            if (IsAddOnEnabled())
            {
                string escape = ResourceStrings.GetString(-1988569916);
                string terminator = ResourceStrings.GetString(-1988569892);
                base.SetContent(ResourceStrings.GetString(-1988569880) + escape + ResourceStrings.GetString(-1988569866) + ResourceStrings.GetString(-1988569904) +
                    base.GetContent() + escape + terminator);
                SetUseEscapes(true);
            }

            base.RenderModules();
            if (GetShowGuards())
            {
                // After rendering, the base content is replaced by the delimited text so the label
                // can be derived from it.
                base.SetContent(ResourceStrings.GetString(-1988561258) + base.GetContent() + ResourceStrings.GetString(-1988561258));
                if (humanReadableEnabled)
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
