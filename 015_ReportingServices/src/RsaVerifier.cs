/*
 * Checks a two-part signature against data using a modulus p, a generator g and a public value y
 * held as big numbers. Verify splits the signature into equal halves r and s. It accepts only when
 * (y^r · r^s) mod p equals g^data mod p.
 */
#region Imports

using System;

#endregion //Imports

internal sealed class RsaVerifier
{

    #region Fields

    private BigNumber _modulus;
    private BigNumber _generator;
    private BigNumber _publicKey;
    #endregion //Fields

    #region Constructors
    public RsaVerifier(byte[] modulus, byte[] generator, byte[] publicKey)
    {
        Init(modulus, generator, publicKey);
    }
    #endregion //Constructors

    #region Methods

    private void Init(byte[] modulus, byte[] generator, byte[] publicKey)
    {
        _modulus = new BigNumber(modulus);
        _generator = new BigNumber(generator);
        _publicKey = new BigNumber(publicKey);
    }

    public bool Verify(byte[] data, byte[] signature)
    {
        // An odd-length signature has its last byte ignored.
        int half = signature.Length / 2;
        byte[] firstBytes = new byte[half];
        Array.Copy(signature, 0, firstBytes, 0, firstBytes.Length);
        byte[] secondBytes = new byte[half];
        Array.Copy(signature, half, secondBytes, 0, secondBytes.Length);

        BigNumber first = new BigNumber(firstBytes);
        BigNumber second = new BigNumber(secondBytes);
        // r must lie in [1, p) and s in [1, p−1). Out-of-range halves fail before any
        // exponentiation.
        if (first < (BigNumber)1 || !(first < _modulus)
            || second < (BigNumber)1 || !(second + (BigNumber)1 < _modulus))
        {
            return false;
        }
        BigNumber left = Mod(_publicKey.ModPow(first, _modulus) * first.ModPow(second, _modulus), _modulus);
        BigNumber right = _generator.ModPow(new BigNumber(data), _modulus);
        return left == right;
    }

    private BigNumber Mod(BigNumber value, BigNumber modulus)
    {
        // A negative remainder gets the modulus added back, which keeps the result in [0, modulus)
        // for a positive modulus.
        BigNumber result = value % modulus;
        if (result < (BigNumber)0)
        {
            result += modulus;
        }
        return result;
    }

    #endregion //Methods
}
