/*
 * Provides barcode helpers on top of the Neodynamic barcode library: a modulo-43 check character,
 * a big-number signature check, an 8-digit numeric Code 39 variant, a Data Matrix variant built
 * from '#'-separated key/value pairs, a six-pattern indexed symbol and a license-string check. The
 * barcode classes keep accepted input in their own fields or in base content through SetContent,
 * and only draw shapes later in BuildBars, BuildElements or ResetShapes, so content must be set
 * before a build runs. LicenseValidator passes the UTF-16 bytes of one string and the
 * Base32-decoded bytes of another to SignatureVerifier.
 */
using Neodynamic.WinControls.BarcodeProfessional;
using System;
internal sealed class CheckCharCalculator
{
// BARCODE STRING CHECKSUM FOR CODE 39

private static string charset = ResourceStrings.GetString( -1988566679 );

/// <summary>
/// Sums the positions of the input characters and returns the character at (sum mod 43); for
/// example, positions 10, 20 and 30 give 60, 60 % 43 = 17, so the result is charset[17]. An empty
/// string gives charset[0].
/// </summary>
internal static char ComputeCheckChar( string p )
{
int
s = 0,
n;

for ( int i = 0; i < p.Length; i++ )
{
n = IndexOfChar( p[ i ] );
// Characters missing from the set have index -1 and add nothing, so unknown characters are skipped
// rather than rejected.
if ( n > -1 ) s += n;
}

int cs = s % 43;
return charset[ cs ];
}

private static int IndexOfChar( char p )
{
return charset.IndexOf( p );
}

/// <summary>
/// Replaces two resource-defined substrings, one with another resource string and one with the
/// character whose code is 216; the replacements run in this order, so the second search also sees
/// text produced by the first.
/// </summary>
internal static string StripMarkers( string p )
{
string z = ResourceStrings.GetString( -1988569331 );
char vez = ( char )216;
return p.Replace( ResourceStrings.GetString( -1988563893 ) , z ).Replace( ResourceStrings.GetString( -1988559624 ) , vez.ToString() );
}

/// <summary>
/// Replaces the first "(...)" group in p with a check character computed over v followed by the
/// group's inner text; for example, p = "AB(CD)EF" and v = "X" give "AB" + ComputeCheckChar("XCD")
/// + "EF".
/// </summary>
internal static string AppendCheckChar( string p, string v )
{
System.Text.StringBuilder cb = default( System.Text.StringBuilder );
int
o = p.IndexOf( '(' ),
e = p.IndexOf( ')' );
string t;

if ( o != -1 )
{

// Needs a ')' at least two places after the first '(' so that the group is not empty; a missing
// ')' or one that comes before the '(' leaves p unchanged.
if ( e != -1 && e > o + 1 )
{
try
{
cb = new System.Text.StringBuilder();

if ( o > 0 ) cb.Append( p, 0, o );

string
ss = p.Substring( o + 1, e - o - 1 ),
vs = v + ss;

cb.Append( CheckCharCalculator.ComputeCheckChar( vs ) );

if ( e < p.Length - 1 ) cb.Append( p, e + 1, p.Length - e - 1 );

t = cb.ToString();
}
catch
{
// Any exception during assembly falls back to returning the input unmodified.
t = p;
}

return t;
}

}

//not matched
return p;
}
}


/// <summary>
/// Holds three big numbers built from byte arrays, in the order prime, generator, public key, and
/// checks a two-part signature against a message using them.
/// </summary>
internal sealed class SignatureVerifier
{
private BigNumber prime; private BigNumber generator; private BigNumber publicKey;

public SignatureVerifier( byte[] p, byte[] v, byte[] o )
{
Initialize( p, v, o );
}

private void Initialize( byte[] p, byte[] v, byte[] o )
{
this.prime = new BigNumber( p ); this.generator = new BigNumber( v ); this.publicKey = new BigNumber( o );
}

// VERIFY DIGITAL SIGNATURE FOR A GIVEN SERIAL NUMBER
public bool Verify( byte[] p, byte[] v )
{
// The signature bytes are split into two equal halves; with an odd length the final byte is
// ignored, because l = v.Length / 2 rounds down.
int l = v.Length / 2;

byte[] s = new byte[ l ];
System.Array.Copy( v, 0, s, 0, s.Length );

byte[] q = new byte[ l ];
System.Array.Copy( v, l, q, 0, q.Length );

BigNumber
n = new BigNumber( s ),
t = new BigNumber( q );

// CHECK THE SIGNATURE
BigNumber
l0 = Mod( this.publicKey.cdb( n, this.prime ) * n.cdb( t, this.prime ), this.prime ),
l1 = this.generator.cdb( new BigNumber( p ), this.prime );

// Accepts when (publicKey.cdb(n, prime) * n.cdb(t, prime)) reduced by Mod equals
// generator.cdb(message, prime); Mod keeps the left side non-negative so it can be compared as a
// value in [0, prime).
return l0 == l1;
}

// x MOD d
private BigNumber Mod( BigNumber p, BigNumber v )
{
// The % operator keeps the sign of the dividend, so -3 % 7 is -3; adding the divisor turns that
// into 4.
BigNumber r = p % v;
if ( r < 0 ) r += v;
return r;
}
}


