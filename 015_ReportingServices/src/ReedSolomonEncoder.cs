/*
 * Computes Reed–Solomon check words over a binary field. InitTables builds the exponent and
 * logarithm tables from a field polynomial given as bits, and BuildGenerator multiplies out the
 * generator polynomial using those tables. ComputeCheckWords then divides the data by the
 * generator and writes the remainder after the data. Each call relies on the state left by the one
 * before, so they must run in that order.
 */
using System;

internal sealed class ReedSolomonEncoder
{
	private int fieldSize;
	private int[] logTable;
	private int[] expTable;
	private int[] generator;
	private int checkWordCount;

	internal void InitTables(int value)
	{
		int bitCount;
		int mask = 1;
		bitCount = 0;
		// For example, value 301 (0x12D) leaves mask 512 and count 9, then 256 and degree 8, so
		// fieldSize is 255.
		while (mask <= value)
		{
			bitCount++;
			mask <<= 1;
		}
		mask >>= 1;
		bitCount--;
		this.fieldSize = (1 << bitCount) - 1;
		this.logTable = new int[this.fieldSize + 1];
		this.expTable = new int[this.fieldSize];
		int element = 1;
		for (int i = 0; i < this.fieldSize; i++)
		{
			this.expTable[i] = element;
			this.logTable[element] = i;
			element <<= 1;
			// When the shifted element reaches the top bit, XOR with the polynomial brings it back
			// into the field. logTable[0] is never filled with a real logarithm, so callers skip
			// zero operands.
			if ((element & mask) != 0)
			{
				element ^= value;
			}
		}
	}

	internal void BuildGenerator(int value, int lastPower)
	{
		this.checkWordCount = value;
		this.generator = new int[this.checkWordCount + 1];
		this.generator[0] = 1;
		// Each pass multiplies the polynomial by (x + α^lastPower) and then raises lastPower. The
		// roots are therefore α^lastPower up to α^(lastPower + count − 1), and the leading
		// coefficient stays 1.
		for (int i = 1; i <= this.checkWordCount; i++)
		{
			this.generator[i] = 1;
			for (int j = i - 1; j > 0; j--)
			{
				if (this.generator[j] != 0)
				{
					this.generator[j] = this.expTable[(this.logTable[this.generator[j]] + lastPower) % this.fieldSize];
				}
				this.generator[j] ^= this.generator[j - 1];
			}
			this.generator[0] = this.expTable[(this.logTable[this.generator[0]] + lastPower) % this.fieldSize];
			lastPower++;
		}
	}
	
	internal void ComputeCheckWords(ref int[] data, int dataSize)
	{
		// The division runs as a shift register. data must have room for dataSize + checkWordCount
		// entries; Array.Copy throws otherwise. The register is reversed so that the highest-order
		// check word is written first.
		int[] array = new int[this.checkWordCount];
		for (int i = 0; i < dataSize; i++)
		{
			int num = array[this.checkWordCount - 1] ^ data[i];
			for (int j = this.checkWordCount - 1; j > 0; j--)
			{
				if (num != 0 && this.generator[j] != 0)
				{
					array[j] = array[j - 1] ^ this.expTable[(this.logTable[num] + this.logTable[this.generator[j]]) % this.fieldSize];
				}
				else
				{
					array[j] = array[j - 1];
				}
			}
			if (num != 0 && this.generator[0] != 0)
			{
				array[0] = this.expTable[(this.logTable[num] + this.logTable[this.generator[0]]) % this.fieldSize];
			}
			else
			{
				array[0] = 0;
			}
		}
		Array.Reverse(array);
		Array.Copy(array, 0, data, dataSize, this.checkWordCount);
	}
}
