using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Neodynamic.WinRT.Barcode
{
    /// <summary>
    /// Interleaved 2 of 5 class implementation
    /// </summary>
    internal sealed class Interleaved2Of5Barcode : PostalBarcode
    {
        /// <summary>
        /// Gets the code string value
        /// </summary>
        public override string Content()
        {
            return base.Content();
        }

        /// <summary>
        /// Sets the code string value
        /// </summary>
        public override void Content(string value)
        {
            // Values not matching the pattern are rejected here, before any encoding.
            if(Regex.IsMatch(value, ResourceStrings.GetString(1721526948)))
			{
				base.Content(value);
			}
			else
			{
				throw new Exception(ResourceStrings.GetString(1721530412));
			}
        }
        
        /// <summary>
		/// Calculate the code data
		/// </summary>
		protected override void EncodeDigitPairs()
		{
			string strScan = Content();

			//append the check digit
			try
			{
				int i = BarcodeBase.CheckDigitSum(strScan);
				// The check digit is added before pairing, so the payload plus this digit must
				// have an even length for the pairs below.
				strScan += i.ToString();

			}
			catch (Exception ex)
			{
				throw ex;
			}
			
            
			AppendPattern(ResourceStrings.GetString(1721526634), ResourceStrings.GetString(1721521595));
			
            string firstPattern;
            string secondPattern;

			int j;
			for (j = 0; j < strScan.Length; j += 2) {

				//a string contains data that will identify the type of bars to be drawn.
				firstPattern = digitPatterns[strScan[j]];
				// Digits are taken two at a time: the first is drawn as bars and the second as
				// spaces, interleaved one element at a time over five elements.
				secondPattern = digitPatterns[strScan[j + 1]];

				for (int k = 0; k < 5; k++) {

					AppendPattern(firstPattern[k].ToString(), ResourceStrings.GetString(1721519637));
					AppendPattern(secondPattern[k].ToString(), ResourceStrings.GetString(1721526631));
                    
				}//end-for

			}//end-for

			AppendPattern(ResourceStrings.GetString(1721526559), ResourceStrings.GetString(1721521537));

			if (ShowGuard())
            {
				// The readable text splits after the eleventh character, so the scanned string
				// must be at least eleven long.
				Caption(strScan.Substring(0, 11) + ResourceStrings.GetString(1721519150) + strScan.Substring(11));
            }
        }

    }
}
