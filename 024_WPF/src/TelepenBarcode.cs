/*
 * Turns the current text into Telepen bars. ResetElements rejects empty text or text that fails
 * the pattern, then calls RenderBars. RenderBars has CreateMessage fill the shared message and
 * totalMessage arrays, which it reads right after. It maps every value except 127 to a 16-bit
 * pattern and adds one bar per bit.
 */
using System;
using System.Text.RegularExpressions;
using Neodynamic.WPF;

/// <summary>
/// A barcode symbology for generating Telepen codes.
/// </summary>
internal sealed class TelepenBarcode : BarcodeSymbology {

	private static int[] tlpValues;
	private TelepenEncoding tlpEncoding = TelepenEncoding.AlphaNumeric;
	private byte[] message;
	private byte[] totalMessage;

	private static string alphanumPattern = "^[0-9A-Z$-./+a-z!\"',:;<=>?@\\[\\\\\\]^\\_%&()*#]{1,}$";
	private static string numericPattern = "^[0-9]{1,}$";

	public override string GetText() {
		return base.GetText();
	}

	public override void SetText(string value) {
		if (GetEncoding() == TelepenEncoding.Numeric) {
			if (value.Length % 2 != 0) { //numeric data is encoded in pairs
				base.SetText(StringTable.GetCachedString(-809520134) + value);
				return;
			}
			base.SetText(value);
			return;
		}
		base.SetText(value);
	}

	public TelepenEncoding GetEncoding() {
		return tlpEncoding;
	}

	public void SetEncoding(TelepenEncoding value) {
		tlpEncoding = value;
	}

	internal override void ResetElements() {
		if (GetText() == null || GetText().Length == 0) {
			// Error 10000 is thrown for empty text and 11000 for text that fails IsValidData.
			throw new BarcodeException(10000);
		}
		if (!IsValidData(GetText())) {
			throw new BarcodeException(11000);
		}
		base.ResetElements();
		RenderBars();
	}

	//custom methods
	public bool IsValidData(string value) {
		if (tlpEncoding == TelepenEncoding.AlphaNumeric) {
			return Regex.IsMatch(value, alphanumPattern);
		} else {
			return Regex.IsMatch(value, numericPattern);
		}
	}

	protected void RenderBars() {
		CreateMessage();
		for (int i = 0; i < totalMessage.Length; i++) {
			byte t = totalMessage[i];
			if (t != 127) {
				string binval = ToBarPattern(tlpValues[t]);
				for (int j = 0; j < binval.Length; j++) {
					AddBar(binval[j] == '1', GetModuleWidth());
				}
			}
		}
		if (GetRightAligned()) {
			SetCaption(GetText());
		}
	}

	private void CreateMessage() {
		if (tlpEncoding == TelepenEncoding.AlphaNumeric) { //ASCII
			System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
			message = ae.GetBytes(GetText());
		}else{
			// Each byte is built from a two-character pair, which is why SetText prefixes
			// odd-length numeric input.
			message = new byte[GetText().Length/2];

			int txti = 0;
			for (int i = 0; i < GetText().Length; i+=2) {
				// A digit followed by X maps to the digit plus 17, so "9X" gives 26, just below
				// the pair values that start at 27.
				if (GetText()[i + 1] == 'X' || GetText()[i + 1] == 'x') { //this is the case for 9X code
					message[txti] = (byte)((byte)GetText()[i] - (byte)'0' + 17);
				}else{
					message[txti] = CalculateNumericValue(GetText()[i], GetText()[i + 1]);
				}
				txti++;
			}
		}

		if (GetInverted()) {
			byte checkDigit = CalculateCheckDigit(message);

			// The three extra slots hold start, check and stop, with the check placed just before
			// stop.
			totalMessage = new byte[message.Length + 3];
			totalMessage[totalMessage.Length - 2] = checkDigit;
		}else{
			totalMessage = new byte[message.Length + 2];
		}
		totalMessage[0] = 95;										//start character
		totalMessage[totalMessage.Length - 1] = 122;				//stop character
		for (int i = 0; i < message.Length; i++) {
			totalMessage[i+1] = message[i];
		}
	}

	private string ToBarPattern(int value) {
		// The value is written in binary and left-padded to 16 digits, so 5 becomes
		// 0000000000000101. Each '1' is passed to AddBar as true.
		return System.Convert.ToString(value, 2).PadLeft(16, '0');
	}

	private byte CalculateNumericValue(char c1, char c2) {
		// The pair 42 gives 4*10+2+27 = 69, so pairs 00 to 99 cover 27 to 126.
		return (byte)(((byte)c1 - (byte)'0') * 10 + ((byte)c2 - (byte)'0') + 27);
	}

	private byte CalculateCheckDigit(byte[] messageValues) {
		int val = 0;
		for (int i = 0; i < messageValues.Length; i++) {
			val = val + messageValues[i];
		}
		// The sum covers only the data values, without start or stop. The result makes message
		// plus check a multiple of 127; for example, a sum of 69 gives 58.
		if (val%127 != 0) return (byte)(127 - val%127);
		else return 0;
	}
}
