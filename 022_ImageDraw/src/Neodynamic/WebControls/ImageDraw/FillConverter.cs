using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// FillConverter is a TypeConverter used to convert Fill objects to and from strings.
	/// </summary>
	public class FillConverter : ExpandableObjectConverter
	{
		#region [Constructors]
		/// <summary>
		/// Initializes a new instance of the <see cref="FillConverter"/>.
		/// </summary>
		public FillConverter()
		{
		}
		#endregion
		#region [Methods: Public]

		/// <summary>
		/// Determines if this converter can convert an object in the given source type to the native type of the converter.
		/// </summary>
		/// <param name="context">A formatter context. This object can be used to get more information about the environment where this converter is being called.</param>
		/// <param name="sourceType">The type you want to convert from.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if( sourceType == typeof(string) )
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Determines if this converter can convert the object to the specified type.
		/// </summary>
		/// <param name="context">A formatter context. This object can be used to get more information about the environment where this converter is being called.</param>
		/// <param name="destinationType">The type that you want to convert to.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if( destinationType == typeof(System.String) || destinationType == typeof(InstanceDescriptor) )
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		///Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">A <see cref="System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="System.Object"/> to convert.</param>
		/// <returns>The converted value</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			
			if(value == null)
			{
				return new Neodynamic.WebControls.ImageDraw.Fill();
			}
			
			if( value is string )
			{
				string strValue = (string)value;

				if (strValue.Length == 0)
				{
					return new Neodynamic.WebControls.ImageDraw.Fill();
				}

				string s = strValue;

				// The field count decides the layout: 9 fields carry only the basic fill settings
				// and 21 fields also carry the gradient settings. Any other count is rejected. A
				// comma inside a field would shift every later field, since the split does not
				// honour quoting.
				string[] temps = s.Split(new Char[] {','});
				if (temps.Length != 9 && temps.Length != 21)
				{
					throw new ArgumentException(ResourceStrings.GetString(-684611499), ResourceStrings.GetString(-684618512));
				}
				
				// Integer fields go through the int converter with the caller's culture. Colors
				// are parsed with int.Parse, which uses the current culture instead.
				TypeConverter ic = TypeDescriptor.GetConverter(typeof(int));
				
				Neodynamic.WebControls.ImageDraw.Fill ls = new Neodynamic.WebControls.ImageDraw.Fill();
				
				// Enum names match without regard to case. An unknown name makes Enum.Parse throw,
				// and so does a malformed number, so a bad string fails instead of falling back to
				// defaults.
				ls.Type = (FillType)Enum.Parse(typeof(FillType), temps[0], true);
				// Colors are stored as the signed 32-bit ARGB value that ConvertTo writes. For
				// example, opaque white is written as -1 and read back as Color.FromArgb(-1).
				ls.BackgroundColor = Color.FromArgb(int.Parse(temps[1]));
				ls.ForegroundColor = Color.FromArgb(int.Parse(temps[2]));
				ls.Pattern = (HatchStyle)Enum.Parse(typeof(HatchStyle), temps[3] , true);
				ls.GradientColor1 = Color.FromArgb(int.Parse(temps[4]));
				ls.GradientColor2 = Color.FromArgb(int.Parse(temps[5]));
				ls.GradientAngle = (int)ic.ConvertFromString(context, culture, temps[6]);
				ls.BackgroundTextureUrl = temps[7];
				ls.WrapMode = (WrapMode)Enum.Parse(typeof(WrapMode), temps[8], true );

				// With 9 fields, every gradient setting keeps the value that the Fill constructor
				// gives it.
				if(temps.Length == 21)
				{
					ls.GradientShade = (GradientShade)Enum.Parse(typeof(GradientShade), temps[9], true );
					ls.GradientShadeFocus = (int)ic.ConvertFromString(context, culture, temps[10]);
					ls.GradientShadeScale = (int)ic.ConvertFromString(context, culture, temps[11]);

					BlendPercentagesConverter bc = new BlendPercentagesConverter();
					// Blend factors and blend positions both use BlendPercentagesConverter, so
					// each must use a separator other than a comma to stay in one field.
					ls.GradientBlendFactors = (int[])bc.ConvertFromString(context, culture, temps[12]);

					ls.GradientBlendPositions = (int[])bc.ConvertFromString(context, culture, temps[13]);

					GradientColorsConverter gc = new GradientColorsConverter();
					// Blend colors are joined with '|' by GradientColorsConverter, so they fit in
					// a single comma-separated field.
					ls.GradientBlendColors = (Color[])gc.ConvertFromString(context, culture, temps[14]);

					TypeConverter fc = TypeDescriptor.GetConverter(typeof(float));
					ls.GradientCenterPointX = (float)fc.ConvertFromString(context, CultureInfo.InvariantCulture, temps[15]);
					ls.GradientCenterPointY = (float)fc.ConvertFromString(context, CultureInfo.InvariantCulture, temps[16]);
					ls.GradientFocusScaleX = (int)ic.ConvertFromString(context, culture, temps[17]);
					ls.GradientFocusScaleY = (int)ic.ConvertFromString(context, culture, temps[18]);
					ls.GradientShape = (GradientShape)Enum.Parse(typeof(GradientShape), temps[19], true);
					TypeConverter tc = TypeDescriptor.GetConverter(typeof(bool));
					ls.GradientCentered = (bool)tc.ConvertFromString(context, culture, temps[20]);
				}
				
				return ls;
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">A <see cref="System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="System.Object"/> to convert.</param>
		/// <param name="destinationType">The type to convert the value parameter to.</param>
		/// <returns>
		/// An <see cref="System.Object"/> that represents the converted value.
		/// </returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Any non-null value that is not a Fill is rejected before the destination type is
			// checked. This applies to InstanceDescriptor requests as well.
			if(value != null)
			{
				if(!(value is Neodynamic.WebControls.ImageDraw.Fill))
				{
					throw new ArgumentException(ResourceStrings.GetString(-684611499), ResourceStrings.GetString(-684618512));
				}
			}

			if( destinationType == typeof(string) )
			{

				if(value == null)
				{
					return String.Empty;
				}

				TypeConverter ic = TypeDescriptor.GetConverter(typeof(int));

				Neodynamic.WebControls.ImageDraw.Fill cv=(Neodynamic.WebControls.ImageDraw.Fill)value;
				// This side always writes the full 21-field form, so output from here always
				// parses through the 21-field branch of ConvertFrom.
				string[] s = new string[21];

				s[0] = cv.Type.ToString();
				s[1] = cv.BackgroundColor.ToArgb().ToString();
				s[2] = cv.ForegroundColor.ToArgb().ToString();
				s[3] = cv.Pattern.ToString();
				s[4] = cv.GradientColor1.ToArgb().ToString();
				s[5] = cv.GradientColor2.ToArgb().ToString();
				s[6] = ic.ConvertToString(context, culture, cv.GradientAngle);
				s[7] = cv.BackgroundTextureUrl;
				s[8] = cv.WrapMode.ToString();

				s[9] = cv.GradientShade.ToString();
				s[10] = ic.ConvertToString(context, culture, cv.GradientShadeFocus);
				s[11] = ic.ConvertToString(context, culture, cv.GradientShadeScale);

				BlendPercentagesConverter bc = new BlendPercentagesConverter(); 

				s[12] = bc.ConvertToString(context, culture, cv.GradientBlendFactors); ;

				s[13] = bc.ConvertToString(context, culture, cv.GradientBlendPositions); ;

				GradientColorsConverter gc = new GradientColorsConverter();
				s[14] = gc.ConvertToString(context, culture, cv.GradientBlendColors); ;

				TypeConverter fc = TypeDescriptor.GetConverter(typeof(float));
				s[15] = fc.ConvertToString(context, CultureInfo.InvariantCulture, cv.GradientCenterPointX);
				s[16] = fc.ConvertToString(context, CultureInfo.InvariantCulture, cv.GradientCenterPointY);
				s[17] = ic.ConvertToString(context, culture, cv.GradientFocusScaleX);
				s[18] = ic.ConvertToString(context, culture, cv.GradientFocusScaleY);
				s[19] = cv.GradientShape.ToString();
				TypeConverter tc = TypeDescriptor.GetConverter(typeof(bool));
				s[20] = tc.ConvertToString(context, culture, cv.GradientCentered);
				// The order of the fields must match the indexes that ConvertFrom reads.
				// Reordering on one side alone would break round-trips of stored markup.
				return string.Join("," , s);
			}

			else if( destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) )
			{
				if(value == null)
				{
					return null;
				}

				System.Reflection.MemberInfo mi;
				Type[] types;
				object[] args;

				Type intType = typeof(int);
				Type colorType = typeof(Color);
				Type enumType = typeof(Enum);
				
				Type strType = typeof(string);
				Type floatType = typeof(float);
				Type intArrayType = typeof(int[]);
				Type colorArrayType = typeof(Color[]);
				Type boolType = typeof(bool);

				Fill fillm = (Fill)value;

				// The constructor lookup lists parameters as typeof(Enum), typeof(Color), and so
				// on. It returns null unless a constructor with exactly these parameter types
				// exists, and then no descriptor is produced.
				mi = typeof(Fill).GetConstructor(
					new Type[] { enumType,
								   colorType, colorType, enumType, colorType, colorType, intType, strType,enumType,
								   enumType, intType, intType, colorArrayType, intArrayType, intArrayType,
								   floatType, floatType, intType, intType, enumType, boolType } );

				// This argument order is not the same as the string field order, because the
				// colors come before the factors and positions here. It must follow the
				// constructor signature above.
				args = new object[21] { fillm.Type, fillm.BackgroundColor, fillm.ForegroundColor, fillm.Pattern, 
										  fillm.GradientColor1, fillm.GradientColor2, 
										  fillm.GradientAngle, 
										  fillm.BackgroundTextureUrl, fillm.WrapMode, 

										  fillm.GradientShade, fillm.GradientShadeFocus, fillm.GradientShadeScale, 
										  fillm.GradientBlendColors, fillm.GradientBlendFactors, fillm.GradientBlendPositions,
										  fillm.GradientCenterPointX, fillm.GradientCenterPointY, fillm.GradientFocusScaleX, fillm.GradientFocusScaleY,
										  fillm.GradientShape, fillm.GradientCentered};

				if (mi != null)
				{
					return new InstanceDescriptor(mi, args);
				}

				// Returning null means the designer gets no code-generation descriptor for this
				// value.
				return null;
			}


			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion
	}
}
