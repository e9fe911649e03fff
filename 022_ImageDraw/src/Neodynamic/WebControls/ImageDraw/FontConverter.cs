using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;


namespace Neodynamic.WebControls.ImageDraw
{
	
	/// <summary>
	/// FontConverter is a TypeConverter used to convert Font objects to and from strings.
	/// </summary>
	public class FontConverter : ExpandableObjectConverter
	{
		#region [Constructors]
		/// <summary>
		/// Initializes a new instance of the <see cref="FontConverter"/>.
		/// </summary>
		public FontConverter()
		{
		}
		#endregion
		#region [Methods: Public]

		/// <summary>
		/// Determines if this converter can convert an object in the given source type to the native type of the converter.
		/// </summary>
		/// <param name="context">A formatter context.</param>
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
		/// <param name="context">A formatter context.</param>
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
		/// Converts the given string to a <see cref="Font"/> object.
		/// </summary>
		/// <param name="context">An <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">A <see cref="System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="System.Object"/> to convert.</param>
		/// <returns>The converted value</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if(value == null)
			{
				return new Font();
			}

			if( value is string )
			{
				string strValue = (string)value;

				if (strValue.Length == 0)
				{
					return new Font();
				}

				string[] parts = strValue.Split(new Char[] {','});
				// The accepted forms are 2 fields (name and size), 5 fields (plus unit, custom
				// file and index), 6 fields (name, size and four style flags) and 9 fields (the
				// 6-field form plus unit, file and index). Fields that are absent keep the Font()
				// defaults.
				if (parts.Length != 2 && parts.Length != 5 && parts.Length != 6 && parts.Length != 9)
				{
					throw new ArgumentException(ResourceStrings.GetString(-684613332), ResourceStrings.GetString(-684618512));
				}

				TypeConverter fc = TypeDescriptor.GetConverter(typeof(float));
				TypeConverter bc = TypeDescriptor.GetConverter(typeof(bool));
				TypeConverter ic = TypeDescriptor.GetConverter(typeof(int));

				Font font = new Font();
				// The name is assigned before the size, and an invalid size throws from the Size
				// setter.
				font.Name = parts[0];
				font.Size = (float)fc.ConvertFromString(context, CultureInfo.InvariantCulture, parts[1]);

				if(parts.Length == 5)
				{
					// Unit names are matched with case sensitivity here, unlike the Fill enums.
					font.Unit = (FontUnit)Enum.Parse(typeof(FontUnit), parts[2]);
					font.CustomFontFile = parts[3];
					font.CustomFontFileFamilyIndex = (int)ic.ConvertFromString(context, culture, parts[4]);
				}

				if(parts.Length == 6 || parts.Length == 9)
				{
					font.Bold = (bool)bc.ConvertFromString(context, culture, parts[2]);
					font.Italic = (bool)bc.ConvertFromString(context, culture, parts[3]);
					font.Underline = (bool)bc.ConvertFromString(context, culture, parts[4]);
					font.Strikeout = (bool)bc.ConvertFromString(context, culture, parts[5]);

					if(parts.Length == 9)
					{
						font.Unit = (FontUnit)Enum.Parse(typeof(FontUnit), parts[6]);
						font.CustomFontFile = parts[7];
						font.CustomFontFileFamilyIndex = (int)ic.ConvertFromString(context, culture, parts[8]);
					}
				}

				return font;
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given <see cref="Font"/> object to the specified type.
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
			if(value != null)
			{
				if(!(value is Font))
				{
					throw new ArgumentException(ResourceStrings.GetString(-684613332), ResourceStrings.GetString(-684618512));
				}
			}

			if( destinationType == typeof(string) )
			{
				if(value == null)
				{
					return String.Empty;
				}

				TypeConverter fc = TypeDescriptor.GetConverter(typeof(float));
				TypeConverter bc = TypeDescriptor.GetConverter(typeof(bool));
				TypeConverter ic = TypeDescriptor.GetConverter(typeof(int));

				Font font = (Font)value;
				string[] s;

				// Fonts with no style flags are written in the shorter 5-field form, and all
				// others use the 9-field form. ConvertFrom accepts both.
				if(!font.Bold && !font.Italic && !font.Underline && !font.Strikeout)
				{
					s = new string[5];
					s[0] = font.Name;
					// The booleans use the caller's culture. The size uses the invariant culture,
					// so a decimal separator never adds a field.
					s[1] = fc.ConvertToString(context, CultureInfo.InvariantCulture, font.Size);
					s[2] = font.Unit.ToString();
					s[3] = font.CustomFontFile;
					s[4] = ic.ConvertToString(context, culture, font.CustomFontFileFamilyIndex);
				}
				else
				{
					s = new string[9];
					s[0] = font.Name;
					s[1] = fc.ConvertToString(context, CultureInfo.InvariantCulture, font.Size);
					s[2] = bc.ConvertToString(context, culture, font.Bold);
					s[3] = bc.ConvertToString(context, culture, font.Italic);
					s[4] = bc.ConvertToString(context, culture, font.Underline);
					s[5] = bc.ConvertToString(context, culture, font.Strikeout);
					s[6] = font.Unit.ToString();
					s[7] = font.CustomFontFile;
					s[8] = ic.ConvertToString(context, culture, font.CustomFontFileFamilyIndex);
				}

				return string.Join(",", s);
			}
			else if( destinationType == typeof(InstanceDescriptor) )
			{
				if(value == null)
				{
					return null;
				}

				Type floatType = typeof(float);
				Type boolType = typeof(bool);
				Type strType = typeof(string);
				Type enumType = typeof(Enum);
				Type intType = typeof(int);

				Font font = (Font)value;

				// The unit parameter is looked up as typeof(Enum), so it must match the
				// constructor's declared parameter type. When nothing matches, null is returned
				// and no descriptor is produced.
				System.Reflection.MemberInfo mi = typeof(Font).GetConstructor(
					new Type[] { strType, floatType, enumType, boolType, boolType, boolType, boolType, strType, intType } );

				object[] args = new object[9] { font.Name, font.Size, font.Unit,
												  font.Bold, font.Italic, font.Underline, font.Strikeout,
												  font.CustomFontFile, font.CustomFontFileFamilyIndex };

				if (mi != null)
				{
					return new InstanceDescriptor(mi, args);
				}

				return null;
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion
	}
}
