/*
 * Shows a list of license attributes in a property grid as one string property per item, so each
 * value can be edited in place. GetProperties wraps every item in a private descriptor. A List
 * gives editable descriptors, a ReadOnlyCollection gives descriptors marked read-only, and any
 * other value gives an empty collection. Each descriptor reads and writes the Value of the
 * attribute object it wraps, so a grid edit changes that shared object directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using GalvoLio.DotNet.Licensing.Properties;

namespace GalvoLio.DotNet.Licensing
{
    public class LicenseAttributeCollectionConverter : CollectionConverter
    {
        /// <summary>
        /// The property is labelled with the item's Name, or with the EmptyDescriptorName resource
        /// when Name is null or empty, and is always typed as string.
        /// </summary>
        private class LicenseAttributeDescriptor : SimplePropertyDescriptor
        {
            public LicenseAttributeDescriptor(ProductLicenseAttribute item, int index)
                : base(item.GetType(), string.IsNullOrEmpty(item.Name) ? Resources.EmptyDescriptorName : item.Name, typeof(string))
            {
                this.Item = item;
            }

            public LicenseAttributeDescriptor(ProductLicenseAttribute item, int index, Attribute[] attributes)
                : base(item.GetType(), string.IsNullOrEmpty(item.Name) ? Resources.EmptyDescriptorName : item.Name, typeof(string), attributes)
            {
                this.Item = item;
            }

            public ProductLicenseAttribute Item { get; private set; }

            /// <summary>
            /// The component argument is ignored, because the wrapped item already identifies which
            /// attribute's Value to return.
            /// </summary>
            public override object GetValue(object component)
            {
                return this.Item.Value;
            }

            /// <summary>
            /// The cast throws InvalidCastException for a non-string value, while null passes
            /// through and clears Value.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                this.Item.Value = (string)value;
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            List<PropertyDescriptor> propertyDescriptors = new List<PropertyDescriptor>();
            // List is tested before ReadOnlyCollection, and anything else, including null, falls
            // through to an empty descriptor collection.
            if (value is List<ProductLicenseAttribute> list)
            {
                foreach (ProductLicenseAttribute item in list)
                {
                    propertyDescriptors.Add(new LicenseAttributeDescriptor(item, propertyDescriptors.Count));
                }
            }
            else if (value is ReadOnlyCollection<ProductLicenseAttribute> readOnlyCollection)
            {
                foreach (ProductLicenseAttribute item in readOnlyCollection)
                {
                    // The ReadOnlyAttribute lets the grid show these values but blocks editing
                    // them.
                    propertyDescriptors.Add(new LicenseAttributeDescriptor(item, propertyDescriptors.Count, new Attribute[] { new ReadOnlyAttribute(true) }));
                }
            }

            return new PropertyDescriptorCollection(propertyDescriptors.ToArray());
        }
    }
}
