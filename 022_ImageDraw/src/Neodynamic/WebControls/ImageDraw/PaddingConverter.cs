using System;
using System.ComponentModel;
using System.Reflection;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Converts the properties of the <see cref="Padding"/> class made after
	/// .NET's PaddingConverter class.
	/// </summary>
	public class PaddingConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PaddingConverter"/> class.
		/// </summary>
		public PaddingConverter()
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
		/// <param name="culture">The <see cref="System.Globalization.CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="Object"/> to convert.</param>
		/// <returns>An <see cref="Object"/> that represents the converted value.</returns>
		/// <exception cref="ArgumentException">The conversion could not be performed.</exception>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// Null and empty text both yield an all-zero Padding rather than null.
			if(value == null)
			{
				return new Padding();
			}

			if(value is string)
			{
				string s = (string)value;
				if(s.Length == 0)
				{
					return new Padding();
				}

				TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));

				// A single character is read as one value for all four sides, e.g. "5" gives 5 on
				// every edge.
				if(s.Length == 1)
				{
					return new Padding((int)(intConverter.ConvertFromString(context, culture, s)));
				}

				// The separator is always a comma, whatever the culture's list separator, so
				// cultures using a comma as decimal mark still split on it; each part is parsed
				// with the culture passed in.
				string[] parts = s.Split(',');
				if(parts.Length == 1)
				{
					return new Padding((int)(intConverter.ConvertFromString(context, culture, parts[0])));
				}
				else 
				if(parts.Length != 4)
				{
					throw new ArgumentException("Invalid padding value", "value");
				}
			
				// Parts are assigned through the setters, so negative numbers become 0 here
				// instead of throwing as the four-argument constructor would.
				Padding p = new Padding();
				p.Left = (int)intConverter.ConvertFromString(context, culture, parts[0]);
				p.Top = (int)intConverter.ConvertFromString(context, culture, parts[1]);
				p.Right = (int)intConverter.ConvertFromString(context, culture, parts[2]);
				p.Bottom = (int)intConverter.ConvertFromString(context, culture, parts[3]);
				return p;
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the arguments.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked.</param>
		/// <param name="culture">The <see cref="System.Globalization.CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="Object"/> to convert.</param>
		/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to.</param>
		/// <returns>An <see cref="Object"/> that represents the converted value.</returns>
		/// <exception cref="ArgumentException">The conversion could not be performed.</exception>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if(value != null && !(value is Padding))
			{
				throw new ArgumentException("Invalid padding value", "value");
			}

			if(destinationType == typeof(string))
			{
				if(value == null)
				{
					return string.Empty;
				}

				TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
				Padding padding = (Padding)value;
			
				// if all padding values are equal, return Left only
				if(padding.Left == padding.Right && padding.Left == padding.Bottom && padding.Left == padding.Top)
				{
					return intConverter.ConvertToString(context, culture, padding.Left);
				}

				string[] parts = new string[4];

				parts[0] = intConverter.ConvertToString(context, culture, padding.Left);
				parts[1] = intConverter.ConvertToString(context, culture, padding.Top);
				parts[2] = intConverter.ConvertToString(context, culture, padding.Right);
				parts[3] = intConverter.ConvertToString(context, culture, padding.Bottom);
				// Order is left, top, right, bottom, matching the order ConvertFrom reads, e.g.
				// "1, 2, 3, 4".
				return String.Join(", ", parts);
			}
			if(destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				if(value == null)
				{
					return null;
				}

				Padding pad = (Padding)value;
				// The designer serializes through the four-int constructor, so its parameter order
				// must stay left, top, right, bottom to match the argument array.
				MemberInfo pa = typeof(Padding).GetConstructor(new Type[]{typeof(int), typeof(int), typeof(int), typeof(int)});
				if(pa != null)
				{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(pa, new object[]{pad.Left, pad.Top, pad.Right, pad.Bottom});
				}
				return null;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
