// Stand-in for the designer's metadata types (Microsoft.Windows.Design.Metadata): a design-time
// assembly names its metadata provider with ProvideMetadataAttribute; the provider builds an
// attribute table that attaches attributes (such as a property's value editor) to members of the
// control types. Only the members that part 025 uses.
using System;
using System.Collections.Generic;

namespace Microsoft.Windows.Design.Metadata
{
    public interface IProvideAttributeTable
    {
        AttributeTable AttributeTable { get; }
    }

    /// <summary>Names the type whose attribute table the designer loads from this assembly.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ProvideMetadataAttribute : Attribute
    {
        public ProvideMetadataAttribute(Type metadataProviderType)
        {
            MetadataProviderType = metadataProviderType;
        }

        public Type MetadataProviderType { get; private set; }
    }

    /// <summary>The attributes attached to each member (type, member name) of the control types.</summary>
    public sealed class AttributeTable
    {
        internal AttributeTable(Dictionary<Type, Dictionary<string, List<Attribute>>> attributes)
        {
            Attributes = attributes;
        }

        internal Dictionary<Type, Dictionary<string, List<Attribute>>> Attributes { get; private set; }
    }

    public class AttributeTableBuilder
    {
        private readonly Dictionary<Type, Dictionary<string, List<Attribute>>> attributes = new Dictionary<Type, Dictionary<string, List<Attribute>>>();

        public void AddCustomAttributes(Type ownerType, string memberName, params Attribute[] attributes)
        {
            Dictionary<string, List<Attribute>> members;
            if (!this.attributes.TryGetValue(ownerType, out members))
                this.attributes[ownerType] = members = new Dictionary<string, List<Attribute>>();
            List<Attribute> list;
            if (!members.TryGetValue(memberName, out list))
                members[memberName] = list = new List<Attribute>();
            list.AddRange(attributes);
        }

        public AttributeTable CreateTable()
        {
            return new AttributeTable(attributes);
        }
    }
}
