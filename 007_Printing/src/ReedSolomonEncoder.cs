/*
 * Computes Reed-Solomon parity over a Galois field defined by a primitive polynomial.
 * InitializeTables must run first to fill the log and power tables. BuildGenerator then forms the
 * generator polynomial from them. ComputeParity divides the data by that polynomial and writes
 * parityCount symbols after it.
 */
using System;

internal sealed class ReedSolomonEncoder
{
	private int fieldMax;

	private int[] logTable;

	private int[] expTable;

	private int[] generator;

	private int parityCount;

	internal void InitializeTables(int primitivePolynomial)
	{
		// Finds the polynomial's top bit and degree; e.g. 301 gives highBit 256, bits 8 and
		// fieldMax 255.
		int highBit = 1;
		int bits = 0;
		while (highBit <= primitivePolynomial)
		{
			bits++;
			highBit <<= 1;
		}
		highBit >>= 1;
		bits--;
		fieldMax = (1 << bits) - 1;
		logTable = new int[fieldMax + 1];
		expTable = new int[fieldMax];
		int value = 1;
		// Walks successive powers of 2, reducing by XOR with the polynomial when the top bit is
		// set; logTable[0] is never assigned.
		for (int i = 0; i < fieldMax; i++)
		{
			expTable[i] = value;
			logTable[value] = i;
			value <<= 1;
			if ((value & highBit) != 0)
			{
				value ^= primitivePolynomial;
			}
		}
	}

	internal void BuildGenerator(int count, int firstRoot)
	{
		parityCount = count;
		generator = new int[parityCount + 1];
		generator[0] = 1;
		// Each round multiplies in one more root, exponent firstRoot plus the round index; zero
		// coefficients skip the log lookup, because 0 has no logarithm.
		for (int i = 1; i <= parityCount; i++)
		{
			generator[i] = 1;
			for (int j = i - 1; j > 0; j--)
			{
				if (generator[j] != 0)
				{
					generator[j] = expTable[(logTable[generator[j]] + firstRoot) % fieldMax];
				}
				generator[j] ^= generator[j - 1];
			}
			generator[0] = expTable[(logTable[generator[0]] + firstRoot) % fieldMax];
			firstRoot++;
		}
	}

	/// <summary>
	/// data must have room for length plus parityCount entries; parity is reversed so the
	/// highest-order symbol is copied first.
	/// </summary>
	internal void ComputeParity(ref int[] data, int length)
	{
		int[] parity = new int[parityCount];
		for (int i = 0; i < length; i++)
		{
			int feedback = parity[parityCount - 1] ^ data[i];
			for (int j = parityCount - 1; j > 0; j--)
			{
				if (feedback != 0 && generator[j] != 0)
				{
					parity[j] = parity[j - 1] ^ expTable[(logTable[feedback] + logTable[generator[j]]) % fieldMax];
				}
				else
				{
					parity[j] = parity[j - 1];
				}
			}
			if (feedback != 0 && generator[0] != 0)
			{
				parity[0] = expTable[(logTable[feedback] + logTable[generator[0]]) % fieldMax];
			}
			else
			{
				parity[0] = 0;
			}
		}
		Array.Reverse(parity);
		Array.Copy(parity, 0, data, length, parityCount);
	}
}
