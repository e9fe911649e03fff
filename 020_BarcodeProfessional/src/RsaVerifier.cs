/// <summary>
/// Checks a signature against data using three big numbers fixed at construction: a modulus, a
/// generator and a public key. Verify splits the signature into two equal halves, combines them
/// with the public key and modulus through BigNumber.ri, reduces the product with Mod, and compares
/// it with the generator combined with the data.
/// </summary>
internal sealed class RsaVerifier {
    private BigNumber modulus;
    private BigNumber generator;
    private BigNumber publicKey;
    public RsaVerifier(byte[] modulusBytes, byte[] generatorBytes, byte[] publicKeyBytes) {
        Initialize(modulusBytes, generatorBytes, publicKeyBytes);
    }
    private void Initialize(byte[] modulusBytes, byte[] generatorBytes, byte[] publicKeyBytes) {
        modulus = new BigNumber(modulusBytes);
        generator = new BigNumber(generatorBytes);
        publicKey = new BigNumber(publicKeyBytes);
    }
    public bool Verify(byte[] data, byte[] signature) {
        // An odd-length signature drops its last byte: 129 bytes give two halves of 64.
        int half = signature.Length / 2;
        byte[] firstBytes = new byte[half];
        System.Array.Copy(signature, 0, firstBytes, 0, firstBytes.Length);
        byte[] secondBytes = new byte[half];
        System.Array.Copy(signature, half, secondBytes, 0, secondBytes.Length);
        BigNumber first = new BigNumber(firstBytes);
        BigNumber second = new BigNumber(secondBytes);
        BigNumber left = Mod(publicKey.ri(first, modulus) * first.ri(second, modulus), modulus);
        BigNumber right = generator.ri(new BigNumber(data), modulus);
        return left == right;
    }
    /// <summary>
    /// Makes a negative remainder non-negative: -3 with divisor 7 becomes 4.
    /// </summary>
    private BigNumber Mod(BigNumber value, BigNumber divisor) {
        BigNumber remainder = value % divisor;
        if (remainder < 0) {
            remainder = remainder + divisor;
        }
        return remainder;
    }
}
