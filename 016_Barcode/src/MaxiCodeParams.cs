/*
 * Plain struct bundling two lengths, a mode number and a code-set character.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
namespace Neodynamic.SDK.Barcode;

struct MaxiCodeParams
{
    public int PrimaryLength;

    public int DataLength;

    public int SymbolMode;

    public char CodeSet;
}
