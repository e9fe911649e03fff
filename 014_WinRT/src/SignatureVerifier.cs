using System;

/// <summary>
/// Checks e^r * r^s ≡ d^m (mod n), where d is the base, e is the public value and m is the signed
/// data read as one integer.
/// </summary>
sealed class SignatureVerifier
{
    private ModularInteger _n;
    private ModularInteger _d;
    private ModularInteger _e;

    #region Constructors

    /// <summary>
    /// Constructor with the modulus, base and public value.
    /// </summary>
    /// <param name="modulus">Modulus</param>
    /// <param name="generator">Base</param>
    /// <param name="publicKey">Public value</param>
    public SignatureVerifier(byte[] modulus, byte[] generator, byte[] publicKey)
    {
        this.SetKeys(modulus, generator, publicKey);
    }

    #endregion

    /// <summary> 
    /// Set the modulus, base and public value.
    /// </summary>
    /// <param name="modulus">Modulus</param>
    /// <param name="generator">Base</param>
    /// <param name="publicKey">Public value</param>
    private void SetKeys(byte[] modulus, byte[] generator, byte[] publicKey)
    {
        _n = new ModularInteger(modulus);
        _d = new ModularInteger(generator);
        _e = new ModularInteger(publicKey);
    }

    /// <summary>
    /// Verify a signature
    /// </summary>
    /// <returns>True if the signature matches</returns>
    /// <param name="authKey">Signed data</param>
    /// <param name="encrypted_data">Signature, two halves of equal length</param>
    public bool Verify(byte[] authKey, byte[] encrypted_data)
    {
        // With an odd length, the last byte belongs to neither half.
        int l = encrypted_data.Length / 2;
        byte[] r = new byte[l];

        Array.Copy(encrypted_data, 0, r, 0, r.Length);
        byte[] s = new byte[l];
        Array.Copy(encrypted_data, l, s, 0, s.Length);
        ModularInteger ri = new ModularInteger(r);
        ModularInteger si = new ModularInteger(s);

        // both halves must lie in range: 0 < r < n and 0 < s < n - 1
        if (ri < (ModularInteger)1 || !(ri < this._n))
            return false;
        if (si < (ModularInteger)1 || !(si + (ModularInteger)1 < this._n))
            return false;

        // verify
        ModularInteger b = this.mod(this._e.ModPow(ri, this._n) * ri.ModPow(si, this._n), this._n);
        ModularInteger a = this._d.ModPow(new ModularInteger(authKey), this._n);

        return (b == a);
    }

    /// <summary>
    /// If % yields a negative remainder, adding b moves it into range. For example, -3 with b = 7
    /// becomes 4.
    /// </summary>
    private ModularInteger mod(ModularInteger a, ModularInteger b)
    {
        ModularInteger result = a % b;
        if (result < (ModularInteger)0)
            result += b;
        return result;
    }

}
