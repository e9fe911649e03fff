/*
 * Derives a check character by summing each character's position in a resource-loaded character
 * set modulo 43. StripPrefix puts that character in place of a parenthesized section.
 */
using System;
internal sealed class TextHelper
{
// BARCODE STRING CHECKSUM FOR CODE 39

private static string charset = ResourceStrings.GetString( -1988566679 );

internal static char ComputeCheckCharacter( string p )
{
int
s = 0,
n;

for ( int i = 0; i < p.Length; i++ )
{
n = IndexOfChar( p[ i ] );
if ( n > -1 ) s += n;
}

// Positions 10 and 40 sum to 50, and 50 % 43 = 7, so charset[7] is returned; characters not in the
// set add nothing.
int cs = s % 43;
return charset[ cs ];
}

private static int IndexOfChar( char p )
{
return charset.IndexOf( p );
}

internal static string FormatReadable( string p )
{
string z = ResourceStrings.GetString( -1988569331 );
char vez = ( char )216;
return p.Replace( ResourceStrings.GetString( -1988563893 ) , z ).Replace( ResourceStrings.GetString( -1988559624 ) , vez.ToString() );
}

internal static string StripPrefix( string p, string v )
{
System.Text.StringBuilder cb = default( System.Text.StringBuilder );
int
o = p.IndexOf( '(' ),
e = p.IndexOf( ')' );
string t;

if ( o != -1 )
{

// "AB(CD)E" becomes "AB" + check character of v + "CD" + "E"; any exception returns p unchanged.
if ( e != -1 && e > o + 1 )
{
try
{
cb = new System.Text.StringBuilder();

if ( o > 0 ) cb.Append( p, 0, o );

string
ss = p.Substring( o + 1, e - o - 1 ),
vs = v + ss;

cb.Append( TextHelper.ComputeCheckCharacter( vs ) );

if ( e < p.Length - 1 ) cb.Append( p, e + 1, p.Length - e - 1 );

t = cb.ToString();
}
catch
{
t = p;
}

return t;
}

}

//not matched
return p;
}
}
