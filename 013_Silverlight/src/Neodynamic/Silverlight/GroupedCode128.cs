/*
 * A Code 128 encoder set to subset C with checksum on. It accepts only codes that match a stored
 * pattern, and when the code is displayed it splits the text into groups of 2, 2 and 6 characters
 * and the rest, joined by a stored separator.
 */
using System;
namespace Neodynamic.Silverlight {
	
	//Common Code 128 Encoder
	sealed class GroupedCode128 : ChecksumBarcodeBase {
		
		string code = string.Empty;

		public GroupedCode128() {
			
			// set default values
			AddChecksum(true);
			SetSubset(Code128.C);
		}

		public override string Code () {
			return base.Code();
		}

		public override void Code (string value) {
			if (BarcodeBase.IsMatch(value, StringTable.Get(1554882377))) {
				// The raw value is kept in the field so that Compose groups exactly what the
				// caller passed.
				code = value;
				base.Code(value);
			} else {
				throw new Exception (StringTable.Get(1554880685));
			}
		}

		protected override void Compose () {
			base.Compose ();
			string part1;
			string part2;

			if (DisplayCode()) {
				part1 = code.Substring (0, 2);
				part2 = code.Substring (2, 2);
				
				// For a 16-character code the groups are characters 0–1, 2–3, 4–9 and 10–15.
				string part3 = code.Substring (4, 6);
				string part4 = code.Substring (10);

				SetDisplayText (part1 + StringTable.Get(1554889377) + part2 + StringTable.Get(1554889377) + part3 + StringTable.Get(1554889377) + part4);

			}
		}
	}
}
