/*
 * Checks ElGamal-style signatures. The constructor converts the modulus p, generator g and public
 * key y to BigNumbers once. VerifySignature accepts when y^r · r^s mod p equals g^H mod p, where H
 * is the digest read as a number.
 */
using System;

internal sealed class SignatureVerifier
{
    private BigNumber modulus;
    private BigNumber generator;
    private BigNumber publicKey;

    public SignatureVerifier(byte[] modulus, byte[] generator, byte[] publicKey)
    {
        this.Initialize(modulus, generator, publicKey);
    }

    private void Initialize(byte[] modulus, byte[] generator, byte[] publicKey)
    {
        this.modulus = new BigNumber(modulus);
        this.generator = new BigNumber(generator);
        this.publicKey = new BigNumber(publicKey);
    }

    public bool VerifySignature(byte[] messageDigest, byte[] signature)
    {
        // Signature consists of two integers of equal length (r and s respectively)
        int halfSigLength = signature.Length / 2;
        // A 64-byte signature gives two 32-byte halves. With an odd length, the last byte falls
        // into neither half.
        byte[] rSigBytes = new byte[halfSigLength];
        Array.Copy(signature, 0, rSigBytes, 0, rSigBytes.Length);
        byte[] sSigBytes = new byte[halfSigLength];
        Array.Copy(signature, halfSigLength, sSigBytes, 0, sSigBytes.Length);

        BigNumber rSig = new BigNumber(rSigBytes);
        BigNumber sSig = new BigNumber(sSigBytes);

        BigNumber leftValue = this.Mod(this.publicKey.ModPow(rSig, this.modulus) * rSig.ModPow(sSig, this.modulus), this.modulus);
        BigNumber rightValue = this.generator.ModPow(new BigNumber(messageDigest), this.modulus);

        return leftValue == rightValue;
    }


    /// <summary>
    /// Brings a negative remainder into range by adding the modulus once, so -3 with modulus 7
    /// gives 4.
    /// </summary>
    private BigNumber Mod(BigNumber x, BigNumber floor)
    {
        BigNumber r = x % floor;
        if (r < (BigNumber)0)
            r += floor;
        return r;
    }
}
