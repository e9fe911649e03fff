// Pharmacode two-track: part 001's RunEncoder (the class its engine builds for this symbology), ported onto
// this part's BarcodeBase under the name RenderOptions.Build calls it by.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
namespace Neodynamic.SDK.Barcode;

internal sealed class PharmacodeTwoTrackBarcode : BarcodeBase {
	private string bardata = string.Empty;

	public PharmacodeTwoTrackBarcode() {
	}

	/// <summary>
	/// Empty text and numbers outside 4 to 64570080 are rejected before base validation.
	/// Int32.Parse failures count as invalid too, so EncodeRuns only ever sees a parseable number
	/// in range.
	/// </summary>
	internal override void Validate() {
		if (GetText() == null || GetText().Length == 0) {
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!IsValidNumber(GetText())) {
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.Validate();
		EncodeRuns();
	}

	public bool IsValidNumber(string data) {
		try {
			int number = Int32.Parse(data);
			if (number < 4 || number > 64570080) {
				return false;
			} else {
				return true;
			}
		} catch {
			return false;
		}
	}

	protected void EncodeRuns() {
		PrepareBars(GetText());

		// bardata holds the least significant letter first, so the loop walks it backwards. A
		// space one bar wide follows every bar but the last. 'F' is full height, 'D' and 'A' half
		// height, and only 'D' is offset by half the height.
		for (var i = bardata.Length - 1; i >= 0; i--) {
			AddBar(true, GetBarWidth(), bardata[i] == 'F' ? GetBarHeight() : GetBarHeight() / 2d, bardata[i] == 'D' ? GetBarHeight() / 2d : 0d);
			if (i != 0) {
				AddBar(false, GetBarWidth());
			}
		}
		if (GetDisplayCode()) {
			SetResult(GetText());
		}
	}

	private void PrepareBars(string bardata) {
		IsValidNumber(bardata);
		var number = Int32.Parse(bardata);
		var buffer = new System.Text.StringBuilder();
		// Remainders 1, 2 and 0 (0 standing for 3) give 'D', 'A' and 'F'. For 10: remainder 1
		// gives 'D' and 3, then remainder 0 gives 'F' and 0. So bardata is "DF".
		do {
			switch (number % 3) {
				case 0:
					buffer.Append('F');
					number = (number - 3) / 3;
					break;
				case 1:
					buffer.Append('D');
					number = (number - 1) / 3;
					break;
				case 2:
					buffer.Append('A');
					number = (number - 2) / 3;
					break;
			}
		} while (number != 0);
		this.bardata = buffer.ToString();
	}
}
