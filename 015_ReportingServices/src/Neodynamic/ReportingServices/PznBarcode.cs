/*
 * Encodes a six- or seven-digit number as a barcode. Initialize checks the text, runs the base
 * setup, then calls DrawBarcode. DrawBarcode appends the patterns for '*', '-', each digit and a
 * computed check digit, and closes with a final '*'. The constructor must fill the pattern table
 * first, because every drawn character is looked up there.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Web;

namespace Neodynamic.ReportingServices
{
	internal sealed class PznBarcode : global::BarcodeEncoder
	{


		public PznBarcode () : base()
		{
			this.InitPatterns ( );
		}


		internal override void Initialize( )
		{
			if ( this.GetText()  ==  null || this.GetText().Length  ==  0 )
				throw  new BarcodeException ( BarcodeException.CODE_NULL_OR_EMPTY ) ;
			// Only six or seven digits pass here, so ComputeCheckDigit always gets one of the two
			// lengths its weighting handles.
			if ( ! BarcodeEncoder.IsMatchPattern( this.GetText() ,  validationPattern ) )
				throw  new BarcodeException ( BarcodeException.CODE_NOT_VALID ) ;
			base.Initialize ( ) ;
			DrawBarcode( ) ;
		}



		private readonly static string barSpacePattern ;

		private readonly static string validationPattern ;

		static PznBarcode()
		{
			barSpacePattern = "bwbwbwbwb";
			validationPattern = "^(\\d{6}|\\d{7})$";
		}

		public char ComputeCheckDigit ( string x )
		{
			if ( x != null && x.Length > 0 )
			{
				int num = 0 ;
				// Weights start at 2 for six digits and at 1 for seven. For example, "123456"
				// gives 2+6+12+20+30+42 = 112, and 112 % 11 = 2, so the check digit is '2'.
				int num2 = x.Length == 6 ? 2 : 1 ;
				for ( int i = 0 ; i < x.Length ; i++ )
				{
					num += int.Parse ( x[i].ToString ( CultureInfo.InvariantCulture ) , CultureInfo.InvariantCulture ) * ( i + num2 ) ;
				}
				int num3 = num % 11 ;
				// A remainder of 10 has no single-digit form, and DrawBarcode turns this exception
				// into CODE_GEN_FAILED.
				if ( num3 == 10 )
					throw  new Exception ( ) ;
				return num3.ToString ( ) [0] ;
			}
			throw  new BarcodeException ( BarcodeException.CODE_NULL_OR_EMPTY ) ;
		}

		#region protected methods
		protected void DrawBarcode ( )
		{
			AddCharacter('*');
			AddCharacter('-');
			for (int i = 0 ; i < this.GetText ( ) .Length ; i++)
			{
				AddCharacter(this.GetText() [i]);
			}
			char c;
			try
			{
				c = this.ComputeCheckDigit( this.GetText() ) ;
				AddCharacter( c );
				// The check digit is kept as the tag so the caption can append it when the full
				// text is shown.
				SetTag ( c ) ;
			}
			catch
			{
				throw  new BarcodeException ( BarcodeException.CODE_GEN_FAILED ) ;
			}
			// The closing '*' calls AddPattern directly, so, unlike characters added through
			// AddCharacter, no extra module follows it.
			AddPattern ( this.patterns [ '*' ] . ToString () , barSpacePattern ) ;
			if ( GetShowCheck ( ) )
			{
				if ( GetShowFull ( ) )
				{
					SetResult ( "PZN - "  + this.GetText()  + GetTag ( ) . ToString () ) ;
				}
				else
				{
					SetResult ( "PZN - " + this.GetText() ) ;
				}
			}
		}

		private void AddCharacter ( char c )
		{
			AddPattern ( this.patterns [ c ] . ToString () , barSpacePattern ) ;
			AddModule ( false , GetModuleWidth() ) ;
		}
		#endregion

		private void InitPatterns ( )
		{
			this.patterns =  new System.Collections.Hashtable() ;
			this.patterns.Add ( '0' , "nnnwwnwnn"  ) ;
			this.patterns.Add ( '1' , "wnnwnnnnw"  ) ;
			this.patterns.Add ( '2' , "nnwwnnnnw"  ) ;
			this.patterns.Add ( '3' , "wnwwnnnnn"  ) ;
			this.patterns.Add ( '4' , "nnnwwnnnw"  ) ;
			this.patterns.Add ( '5' , "wnnwwnnnn"  ) ;
			this.patterns.Add ( '6' , "nnwwwnnnn"  ) ;
			this.patterns.Add ( '7' , "nnnwnnwnw"  ) ;
			this.patterns.Add ( '8' , "wnnwnnwnn"  ) ;
			this.patterns.Add ( '9' , "nnwwnnwnn"  ) ;
			this.patterns.Add ( '-' , "nwnnnnwnw"  ) ;
			this.patterns.Add ( '*' , "nwnnwnwnn"  ) ;
		}


		private System.Collections.Hashtable patterns ;

	}

}
