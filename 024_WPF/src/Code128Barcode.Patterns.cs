using System;

// The code sets and character classes of the Codablock F encoder (Code128Barcode.cs), and its
// Code 128 patterns for the other Code 128 encoders of this part.
internal enum CodeSet { A, B, C }

internal enum CharClass { CodeA, CodeAorB, CodeB, CodeC }

internal partial class Code128Barcode
{
    /// <summary>
    /// The 107 Code 128 symbol patterns (values 0 to 102, the three starts and the stop), which
    /// the Code 128 and Code 16K encoders draw with too.
    /// </summary>
    internal string[] GetBarPatterns()
    {
        return barPatterns;
    }
}
