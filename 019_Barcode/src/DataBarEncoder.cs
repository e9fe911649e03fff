/*
 * Encodes a long value as a two-character symbol. Dividing by 2013571 gives a left and a right
 * half, and each half is placed in one of seven value groups. Its offset within the group is split
 * into an odd and an even value, and these become interleaved width digits. A mod-89 checksum over
 * both patterns picks a middle pattern, and the result is guard + left + checksum + right + guard.
 * The group and checksum tables in the fields must be filled before EncodeData runs.
 */
using System.Linq;
using System.Text;
using Neodynamic.Web.MVC.Barcode;

internal sealed class DataBarEncoder : BarcodeRenderBase
{
	protected int[] GroupStarts;
	protected int[] GroupWidths;
	protected int[] OddModules;
	protected int[] EvenModules;
	protected int[] OddOffsets;
	protected int[] EvenOffsets;
	protected int[,] ChecksumWeights;
	protected string[] ChecksumSymbols;
	protected override short Mode
	{
		get
		{
			return 3;
		}
	}
	protected override int ModuleCount()
	{
		return 7;
	}
	protected override string EncodeData(long value)
	{
		int leftGroup, rightGroup, left, right;
		// The divisor is one more than the top of group 6 (2013570), so the remainder always falls
		// in a group. The quotient does too while it stays at or below 2013570.
		int divisor = 2013571;
		if (compositeMode > 0)
		{
			// In composite mode the value is moved by subtracting 10000000000000 and adding
			// 2015133531096 before it is split.
			value -= 10000000000000L;
			value += 2015133531096L;
		}
		long quotient = value / divisor;
		long remainder = value % divisor;
		left = (int)quotient;
		right = (int)remainder;
		leftGroup = FindGroup(left);
		rightGroup = FindGroup(right);
		if (leftGroup == -1 || rightGroup == -1)
		{
			throw new BarcodeException(11000);
		}
		// Example: left = 183070 lies in group 1, which starts at 183064, so the offset is 6. The
		// odd value is 6 / GroupWidths[1] and the even value is 6 % GroupWidths[1].
		int leftOdd = (left - GroupStarts[leftGroup]) / GroupWidths[leftGroup];
		int leftEven = (left - GroupStarts[leftGroup]) % GroupWidths[leftGroup];
		int rightOdd = (right - GroupStarts[rightGroup]) / GroupWidths[rightGroup];
		int rightEven = (right - GroupStarts[rightGroup]) % GroupWidths[rightGroup];
		LeftPattern = BuildCharacterPattern(1, leftGroup, leftOdd, leftEven);
		RightPattern = BuildCharacterPattern(2, rightGroup, rightOdd, rightEven);
		int checksum = ComputeChecksum(new string[] {LeftPattern, RightPattern});
		ChecksumPattern = ChecksumSymbols[checksum];
		System.Text.StringBuilder result = new System.Text.StringBuilder(EmbeddedResourceStrings.GetString(821050755));
		result.Append(LeftPattern);
		result.Append(ChecksumPattern);
		result.Append(RightPattern);
		result.Append(EmbeddedResourceStrings.GetString(821050755));
		return result.ToString();
	}
	/// <summary>
	/// The ranges run back to back over 0..2013570. Negative values or larger ones return -1, which
	/// EncodeData reports as error 11000.
	/// </summary>
	protected int FindGroup(int value)
	{
		if (value >= 0 && value <= 183063)
		{
			return 0;
		}
		if (value >= 183064 && value <= 820063)
		{
			return 1;
		}
		if (value >= 820064 && value <= 1000775)
		{
			return 2;
		}
		else {
			if (value >= 1000776 && value <= 1491020)
			{
				return 3;
			}
			else {
				if (value >= 1491021 && value <= 1979844)
				{
					return 4;
				}
				else {
					if (value >= 1979845 && value <= 1996938)
					{
						return 5;
					}
					else {
						if (value >= 1996939 && value <= 2013570)
						{
							return 6;
						}
					}
				}
			}
		}
		return -1;
	}
	protected override string BuildCharacterPattern(int index, int group, int oddValue, int evenValue)
	{
		// The odd widths are built with flag 1 and the even widths with flag 0, then written as
		// alternating odd/even digit pairs.
		int[] oddWidths = GetWidths(oddValue, OddModules[group], OddOffsets[group], 1);
		int[] evenWidths = GetWidths(evenValue, EvenModules[group], EvenOffsets[group], 0);
		System.Text.StringBuilder pattern = new System.Text.StringBuilder();
		for (int i = 0; i < oddWidths.Length; i ++)
		{
			pattern.Append(oddWidths[i].ToString());
			pattern.Append(evenWidths[i].ToString());
		}
		return pattern.ToString();
	}
	/// <summary>
	/// Uses the first 14 characters of each pattern, weighting the left pattern by row 0 and the
	/// right by row 1. The result is in 0..88 and indexes ChecksumSymbols.
	/// </summary>
	protected override int ComputeChecksum(string[] characters)
	{
		int sum = 0;
		for (int row = 0; row < 2; row ++)
		{
			for (int column = 0; column < 14; column ++)
			{
				sum += DigitValue(characters[row][column]) * ChecksumWeights[row, column];
			}
		}
		return sum % 89;
	}
}
