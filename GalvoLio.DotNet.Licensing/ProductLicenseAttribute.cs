/*
 * A mutable name/value pair, used for both additional attributes and product features. The grid
 * shows its Name as its text, with localized labels for both fields.
 */
using System.ComponentModel;
using GalvoLio.DotNet.Common;
using GalvoLio.DotNet.Licensing.Properties;

namespace GalvoLio.DotNet.Licensing
{
    [TypeConverter(typeof(LicenseAttributeTypeConverter))]
    public class ProductLicenseAttribute
    {
        [LocaleDisplayName(nameof(Resources.Name), typeof(Resources))]
        public string Name { get; set; }

        [LocaleDisplayName(nameof(Resources.Value), typeof(Resources))]
        public string Value { get; set; }
    }
}
