using System;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design.Serialization;
using System.Drawing;


namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// GradientColorsConverter is a TypeConverter used to convert GradientColors from a Fill object into string.
	/// </summary>
	public class GradientColorsConverter : TypeConverter
	{
		#region [Constructors]

		/// <summary>
		/// Initializes a new instance of the <see cref="GradientColorsConverter"/>.
		/// </summary>
		public GradientColorsConverter()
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
			if(destinationType == typeof(System.String) || destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the specified string value to a native Color Array type.
		/// </summary>
		/// <param name="context">A formatter context. This object can be used to get more information about the environment where this converter is being called.</param>
		/// <param name="culture">The culture into which value will be converted. (A CultureInfo caches the objects needed by the .NET Framework to support a particular culture, for example, Arabic in Egypt).</param>
		/// <param name="value">The string value that is to be converted to an Color Array.</param>
		/// <returns>
		/// Color Array.
		/// </returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null)
			{
				return null;
			}
			else if (value is string)
			{
				string s=(string)value;

				if (s.Length == 0)
				{
					// Both null and an empty string give null, not an empty array.
					return null;
				}

				// Colors are separated by '|' so that the whole list fits in one field of the
				// comma-separated Fill string.
				string[] colors = s.Split(new Char[] {'|'});
				Color[] gradientColors=new Color[colors.Length];
				for(int i=0;i<colors.Length;i++)
				{
					// Each entry is parsed by ColorTranslator.FromHtml, so both names and #RRGGBB
					// values are accepted. An empty entry, such as one from a trailing '|',
					// produces Color.Empty.
					gradientColors[i]=System.Drawing.ColorTranslator.FromHtml(colors[i]);
				}
				return gradientColors;
			}

			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the specified value object to the specified type.
		/// </summary>
		/// <param name="context">A formatter context. This object can be used to get more information about the environment where this converter is being called.</param>
		/// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
		/// <param name="value">The object to convert.</param>
		/// <param name="destinationType">The type to convert the value parameter to.</param>
		/// <returns>
		/// The converted value.
		/// </returns>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if(value != null)
			{
				if (!(value is Color[]))
				{
					throw new ArgumentException(ResourceStrings.GetString(-684612722), ResourceStrings.GetString(-684618512));
				}
			}

			if (destinationType == typeof(System.String))
			{

				if(value == null)
				{
					return string.Empty;
				}

				Color[] gradientColors=(Color[])value;

				string[] colors=new string[gradientColors.Length];

				for(int i=0;i<colors.Length;i++)
				{
					// ToHtml writes known colors by name and drops alpha, so a translucent color
					// does not round-trip with its alpha.
					colors[i]=System.Drawing.ColorTranslator.ToHtml(gradientColors[i] );
				}

				return string.Join("|", colors);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion
	}
}