/// <summary>
/// A mutable pair of doubles; being a struct, it is copied on assignment, so calling SetX or SetY
/// on a copy leaves the original unchanged.
/// </summary>
internal struct PointD2
{
// Cache the X and Y values...
[System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
private double x;
[System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never )]
private double y;

public PointD2( double p, double v )
{
x = p;
y = v;
}

/// <summary>
/// Gets the X coordinate value of this point.
/// </summary>
public double GetX()
{
return x;
}

/// <summary>
/// Sets the X coordinate value of this point.
/// </summary>
public void SetX( double p )
{
x = p;
}

/// <summary>
/// Gets the Y coordinate value of this point.
/// </summary>
public double GetY()
{
return y;
}

/// <summary>
/// Sets the Y coordinate value of this point.
/// </summary>
public void SetY( double p )
{
y = p;
}
}

/// <summary>
/// Accepts 8 to 10 characters, keeps an 8-digit core, and draws that core plus one check digit as
/// six Code 39 characters between '*' start and stop patterns.
/// </summary>
internal sealed class ShortNumericBarcode : Code39Barcode
{
private string value = string.Empty;

#region IMPLEMENTATION

public ShortNumericBarcode() : base()
{
SetInverted( true );
}

#endregion
public override string GetContent()
{
return base.GetContent();
}

public override void SetContent( string p )
{
// Base content is stored before validation runs, so a rejected string still reaches the base,
// while value changes only when validation passes.
base.SetContent( p );
ValidateValue( p );
}

private void ValidateValue( string p )
// CHECK CONSTRAINTS
{
// Null or empty input is reported with its own error code, separate from the one used for a wrong
// length or non-numeric text.
if ( string.IsNullOrEmpty( p ) )
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NULL_OR_EMPTY );

int l = p.Length;
if ( l > 10 || l < 8 ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );

// IS NUMERIC?
string ls;
// A 10-character input keeps characters 1 to 8. A 9-character input drops its first character only
// if it starts with the resource prefix, and otherwise keeps characters 0 to 7. An 8-character
// input is kept whole.
if ( l == 10 )
ls = p.Substring( 1, 8 );
else if ( l == 9 )
ls = p.StartsWith( ResourceStrings.GetString( -1988566622 ) ) ? p.Substring( 1, 8 ) : p.Substring( 0, 8 );
else ls = p;

try
{
// The parse result is discarded; the call only rejects text that int.Parse cannot read as an
// integer.
int.Parse( ls );
}
catch
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

// ACCEPTED VALUE
value = ls;
}

/// <summary>
/// Doubles the digits at positions 1, 3, 5 and 7, adds the digits of each product, adds the digits
/// at positions 0, 2, 4 and 6, and returns the total mod 10. For "12345678": 4 + 8 + (1+2) + (1+6)
/// = 22, plus 1+3+5+7 = 16, gives 38, so the digit is 8.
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
// A non-digit character, or a string shorter than 8 characters (which includes an unset value),
// ends up here.
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CHECKSUM_GEN_FAILED );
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

