/*
 * Wraps an object in a type descriptor that reports only the properties whose names appear in
 * BrowsableProperties, so code that discovers properties through TypeDescriptor sees a filtered
 * set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace Valtatia.ExLabel
{
    public class CustomObjectWrapper : CustomTypeDescriptor
    {
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private object _WrappedObject;
        [DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<string> _BrowsableProperties;


        public object WrappedObject
        {
            get { return _WrappedObject; }
            set{ _WrappedObject = value;}
        }

        public List<string> BrowsableProperties
        {
            get { return _BrowsableProperties; }
            set { _BrowsableProperties = value; }
        }

        /// <summary>
        /// The base descriptor comes from the object's own TypeDescriptor provider, so properties
        /// added through that provider are still present before filtering.
        /// </summary>
        public CustomObjectWrapper(object o, List<string> lstBrowsableProperties)
            : base(TypeDescriptor.GetProvider(o).GetTypeDescriptor(o))
        {
            this.WrappedObject = o;
            this.BrowsableProperties = lstBrowsableProperties;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[] { });
        }

        /// <summary>
        /// Results keep the base descriptor's order, not the list's, and names match
        /// case-sensitively; each kept descriptor is recreated for the wrapped object's runtime
        /// type with its original attributes.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var properties = from p in base.GetProperties(attributes).Cast<PropertyDescriptor>()
                             where BrowsableProperties.Contains(p.Name)
                             select TypeDescriptor.CreateProperty(WrappedObject.GetType(), p, p.Attributes.Cast<Attribute>().ToArray());

            return new PropertyDescriptorCollection(properties.ToArray());
        }
    }
}
