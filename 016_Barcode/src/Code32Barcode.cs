// Code 32: part 001's ShortNumericBarcode (the class its engine builds for this symbology), ported onto
// this part's Code39Barcode under the name RenderOptions.Build calls it by.
using System;
namespace Neodynamic.SDK.Barcode;

internal sealed class Code32Barcode : Code39Barcode
{
private string value = string.Empty;

#region IMPLEMENTATION

public Code32Barcode() : base()
{
SetShowText( true );
}

#endregion
public override string GetText()
{
return base.GetText();
}

public override void SetText( string p )
{
base.SetText( p );
ValidateValue( p );
}

/// <summary>
/// Accepts 8 to 10 characters and keeps eight digits in value for Encode: 10 characters drop the
/// first and last, 9 drop a leading prefix if present and otherwise the last, and 8 are used as
/// they are.
/// </summary>
private void ValidateValue( string p )
// CHECK CONSTRAINTS
{
if ( string.IsNullOrEmpty( p ) )
throw new BarcodeException( 10000 );

int l = p.Length;
if ( l > 10 || l < 8 ) throw new BarcodeException( 11000 );

// IS NUMERIC?
string ls;
if ( l == 10 )
ls = p.Substring( 1, 8 );
else if ( l == 9 )
ls = p.StartsWith( ResourceStrings.GetString( -1988566622 ) ) ? p.Substring( 1, 8 ) : p.Substring( 0, 8 );
else ls = p;

try
{
int.Parse( ls );
}
catch
{
throw new BarcodeException( 11000 );
}

// ACCEPTED VALUE
value = ls;
}

/// <summary>
/// Odd-position digits are doubled and their digit sums added to the even-position digits; for
/// "12345678" the doubled 4, 8, 12, 16 give 2 + 20, the rest 16, so the check digit is 38 % 10 = 8.
/// </summary>
private int ComputeCheckDigit( string p )
{
try
{
int
d1 = 2 * int.Parse( p[ 1 ].ToString() ),
d3 = 2 * int.Parse( p[ 3 ].ToString() ),
d5 = 2 * int.Parse( p[ 5 ].ToString() ),
d7 = 2 * int.Parse( p[ 7 ].ToString() );

int s = d1 / 10 + d3 / 10 + d5 / 10 + d7 / 10
+ d1 % 10 + d3 % 10 + d5 % 10 + d7 % 10
+ int.Parse( p[ 0 ].ToString() )
+ int.Parse( p[ 2 ].ToString() )
+ int.Parse( p[ 4 ].ToString() )
+ int.Parse( p[ 6 ].ToString() );

return s % 10;
}
catch
{
throw new BarcodeException( 13000 );
}

}

private char GetEncodingChar( string p )
{
int n = Convert.ToInt32( p, 2 );

if ( n < 10 )
return n.ToString()[ 0 ];
else if ( n >= 10 && n <= 12 )
return ( char )( n + ( 'B' - 10 ) );
else if ( n >= 13 && n <= 15 )
return ( char )( n + ( 'F' - 13 ) );
else if ( n >= 16 && n <= 20 )
return ( char )( n + ( 'J' - 16 ) );
else
return ( char )( n + ( 'P' - 21 ) );
}

protected override void Encode()
{
// ADD START STOP CHARACTER
AddPattern( ( string )patternTable[ '*' ], Code39Barcode.barSymbols );
AddBar( false, GetBarWidth() );

// CHECK DIGIT
int cd = 0;

try
{
cd = this.ComputeCheckDigit( value );
}
catch( System.Exception ex )
{
throw ex;
}

// VALUE + CHECK DIGIT
string fv = value + cd.ToString();

// TRANSLATE TO BARCODE REPRESENTATION
string bs = Convert.ToString( int.Parse( fv ), 2 ).PadLeft( 30, '0' );

char v;
// The nine digits (at most 999,999,999, below 2^30) are written as 30 bits and read as six 5-bit
// groups, each drawn as one character followed by a narrow space.
for ( int i = 0; i < bs.Length; i += 5 )
{
v = this.GetEncodingChar( bs.Substring( i, 5 ) );
AddPattern( ( string )patternTable[ v ], Code39Barcode.barSymbols );
AddBar( false, GetBarWidth() );
}

// NEED TEXT???
SetResult( ResourceStrings.GetString( -1988566622 ) + fv );

// ADD STOP CHARACTER
AddPattern( ( string )patternTable[ '*' ], Code39Barcode.barSymbols );
}
}
