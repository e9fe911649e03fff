namespace Neodynamic.SDK.Barcode;

/// <summary>
/// Reed-Solomon error correction over GF(256), as the Micro QR Code encoder calls it: the field
/// is built from its primitive polynomial, then the generator polynomial of the number of error
/// correction codewords, then the codewords are computed for a block.
/// </summary>
internal sealed class ReedSolomonEncoder
{
	private int[] exp = new int[512];
	private int[] log = new int[256];
	private int[] generator = new int[] { 1 };

	/// <summary>Builds the field from the primitive polynomial (0x11D for QR Code).</summary>
	public void Init_Micro_GenPoly(int primitive)
	{
		int x = 1;
		for (int i = 0; i < 255; i++)
		{
			exp[i] = x;
			log[x] = i;
			x <<= 1;
			if (x > 255)
			{
				x ^= primitive;
			}
		}
		for (int i = 255; i < 512; i++)
		{
			exp[i] = exp[i - 255];
		}
	}

	/// <summary>
	/// Builds the generator polynomial (x - a^first)(x - a^(first+1))... of the given degree,
	/// highest coefficient first.
	/// </summary>
	public void jApply_Encode(int degree, int first)
	{
		generator = new int[] { 1 };
		for (int i = 0; i < degree; i++)
		{
			int[] next = new int[generator.Length + 1];
			for (int j = 0; j < generator.Length; j++)
			{
				next[j] ^= generator[j];
				next[j + 1] ^= Multiply(generator[j], exp[i + first]);
			}
			generator = next;
		}
	}

	/// <summary>
	/// Computes the error correction codewords of the first dataLength codewords of block and
	/// writes them after the data.
	/// </summary>
	public void jApply_ECE_Encode(ref int[] block, int dataLength)
	{
		int degree = generator.Length - 1;
		int[] remainder = new int[degree];
		for (int i = 0; i < dataLength; i++)
		{
			int factor = block[i] ^ remainder[0];
			for (int j = 0; j < degree - 1; j++)
			{
				remainder[j] = remainder[j + 1] ^ Multiply(generator[j + 1], factor);
			}
			remainder[degree - 1] = Multiply(generator[degree], factor);
		}
		for (int i = 0; i < degree; i++)
		{
			block[dataLength + i] = remainder[i];
		}
	}

	private int Multiply(int a, int b)
	{
		if (a == 0 || b == 0)
		{
			return 0;
		}
		return exp[log[a] + log[b]];
	}
}
