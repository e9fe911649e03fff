/*
 * Converts RectangleCornerRadius values to and from numbers, strings and InstanceDescriptor, so
 * they can be edited as text in a property grid and serialized as constructor calls. A string
 * holds either one radius for all corners or four radii in TopLeft, TopRight, BottomRight,
 * BottomLeft order. ConvertTo writes that same order, and writes a single value when the radius is
 * uniform, so its text output parses back through ConvertFrom.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Neodynamic.SDK.Printing
{
	public class RectangleCornerRadiusConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// By TypeCode value, the range check accepts Int16 through Decimal (16- to 64-bit
		/// integers, Single, Double, Decimal) plus String; Byte, SByte, Boolean and Char are
		/// rejected.
		/// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			TypeCode typeCode = Type.GetTypeCode(sourceType);
			if ((uint)(typeCode - 7) <= 8u || typeCode == TypeCode.String)
			{
				return true;
			}
			return false;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType != typeof(InstanceDescriptor))
			{
				return destinationType == typeof(string);
			}
			return true;
		}

		/// <summary>
		/// An empty string yields a default RectangleCornerRadius rather than an error.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object source)
		{
			if (source == null)
			{
				throw GetConvertFromException(source);
			}
			if (source is string)
			{
				string text = (string)source;
				if (text == null)
				{
					return new RectangleCornerRadius();
				}
				if (text.Length == 0)
				{
					return new RectangleCornerRadius();
				}
				// Only one or four parts are valid, so "5" gives every corner 5 and "1,2,3,4"
				// gives TopLeft 1, TopRight 2, BottomRight 3 and BottomLeft 4; two or three parts
				// throw ArgumentException.
				string[] array = text.Split(new char[1] { ',' });
				if (array.Length != 1 && array.Length != 4)
				{
					throw new ArgumentException(ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1461130354)), ResourceStrings2.GetString(1461130271));
				}
				// Each part is parsed by the double converter using the given culture, and a part
				// that does not parse throws.
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
				if (array.Length == 1)
				{
					return new RectangleCornerRadius((double)converter.ConvertFromString(context, culture, array[0]));
				}
				return new RectangleCornerRadius((double)converter.ConvertFromString(context, culture, array[0]), (double)converter.ConvertFromString(context, culture, array[1]), (double)converter.ConvertFromString(context, culture, array[2]), (double)converter.ConvertFromString(context, culture, array[3]));
			}
			// Any other accepted source, a number in practice, becomes one radius for all four
			// corners.
			return new RectangleCornerRadius(Convert.ToDouble(source, culture));
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value != null && !(value is RectangleCornerRadius))
			{
				throw new ArgumentException(ThermalLabel.I18N.GetResourceString(ResourceStrings2.GetString(1461130354)), ResourceStrings2.GetString(1461134430));
			}
			if (destinationType == typeof(string))
			{
				if (value == null)
				{
					return string.Empty;
				}
				TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
				RectangleCornerRadius rectangleCornerRadius = (RectangleCornerRadius)value;
				// A uniform radius is written as its single TopLeft value, the one-part form that
				// ConvertFrom accepts.
				if (rectangleCornerRadius.IsUniform())
				{
					return converter.ConvertToString(context, culture, rectangleCornerRadius.TopLeft);
				}
				string[] obj = new string[4]
				{
					converter.ConvertToString(context, culture, rectangleCornerRadius.TopLeft),
					converter.ConvertToString(context, culture, rectangleCornerRadius.TopRight),
					converter.ConvertToString(context, culture, rectangleCornerRadius.BottomRight),
					converter.ConvertToString(context, culture, rectangleCornerRadius.BottomLeft)
				};
				return string.Join(ResourceStrings2.GetString(1460783698), obj);
			}
			if (destinationType == typeof(InstanceDescriptor))
			{
				if (value == null)
				{
					return null;
				}
				Type type = typeof(double);
				RectangleCornerRadius rectangleCornerRadius2 = (RectangleCornerRadius)value;
				// Uses the four-double constructor with arguments in the same corner order as the
				// string form; if that constructor cannot be found, null is returned.
				ConstructorInfo constructor = typeof(RectangleCornerRadius).GetConstructor(new Type[4] { type, type, type, type });
				object[] arguments = new object[4] { rectangleCornerRadius2.TopLeft, rectangleCornerRadius2.TopRight, rectangleCornerRadius2.BottomRight, rectangleCornerRadius2.BottomLeft };
				if (constructor != null)
				{
					return new InstanceDescriptor(constructor, arguments);
				}
				return null;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
