/*
 * Builds three big numbers from byte arrays: a modulus (prime) and two bases (alpha, beta). Verify
 * splits the signature into equal halves r and s and accepts it when beta^r · r^s ≡ alpha^m (mod
 * prime), where m is the message bytes as a number.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using Neodynamic.Web.MVC.Barcode;

namespace Neodynamic.Web.MVC.Barcode
{
	internal sealed class RsaVerifier
	{
		private BigNumber prime;

		private BigNumber alpha;

		private BigNumber beta;

		public RsaVerifier(byte[] myBaseB, byte[] myBaseAlfaB, byte[] myBaseBetaB)
		{
			this.Initialize(myBaseB, myBaseAlfaB, myBaseBetaB);
		}

		private void Initialize(byte[] myBaseB, byte[] myBaseAlfaB, byte[] myBaseBetaB)
		{
			this.prime = new BigNumber(myBaseB);
			this.alpha = new BigNumber(myBaseAlfaB);
			this.beta = new BigNumber(myBaseBetaB);
		}

		public bool Verify(byte[] bytesM, byte[] signature)
		{
			// The halves use integer division. For a 65-byte signature, r is bytes 0–31, s is
			// bytes 32–63, and byte 64 is ignored.
			int num = signature.Length / 2;
			byte[] array = new byte[num];
			Array.Copy(signature, 0, array, 0, array.Length);
			byte[] array2 = new byte[num];
			Array.Copy(signature, num, array2, 0, array2.Length);
			BigNumber rPart = new BigNumber(array);
			BigNumber sPart = new BigNumber(array2);
			// The product of two reduced values is reduced again through Mod so it can be compared
			// with the right side, which ModPow already returns reduced.
			BigNumber left = this.Mod(this.beta.ModPow(rPart, this.prime) * rPart.ModPow(sPart, this.prime), this.prime);
			BigNumber right = this.alpha.ModPow(new BigNumber(bytesM), this.prime);
			return left == right;
		}

		private BigNumber Mod(BigNumber value, BigNumber modulo)
		{
			// The remainder keeps the sign of the dividend, so a negative result is shifted up by
			// the modulus into the range [0, modulo).
			BigNumber result = value % modulo;
			if (result < (BigNumber)0)
			{
				result += modulo;
			}
			return result;
		}
	}
}
