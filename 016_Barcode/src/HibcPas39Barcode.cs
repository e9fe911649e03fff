// HIBC PAS Code 39: part 001's PlainBarcode (the class its engine builds for this symbology), ported onto
// this part's Code39Barcode under the name RenderOptions.Build calls it by.
using System.Linq;
using System.Text;
namespace Neodynamic.SDK.Barcode;

    internal sealed class HibcPas39Barcode : Code39Barcode
    {
        /// <summary>
        /// When GetDisplayCode is on, this flag decides whether the result is the ToHumanReadable
        /// form of the encoded text or the raw encoded text.
        /// </summary>
        private bool humanTextVisible = true;
        /// <summary>
        /// Holds the accepted input, because Encode overwrites the base text and rebuilds from this
        /// value on every call.
        /// </summary>
        private string content = string.Empty;

        public HibcPas39Barcode()
        {
        }

        public bool GetHumanReadable()
        {
            return humanTextVisible;
        }

        public void SetHumanReadable(bool value)
        {
            humanTextVisible = value;
        }

        public override string GetText()
        {
            return base.GetText();
        }

        public override void SetText(string value)
        {
            // The input goes through AppendCheckCharacter and must match at least one of four
            // patterns. Otherwise BarcodeException 11000 is thrown and the base text stays
            // unchanged.
            content = Code39Utility.AppendCheckCharacter(value, ResourceStrings.GetString(-1988569857));
            if (BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569980)) || (BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988569988)) || BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988570149)) || BarcodeBase.IsMatchPattern(content, ResourceStrings.GetString(-1988570185))))
            {
                base.SetText(content);
                return;
            }
            else
            {
                throw new BarcodeException(11000);
            }
        }

        protected override void Encode()
        {
            SetShowText(false);
            SetFullAsciiMode(false);
            // The prefix string and content are joined, and a check character computed over both
            // is appended. The result is set as the base text before base.Encode, so the prefix
            // and check character are drawn.
            System.Text.StringBuilder builder = new System.Text.StringBuilder(ResourceStrings.GetString(-1988569857));
            builder.Append(content);
            builder.Append(Code39Utility.ComputeCheckCharacter(builder.ToString()));
            base.SetText(builder.ToString());
            base.Encode();
            if (GetDisplayCode())
            {
                if (humanTextVisible)
                {
                    SetResult(Code39Utility.ToHumanReadable(base.GetText()));
                }
                else
                {
                    SetResult(base.GetText());
                }
            }
        }
    }
