/*
 * Verifies a signature in the ElGamal form. The constructor stores the modulus, generator and
 * public key as big numbers. VerifySignature splits the signature into r and s and accepts when
 * publicKey^r · r^s equals generator^data, all taken modulo the modulus.
 */
using System;



internal sealed class SignatureVerifier

{

    private BigNumber m_modulus;

    private BigNumber m_generator;

    private BigNumber m_publicKey;



    //constructor

    public SignatureVerifier(byte[] modulus, byte[] generator, byte[] publicKey)

    {

        Initialize(modulus, generator, publicKey);

    }



    private void Initialize(byte[] modulus, byte[] generator, byte[] publicKey)

    {

        m_modulus = new BigNumber(modulus);

        m_generator = new BigNumber(generator);

        m_publicKey = new BigNumber(publicKey);

    }



    //Verifies the signature (both halves) against the given data

    public bool VerifySignature(byte[] data, byte[] signature)

    {

        // With an odd-length signature, its last byte falls in neither half and is ignored.
        int half = signature.Length / 2;

        byte[] firstHalf = new byte[half];

        Array.Copy(signature, 0, firstHalf, 0, firstHalf.Length);

        byte[] secondHalf = new byte[half];

        Array.Copy(signature, half, secondHalf, 0, secondHalf.Length);

        BigNumber r = new BigNumber(firstHalf);

        BigNumber s = new BigNumber(secondHalf);

        // Both powers are already reduced, but their product is not, so it is reduced again before
        // being compared.
        BigNumber left = Mod(m_publicKey.ModPow(r, m_modulus) * r.ModPow(s, m_modulus), m_modulus);

        BigNumber right = m_generator.ModPow(new BigNumber(data), m_modulus);

        return left == right;

    }



    //Positive remainder of value divided by modulus

    private BigNumber Mod(BigNumber value, BigNumber modulus)

    {

        BigNumber result = value % modulus;

        // A negative remainder is moved into range by adding the modulus once.
        if (result < (BigNumber)0)

        {

            result += modulus;

        }

        return result;

    }

}
