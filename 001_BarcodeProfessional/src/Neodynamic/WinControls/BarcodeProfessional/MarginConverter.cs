/*
 * Converts a Margin to and from text, and to a constructor description for design-time
 * serialisation. ConvertFrom trims a string, splits it on the culture's list separator, parses
 * each part with the double converter and builds a Margin from exactly four numbers; ConvertTo
 * writes the sides back with that converter or returns an InstanceDescriptor naming the
 * four-double constructor. CreateInstance and GetProperties let a property grid show the sides as
 * sub-properties and rebuild the Margin from them.
 */
namespace Neodynamic.WinControls.BarcodeProfessional
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Globalization;
	using System.Reflection;

	public class MarginConverter : TypeConverter
	{
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// String is absent here because base.CanConvertTo already returns true for it.
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s = value as string;
			if (s == null)
			{
				return base.ConvertFrom(context, culture, value);
			}
			string text = s.Trim();
			if (text.Length == 0)
			{
				// An empty or whitespace-only string yields null rather than a Margin.
				return null;
			}
			if (culture == null)
			{
				culture = CultureInfo.CurrentCulture;
			}
			// Only the first character of the culture's list separator splits, so with a ';'
			// separator "1;2;3;4" gives four parts.
			string[] parts = text.Split(new char[]
			{
				culture.TextInfo.ListSeparator[0]
			});
			double[] array = new double[parts.Length];
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (double)converter.ConvertFromString(context, culture, parts[i]);
			}
			// Exactly four numbers are required; three or five fall to a bare Exception, and a
			// negative one makes the Margin constructor throw ArgumentException.
			if (array.Length == 4)
			{
				return new Margin(array[0], array[1], array[2], array[3]);
			}
			throw new Exception();
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException(ResourceStrings.GetString(-1988607479));
			}
			if (value is Margin)
			{
				if (destinationType == typeof(string))
				{
					Margin margin = (Margin)value;
					if (culture == null)
					{
						culture = CultureInfo.CurrentCulture;
					}
					string separator = culture.TextInfo.ListSeparator + ResourceStrings.GetString(-1988563893);
					TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
					string[] array = new string[4];
					int num = 0;
					// Sides are written Left, Top, Right, Bottom, the order ConvertFrom and the
					// constructor read them.
					array[num++] = converter.ConvertToString(context, culture, margin.Left);
					array[num++] = converter.ConvertToString(context, culture, margin.Top);
					array[num++] = converter.ConvertToString(context, culture, margin.Right);
					array[num++] = converter.ConvertToString(context, culture, margin.Bottom);
					return string.Join(separator, array);
				}
				if (destinationType == typeof(InstanceDescriptor))
				{
					Margin margin2 = (Margin)value;
					ConstructorInfo constructor = typeof(Margin).GetConstructor(new Type[]
					{
						typeof(double),
						typeof(double),
						typeof(double),
						typeof(double)
					});
					// If the four-double constructor cannot be found, control falls through to the
					// base converter.
					if (constructor != null)
					{
						return new InstanceDescriptor(constructor, new object[]
						{
							margin2.Left,
							margin2.Top,
							margin2.Right,
							margin2.Bottom
						});
					}
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			if (propertyValues == null)
			{
				throw new ArgumentNullException(ResourceStrings.GetString(-1988607468));
			}
			// The four values go to the constructor in the order read, so the first key supplies
			// left, the second top, the third right and the fourth bottom; each must be a boxed
			// double.
			object obj = propertyValues[ResourceStrings.GetString(-1988572256)];
			object obj2 = propertyValues[ResourceStrings.GetString(-1988607453)];
			object obj3 = propertyValues[ResourceStrings.GetString(-1988572268)];
			object obj4 = propertyValues[ResourceStrings.GetString(-1988607447)];
			if (obj == null || obj2 == null || obj3 == null || obj4 == null || !(obj is double) || !(obj2 is double) || !(obj3 is double) || !(obj4 is double))
			{
				throw new ArgumentException();
			}
			return new Margin((double)obj, (double)obj2, (double)obj3, (double)obj4);
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			// True lets the property grid rebuild a Margin through CreateInstance when one side is
			// edited.
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Sorted by the same four keys, in the same order, that CreateInstance reads.
			return TypeDescriptor.GetProperties(typeof(Margin), attributes).Sort(new string[]
			{
				ResourceStrings.GetString(-1988572256),
				ResourceStrings.GetString(-1988607453),
				ResourceStrings.GetString(-1988572268),
				ResourceStrings.GetString(-1988607447)
			});
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
