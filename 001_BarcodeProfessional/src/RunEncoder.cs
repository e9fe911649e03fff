/*
 * Holds four barcode encoders that validate their content and then emit bars and spaces through
 * the base class. One emits a fixed binary pattern chosen by a FIM value, and one encodes
 * upper-cased text character by character. One interleaves bar and space widths from character
 * pairs, and one writes a number as bars of full or half height. Each sets its label only when
 * GetShowGuards is true.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Neodynamic.WinControls.BarcodeProfessional;

internal sealed class FimEncoder : BarcodeBase {
	private static int[] numbers;
	private FIM format;

	public FIM GetFim() {
		return format;
	}

	public void SetFim(FIM value) {
		format = value;
	}

	private string GetNumber(FIM format) {
		// The FIM value indexes numbers, and its binary digits become the pattern, with each '1' a
		// bar and each '0' a space, all one module wide; leading zeros are dropped, so the pattern
		// starts with a bar.
		return System.Convert.ToString(numbers[(int)format], 2);
	}

	internal override void ResetShapes() {
		base.ResetShapes();
		var number = GetNumber(GetFim());
		for (var i = 0; i < number.Length; i++) {
			AddBar(number[i] == '1', GetModuleWidth());
		}
	}
}

internal sealed class UpperCaseEncoder : BarcodeBase {
	private static string validChars = ResourceStrings.GetString(-1988562828);

	internal override void ResetShapes() {
		if (GetContent() == null || GetContent().Length == 0) {
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!BarcodeBase.IsMatchPattern(GetContent(), validChars)) {
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.ResetShapes();
		EncodeText();
	}

	protected void EncodeText() {
		// Characters are upper-cased before encoding, but the label keeps the content as entered.
		var message = GetContent().ToUpperInvariant();
		for (var i = 0; i < message.Length; i++) {
			AddCodabarChar(message[i]);
		}
		if (GetShowGuards()) {
			SetLabel(GetContent());
		}
	}
}

internal sealed class CheckedBarEncoder : BarcodeRenderer {
	public override string GetContent() {
		return base.GetContent();
	}

	public override void SetContent(string value) {
		if (Regex.IsMatch(value, ResourceStrings.GetString(-1988569342))) {
			base.SetContent(value);
		} else {
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
	}

	protected override void DrawBars() {
		// The separator string is stripped before encoding. When GetInverted is true, a weighted
		// checksum is appended.
		var message = GetContent().Replace(ResourceStrings.GetString(-1988559637), string.Empty);
		if (GetInverted()) {
			try {
				var checksum = BarcodeBase.CalculateWeightedChecksum94(message);
				message += checksum.ToString();
			} catch (Exception ex) {
				throw ex;
			}
		}

		AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
		// Characters are taken in pairs: the even-position one supplies five bar widths and the
		// next supplies the five interleaved space widths, so the message length must be even.
		for (var i = 0; i < message.Length; i += 2) {
			string bars = (string)CharPatterns[message[i]];
			string spaces = (string)CharPatterns[message[i + 1]];
			for (var j = 0; j < 5; j++) {
				char number = bars[j];
				AddPattern(number.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
				number = spaces[j];
				AddPattern(number.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
			}
		}
		AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
		if (GetShowGuards()) {
			// The label regroups the digits as 5-3-3-2 with separators, then the rest, so the
			// message needs at least 13 characters.
			SetLabel(message.Substring(0, 5) + ResourceStrings.GetString(-1988559637) + message.Substring(5, 3) + ResourceStrings.GetString(-1988559637) + message.Substring(8, 3) + ResourceStrings.GetString(-1988559637) + message.Substring(11, 2) + ResourceStrings.GetString(-1988563893) + message.Substring(13));
		}
	}
}

internal sealed class RunEncoder : BarcodeBase {
	private string bardata = string.Empty;

	public RunEncoder() {
	}

	internal override void ResetShapes() {
		if (GetContent() == null || GetContent().Length == 0) {
			throw new BarcodeException(BarcodeException.CODE_NULL_OR_EMPTY);
		}
		if (!IsValidNumber(GetContent())) {
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
		base.ResetShapes();
		EncodeRuns();
	}

	public bool IsValidNumber(string data) {
		try {
			int number = Int32.Parse(data);
			// Only values from 4 through 64570080 are accepted, and unparsable input fails as
			// well.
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
		PrepareBars(GetContent());

		// bardata is built least significant digit first, so it is walked backwards; a space
		// separates bars, but none follows the last one.
		for (var i = bardata.Length - 1; i >= 0; i--) {
			// F draws a full-height bar, D a half-height bar offset by half the height, and A a
			// half-height bar with no offset.
			AddBar(true, GetModuleWidth(), bardata[i] == 'F' ? GetBarHeight() : GetBarHeight() / 2d, bardata[i] == 'D' ? GetBarHeight() / 2d : 0d);
			if (i != 0) {
				AddBar(false, GetModuleWidth());
			}
		}
		if (GetShowGuards()) {
			SetLabel(GetContent());
		}
	}

	private void PrepareBars(string bardata) {
		IsValidNumber(bardata);
		var number = Int32.Parse(bardata);
		var buffer = new System.Text.StringBuilder();
		// Writes the number in bijective base 3, with digits 1, 2 and 3 as D, A and F. For
		// example, 4 gives 4%3=1 → D, then (4-1)/3=1 → D, then 0, so "DD"; 3 gives F and then 0,
		// so "F".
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
