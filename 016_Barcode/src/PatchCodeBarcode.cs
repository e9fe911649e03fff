// Kodak Patch Code: part 001's IndexedBarcode (the class its engine builds for this symbology), ported onto
// this part's BarcodeBase under the name RenderOptions.Build calls it by.
using System;
namespace Neodynamic.SDK.Barcode;

internal sealed class PatchCodeBarcode : BarcodeBase
{
public PatchCodeBarcode() : base()
{
}

// AVAILABLE PATTERNS
private string[] patterns = new string[]{ ResourceStrings.GetString( -1988581614 ), 
ResourceStrings.GetString( -1988581604 ), 
ResourceStrings.GetString( -1988581586 ), 
ResourceStrings.GetString( -1988581576 ), 
ResourceStrings.GetString( -1988581686 ), 
ResourceStrings.GetString( -1988581676 )};

protected static string Prefix = ResourceStrings.GetString( -1988564169 );
internal static string ValidationPattern = ResourceStrings.GetString( -1988581658 );

public override string GetText()
{
return base.GetText();
}

// SELECTED VALUE
private string selectedValue = string.Empty;

public override void SetText( string p )
{
// TRY TO PARSE THE VALUE
selectedValue = p;
if ( !BarcodeBase.IsMatchPattern( selectedValue, ValidationPattern ) ) throw new BarcodeException( 11000 );
}


internal override void Validate()
{
base.Validate();
// The value is taken as 1-based, so only 1 to 6 reach a pattern. Anything else depends on
// ValidationPattern rejecting it.
int i = int.Parse( selectedValue ) - 1;
AddPattern( patterns[ i ], Prefix );
}
}
