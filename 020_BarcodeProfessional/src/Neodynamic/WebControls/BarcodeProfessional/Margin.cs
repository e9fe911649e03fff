/*
 * Margin stores four non-negative side values, and MarginConverter lets designers and property
 * grids turn it into text and back, expand it into its four sides, and serialize it as a call to
 * the four-argument constructor. ToInvariantString and ParseValues give a second,
 * culture-independent comma form that round-trips between them. The namespace also holds the
 * option enums, which take values from 0 unless one is set explicitly. After the namespace come a
 * holder of static tables, a family of cursor interfaces and a small character record.
 */
namespace Neodynamic.WebControls.BarcodeProfessional
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Diagnostics;
    using System.Reflection;
    using System.Web;
    using System.Globalization;

	/// <summary>
	/// The attribute makes property grids and designer serializers route every Margin conversion
	/// through MarginConverter below.
	/// </summary>
	[TypeConverter(typeof(MarginConverter))]
	public class Margin
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double leftMargin;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double rightMargin;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double bottomMargin;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double topMargin;

		/// <summary>
		/// The constructor rejects negative sides with an exception, while the property setters
		/// below quietly clamp them to zero; both keep every side non-negative.
		/// </summary>
		/// <summary>
		/// The same value on all four sides.
		/// </summary>
		public Margin(double all) : this(all, all, all, all)
		{
		}

		/// <summary>
		/// Checks run in the order left, top, right, bottom, so new Margin(1, -2, -3, 4) throws for
		/// "top". Fields are written only after all four checks pass, so a failed call never leaves
		/// a partly set object.
		/// </summary>
		public Margin(double left, double top, double right, double bottom)
		{
			if (left < 0)
			{
				throw new ArgumentException("Left value is not valid.", "left");
			}
			if (top < 0)
			{
				throw new ArgumentException("Top value is not valid.", "top");
			}
			if (right < 0)
			{
				throw new ArgumentException("Right value is not valid.", "right");
			}
			if (bottom < 0)
			{
				throw new ArgumentException("Bottom value is not valid.", "bottom");
			}
			leftMargin = left;
			topMargin = top;
			rightMargin = right;
			bottomMargin = bottom;
		}
		public double Left
		{
			get
			{
				return this.leftMargin;
			}
			set
			{
				// The clamp means Left = -5 stores 0, whereas the constructor would throw for the
				// same value.
				this.leftMargin = (value < 0 ? 0 : value);
			}
		}		
		public double Right
		{
			get
			{
				return this.rightMargin;
			}
			set
			{
				this.rightMargin = (value < 0 ? 0 : value);
			}
		}		
		public double Top
		{
			get
			{
				return this.topMargin;
			}
			set
			{
				this.topMargin = (value < 0 ? 0 : value);
			}
		}
		public double Bottom
		{
			get
			{
				return this.bottomMargin;
			}
			set
			{
				this.bottomMargin = (value < 0 ? 0 : value);
			}
		}
		/// <summary>
		/// Writes "left,top,right,bottom" with the invariant culture, a bare comma and no spaces,
		/// so sides 5, 5, 60, 20 give "5,5,60,20" in every culture. ParseValues reads this exact
		/// form back.
		/// </summary>
		internal string ToInvariantString()
		{
			double value;
			string[] parts = new string[4];
			parts[0] = (value = this.Left).ToString(CultureInfo.InvariantCulture);
			parts[1] = (value = this.Top).ToString(CultureInfo.InvariantCulture);
			parts[2] = (value = this.Right).ToString(CultureInfo.InvariantCulture);
			parts[3] = (value = this.Bottom).ToString(CultureInfo.InvariantCulture);
			return string.Join(",", parts);
		}
		/// <summary>
		/// A null or empty string leaves the sides as they are. Extra comma items after the fourth
		/// are ignored. Any parse error, or fewer than four items, is swallowed, but sides parsed
		/// before the failure keep their new values: "1,2,x,4" sets Left 1 and Top 2 and leaves
		/// Right and Bottom alone. Values go through the setters, so "-3" becomes 0.
		/// </summary>
		internal void ParseValues(string composedData)
		{
			try
			{
				if (!string.IsNullOrEmpty(composedData))
				{
					string[] array = composedData.Split(new char[]
					{
						','
					});
					this.Left = double.Parse(array[0], CultureInfo.InvariantCulture);
					this.Top = double.Parse(array[1], CultureInfo.InvariantCulture);
					this.Right = double.Parse(array[2], CultureInfo.InvariantCulture);
					this.Bottom = double.Parse(array[3], CultureInfo.InvariantCulture);
				}
			}
			catch
			{
			}
		}
	}
	
	/// <summary>
	/// Deriving from ExpandableObjectConverter lets a property grid show Left, Top, Right and
	/// Bottom as editable child rows.
	/// </summary>
	public class MarginConverter : ExpandableObjectConverter
	{   
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
		}
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// InstanceDescriptor support lets the designer serializer write a constructor call for
			// a Margin instead of a string.
			return destinationType == typeof(string) || destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
		}
		/// <summary>
		/// Non-string input goes to the base converter, and a blank or whitespace-only string gives
		/// null rather than a Margin. A missing culture falls back to the current culture.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			if (text == null)
			{
				return base.ConvertFrom(context, culture, value);
			}
			text = text.Trim();
			if (text.Length == 0)
			{
				return null;
			}
			if (culture == null)
			{
				culture = CultureInfo.CurrentCulture;
			}
			// Only the first character of the culture's list separator splits the text, so in a
			// culture whose separator is "," the text "5,5,60,20" yields four parts, and in one
			// whose separator is ";" it would need "5;5;60;20".
			char list_separator = culture.TextInfo.ListSeparator[0];
			string[] parts = text.Split(new char[] { list_separator });
			double[] array = new double[parts.Length];
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
			for (int i = 0; i < array.Length; i++)
			{
				// Each part is read by the standard double converter in the same culture, so a
				// malformed number throws from that converter before the count check below is
				// reached.
				array[i] = (double)converter.ConvertFromString(context, culture, parts[i]);
			}
			if (array.Length != 4)
			{
				throw new ArgumentException(string.Format("'{0}' is not a valid Margin string. It must contains left, top, right and bottom values separated by comma. Example: 5,5,60,20", text), "value");
			}
			// A negative part makes the constructor throw an ArgumentException instead of being
			// clamped to zero.
			return new Margin(array[0], array[1], array[2], array[3]);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException("destinationType");
			}
			if (value is Margin)
			{
				Margin margin = (Margin)value;
				if (destinationType == typeof(string))
				{
					if (culture == null)
					{
						culture = CultureInfo.CurrentCulture;
					}
					// The separator is followed by a space, so with a "," separator, sides 5, 5,
					// 60, 20 give "5, 5, 60, 20", unlike the invariant form.
					string list_separator = culture.TextInfo.ListSeparator + " ";
					TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
					string[] parts = new string[4];
					int num = 0;
					parts[num++] = converter.ConvertToString(context, culture, margin.Left);
					parts[num++] = converter.ConvertToString(context, culture, margin.Top);
					parts[num++] = converter.ConvertToString(context, culture, margin.Right);
					parts[num++] = converter.ConvertToString(context, culture, margin.Bottom);
					return string.Join(list_separator, parts);
				}
				// The descriptor names the four-double constructor and passes the current sides in
				// its parameter order: left, top, right, bottom.
				if (destinationType == typeof(InstanceDescriptor))
				{
					return new InstanceDescriptor(typeof(Margin).GetConstructor(new Type[]
					{
						typeof(double),
						typeof(double),
						typeof(double),
						typeof(double)
					}), new object[]
					{
						margin.Left,
						margin.Top,
						margin.Right,
						margin.Bottom
					});
				}
			}
			// Values that are not Margin objects, and target types other than string or
			// InstanceDescriptor, fall through to the base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
		/// <summary>
		/// Returning true makes the property grid build a new Margin through CreateInstance
		/// whenever one child value is edited.
		/// </summary>
		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
		{
			// Each entry is unboxed as a double by side name, and a negative value reaches the
			// constructor, which throws instead of clamping.
			Margin margin = new Margin((double)propertyValues["Left"], (double)propertyValues["Top"], (double)propertyValues["Right"], (double)propertyValues["Bottom"]);
			return margin;
		}
	}
	
    public enum Alignment
    {
        /// <summary>
        /// With no explicit values AboveCenter is 0, so it is the default of any uninitialized
        /// Alignment.
        /// </summary>
        AboveCenter, AboveLeft, AboveRight, AboveJustify, BelowCenter, BelowLeft, BelowRight, BelowJustify
    }

    public enum ArtFinderShape
    {
        Rect, RoundRect, Circle
    }

    public enum ArtModuleShape
    {
        Rect, RoundRect, Dot, Circle, ZebraHorizontal, ZebraVertical, Diamond
    }

    public enum AztecCodeFormat {
        /// <summary>
        /// Auto is 0, so a field of this type left unset means Auto.
        /// </summary>
        Auto, C15X15Compact, C19X19, C19X19Compact, C23X23, C23X23Compact, C27X27, C27X27Compact, 
        C31X31, C37X37, C41X41, C45X45, C49X49, C53X53, C57X57, C61X61, 
        C67X67, C71X71, C75X75, C79X79, C83X83, C87X87, C91X91, C95X95, C101X101, C105X105, 
        C109X109, C113X113, C117X117, C121X121, C125X125, C131X131, C135X135, C139X139, 
        C143X143, C147X147, C151X151
    }

    public enum BarcodeImageFormat
    {
        Bmp, Gif, Jpeg, Png, Tiff
    }

    public enum BarcodeUnit
    {
        Inch, Millimeter, Centimeter, Mils
    }

    public enum BearerBarStyle
    {
        None, Frame, HorizontalRules
    }

    public enum CodabarStartStopChar
    {
        A, B, C, D
    }

    public enum Code128
    {
        Auto, A, B, C
    }

    public enum Code16k
    {
        Mode0, Mode1, Mode2
    }

    public enum DataMatrixEncoding
    {
        Auto, Ascii, C40, Text, Base256, AnsiX12, EDIFACT
    }

    public enum DataMatrixFormat
    {
        /// <summary>
        /// Auto and AutoDMRE take 0 and 1, and the listed sizes follow from 2.
        /// </summary>
        Auto, AutoDMRE, C10X10, C12X12, C8X18, C14X14, C8X32, C16X16, C12X26, C18X18, C20X20, C12X36, 
        C22X22, C16X36, C24X24, C26X26, C16X48, C32X32, C36X36, C40X40, C44X44, C48X48, C52X52, 
        C64X64, C72X72, C80X80, C88X88, C96X96, C104X104, C120X120, C132X132, C144X144, DMRE8X48,
        DMRE8X64, DMRE12X64, DMRE24X32, DMRE26X32, DMRE24X36, DMRE16X64, DMRE26X40,
        DMRE24X48, DMRE26X48, DMRE24X64, DMRE26X64
    }

    public enum DotCodeModuleShape
    {
        Circle, Square
    }

    public enum ErrorBehavior
    {
        BlankImage, ErrorDescriptionImage, ThrowException
    }

    public enum FIM
    {
        A, B, C, D
    }

    public enum HanXinCodeEncoding
    {
        Auto, Numeric, Text, BinaryByte, ChineseReg1, ChineseReg2, GB18030Bytes2, GB18030Bytes4
    }

    public enum HanXinCodeErrorCorrectionLevel
    {
        L1, L2, L3, L4
    }


    public enum Isbt128DataStructure
    {
        DS001, DS002, DS003, DS004, DS005, DS006, DS007, DS008, DS009, DS010,
        DS011, DS012, DS013, DS014, DS015, DS016, DS017, DS018, DS019, DS020,
        DS021, DS022, DS023, DS024, DS025, DS026, DS027, DS028, DS029, DS030,
        DS031, DS032, DS033, DS034
    }

    public enum LogoPosition
    {
        Top, Bottom
    }

    public enum MaxiCodeModes
    {
        /// <summary>
        /// Starting at 2 makes each member's number match its name, Mode2 = 2 through Mode6 = 6, so
        /// casting to int gives the mode number. The default value 0 matches no member.
        /// </summary>
        Mode2 = 2, Mode3, Mode4, Mode5, Mode6
    }

    public enum MicroPdf417Version
    {
        Auto, V1X11, V1X14, V1X17, V1X20, V1X24, V1X28, V2X8, V2X11, V2X14, V2X17, V2X20, V2X23, V2X26,
        V3X6, V3X8, V3X10, V3X12, V3X15, V3X20, V3X26, V3X32, V3X38, V3X44, V4X4, V4X6,
        V4X8, V4X10, V4X12, V4X15, V4X20, V4X26, V4X32, V4X38, V4X44
    }

    public enum MicroQRCodeVersion 
    {
        Auto, M1, M2, M3, M4
    }

    public enum MsiChecksum
    {
        OneMod10, TwoMod10, Mod11AndMod10
    }

    public enum Pdf417CompactionType
    {
        Auto, Binary, Text, Numeric
    }

    public enum Pharmacode2DColorFields
    {
        None, Standard, ExtraColorsVariantA, ExtraColorsVariantB
    }

    public enum Pharmacode2DTriggerMark
    {
        None, Left, Right, Top, Bottom
    }

    public enum QRCodeEncoding
    {
        Auto, Numeric, AlphaNumeric, Kanji, Byte
    }

    public enum QRCodeErrorCorrectionLevel
    {
        L, M, Q, H
    }

    public enum QRCodeMask
    {
        Auto, Mask0, Mask1, Mask2, Mask3, Mask4, Mask5, Mask6, Mask7
    }

    public enum RenderingMethod
    {
        Default, HttpHandler
    }

    public enum Rotate
    {
        /// <summary>
        /// None is 0, so an unset rotation is no rotation.
        /// </summary>
        None, Degree90, Degree180, Degree270
    }

    public enum Supplement
    {
        None, Digits2, Digits5
    }
}

