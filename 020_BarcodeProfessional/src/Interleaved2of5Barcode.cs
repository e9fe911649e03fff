/*
 * Encodes digit strings as interleaved 2 of 5 symbols: a start pattern, then digit pairs whose
 * widths alternate between a bar from the first digit and a space from the second, then a stop
 * pattern. The base EncodeDigits handles parity and an optional check digit. Each subclass
 * overrides SetValueText with its own format check and EncodeDigits with its own check-digit rule
 * and label format, and repeats the same pairing loop. charPatterns, keyed by digit character,
 * supplies five width characters per digit, and SetCustomText sets the printed label when
 * GetShowChecksum() is true.
 */
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System;
using System.Globalization;

internal class Interleaved2of5Barcode : BarcodeWriterBase
{
    protected override void EncodeDigits()
    {
        string encodedText = this.GetValueText();
        // The pairing loop reads text[i + 1], so the final length must be even. The prefix is
        // added in exactly the two cases where the length plus any check digit would be odd: an
        // even length with a check digit still to come, or an odd length without one.
        if (this.GetValueText().Length % 2 == 0)
        {
            if (this.GetIsDrawn())
            {
                this.SetValueText(ResourceStrings.GetString(-1988559624) + this.GetValueText());
            }
        }
        else if (!this.GetIsDrawn())
        {
            this.SetValueText(ResourceStrings.GetString(-1988559624) + this.GetValueText());
        }
        if (this.GetIsDrawn())
        {
            try
            {
                int checkDigit = this.ComputeCheckDigit();
                // char.Parse accepts only a one-character string, so ComputeCheckDigit must return
                // 0 to 9; a two-digit result would throw a FormatException.
                char checkChar = char.Parse(checkDigit.ToString(CultureInfo.InvariantCulture));
                encodedText = this.GetValueText() + checkChar.ToString();
                // SetTag keeps the check character so the label step at the end can append it
                // without computing it again.
                this.SetTag(checkChar);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        else
        {
            encodedText = this.GetValueText();
        }
        this.AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
        // Each step takes two characters. The five widths of the first become bars and the five of
        // the second become spaces, added alternately. For "12" that yields ten elements: the
        // first bar from '1', the first space from '2', and so on.
        for (int i = 0; i < encodedText.Length; i += 2)
        {
            string firstPattern = (string)this.charPatterns[(object)encodedText[i]];
            string secondPattern = (string)this.charPatterns[(object)encodedText[i + 1]];
            for (int j = 0; j < 5; j++)
            {
                char module = firstPattern[j];
                this.AddPattern(module.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                module = secondPattern[j];
                this.AddPattern(module.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
            }
        }
        this.AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
        if (this.GetShowChecksum())
        {
            // The check character goes into the label only when GetAutoSize() is also true.
            // Otherwise the label is the stored value, which may already hold the parity prefix.
            if (this.GetIsDrawn() && this.GetAutoSize())
            {
                this.SetCustomText(this.GetValueText() + this.GetTag().ToString());
            }
            else
            {
                this.SetCustomText(this.GetValueText());
            }
        }
    }
}

/// <summary>
/// Identcode, Leitcode, Itf14, OPC and ItalianPost25 each replace EncodeDigits entirely, so the
/// base version's parity prefix and SetTag call do not run for them.
/// </summary>
internal sealed class IdentcodeBarcode : Interleaved2of5Barcode {
	public override string GetValueText() {
		return base.GetValueText();
	}

	public override void SetValueText(string value) {
		if (Regex.IsMatch(value, ResourceStrings.GetString(-1988569229))) {
			base.SetValueText(value);
		} else {
			throw new BarcodeException(11000);
		}
	}

	protected override void EncodeDigits() {
		int num1 = 0;
		// Occurrences of the string from GetString(-1988559637) are removed first, so the check
		// digit and the pairing see only what remains; the stored value keeps them.
		string barcode = GetValueText().Replace(ResourceStrings.GetString(-1988559637), string.Empty);
		if (GetIsDrawn()) {
			try {
				// No parity prefix is added here, so the digit count plus the check digit must
				// already be even.
				int num2 = BarcodeSymbology.ComputeCheckDigit9And4(barcode);
				num1 = num2;
				string str = barcode + num1.ToString();
				barcode = str;
			} catch (Exception ex) {
				throw ex;
			}
		}

		AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
		for (int index1 = 0; index1 < barcode.Length; index1 += 2) {
			string str1 = (string) charPatterns[(object) barcode[index1]];
			string str2 = (string) charPatterns[(object) barcode[index1 + 1]];
			for (int index2 = 0; index2 < 5; ++index2) {
				char ch = str1[index2];
				AddPattern(ch.ToString((IFormatProvider) CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
				ch = str2[index2];
				AddPattern(ch.ToString((IFormatProvider) CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
			}
		}

		AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
		if (GetShowChecksum()) {
			// The label splits the digits into groups of 2, 3, 3 and 3 with separator strings
			// between them, and puts the rest, including any check digit, last. Fewer than 11
			// characters make Substring throw ArgumentOutOfRangeException.
			SetCustomText(barcode.Substring(0, 2) + ResourceStrings.GetString(-1988559637) + barcode.Substring(2, 3) + ResourceStrings.GetString(-1988563893) + barcode.Substring(5, 3) + ResourceStrings.GetString(-1988559637) + barcode.Substring(8, 3) + ResourceStrings.GetString(-1988563893) + barcode.Substring(11));
		}
	}
}

internal sealed class LeitcodeBarcode : Interleaved2of5Barcode {
	public override string GetValueText() {
		return base.GetValueText();
	}

	public override void SetValueText(string value) {
		if (Regex.IsMatch(value, ResourceStrings.GetString(-1988569342))) {
			base.SetValueText(value);
		} else {
			throw new BarcodeException(BarcodeException.CODE_NOT_VALID);
		}
	}

	protected override void EncodeDigits() {
		var message = GetValueText().Replace(ResourceStrings.GetString(-1988559637), string.Empty);
		// When inverted, a check digit from ComputeCheckDigit9And4 is appended before the
		// pairs are encoded.
		if (GetIsDrawn()) {
			try {
				var checksum = BarcodeSymbology.ComputeCheckDigit9And4(message);
				message += checksum.ToString();
			} catch (Exception ex) {
				throw ex;
			}
		}

		AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
		for (var i = 0; i < message.Length; i += 2) {
			string bars = (string)charPatterns[message[i]];
			string spaces = (string)charPatterns[message[i + 1]];
			for (var j = 0; j < 5; j++) {
				char number = bars[j];
				AddPattern(number.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
				number = spaces[j];
				AddPattern(number.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
			}
		}
		AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
		if (GetShowChecksum()) {
			// The label uses groups of 5, 3, 3 and 2 characters, then the rest after a different
			// separator; with 13 digits plus a check digit, that last group is the check digit
			// alone. Fewer than 13 characters make Substring throw.
			SetCustomText(message.Substring(0, 5) + ResourceStrings.GetString(-1988559637) + message.Substring(5, 3) + ResourceStrings.GetString(-1988559637) + message.Substring(8, 3) + ResourceStrings.GetString(-1988559637) + message.Substring(11, 2) + ResourceStrings.GetString(-1988563893) + message.Substring(13));
		}
	}
}

internal sealed class Itf14Barcode : Interleaved2of5Barcode {
	[SpecialName]
	public override string GetValueText() {
		return base.GetValueText();
	}

	[SpecialName]
	public override void SetValueText(string value) {
		if (Regex.IsMatch(value, ResourceStrings.GetString(-1988569342))) {
			base.SetValueText(value);
			return;
		}
		throw new BarcodeException(11000);
	}

	public ItfHmark GetLeftHMark() {
		return this.startHmark;
	}

	public void SetLeftHMark(ItfHmark value) {
		this.startHmark = value;
	}

	public ItfHmark GetRightHMark() {
		return this.stopHmark;
	}

	public void SetRightHMark(ItfHmark value) {
		this.stopHmark = value;
	}

	/// <summary>
	/// The check digit is added on every build, whatever GetIsDrawn() returns. It goes only into
	/// the local text, so the stored value stays as it was set.
	/// </summary>
	protected override void EncodeDigits() {
		string text;
		try {
			int num = this.ComputeCheckDigit();
			char c = char.Parse(num.ToString(CultureInfo.InvariantCulture));
			text = base.GetValueText() + c.ToString();
		} catch (Exception ex) {
			throw ex;
		}
		this.AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
		for (int i = 0; i < text.Length; i += 2) {
			string text2 = (string)this.charPatterns[text[i]];
			string text3 = (string)this.charPatterns[text[i + 1]];
			for (int j = 0; j < 5; j++) {
				char c = text2[j];
				this.AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
				c = text3[j];
				this.AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
			}
		}
		this.AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
		if (this.GetShowChecksum()) {
			// The label uses groups of 1, 2, 5 and 5 characters, then the rest: 13 digits plus the
			// check digit leave a last group of one. Fewer than 13 characters in text make
			// Substring throw.
			this.SetCustomText(text[0].ToString(CultureInfo.InvariantCulture) + ResourceStrings.GetString(-1988563893) + text.Substring(1, 2) + ResourceStrings.GetString(-1988563893) + text.Substring(3, 5) + ResourceStrings.GetString(-1988563893) + text.Substring(8, 5) + ResourceStrings.GetString(-1988563893) + text.Substring(13));
		}
	}

	private ItfHmark startHmark;
	private ItfHmark stopHmark;
}

internal sealed class OpcBarcode: Interleaved2of5Barcode {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetValueText()  {
        return base.GetValueText();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override void SetValueText(string value) {
        if (Regex.IsMatch(value, ResourceStrings.GetString(-1988575787))) {
            base.SetValueText(value);
        }
        else {
            throw new BarcodeException(11000);
        }
    }
    protected override void EncodeDigits () {
        try {
            int checksum = BarcodeSymbology.ComputeLuhnCheckDigit(GetValueText());
            // This call runs through the format check in SetValueText again, so the content
            // including the check digit must still match that format.
            this.SetValueText(this.GetValueText() + checksum.ToString());
        }
        catch (Exception exception) {
            throw exception;
        }
        AddPattern(ResourceStrings.GetString(-1988571312), ResourceStrings.GetString(-1988571297));
        // The loop reads GetValueText() again, and that value now ends in the check digit, so the
        // digit is encoded in the last pair.
        for (int index = 0; index < GetValueText().Length; index += 2) {
            string barDigits = (string)charPatterns[GetValueText()[index]];
            string spaceDigits = (string)charPatterns[GetValueText()[index + 1]];
            for (int i = 0; i < 5; i++) {
                char c = barDigits[i];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988564120));
                c = spaceDigits[i];
                AddPattern(c.ToString(CultureInfo.InvariantCulture), ResourceStrings.GetString(-1988571286));
            }
        }
        AddPattern(ResourceStrings.GetString(-1988571278), ResourceStrings.GetString(-1988571272));
        if (GetShowChecksum()) {
            SetCustomText(GetValueText());
        }
    }
}

internal sealed class ItalianPost25Barcode : Interleaved2of5Barcode {

    public override string GetValueText() {

        return base.GetValueText();

    }

    public override void SetValueText(string value) {

        // The pattern needs at least one digit and nothing else, so empty text is rejected.
        if (Regex.IsMatch(value, @"^[\d]+$")) {

            base.SetValueText(value);

            return;

        } else {

            throw new Neodynamic.WebControls.BarcodeProfessional.BarcodeException(11000);

        }

    }

    protected override void EncodeDigits() {

        int checksum = default(int);

        string data = this.GetValueText();

        // The appended check digit makes the length grow by one, and pairing needs an even
        // total, so data of even length gets a leading zero.
        if (((data.Length % 2) == 0)) {

            data = ("0" + data);

        }

        try {

            // For example, "1234" becomes "01234" and then gains its check digit, giving six
            // characters to pair.
            checksum = BarcodeSymbology.ComputeCheckDigitSumOfDigits(data);

            data = (data + checksum.ToString());

        } catch (Exception ex) {

            throw ex;

        }

        // The literals show the format AddPattern takes: one width letter per element and a
        // matching b or w per element, here four elements for the start and three for the stop.
        this.AddPattern("nnnn", "bwbw");

        for (int position = 0; (position < data.Length); position = (position + 2)) {

            int element;

            string firstPattern = ((string)(this.charPatterns[data[position]]));

            string secondPattern = ((string)(this.charPatterns[data[(position + 1)]]));

            for (element = 0; (element < 5); element = (element + 1)) {

                char width = firstPattern[element];

                this.AddPattern(width.ToString(System.Globalization.CultureInfo.InvariantCulture), "b");

                width = secondPattern[element];

                this.AddPattern(width.ToString(System.Globalization.CultureInfo.InvariantCulture), "w");

            }

        }

        this.AddPattern("wnn", "bwb");

        if (this.GetShowChecksum()) {

            // Splits the label after the eleventh character, before the check digit of 11-digit
            // data; shorter data is split before its check digit.
            int labelSplit = Math.Min(11, data.Length - 1);
            this.SetCustomText(((data.Substring(0, labelSplit) 
                            + (ResourceStrings.GetString(-1988565981) 
                            + data.Substring(labelSplit)))));

        }

    }

}
