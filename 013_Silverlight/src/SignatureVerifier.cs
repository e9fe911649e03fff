/*
 * Verify splits a signature into halves r and s and range-checks both against the prime fixed at
 * construction. It then compares a value built from the public key, r and s with one built from
 * the generator and the message.
 */
using System;

internal sealed class SignatureVerifier
{
    private cu prime;
    private cu generator;
    private cu publicKey;
    public SignatureVerifier(byte[] primeBytes, byte[] generatorBytes, byte[] publicKeyBytes) { this.Initialize(primeBytes, generatorBytes, publicKeyBytes); }
    private void Initialize(byte[] primeBytes, byte[] generatorBytes, byte[] publicKeyBytes)
    {
        prime = new cu(primeBytes);
        generator = new cu(generatorBytes);
        publicKey = new cu(publicKeyBytes);
    }
    public bool Verify(byte[] message, byte[] signature)
    {
        // An odd length drops the last byte, so a 65-byte signature gives two 32-byte halves.
        int half = signature.Length / 2;
        byte[] firstBytes = new byte[half];
        Array.Copy(signature, 0, firstBytes, 0, firstBytes.Length);
        byte[] secondBytes = new byte[half];
        Array.Copy(signature, half, secondBytes, 0, secondBytes.Length);
        cu r = new cu(firstBytes);
        cu s = new cu(secondBytes);
        cu one = new cu(1);
        // Requires one <= r < prime and one <= s with s + one < prime; anything outside is
        // rejected before any further arithmetic.
        if (r < one || !(r < prime)) return false;
        if (s < one || !(s + one < prime)) return false;
        cu left = Mod(publicKey.auo(r, prime) * r.auo(s, prime), prime);
        cu right = generator.auo(new cu(message), prime);
        return left == right;
    }
    private cu Mod(cu value, cu modulus)
    {
        cu result = (value % modulus);
        // A remainder that compares below zero gets the modulus added once, moving it into the
        // non-negative range.
        if (result < new cu(0)) result += modulus;
        return result;
    }
}
