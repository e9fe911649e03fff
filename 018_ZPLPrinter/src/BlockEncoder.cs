using System.Collections;

internal sealed class BlockEncoder : CodecBase
{
	internal short Density = 2;

	public BlockEncoder() : base()
	{

	}

	/// <summary>
	/// Returns false only when there is no message data; otherwise it either fills the codeword
	/// list with data, padding and error correction or throws.
	/// </summary>
	protected override bool TryEncodeBlocks()
	{
		if (GetCode() != null && GetCode().Length > 0)
		{
			asy = new ArrayList();
			asy.Add(918); // Add Startup code
			asy.AddRange(avf(GetCode(), 2));

			// Over 126 codewords, including the start code, no symbol size can hold the message,
			// so reject before choosing a size.
			if (asy.Count > 126)
			{
				throw new BarcodeException(15000);
			}

			int sizeIndex;

			int i;

			int count = asy.Count;

			ModuleShape shape = rt(count);
			if (shape == 0)
			{
				throw new BarcodeException(15000);
			}
			// Zero means no size was requested, so use the smallest that fits; a requested size
			// smaller than that cannot hold the data.
			if (this.rq == 0)
			{
				this.rq = shape;
			}
			else if (this.rq < shape)
			{
				throw new BarcodeException(15000);
			}

			this.GetAttributes().Add(StringTable.buo(-1373941974), this.rq);

			sizeIndex = (int) this.rq - 1;

			ass = (int)CodecBase.rm[sizeIndex][0];
			// Sizes whose column count is below 4 are replaced by the 4x4 size.
			if (ass < 4)
			{
				sizeIndex = 23;
				ass = 4;
				this.rq = ModuleShape.V4X4;
			}
			asr = (int)CodecBase.rm[sizeIndex][1];

			this.GetAttributes().Add(StringTable.buo(-1373929841), ass);
			this.GetAttributes().Add(StringTable.buo(-1373929821), asr);

			// must pad Message Codeword to at least the min number for the selected size.
			int padCount = (int)CodecBase.rm[sizeIndex][4] - count;
			if (padCount > 0)
			{
				for (i = 0; i < padCount; i++)
				{
					asy.Add(900);
				}
			}

			int eccCount = (int)CodecBase.rm[sizeIndex][3];
			// Error correction is computed over the data and padding only, before it is appended.
			int[] codewords = (int[])asy.ToArray(typeof(int));
			// Calc  Error correction 
			asy.AddRange(avj(codewords, CodecBase.rl, eccCount, (int)CodecBase.rm[sizeIndex][5]));
			return true;
		}
		else
		{
			return false;
		}
	}
}