/// <summary>
/// Every member is static. TextValueB and TextValueC are not readonly and can be reassigned after
/// type initialization, unlike the other fields.
/// </summary>
internal sealed class ConstantTables
{
	public static readonly int TableSize;
	public static readonly string TextValueA;
	public static string TextValueB;
	public static string TextValueC;

	public static readonly byte[] ByteTableA;
	public static readonly byte[] ByteTableB;
	
	internal static readonly string TextValueD;
}

/// <summary>
/// ICursorSource gives out an untyped cursor, and IGenericCursor adds a typed Current and Release
/// on top of the same MoveNext and Reset.
/// </summary>
internal interface ICursorSource
{
    IItemCursor OpenCursor();
}

internal interface IItemCursor
{
    bool MoveNext();
    object Current();
    void Reset();
}

internal interface IReleasable
{
    void Release();
}

internal interface IGenericCursor<T0> : IItemCursor, IReleasable
{
    /// <summary>
    /// The new modifier hides the object-returning Current, so callers holding an IGenericCursor
    /// get a T0, and an implementation has to provide both methods.
    /// </summary>
    new T0 Current();
}

internal interface ICursorCollection<T0> : ICursorSource
{
    /// <summary>
    /// GetEnumerator returns the typed cursor, while OpenCursor, inherited from ICursorSource,
    /// returns only the untyped one.
    /// </summary>
    IGenericCursor<T0> GetEnumerator();
}

/// <summary>
/// As a struct, a default CharCell has all three indexes at 0 and Character at '\0'. The debugger
/// attributes hide every field from debugger views.
/// </summary>
internal struct CharCell
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int FirstIndex;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int SecondIndex;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int ThirdIndex;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public char Character;
}
