using System;
using System.ComponentModel;
using System.Globalization;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Converts the properties of the <see cref="RedEyeArea"/> struct.
	/// </summary>
	public class RedEyeAreasConverter : TypeConverter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RedEyeAreasConverter"/> class.
		/// </summary>
		public RedEyeAreasConverter()
		{
		}

		/// <summary>
		/// Determines whether this converter can convert an object in the given source type to the native type.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="sourceType">A <see cref="Type"/> that represents the type you want to convert from.</param>
		/// <returns>true if this object can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if(sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}
	
		/// <summary>
		/// Determines whether this converter can convert the object to the specified type.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="destinationType">A <see cref="Type"/> that represents the type that you want to convert to.</param>
		/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if(destinationType == typeof(string) || destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the arguments.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="Object"/> to convert.</param>
		/// <returns>An <see cref="Object"/> that represents the converted value.</returns>
		/// <exception cref="ArgumentException">The conversion could not be performed.</exception>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if(value == null)
			{
				// Null and empty text both give null, not an empty array.
				return null;
			}

			if(value is string)
			{
				string s = (string)value;
				if(s.Length == 0)
				{
					return null;
				}

				// Areas are separated by '|' and fields by ','; e.g. "1,2,3,4,50|5,6,7,8,60" gives
				// two areas.
				string[] areas = s.Split(('|'));
				RedEyeArea[] _areas = new RedEyeArea[areas.Length];

				for(int i = 0; i < areas.Length; i ++)
				{
					string[] parts = areas[i].Split((','));

					// A segment without exactly five fields becomes RedEyeArea.Empty rather than
					// being dropped, so the array length always equals the number of '|' segments.
					// int.Parse accepts the spaces that ToString emits after each comma, but a
					// non-number still throws FormatException.
					if(parts.Length == 5)
					{
						_areas[i] = new RedEyeArea(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]));
					}
					else _areas[i] = RedEyeArea.Empty;
				}
				return _areas;
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the arguments.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked.</param>
		/// <param name="culture">A CultureInfo object. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
		/// <param name="value">The value to convert.</param>
		/// <param name="destinationType">The type to convert the value parameter to.</param> 
		/// <returns>An Object that represents the converted value.</returns>
		/// <exception cref="ArgumentException">The conversion could not be performed.</exception>
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// CanConvertTo reports InstanceDescriptor, but that request falls through to the base
			// converter below.
			if(value != null && !(value is RedEyeArea[]))
			{
				throw new ArgumentException("Invalid Red Eye Areas collection", "value");
			}

			if(destinationType == typeof(string))
			{
				if(value == null)
				{
					return string.Empty;
				}

				RedEyeArea[] areas = (RedEyeArea[])value;
				string[] parts = new string[areas.Length];

				for(int i = 0; i < parts.Length; i ++)
				{
					parts[i] = areas[i].ToString();
				}

				// Joins with '|', matching the separator ConvertFrom splits on, so the string
				// round-trips.
				return String.Join("|", parts);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