/// <summary>
/// Combines the 8 digits and the check digit into one number of at most 999,999,999. This is below
/// 2^30, so it fits in 30 bits, which are drawn as six 5-bit characters, each followed by a
/// one-module space.
/// </summary>
protected override void BuildBars()
{
// ADD START STOP CHARACTER
AddPattern( ( string )charPatterns[ '*' ], Code39Barcode.elementStyle );
// A space of one module width follows every character pattern except the final stop pattern.
AddBar( false, GetModuleWidth() );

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
// The 30-bit string is read five bits at a time; for example, the number 1 pads to twenty-nine
// zeros and a one, which yields the characters '0','0','0','0','0','1'.
for ( int i = 0; i < bs.Length; i += 5 )
{
v = this.GetEncodingChar( bs.Substring( i, 5 ) );
AddPattern( ( string )charPatterns[ v ], Code39Barcode.elementStyle );
AddBar( false, GetModuleWidth() );
}

// NEED TEXT???
SetLabel( ResourceStrings.GetString( -1988566622 ) + fv );

// ADD STOP CHARACTER
AddPattern( ( string )charPatterns[ '*' ], Code39Barcode.elementStyle );
}
}

/// <summary>
/// Builds Data Matrix content either from one identifier, whose two-digit checksum is added or
/// checked, or from '#'-separated key/value pairs. Each key may appear only once, each value is
/// checked with a resource pattern, and the checked pairs are joined with a resource separator.
/// </summary>
internal sealed class PpnBarcode : DataMatrixBarcode
{
public override string GetContent()
{
return base.GetContent();
}

// SELECTED VALUE
public override void SetContent( string p )
{
// Base content is written only by ParseValue, which rebuilds it from the given string.
ParseValue( p );
}

private void ParseValue( string p )
{
int checksum;

string v, o;

// An empty string splits into one empty element, so it takes the single-element path and depends
// on the pattern match.
string[] ss = p.Split( new char[]{'#'} );

if ( ss.Length == 1 )
{
string eo = ss[ 0 ];

// Regular expression for single element
if ( System.Text.RegularExpressions.Regex.IsMatch( eo, ResourceStrings.GetString( -1988575760 ) ) )
{
if ( eo.Length == 8 )
{
// Eight characters get a resource prefix before the checksum is computed, and the stored content
// uses a different resource prefix. Ten characters are checksummed as they are. Both cases append
// the checksum padded to two digits, so 7 becomes "07".
checksum = BarcodeBase.CalculateMod97Checksum( ResourceStrings.GetString( -1988573241 ) + eo );
base.SetContent( ResourceStrings.GetString( -1988575845 ) + eo
+ checksum.ToString().PadLeft( 2, '0' ) );
}
else if ( eo.Length == 10 )
{
checksum = BarcodeBase.CalculateMod97Checksum( eo );
base.SetContent( ResourceStrings.GetString( -1988575834 ) + eo
+ checksum.ToString().PadLeft( 2, '0' ) );
}
else
{
// Any other length is treated as ten characters followed by an existing checksum, which must equal
// the padded two-digit value, or the input is rejected.
checksum = BarcodeBase.CalculateMod97Checksum( eo.Substring( 0, 10 ) );
if ( checksum.ToString().PadLeft( 2, '0' ) == eo.Substring( 10 ) )
{
base.SetContent( ResourceStrings.GetString( -1988575834 ) + eo );
}
else
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}
}

return; // Exit from method
}
else //not matched
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}
}

// Pairs require an even number of parts; for example, "K#V#K2" has three parts and is rejected.
if ( ss.Length % 2 != 0 ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );

// I have to guarantee that there are no duplicate values
bool
mc = false,
bb = false,
sc = false,
tc = false,
sg = false,
ec = false;

// Used for concatenation
string @as = ResourceStrings.GetString( -1988569904 );

// Content is cleared and then grown pair by pair through GetContent and SetContent, so an
// exception partway through leaves only the pairs accepted before it.
base.SetContent( string.Empty );

