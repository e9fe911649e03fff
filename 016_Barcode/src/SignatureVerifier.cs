/*
 * Checks a signature against a stored prime, generator and public key. The constructor turns the
 * three byte arrays into z values once, and Verify compares two values built from the signature
 * and the message.
 */
namespace Neodynamic.SDK.Barcode;
internal sealed class SignatureVerifier
{
    private z prime;
    private z generator;
    private z publicKey;

    public SignatureVerifier(byte[] primeBytes, byte[] generatorBytes, byte[] publicKeyBytes)
    {
        Initialize(primeBytes, generatorBytes, publicKeyBytes);
    }

    private void Initialize(byte[] primeBytes, byte[] generatorBytes, byte[] publicKeyBytes)
    {
        prime = new z(primeBytes);
        generator = new z(generatorBytes);
        publicKey = new z(publicKeyBytes);
    }

    public bool Verify(byte[] message, byte[] signature)
    {
        // Each half is Length / 2 bytes, so an odd-length signature drops its last byte: 9 bytes
        // give r from bytes 0-3 and s from bytes 4-7.
        int half = signature.Length / 2;
        byte[] rBytes = new byte[half];
        System.Array.Copy(signature, 0, rBytes, 0, rBytes.Length);

        byte[] sBytes = new byte[half];
        System.Array.Copy(signature, half, sBytes, 0, sBytes.Length);

        z r = new z(rBytes);
        z s = new z(sBytes);

        // Verify returns true only when this reduced product equals generator.ama applied to the
        // message and the prime.
        z left = Mod(
                    (publicKey
                        .ama(r, prime) 
                        * r.ama(s, prime)
                    ) , prime);

        z right = generator.ama(new z(message), prime);

        return left == right;
    }

    private z Mod(z value, z modulus)
    {
        // A negative result gets the modulus added once, so -3 with modulus 7 becomes 4.
        z result = value % modulus;
        if (result < (z)0)
            result += modulus;
        return result;
    }
}
