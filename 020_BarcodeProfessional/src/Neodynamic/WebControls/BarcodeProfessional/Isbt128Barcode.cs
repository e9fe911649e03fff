/*
 * Checks a value against the pattern chosen by the current Isbt128DataStructure, using the enum's
 * integer value as an index into three parallel static tables: prefixes, patterns and
 * hasCheckDigit. At draw time it writes the prefixed text to the Code128 base, computes a mod-37
 * check character where the table asks for one, and sets the display text. Validation reads the
 * structure set at that moment, so SetDataStructure should come before SetValueText. DrawBars
 * reuses the dataText stored by validation. DS023 is checked as a counted list of sub-items, each
 * matched against a pattern found through its own prefix.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Neodynamic.WebControls.BarcodeProfessional
{    
    internal sealed class Isbt128Barcode : Code128Barcode
    {
		/// <summary>
		/// Indexed by the data structure value, parallel to prefixes and patterns (23 entries each).
		/// </summary>
		static internal bool[] hasCheckDigit = { false, true, false, true, false, false, false, false, false, false, true, true, false, false, true, true, false, false, false, false, false, false, false };
		// DataIdentifiers
		static internal string[] prefixes = { "00", "01", "02", "10", "11", "13", "15", "17", "20", "21", "22", "240", "241", "250", "251", "30", "37", "90", "91", "92", "93", "=&", "&" };
		//Pattern Codification
		static internal string[] patterns = { "(^\\d{18}$)", "(^(\\d{1}|\\d{14})$)", "(^(\\d{1}|\\d{14})\\d{14}$)", "([!-~]{1,20})", "([!-~]{1,20})", "(^(\\d{1}|\\d{6}(\\d{2})?)$)", "(^(\\d{1}|\\d{6}(\\d{2})?)$)", "(^(\\d{1}|\\d{6}(\\d{2})?)$)", "(^(\\d{2})$)", "([!-~]{1,20})", "(^[!\"%-?A-Z_a-z]{1,6}$)", "([!-~]{1,30})", "([!-~]{1,30})", "([!-~]{1,6})", "([!-~]{1,6})", "(^\\d{1,8}$)", "(^\\d{1,8}$)", "([!-~]{1,30})", "([!-~]{1,90})", "([!-~]{1,90})", "([!-~]{1,90})", "([!-~]{1,30})", "([!-~]{1,30})" };            
        
        private Isbt128DataStructure dataStructure;
        /// <summary>
        /// Empty until DrawBars computes it for a structure flagged in hasCheckDigit.
        /// </summary>
        private string checkCharacter = string.Empty;
        private string dataText = string.Empty;

        public Isbt128Barcode()
            : base()
        {
        }

        static internal string ComputeCheckCharacter(string data)
        {
            int msb = 0;
            int i, j;
            int val = 0;

            i = 0;
            bool isDigit;
            bool isUpperCase = false;

            string sb = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ*";

            for (j = 0; j < data.Length; j++)
            {
                // The cast keeps only the low 8 bits of the char; characters outside 0-9 and A-Z
                // are skipped.
                msb = (byte)data[j];

                isDigit = (msb >= 48 && msb <= 57);
                isUpperCase = (msb >= 65 && msb <= 90);
                if (isDigit || isUpperCase)
                {
                    if (isDigit)
                        i = msb - 48;

                    else
                        i = msb - 65 + 10;

                    // Digits count 0-9 and letters 10-35. For "A": val = (0+10)*2 % 37 = 20, then
                    // i = (38-20) % 37 = 18, giving 'I'. For "1": val = 2, i = 36, giving '*'.
                    val = (val + i) * 2 % 37;
                }


            }

            // val is 0..36, so i is 0..36 and indexes the 37-character ISO 7064 Mod 37-2 table.
            i = (38 - val) % 37;

            return sb[i].ToString();
        }

        public Isbt128DataStructure GetDataStructure()
        {
            return dataStructure;
        }

        public void SetDataStructure(Isbt128DataStructure e)
        {
            dataStructure = e;
        }

        public override string GetValueText()
        {
            return base.GetValueText();
        }

        public override void SetValueText(string value)
        {
            // Values outside 0 to 22 would index past the 23-entry tables.
            int structureIndex = (int)dataStructure;

            string prefix = prefixes[structureIndex];
            string data = null;

            // The prefix is optional: with prefix "10", both "10ABC" and "ABC" give "ABC".
            if (value.StartsWith(prefix))
            {
                data = value.Substring(prefix.Length);

            }
            else
            {
                data = value;
            }

            //verifying special case of the ISBT21.
            if (structureIndex == (int)Isbt128DataStructure.DS023)
            {
                int itemCount = 0;
                try
                {
                    // Data shorter than two characters or not numeric leaves itemCount at 0, and
                    // the next check throws.
                    itemCount = int.Parse(data.Substring(0, 2));

                }
                catch
                {
                }

                if (itemCount <= 0)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                ArrayList items = new ArrayList();
                // The sub-item list starts at index 5 and must open with '=' or '&'.
                string content = data.Substring(5);
                if (!(content[0] == (char)61 || content[0] == (char)38))
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                // Splitting on '=' and then on '&' makes "=a&b=c" into three items, a, b and c,
                // which must equal the parsed count.
                string[] parts = content.Substring(1).Split(new char[] { '=' });

                for (int i = 0; i < parts.Length; i++)
                {
                    items.AddRange(parts[i].Split(new char[] { '&' }));
                }
                

                if (items.Count != itemCount)
                    throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                int position = -1;
                string itemData = null;

                foreach (object o in items)
                {
                    position = content.IndexOf(o.ToString());

                    // An item found at index 0, or not found, is rejected; an empty item is found
                    // at 0.
                    if (position < 1)
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                    if ("&=".IndexOf(content[position]) >= 0)
                    {
                        itemData = o.ToString();
                        position = 0;
                    }
                    else
                    {
                        // The character before the item and the item's first character form a
                        // two-character key looked up in prefixes; a result below 1 is rejected,
                        // and the rest of the item is checked against that pattern.
                        position = BarcodeSymbology.FindIndex(prefixes, content.Substring(position - 1, 2));
                        if (position < 1)
                            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

                        itemData = o.ToString().Substring(1);
                    }

                    if (!BarcodeSymbology.IsMatchPattern(itemData, patterns[position]))
                        throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
                }


                // DS023 stores the whole value, prefix included, so DrawBars passes it on
                // unchanged.
                dataText = value;
                base.SetValueText(value);
                return;
            }

            //verifying for the rest of DI
            bool isValid = BarcodeSymbology.IsMatchPattern(data, patterns[structureIndex]);
            if (isValid)
            {
                // Other structures store the data without the prefix, and DrawBars adds the prefix
                // back.
                dataText = data;
                base.SetValueText(data);
                return;
            }


            throw new BarcodeException(BarcodeException.CODE_NOT_VALID);

        }

        protected override void DrawBars()
        {
            int structureIndex = (int)dataStructure;

            // Indices 1, 3, 10, 11, 14 and 15 are flagged.
            if (hasCheckDigit[structureIndex])
            {
                string checkedData = dataText;
                if (dataStructure == default(Isbt128DataStructure))
                    checkedData = dataText.Substring(0, dataText.Length - 2);

                checkCharacter = ComputeCheckCharacter(checkedData);
            }

            if (structureIndex == (int)Isbt128DataStructure.DS023)
                base.SetValueText(dataText);
            else
                base.SetValueText(prefixes[structureIndex] + dataText);

            // The base draws only after its text is replaced with the prefixed form.
            base.DrawBars();

            if (GetShowChecksum())
            {
                string format = "({0})";

                if (dataStructure == default(Isbt128DataStructure))
                {
                    format = "({0}{1}  {2}{3}{4})";
                    string fullText = dataText + checkCharacter;
                    // For an 18-digit value "123456789012345678", this shows "(1234567
                    // 890123456)", using characters 0 to 15 only.
                    SetCustomText(string.Format(format, fullText.Substring(0, 5), fullText.Substring(5, 2), fullText.Substring(7, 6), fullText.Substring(13, 2), fullText.Substring(15, 1)));
                    return;
                }

                // Flagged structures show "data [check]"; the others show the data in parentheses.
                if (hasCheckDigit[structureIndex])
                {
                    format = "{0} [{1}]";
                    SetCustomText(string.Format(format, dataText, checkCharacter));

                }
                else
                    SetCustomText(string.Format(format, dataText + checkCharacter));

            }

        }



    }
}