// The separator goes after every pair except the last: with four parts, i = 0 gets one and i = 2
// (which equals Length - 2) does not.
for ( int i = 0; i < ss.Length; i += 2 )
{
v = ss[ i ];
o = ss[ i + 1 ];

// This key uses the same identifier rules and checksum as the single-element path, except that an
// 8-character value is written as key, prefix, value and then checksum.
if ( v == ResourceStrings.GetString( -1988575834 ) )
//-------------
{
if ( mc ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );

// Regular expression for individual element
if ( System.Text.RegularExpressions.Regex.IsMatch( o, ResourceStrings.GetString( -1988575760 ) ) )
{
if ( o.Length == 8 )
{
base.SetContent( this.GetContent() + v
+ ResourceStrings.GetString( -1988573241 ) + o
+ BarcodeBase.CalculateMod97Checksum( ResourceStrings.GetString( -1988573241 ) + o ).ToString().PadLeft( 2, '0' ) );
}
else if ( o.Length == 10 )
{
base.SetContent( this.GetContent() + v
+ o
+ BarcodeBase.CalculateMod97Checksum( o ).ToString().PadLeft( 2, '0' ) );
}
else
{
checksum = BarcodeBase.CalculateMod97Checksum( o.Substring( 0, 10 ) );
if ( checksum.ToString().PadLeft( 2, '0' ) == o.Substring( 10 ) )
base.SetContent( this.GetContent() + v + o );
else
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

// Add separator ( not for last element )
if ( i < ss.Length - 2 ) base.SetContent( this.GetContent() + @as );

mc = true;
}
else //not matched
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

}
else if ( v == ResourceStrings.GetString( -1988575825 ) )
//-------------
{
if ( bb ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
// Some keys store their value in upper case and others store it as given; each key's boolean flag
// rejects a second occurrence.
if ( System.Text.RegularExpressions.Regex.IsMatch( o, ResourceStrings.GetString( -1988575820 ) ) )
{
base.SetContent( this.GetContent() + v + o.ToUpper() );

// Add separator ( not for last element )
if ( i < ss.Length - 2 ) base.SetContent( this.GetContent() + @as );

bb = true;
}
else //not matched
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

}
else if ( v == ResourceStrings.GetString( -1988559861 ) )
//-------------
{
if ( sc ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
if ( System.Text.RegularExpressions.Regex.IsMatch( o, ResourceStrings.GetString( -1988575914 ) ) )
{
base.SetContent( this.GetContent() + v + o );

// Add separator ( not for last element )
if ( i < ss.Length - 2 ) base.SetContent( this.GetContent() + @as );

sc = true;
}
else //not matched
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

}
else if ( v == ResourceStrings.GetString( -1988559997 ) )
//-------------
{
if ( tc ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
if ( System.Text.RegularExpressions.Regex.IsMatch( o, ResourceStrings.GetString( -1988575988 ) ) )
{
base.SetContent( this.GetContent() + v + o.ToUpper() );

// Add separator ( not for last element )
if ( i < ss.Length - 2 ) base.SetContent( this.GetContent() + @as );

tc = true;
}
else //not matched
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

}
else if ( v == ResourceStrings.GetString( -1988575957 ) )
//-------------
{
if ( sg ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
if ( System.Text.RegularExpressions.Regex.IsMatch( o, ResourceStrings.GetString( -1988575951 ) ) )
{
base.SetContent( this.GetContent() + v + o );

// Add separator ( not for last element )
if ( i < ss.Length - 2 ) base.SetContent( this.GetContent() + @as );

sg = true;
}
else //not matched
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

}
else if ( v == ResourceStrings.GetString( -1988576017 ) )
//-------------
{
if ( ec ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
if ( System.Text.RegularExpressions.Regex.IsMatch( o, ResourceStrings.GetString( -1988576012 ) ) )
{
base.SetContent( this.GetContent() + v + o.ToUpper() );

// Add separator ( not for last element )
if ( i < ss.Length - 2 ) base.SetContent( this.GetContent() + @as );

ec = true;
}
else //not matched
{
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

}
else throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}

// Pairs are accepted only if at least one of the two keys tracked by mc or ec was present.
if ( !mc && !ec ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}


/// <summary>
/// Builds the symbol with escapes enabled and a resource prefix temporarily in front of the
/// content. The finally block puts the parsed content back even if the build throws, so GetContent
/// never shows the prefix.
/// </summary>
protected override void BuildElements()
{
SetEscapesEnabled( true );

string sv = base.GetContent();
base.SetContent( ResourceStrings.GetString( -1988571368 ) + sv );

try
{
base.BuildElements();
}
finally
{
base.SetContent( sv );
}


// After the build, the DataMatrixFormat stored in the properties is read, and formats with integer
// values 18 to 31 are refused as a data overflow.
Neodynamic.WinControls.BarcodeProfessional.DataMatrixFormat format = ( Neodynamic.WinControls.BarcodeProfessional.DataMatrixFormat )GetProperties()[ ResourceStrings.GetString( -1988571346 ) ];
int formatIndex = ( int )format;
if ( formatIndex >= 18 && formatIndex <= 31 )
throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.DATA_OVERFLOW );

}
}


/// <summary>
/// Draws one of six resource-defined patterns, chosen by a value that is validated against
/// ValidationPattern.
/// </summary>
internal sealed class IndexedBarcode : BarcodeBase
{
public IndexedBarcode() : base()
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

public override string GetContent()
{
return base.GetContent();
}

// SELECTED VALUE
private string selectedValue = string.Empty;

public override void SetContent( string p )
{
// TRY TO PARSE THE VALUE
selectedValue = p;
// The value is stored before the pattern check, so a rejected value stays in selectedValue.
if ( !BarcodeBase.IsMatchPattern( selectedValue, ValidationPattern ) ) throw new Neodynamic.WinControls.BarcodeProfessional.BarcodeException( Neodynamic.WinControls.BarcodeProfessional.BarcodeException.CODE_NOT_VALID );
}


internal override void ResetShapes()
{
base.ResetShapes();
// Values 1 to 6 select patterns[0] to patterns[5]. Text that is not an integer, including the
// empty value left when SetContent was never called, throws from int.Parse, and numbers outside 1
// to 6 throw from the array index.
int i = int.Parse( selectedValue ) - 1;
AddPattern( patterns[ i ], Prefix );
}
}

internal sealed class LicenseValidator
{
// CLASS WHERE KEYS ARE PLACED
private static long referenceTicks;

internal static byte[] keyModulus;

internal static byte[] keyExponent;
internal static byte[] keyPrimeP;

internal static byte[] keyPrimeQ;
internal static byte[] keyCoefficient;

internal static byte[] keyPrivate;

// RETURN DAYS PERIOD
internal static int DaysSinceReference( long p )
{
long l = referenceTicks;
// 864,000,000,000 is 86,400 seconds times 10,000,000 ticks per second, so this returns whole days
// from p up to referenceTicks, truncated toward zero; p two days before the reference gives 2.
return ( int ) ( ( l - p ) / 864000000000 );
}

private static long ParseDigits( string p, int v )
// PARSE THE DATE/TIME AS NUMBER
{
// Collects the ASCII digits found from index v onward and parses them as one number, so "ab12-34"
// with v = 2 gives 1234. With no digits the result is 0, and more digits than a long can hold make
// long.Parse throw.
long l = 0;
System.Text.StringBuilder o = new System.Text.StringBuilder();

byte b = 0;
for ( int i = v; i < p.Length; i++ )
{
b = ( byte )p[ i ];
if ( b >= 48 && b <= 57 )
o.Append( p[ i ] );
}

if ( o.Length > 0 ) return long.Parse( o.ToString() );

return l;
}

internal static bool IsValidCode( string p, string v, byte[] o, byte[] s, byte[] q )
// CHECK AUTHENTICITY OF A BARCODE LICENSE
{
// Returns false only when both strings are non-empty after trimming, the signature verifies, and
// the day-limit check does not trip. A null or blank input, a failed signature, or any exception
// returns true.
string
v0 = p,
v1 = v;

if ( v0 != null && v1 != null )
{
v0 = v0.Trim();
v1 = v1.Trim();

if ( v0.Length == 0 || v1.Length == 0 )
return true;

try
{
// The byte arrays o, s and q become the prime, generator and public key, in that order.
SignatureVerifier
c = new SignatureVerifier( o, s, q );

// Verify signature for serial number
bool r = !c.Verify( System.Text.Encoding.Unicode.GetBytes( v0 ), Base32Decoder.Decode( v1 ) );

// r is false only when the signature verifies, so the date check runs only for verified strings.
if ( !r )
{
int idx = v0.IndexOf( Constants.ns );
// The digits are read from eight characters past where Constants.ns starts. More than 30 days back
// from the reference sets r to true, and so does any parse failure; a match at index 0 skips the
// check.
if ( idx > 0 )
{
try
{
if ( DaysSinceReference( ParseDigits( v0, idx + 8 ) ) > 30 )
r = true;
}
catch
{
r = true;
}
}
}

return r;
}
catch
{
// A failure to build the verifier, decode the Base32 text or run the check returns true, the same
// result as a failed signature.
return true;
}
}

return true;
}
}
