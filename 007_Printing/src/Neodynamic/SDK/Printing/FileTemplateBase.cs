/*
 * Two independent helpers. FrameThicknessConverter turns strings and numbers into FrameThickness
 * values, and turns them back into either a string or an InstanceDescriptor that designers use to
 * generate constructor code. I18N gathers localization data into one JSON text, parses it once
 * into LocalizedResources, and keeps a CultureResolver. Every lookup and every culture property
 * then goes through that resolver. The resolver exists only after a constructor has called
 * GetJsonResources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Neodynamic.SDK.Printing
{
    public class FrameThicknessConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            switch (System.Type.GetTypeCode(sourceType))
            {
                case TypeCode.Double:
                case TypeCode.Decimal:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.String:
                    return true;
            }
            return false;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType != typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && destinationType != typeof(string))
            {
                return false;
            }
            return true;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object source)
        {
            if (source == null)
            {
                throw base.GetConvertFromException(source);
            }

            if (source is string)
            {
                string str = (string)source;
                if (str == null)
                {
                    return new FrameThickness();
                }
                // An empty string yields the default FrameThickness instead of failing on a parse.
                if (str.Length == 0)
                {
                    return new FrameThickness();
                }

                // For example, "3" gives one part and a uniform thickness, "1,2,3,4" gives four
                // parts, and "1,2" throws below.
                string[] stringValues = str.Split(',');
                if (stringValues.Length != 1 && stringValues.Length != 4)
                {
                    throw new ArgumentException(ThermalLabel.I18N.GetResourceString("IDS_TypeConverterCtorFailed"), "source");
                }

                // Each part is parsed with the double TypeConverter and the given culture, so
                // number formatting follows that culture.
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
                if (stringValues.Length == 1)
                {
                    return new FrameThickness((double)converter.ConvertFromString(context, culture, stringValues[0]));
                }
                else
                {
                    // The four parts are passed in order to the four-double constructor. This
                    // matches the Left, Top, Right, Bottom order written by ConvertTo, so a round
                    // trip keeps each side.
                    return new FrameThickness(
                        (double)converter.ConvertFromString(context, culture, stringValues[0]),
                        (double)converter.ConvertFromString(context, culture, stringValues[1]),
                        (double)converter.ConvertFromString(context, culture, stringValues[2]),
                        (double)converter.ConvertFromString(context, culture, stringValues[3])
                    );
                }
            }

            return new FrameThickness(Convert.ToDouble(source, culture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            // Null is allowed and gives an empty string or a null descriptor. Any
            // non-FrameThickness value is rejected before the cast below.
            if ((value != null) && !(value is FrameThickness))
            {
                throw new ArgumentException(ThermalLabel.I18N.GetResourceString("IDS_TypeConverterCtorFailed"), "value");
            }

            if (destinationType == typeof(string))
            {
                if (value == null)
                {
                    return string.Empty;
                }
                else
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(double));
                    FrameThickness frameThickness = (FrameThickness)value;

                    // A uniform thickness is written as a single number. ConvertFrom reads that
                    // back as the same uniform value.
                    if (frameThickness.IsUniform())
                    {
                        return converter.ConvertToString(context, culture, frameThickness.Left);
                    }
                    else
                    {
                        // Sides are joined in Left, Top, Right, Bottom order, using the separator
                        // string returned by ResourceStrings2.
                        return string.Join(
                            ResourceStrings2.GetString(1460783698),
                            new string[] {
                                converter.ConvertToString(context, culture, frameThickness.Left),
                                converter.ConvertToString(context, culture, frameThickness.Top),
                                converter.ConvertToString(context, culture, frameThickness.Right),
                                converter.ConvertToString(context, culture, frameThickness.Bottom)
                            }
                        );
                    }
                }
            }
            else if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
            {
                if (value == null)
                {
                    return null;
                }
                else
                {
                    Type propType = typeof(double);
                    FrameThickness ft = (FrameThickness)value;
                    // Looks up the public constructor that takes four doubles, so generated code
                    // can rebuild the value from its four sides.
                    MemberInfo member = typeof(FrameThickness).GetConstructor(new Type[]
                    {
                        propType,
                        propType,
                        propType,
                        propType
                    });

                    object[] args = new object[]
                    {
                        ft.Left,
                        ft.Top,
                        ft.Right,
                        ft.Bottom
                    };

                    // If no such constructor is found, null is returned instead of a descriptor.
                    if (member != null)
                    {
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(member, args);
                    }
                    return null;
                }
            }

            // Destination types other than string and InstanceDescriptor fall back to the base
            // converter.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class I18N
    {
        /// <summary>
        /// Set by GetJsonResources. Every public member reads it, so it must be assigned in the
        /// constructor before any lookup.
        /// </summary>
        private CultureResolver cultureResolver;

        public I18N(string json = "", string culture = "en", string fallbackCulture = "en")
        {
            GetJsonResources(json, culture, fallbackCulture);
        }

        public I18N(List<I18NResource> i18nResources, string culture = "en", string fallbackCulture = "en")
        {
            // A null or empty list falls back to the default resources, the same as an empty JSON
            // string.
            if (i18nResources == null || i18nResources.Count == 0)
            {
                GetJsonResources(string.Empty, culture, fallbackCulture);
            }
            else
            {
                // Null entries are dropped. Cultures are grouped by their lowercased two-letter
                // name, with null counted as empty, and only the first entry of each group is
                // kept. For example, entries "en", "EN" and "fr" produce only the first "en" entry
                // and "fr".
                List<I18NResource> resources = i18nResources.Where((a) => a != null).ToList();
                List<I18NResource> groupByCultures = resources.GroupBy((a) => ((a.CultureTwoLetterISOLanguageName ?? string.Empty)).ToLowerInvariant()).Select((a) => a.First()).ToList();


                // Builds one JSON object by joining each resource's ToJson output with commas
                // inside braces.
                var sb = new System.Text.StringBuilder();
                sb.Append('{');

                for (int j = 0; j < groupByCultures.Count; j++)
                {
                    sb.Append(groupByCultures[j].ToJson());

                    if (j < groupByCultures.Count - 1)
                    {
                        sb.Append(',');
                    }
                }
                sb.Append('}');

                GetJsonResources(sb.ToString(), culture, fallbackCulture);
            }
        }

        private void GetJsonResources(string json, string culture, string fallbackCulture)
        {
            // Null or whitespace JSON is replaced with a default built from a fresh I18NResource,
            // wrapped between two ResourceStrings2 strings.
            if (string.IsNullOrWhiteSpace(json))
            {
                json = ResourceStrings2.GetString(1460742315) + (new I18NResource()).ToJson() + ResourceStrings2.GetString(1460742288);
            }

            LocalizedResources localizedResources;
            try
            {
                localizedResources = new LocalizedResources(json);
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Unable to load I18N localization resources (JSON). Error: " + ex.Message, "json", ex);
            }

            // A null or whitespace fallback culture becomes "en". The requested culture is passed
            // on as given.
            cultureResolver = new CultureResolver(localizedResources, culture, string.IsNullOrWhiteSpace(fallbackCulture) ? "en" : fallbackCulture);
        }

        /// <summary>
        /// Lookup and formatting are left entirely to the resolver.
        /// </summary>
        public string GetResourceString(string resourceKey)
        {
            return cultureResolver.Format(resourceKey);
        }

        public string CurrentCulture
        {
            get
            {
                return cultureResolver.GetLanguage();
            }
            set
            {
                cultureResolver.SetLanguage(value);
            }
        }

        /// <summary>
        /// Both the getter and the setter go straight to the resolver, through GetDisplayName and
        /// SetRegion.
        /// </summary>
        public string FallbackCulture
        {
            get
            {
                return cultureResolver.GetDisplayName();
            }

            set
            {
                cultureResolver.SetRegion(value);
            }
        }
    }
}
