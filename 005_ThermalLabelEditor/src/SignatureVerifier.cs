/*
 * Verifies a signature against public parameters given as byte arrays. The constructor turns the
 * modulus, generator and public key into BigNumber values. Verify splits the signature into halves
 * r and s and checks the ElGamal equation publicKey^r · r^s ≡ generator^data (mod modulus).
 */
using System;

internal sealed class SignatureVerifier
{
    private BigNumber modulus;
    private BigNumber generator;
    private BigNumber publicKey;

    public SignatureVerifier(byte[] modulusBytes, byte[] generatorBytes, byte[] publicKeyBytes)
    {
        Initialize(modulusBytes, generatorBytes, publicKeyBytes);
    }

    private void Initialize(byte[] modulusBytes, byte[] generatorBytes, byte[] publicKeyBytes)
    {
        modulus = new BigNumber(modulusBytes);
        generator = new BigNumber(generatorBytes);
        publicKey = new BigNumber(publicKeyBytes);
    }

    public bool Verify(byte[] data, byte[] signature)
    {
        // With an odd length the last byte is in neither half: 41 bytes give two 20-byte halves.
        int half = signature.Length / 2;

        byte[] firstHalf = new byte[half];
        Array.Copy(signature, 0, firstHalf, 0, firstHalf.Length);

        byte[] secondHalf = new byte[half];
        Array.Copy(signature, half, secondHalf, 0, secondHalf.Length);

        BigNumber r = new BigNumber(firstHalf);
        BigNumber s = new BigNumber(secondHalf);

        if (!((BigNumber)0 < r) || !(r < modulus))
        {
            return false;
        }
        // s must stay below modulus − 1; out-of-range values fail before any exponentiation.
        if (!((BigNumber)0 < s) || !(s + (BigNumber)1 < modulus))
        {
            return false;
        }

        BigNumber left = Mod(publicKey.ModPow(r, modulus) * r.ModPow(s, modulus), modulus);
        // The data bytes serve directly as the exponent, without hashing.
        BigNumber right = generator.ModPow(new BigNumber(data), modulus);

        return left == right;
    }

    /// <summary>
    /// Adds the divisor back to a negative remainder, so −3 mod 7 gives 4.
    /// </summary>
    private BigNumber Mod(BigNumber value, BigNumber divisor)
    {
        BigNumber result = value % divisor;
        if (result < (BigNumber)0)
        {
            result += divisor;
        }
        return result;
    }
}
