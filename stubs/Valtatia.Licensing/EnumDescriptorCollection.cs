// Stand-in (part of the licence library stand-in): a bindable list of an enum's values with
// their descriptions, as the app binds it to a list box (DisplayMember "Description",
// ValueMember "Value").
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Valtatia.Licensing.Collections
{
    public class EnumDescriptor<T> where T : struct
    {
        public EnumDescriptor(T value)
        {
            Value = value;
            var field = typeof(T).GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            var attr = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            Description = attr != null ? attr.Description : value.ToString();
        }
        public T Value { get; }
        public string Description { get; }
        public override string ToString() { return Description; }
    }

    public class EnumDescriptorCollection<T> : List<EnumDescriptor<T>> where T : struct
    {
        // Members marked [Browsable(false)] are not listed.
        public EnumDescriptorCollection() : base(Enum.GetValues(typeof(T)).Cast<T>()
            .Where(v => typeof(T).GetField(v.ToString()).GetCustomAttributes(typeof(BrowsableAttribute), false).OfType<BrowsableAttribute>().All(b => b.Browsable))
            .Select(v => new EnumDescriptor<T>(v))) { }
    }
}
