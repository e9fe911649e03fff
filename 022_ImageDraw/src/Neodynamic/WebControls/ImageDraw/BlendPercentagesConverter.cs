using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Converts an int array of blend percentages to and from a single text value, one entry per
	/// array element, parsing each entry with the int converter.
	/// </summary>
	public class BlendPercentagesConverter : TypeConverter
	{

        /// <summary>
        ///		Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="destinationType">A Type that represents the type you want to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            //always allow to convert to string
            if (destinationType == typeof(string))
            {
                return true;
            }
            //can convert to InstanceDescriptor
            else if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }


        /// <summary>
        ///		Converts the specgifed object to another type.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context. You can use this object to get additional information about the environment this converter is being called from. This may be null, so you should always check. Also, properties on the context object may also return null.</param>
        /// <param name="value">The Object to convert.</param>
        /// <param name="destinationType">The Type to convert the value parameter to.</param>
        /// <returns>The converted object.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Null passes this check so that it can become an empty string below; any other
            // non-int[] value is rejected whatever the destination type.
            if ((value != null) && !(value is int[]))
            {
                throw new ArgumentException(QQ.H(typeof(BlendPercentagesConverter), -13774), QQ.H(typeof(BlendPercentagesConverter), -13821));
            }

            if (destinationType == typeof(string))
            {
                // A null array becomes an empty string, and ConvertFrom turns an empty string back
                // into null, so null round-trips.
                if (value == null)
                    return string.Empty;

                // Each element goes through the int converter with the caller's culture, so
                // ConvertFrom must parse with the same culture to read the text back.
                TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
                int[] items = (int[])value;
                string[] itemsConverter = new string[items.Length];
                for (int i = 0; i < itemsConverter.Length; i++)
                {
                    itemsConverter[i] = intConverter.ConvertToString(context, culture, items[i]);
                }
                // The joined pieces must be split again by ConvertFrom, which splits on '|'; a
                // changed separator here would stop values from reading back.
                return string.Join(QQ.H(typeof(BlendPercentagesConverter), -13704), itemsConverter);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        ///		Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="sourceType">A Type that represents the type you want to convert from.</param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        ///		Converts the given value to the type of this converter.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
        /// <param name="value">The Object to convert.</param>
        /// <returns>An Object that represents the converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Null and empty input both yield null rather than an empty array, mirroring
            // ConvertTo.
            if (value == null)
                return null;

            if (value is string)
            {
                string data = (string)value;
                if (data.Length == 0)
                    return null;

                // Every piece becomes one element, so "10|20|30" gives a three-element array { 10,
                // 20, 30 }. A doubled or trailing separator leaves an empty piece, which the int
                // converter is expected to reject.
                string[] items = data.Split(new char[] { '|' });
                TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));

                int[] values = new int[items.Length];

                for (int i = 0; i < items.Length; i++)
                {
                    // A piece that is not a valid int for the culture makes the converter throw,
                    // and no partial array is returned.
                    values[i] = (int)intConverter.ConvertFromString(context, culture, items[i]);
                }

                return values;
            }
            return base.ConvertFrom(context, culture, value);
        }

	}    
}
