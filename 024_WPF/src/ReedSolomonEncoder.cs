/*
 * Computes error-correction words over a Galois field: InitTables builds log and antilog tables
 * from a field polynomial, BuildGenerator multiplies out the generator polynomial, and Encode
 * divides the data by it and appends the remainder. Calls must follow that order, since each step
 * reads what the previous one stored.
 */
using Neodynamic.WPF;
using System;
using System.Windows.Media.Effects;

internal sealed class ReedSolomonEncoder
{
private int fieldSize;
private int[] logTable;
private int[] expTable;
private int[] generator;
private int eccLength;

internal void InitTables(int polynomial)
{
int bitCount;
int highBit = 1;
bitCount = 0;
while (highBit <= polynomial)
{
bitCount++;
highBit <<= 1;
}

// highBit ends at the polynomial's top bit, so 0x11D gives highBit 256, bitCount 8 and fieldSize
// 255.
highBit >>= 1;
bitCount--;
fieldSize = (1 << bitCount) - 1;
logTable = new int[fieldSize + 1];
expTable = new int[fieldSize];
int value = 1;
for (int i = 0; i < fieldSize; i++)
{
expTable[i] = value;
logTable[value] = i;
value <<= 1;
if ((value & highBit) != 0)
{
value ^= polynomial;
}
}
}

internal void BuildGenerator(int length, int firstRoot)
{
eccLength = length;
generator = new int[eccLength + 1];
generator[0] = 1;
for (int i = 1; i <= eccLength; i++)
{
generator[i] = 1;
for (int j = i - 1; j > 0; j--)
{
if (generator[j] != 0)
{
generator[j] = expTable[(logTable[generator[j]] + firstRoot) % fieldSize];
}

generator[j] ^= generator[j - 1];
}

generator[0] = expTable[(logTable[generator[0]] + firstRoot) % fieldSize];
firstRoot++;
}
}

/// <summary>
/// data must have room for dataLength plus eccLength entries; the check words are written in
/// reverse register order right after the data.
/// </summary>
internal void Encode(ref int[] data, int dataLength)
{
int[] remainder = new int[eccLength];
int feedback;
for (int i = 0; i < dataLength; i++)
{
feedback = remainder[eccLength - 1] ^ data[i];
for (int j = eccLength - 1; j > 0; j--)
{
if (feedback != 0 && generator[j] != 0)
{
remainder[j] = remainder[j - 1] ^ expTable[(logTable[feedback] + logTable[generator[j]]) % fieldSize];
}
else
{
remainder[j] = remainder[j - 1];
}
}

if (feedback != 0 && generator[0] != 0)
{
remainder[0] = expTable[(logTable[feedback] + logTable[generator[0]]) % fieldSize];
}
else
{
remainder[0] = 0;
}
}

Array.Reverse(remainder);
Array.Copy(remainder, 0, data, dataLength, eccLength);
}
}
