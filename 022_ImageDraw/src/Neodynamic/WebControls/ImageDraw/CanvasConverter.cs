using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace Neodynamic.WebControls.ImageDraw
{
	/// <summary>
	/// Type converter for the Canvas class.
	/// </summary>
	public class CanvasConverter : ExpandableObjectConverter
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
            // Null is let through so it can map to an empty string or a null descriptor; any other
            // non-Canvas value is rejected.
            if ((value != null) && !(value is Canvas))
            {
                throw new ArgumentException(QQ.H(typeof(CanvasConverter), -13772), QQ.H(typeof(CanvasConverter), -13821));
            }

            if (destinationType == typeof(string))
            {
                if (value == null)
                    return string.Empty;

                TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
                TypeConverter fillConverter = TypeDescriptor.GetConverter(typeof(Fill));
                TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));

                Canvas canvas = (Canvas)value;

                // Field order is fixed: width, height, auto-size, centering, then fill.
                // ConvertFrom reads the fields by these positions, so both must change together.
                string[] canvasConverter = new string[5];

                canvasConverter[0] = intConverter.ConvertToString(context, culture, canvas.Width);
                canvasConverter[1] = intConverter.ConvertToString(context, culture, canvas.Height);
                canvasConverter[2] = boolConverter.ConvertToString(context, culture, canvas.AutoSize);
                canvasConverter[3] = boolConverter.ConvertToString(context, culture, canvas.CenterElements);
                // The fill goes last because its own text can hold commas; ConvertFrom takes
                // everything from the fifth piece onward as the fill.
                canvasConverter[4] = fillConverter.ConvertToString(context, culture, canvas.Fill);

                return string.Join(QQ.H(typeof(CanvasConverter), -13702), canvasConverter);
           }

            if (destinationType == typeof(InstanceDescriptor))
            {
                // A null canvas yields no descriptor, so no constructor call is generated for it.
                if (value == null)
                    return null;

                Type intType = typeof(int);
                Type fillType = typeof(Fill);
                Type boolType = typeof(bool);

                Canvas canvas = (Canvas)value;

                // The argument types must match a Canvas constructor taking (int, int, Fill, bool,
                // bool) in this order. This differs from the string order, where the fill comes
                // last.
                ConstructorInfo ctor = typeof(Canvas).GetConstructor(new Type[] { intType, intType, fillType, boolType, boolType });
                object[] args = new object[] { canvas.Width, canvas.Height, canvas.Fill, canvas.AutoSize, canvas.CenterElements };

                // If Canvas has no such constructor, null is returned instead of throwing.
                if (ctor != null)
                    return new InstanceDescriptor(ctor, args);
                else
                    return null;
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
            // Null and empty input both yield a default Canvas instead of null, unlike the blend
            // converter.
            if (value == null)
                return new Canvas();

            if (value is string)
            {
                string data = (string)value;
                if (data.Length == 0)
                    return new Canvas();
                 
                // The whole text is split on commas, including any commas inside the fill part,
                // which is rebuilt below.
                string[] items = data.Split(new char[] { ',' });
                
                // Only 13 or 25 pieces are accepted, which means four leading fields plus a fill
                // spanning 9 or 21 pieces. Any other count throws before any field is parsed.
                if (!(items.Length == 13 || items.Length == 25))
                    throw new ArgumentException(QQ.H(typeof(CanvasConverter), -13772), QQ.H(typeof(CanvasConverter), -13821));

                TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
                TypeConverter fillConverter = TypeDescriptor.GetConverter(typeof(Fill));
                TypeConverter boolConverter = TypeDescriptor.GetConverter(typeof(bool));

                // The first four pieces are parsed by position with the caller's culture, matching
                // the order ConvertTo writes them.
                int w = (int)intConverter.ConvertFromString(context, culture, items[0]);
                int h = (int)intConverter.ConvertFromString(context, culture, items[1]);
                bool autoSize = (bool)boolConverter.ConvertFromString(context, culture, items[2]);
                bool center = (bool)boolConverter.ConvertFromString(context, culture, items[3]);

                System.Text.StringBuilder fillStr = new System.Text.StringBuilder();

                // Rejoins pieces 4 and onward with commas to rebuild the fill text. With 13
                // pieces, pieces 4 to 12 make 9 pieces joined by 8 commas.
                for (int i = 4; i < items.Length; i++)
                {
                    fillStr.Append(items[i]);
                    // The check leaves out a trailing comma, so the rebuilt fill text equals the
                    // fill text before the split.
                    if (i < items.Length - 1)
                        fillStr.Append(',');
                }

                Fill fill = (Fill)fillConverter.ConvertFromString(context, culture, fillStr.ToString());

                // The constructor argument order puts the fill third, before the two flags, which
                // differs from the text order.
                return new Canvas(w, h, fill, autoSize, center);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
