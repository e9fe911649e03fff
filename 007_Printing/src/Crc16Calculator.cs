/// <summary>
/// Computes a table-driven CRC-16 that processes the least significant bit first, starts from zero
/// and applies no final XOR; the 256-entry table is built once by the static constructor from the
/// constant 40961.
/// </summary>
internal static class Crc16Calculator
{
	private static ushort[] CrcTable = new ushort[256];

	public static ushort ComputeCrc16(byte[] bytes)
	{
		ushort crc = 0;
		for (int i = 0; i < bytes.Length; i++)
		{
			byte index = (byte)(crc ^ bytes[i]);
			crc = (ushort)(crc >> 8 ^ Crc16Calculator.CrcTable[index]);
		}
		return crc;
	}

	static Crc16Calculator()
	{
		for (int i = 0; i < Crc16Calculator.CrcTable.Length; i++)
		{
			ushort crc = 0;
			int value = i;
			for (byte bit = 0; bit < 8; bit += 1)
			{
				if (((crc ^ value) & 1) != 0)
				{
					crc = (ushort)(crc >> 1 ^ 40961);
				}
				else
				{
					crc >>= 1;
				}
				value >>= 1;
			}
			Crc16Calculator.CrcTable[i] = crc;
		}
	}
}
