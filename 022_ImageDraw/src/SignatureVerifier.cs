/*
 * Splits a signature into two equal halves and reads them, and the message, as big numbers. It
 * accepts when publicKey^first · first^second mod prime equals generator^message mod prime, the
 * ElGamal verification equation. The three key numbers are fixed at construction and shared by
 * every Verify call.
 */
using System;

internal sealed class SignatureVerifier {
    private BigNumber prime;
    private BigNumber generator;
    private BigNumber publicKey;
    public SignatureVerifier(byte[] primeBytes, byte[] generatorBytes, byte[] publicKeyBytes) {
        Initialize(primeBytes, generatorBytes, publicKeyBytes);
    }
    private void Initialize(byte[] primeBytes, byte[] generatorBytes, byte[] publicKeyBytes) {
        prime = new BigNumber(primeBytes);
        generator = new BigNumber(generatorBytes);
        publicKey = new BigNumber(publicKeyBytes);
    }
    public bool Verify(byte[] message, byte[] signature) {
        // An odd-length signature drops its last byte; for example, 129 bytes give two 64-byte
        // halves.
        int half = signature.Length / 2;
        byte[] firstBytes = new byte[half];
        Array.Copy(signature, 0, firstBytes, 0, firstBytes.Length);
        byte[] secondBytes = new byte[half];
        Array.Copy(signature, half, secondBytes, 0, secondBytes.Length);
        BigNumber first = new BigNumber(firstBytes);
        BigNumber second = new BigNumber(secondBytes);
        BigNumber left = Mod(publicKey.ModPow(first, prime) * first.ModPow(second, prime), prime);
        BigNumber right = generator.ModPow(new BigNumber(message), prime);
        return left == right;
    }
    /// <summary>
    /// If % leaves a negative remainder, the modulus is added once; for example, -3 with modulus 7
    /// becomes 4, so both sides of the comparison are reduced to the same form.
    /// </summary>
    private BigNumber Mod(BigNumber value, BigNumber modulus) {
        BigNumber result = value % modulus;
        if (result < (BigNumber)0) {
            result += modulus;
        }
        return result;
    }
}
