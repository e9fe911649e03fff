using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Xml.Serialization;
using Neodynamic.ReportingServices.Barcode;

namespace Neodynamic.ReportingServices.Barcode
{
    /// <summary>
    /// HIBC barcode encoder.
    /// </summary>
    internal sealed class SpecialTextBarcode : CodablockFEncoder 
    {
        private bool humanReadable = true;
        private string content = String.Empty;
        /// <summary>
        /// Creates a new HIBC barcode encoder.
        /// </summary>
        public SpecialTextBarcode() : base()
        {
        }
        /// <summary>
        /// Gets whether the human readable text is cleaned of special characters.
        /// </summary>
        public bool IsHumanReadable() {
            var value = humanReadable;
            return (value);
        }
        /// <summary>
        /// Sets whether the human readable text is cleaned of special characters.
        /// </summary>
        /// <param name="value">The new setting.</param>
        public void SetHumanReadable(bool value) {
            humanReadable = value;
        }
        /// <summary>
        /// Gets the text to encode.
        /// </summary>
        [SpecialNameAttribute()]
        public override String GetText() {
            var text = base.GetText();
            return (text);
        }
        /// <summary>
        /// Sets the text to encode after validating it against the HIBC formats.
        /// </summary>
        /// <param name="value">The text to encode.</param>
        [SpecialNameAttribute()]
        public override void SetText(String value) {
            // The stored content is the input after Code39Checksum.AppendCheckChar with "+", and
            // every pattern below is matched against that result rather than the raw value.
            content = Code39Checksum.AppendCheckChar(value, "+");
            // Three accepted shapes: a single code ending in one digit, a quantity#date#item form,
            // or the single code followed by "/" and the quantity#date#item form with optional S,
            // 16D, 14D and Q parts.
            if (BarcodeEncoder.IsMatchPattern(content, @"^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}$") ||
                BarcodeEncoder.IsMatchPattern(content, @"^(0|\d{2}|\d{5})#(0|7|\d{4}|\d{5}|((2|3)\d{6})|5\d{5}|6\d{7}|4\d{8})#((\-|\-[A-Z0-9\-\.\s\$/\+%])|([A-Z0-9]{1,18}|[A-Z0-9]{1,18}[A-Z0-9\-\.\s\$/\+%]))$") ||
                BarcodeEncoder.IsMatchPattern(content, @"^[A-Z]{1}[A-Z0-9]{3}[A-Z0-9]{1,18}[0-9]{1}/(0|\d{2}|\d{5})#(0|7|\d{4}|\d{5}|((2|3)\d{6})|5\d{5}|6\d{7}|4\d{8})#(\-|[A-Z0-9]{1,18})((/S[A-Z0-9]{1,18})?(/16D\d{8})?(/14D\d{8})?(/Q\d{1,5})?)?$")) 
            { 
                base.SetText(content);
            }
            else
            {
                // Input matching none of the three shapes is rejected here, so BuildRows only ever
                // sees content that passed one of them.
                throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
            }
        }
        /// <summary>
        /// Builds the HIBC data and lets the base encoder render it.
        /// </summary>
        protected override void BuildRows() {
            var sb = new System.Text.StringBuilder();
            //Add the '+' for the label
            sb.Append('+');
            //Construct the HIBC schema
            //Format = LIC + "/" + PCID + "#" + UOM + "#" + ProdID
            //LIC + "/" + PCID + "#" + UOM + "#" + BATCHN + "/" + SL + "/" + CNO + "/" + EXP + "/" + Q
            if(content.Contains("#")) {
                String data;
                var slashIndex = content.IndexOf("/");
                // A missing slash, or one in the last position, means the whole content is treated
                // as the quantity#date#item part.
                if (slashIndex == -1 || slashIndex == content.Length - 1)
                    data = content;
                else
                {
                    // The text up to and including the first slash goes into the output unchanged;
                    // only the text after it is split on '#'.
                    data = content.Substring(slashIndex + 1);

                    // Add begining of string
                    sb.Append(content, 0, slashIndex + 1);
                }

                // The patterns guarantee two '#' marks here, so parts always has three entries.
                string[] parts = data.Split('#');
                string quantity = parts[0];
                
                if (quantity != "0")
                {
                    sb.Append("$$");
                    // The digit tells the quantity length: 8 for two digits, 9 otherwise (the
                    // pattern allows only two or five).
                    sb.Append(quantity.Length == 2 ? 8 : 9);
                    sb.Append(quantity);
                }

                String dateField = parts[1];
                if (dateField != "0")
                {
                    // "$$" is written once: the quantity branch has already added it, and an item
                    // starting with "-" leaves it out.
                    if(quantity == "0" && !parts[2].StartsWith("-")) {
                        sb.Append("$$");
                    }
                    sb.Append(dateField);
                }

                String item = parts[2];
                String suffix = "";
                if(item.IndexOf('/') > 0)
                {
                    // Only a slash after the first character splits off the trailing parts, which
                    // are appended unchanged after the item.
                    suffix = item.Substring(item.IndexOf('/'));
                    item = item.Substring(0, item.IndexOf('/'));
                }

                if (item.StartsWith("-"))
                {
                    // An item of "-" alone adds nothing; "-X" adds only X.
                    if (item.Length == 2)
                    {
                        sb.Append(item[1]);
                    }
                }
                else {
                    if (quantity == "0" && dateField == "0")
                    {
                        sb.Append('$');
                        if (item.StartsWith("SN"))
                        {
                            sb.Append('+');
                        }
                    }
                    else if (item.StartsWith("SN"))
                    {
                        // With a quantity or date present, the "+" goes right after the last '$'
                        // written so far, ahead of the quantity or date digits.
                        sb.Insert(sb.ToString().LastIndexOf("$") + 1, '+');
                    }
                    if (item.StartsWith("SN"))
                    {
                        // The leading "SN" is dropped from the output because the "+" already
                        // marks it.
                        BuilderHelper.AppendFrom(sb, item, 2);
                    }
                    else
                    {
                        sb.Append(item);
                    }
                }
                sb.Append(suffix);
            }
            else
            {
                //Cat. B, Format = LIC + "/" + PCID
                sb.Append(content);
            }
            //Add the Check character
            sb.Append((Code39Checksum.ComputeCheckChar(sb.ToString())));
            base.SetText(sb.ToString());

            //let the superclass do the job
            base.BuildRows();

            //add start/stop characters
            if (GetShowCheck())
            {
                // The "*" start and stop marks are added only when GetShowCheck() is true, after
                // the rows have been built.
                base.SetText("*" + base.GetText() + "*");
                //include HRC if any
                if (humanReadable)
                {
                    SetResult(Code39Checksum.ReplaceSpecialChars(base.GetText()));
                }
                else
                {
                    SetResult(base.GetText());
                }
            }


        }
    }
}
