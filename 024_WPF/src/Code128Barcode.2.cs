using System;

// The other half of the Codablock F encoder (Code128Barcode.cs), ported from its twins in other
// parts (README), with the code sets and character classes it uses.
internal enum CodeSet { A, B, C }

internal enum CharClass { CodeA, CodeAorB, CodeB, CodeC }

internal partial class Code128Barcode
{
}
