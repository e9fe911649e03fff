/*
 * Encodes a number as one bar-and-space width pattern. It enumerates every valid width combination
 * in a fixed order and keeps the one whose position equals the number. ResetBarCollection
 * validates the text, and Encode seeds the width arrays and starts the mutual recursion of
 * PlaceBar and PlaceSpace. That recursion counts each finished combination in currentIndex, and
 * AppendIfTarget writes the matching widths into pattern.
 */
using System.Text;
namespace Neodynamic.WebControls.BarcodeProfessional {
	internal sealed class CombinationEncoder : BarcodeSymbology {
		private long currentIndex;
		private long targetValue;
		private int[] barWidths = new int[11];
		private int[] spaceWidths = new int[11];
		private StringBuilder pattern = new StringBuilder();
		public int ModuleCount = 5;
		private static string validPattern = ResourceStrings.GetString(2108214162);
		internal override void ResetBarCollection() {
			if (GetValueText() == null || GetValueText().Length == 0) {
				throw new BarcodeException(10000);
			}
			if (!BarcodeSymbology.IsMatchPattern(GetValueText(), validPattern)) {
				throw new BarcodeException(11000);
			}
			// Allows at most seven characters and at most 7742862; Encode applies the tighter
			// limit for ModuleCount, and a ModuleCount outside 3 to 8 gets no further limit.
			if (GetValueText().Length > 7 || int.Parse(GetValueText()) > 7742862) {
				throw new BarcodeException(11000);
			}
			base.ResetBarCollection();
			this.Encode();
		}

		protected void Encode() {
			string data = GetValueText();
			targetValue = long.Parse(data);
			switch (ModuleCount) {
			case 3:
				if (targetValue > 26L) {
					throw new BarcodeException(11000);
				}
				break;
			case 4:
				if (targetValue > 292L) {
					throw new BarcodeException(11000);
				}
				break;
			case 5:
				if (targetValue > 3493L) {
					throw new BarcodeException(11000);
				}
				break;
			case 6:
				if (targetValue > 44072L) {
					throw new BarcodeException(11000);
				}
				break;
			case 7:
				if (targetValue > 576688L) {
					throw new BarcodeException(11000);
				}
				break;
			case 8:
				if (targetValue > 7742862L) {
					throw new BarcodeException(11000);
				}
				break;
			}
			for (int i = 0; i < 11; i++) {
				spaceWidths[i] = 0;
				barWidths[i] = 0;
			}
			// The leading elements are fixed at width 1; enumeration starts at index 3 and reaches
			// ModuleCount + 2, which the 11-slot arrays hold up to ModuleCount 8.
			spaceWidths[0] = barWidths[1] = spaceWidths[1] = barWidths[2] = spaceWidths[2] = 1;
			currentIndex = 0L;
			pattern.Length = 0;
			this.PlaceBar(ModuleCount, 3, ModuleCount, ModuleCount);
			string widths = pattern.ToString();
			pattern.Length = 0;
			// Tags the characters of the width string alternately 'b' and 'w', starting with 'b'.
			for (int i = 0; i < widths.Length; i++) {
				pattern.Append(i % 2 == 0 ? 'b' : 'w');
			}
			AddPattern(widths, pattern.ToString());
			if (base.GetShowChecksum()) {
				// With the default ModuleCount of 5, "42" is shown as "0042".
				SetCustomText(GetValueText().PadLeft(ModuleCount - 1, '0'));
			}
		}

		private void AppendIfTarget() {
			if (currentIndex == targetValue) {
				pattern.Append(ResourceStrings.GetString(2108214241));
				for (int i = 0; i < 11; i++) {
					if (barWidths[i] > 0) {
						pattern.Append(barWidths[i]);
					}
					if (spaceWidths[i] > 0) {
						pattern.Append(spaceWidths[i]);
					}
				}
			}
		}

		private void PlaceSpace(int channels, int index, int remaining, int otherRemaining) {
			// A space may be 1 wide only when the four elements before it already total more than
			// 4; otherwise its minimum is 2.
			int width = barWidths[index] + spaceWidths[index - 1] + barWidths[index - 1] + spaceWidths[index - 2] > 4 ? 1 : 2;
			if (index < channels + 2) {
				for (; width <= remaining; width++) {
					spaceWidths[index] = width;
					this.PlaceBar(channels, index + 1, otherRemaining, remaining + 1 - width);
				}
			} else {
				if (width <= remaining) {
					spaceWidths[index] = remaining;
					this.AppendIfTarget();
					currentIndex += 1L;
				}
			}
		}

		private void PlaceBar(int channels, int index, int remaining, int otherRemaining) {
			// Bars before the last try widths from 1 up to the budget, and the last bar takes the
			// whole remaining budget. Each choice passes on budget + 1 - width, so a width of 1
			// leaves the budget unchanged.
			for (int width = index < channels + 2 ? 1 : remaining; width <= remaining; width++) {
				barWidths[index] = width;
				this.PlaceSpace(channels, index, otherRemaining, remaining + 1 - width);
			}
		}
	}
}
