/*
 * Makes a license attribute expandable in a property grid, and shows its Name as its text, or the
 * EmptyDescriptorName resource when Name is null or empty. Other conversions go to the base
 * converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using GalvoLio.DotNet.Licensing.Properties;

namespace GalvoLio.DotNet.Licensing
{
    public class LicenseAttributeTypeConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ProductLicenseAttribute item)
            {
                if (!string.IsNullOrEmpty(item.Name))
                {
                    return item.Name;
                }
                return Resources.EmptyDescriptorName;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
