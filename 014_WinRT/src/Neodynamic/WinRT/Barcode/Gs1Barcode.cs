/*
 * Prepares GS1 content for the Code 128 base class and formats its human readable caption.
 * BuildSymbol rewrites Content according to its prefix and original length, appending a GS1 check
 * digit and inserting an 'È' separator where needed. It then calls the base BuildSymbol on the
 * rewritten content. When ShowGuard is true, it strips the separators and splits the text into
 * fixed groups through resource format strings, using add2 to know how many leading characters to
 * drop.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Neodynamic.WinRT.Barcode
{
	/// <summary>
	/// GS1 class implementation
	/// </summary>
	internal sealed class Gs1Barcode : Code128Barcode
	{
        /// <summary>
        /// Regex pattern that content must match to count as encodable.
        /// </summary>
        private static string EncodablePattern = ResourceStrings.GetString(1721531581);

        /// <summary>
        /// Verify code string format
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public override bool IsEncodable(string code)
		{
			return Regex.IsMatch(code, Gs1Barcode.EncodablePattern);
		}

		/// <summary>
		/// Build the symbol and its human readable text
		/// </summary>
		protected override void BuildSymbol()
		{
			string hri;
			// The length is taken before any change to the content, so the checks below use the
			// length as given.
			int len = Content().Length;
			bool add2 = false;

			//add the check digit to codes with these prefixes
			if ((Content().StartsWith(ResourceStrings.GetString(1721528771)) || Content().StartsWith(ResourceStrings.GetString(1721501173)) ||
                Content().StartsWith(ResourceStrings.GetString(1721501164)) || Content().StartsWith(ResourceStrings.GetString(1721501159)) ||
                Content().StartsWith(ResourceStrings.GetString(1721501086))) && (len == 21 || len == 25)) {
				// Codes with one of five prefixes and 21 or 25 characters get a GS1 check digit
				// appended, making 22 or 26, the lengths the caption code expects.
				Content(Content() + BarcodeBase.Gs1CheckDigit(Content()).ToString());
			}
			else if (Content().StartsWith(ResourceStrings.GetString(1721501065)))
            {

                // With this prefix and 29 characters, the 'È' separator goes after the first
                // eight, and a check digit over the 21 characters from index 8 is appended, so the
                // caption text without separators is 30 long.
                if (len == 29)
                {
					Content(Content().Substring(0,8) + 'È' + Content().Substring(8) + BarcodeBase.Gs1CheckDigit(Content().Substring(8)).ToString());
                }
                else if (len == 33)
                {
                    // For 33 characters, the two characters at index 8 and the two at index 12
                    // decide whether the separator follows the first 12 or the first 8 characters;
                    // add2 records a split after 12 for the caption code.
                    string c1 = Content().Substring(8, 2);
                    string c2 = Content().Substring(12, 2);
                    if (c1 != ResourceStrings.GetString(1721501173) && c1 != ResourceStrings.GetString(1721501164))
                    {
						// Check digit over the 21 characters from index 12, giving 34 caption
						// characters.
						Content(Content().Substring(0, 12) + 'È' + Content().Substring(12) + BarcodeBase.Gs1CheckDigit(Content().Substring(12)).ToString());
                        add2 = true;
                    }
                    else if (c2 == ResourceStrings.GetString(1721501173) || c2 == ResourceStrings.GetString(1721501164) || c2 == ResourceStrings.GetString(1721501159) || c2 == ResourceStrings.GetString(1721501086))
                    {
						Content(Content().Substring(0, 12) + 'È' + Content().Substring(12) + BarcodeBase.Gs1CheckDigit(Content().Substring(12)).ToString());
                        add2 = true;
                    }
                    else
                    {
						Content(Content().Substring(0, 8) + 'È' + Content().Substring(8) + BarcodeBase.Gs1CheckDigit(Content().Substring(8)).ToString());
                    }
                }
                else
                {
					// Other lengths get the separator after eight characters and no check digit.
					Content(Content().Substring(0, 8) + 'È' + Content().Substring(8));
                }
                
			}
            else
            {
                Content(Content());
            }

			base.BuildSymbol();

            if (ShowGuard())
			{
                // The caption text is the content with every 'È' removed.
                hri = Content().Replace('È'.ToString(), string.Empty);

                if (hri.StartsWith(ResourceStrings.GetString(1721528771)) || hri.StartsWith(ResourceStrings.GetString(1721501173)) ||
                    hri.StartsWith(ResourceStrings.GetString(1721501164)) || hri.StartsWith(ResourceStrings.GetString(1721501159)) ||
                    hri.StartsWith(ResourceStrings.GetString(1721501086)) ) {

                    // 22 characters split into five groups of four and a last group of two; any
                    // other length gives six groups of four and the rest.
                    if(hri.Length == 22)
                    {
						DisplayText = string.Format(ResourceStrings.GetString(1721501059), hri.Substring(0, 4), hri.Substring(4, 4),
							hri.Substring(8, 4), hri.Substring(12, 4), hri.Substring(16, 4), hri.Substring(20));
					}
                    else
                    {
						DisplayText = string.Format(ResourceStrings.GetString(1721501089), hri.Substring(0, 4), hri.Substring(4, 4),
							hri.Substring(8, 4), hri.Substring(12, 4), hri.Substring(16, 4), hri.Substring(20, 4), hri.Substring(24));
					}
					
                }else
                {
					// The 29-character case arrives here with 30 characters; when the two
					// characters at index 8 match the first prefix, the text splits into 3, 5,
					// five groups of 4 and a final 2; otherwise the first eight are dropped and
					// the remaining 22 are grouped.
					if (hri.Length == 30) {
                        if(hri.Substring(8, 2) == ResourceStrings.GetString(1721528771))
                        {
							DisplayText = string.Format(ResourceStrings.GetString(1721500739), hri.Substring(0, 3), hri.Substring(3, 5),
								hri.Substring(8, 4), hri.Substring(12, 4), hri.Substring(16, 4), hri.Substring(20, 4),
								hri.Substring(24, 4), hri.Substring(28));
						}
                        else
                        {
							hri = hri.Substring(8);
							DisplayText = string.Format(ResourceStrings.GetString(1721501059), hri.Substring(0, 4), hri.Substring(4, 4),
							hri.Substring(8, 4), hri.Substring(12, 4), hri.Substring(16, 4), hri.Substring(20));
						}
						
					}
					else
                    {
                        // The leading 12 or 8 characters, matching where the separator went, are
                        // dropped before grouping; a 33-character code with add2 keeps 34 - 12 =
                        // 22, and without it 34 - 8 = 26.
                        if(add2)
                        {
							hri = hri.Substring(12);
						}
                        else
                        {
							hri = hri.Substring(8);
						}

						if (hri.Length == 22)
						{
							DisplayText = string.Format(ResourceStrings.GetString(1721501059), hri.Substring(0, 4), hri.Substring(4, 4),
							hri.Substring(8, 4), hri.Substring(12, 4), hri.Substring(16, 4), hri.Substring(20));
						}
						else
						{
							DisplayText = string.Format(ResourceStrings.GetString(1721501089), hri.Substring(0, 4), hri.Substring(4, 4),
							hri.Substring(8, 4), hri.Substring(12, 4), hri.Substring(16, 4), hri.Substring(20, 4), hri.Substring(24));
						}

					}
					
				}
				((BarcodeBase)this).Caption(DisplayText);
			}
		}

	}
}
