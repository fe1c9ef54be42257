/*
 * Presents a ProductLicense read-only in a property grid, with categories and display names drawn
 * from localized resources. Each property reads straight from License on demand, so License must
 * be set before the grid shows the object. License itself is hidden from the grid.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using GalvoLio.DotNet.Common;
using GalvoLio.DotNet.Licensing.Ui.Properties;

namespace GalvoLio.DotNet.Licensing.Ui
{
    public class ProductLicenseProperties
    {
        [Browsable(false)]
        public ProductLicense License { get; set; }

        /// <summary>
        /// A base UITypeEditor has no edit style, so the grid offers no editor button for this
        /// collection.
        /// </summary>
        [LocaleCategory(nameof(Resources.Product), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.AdditionalAttributes), typeof(Resources))]
        [TypeConverter(typeof(LicenseAttributeCollectionConverter))]
        [Editor(typeof(System.Drawing.Design.UITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ReadOnlyCollection<ProductLicenseAttribute> AdditionalAttributes { get { return this.License.AdditionalAttributes.AsReadOnly(); } }

        [LocaleCategory(nameof(Resources.Customer), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.CustomerName), typeof(Resources))]
        public string CustomerName { get { return this.License.CustomerName; } }

        [LocaleCategory(nameof(Resources.Customer), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.CustomerEmail), typeof(Resources))]
        public string CustomerEmail { get { return this.License.CustomerEmail; } }

        [LocaleCategory(nameof(Resources.Product), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.ExpirationDate), typeof(Resources))]
        public DateTime Expiration
        {
            get
            {
                // Both extremes count as no expiration date and are shown as MinValue, so a
                // license set to DateTime.MaxValue displays the same as an unset one.
                if (this.License.Expiration == DateTime.MaxValue || this.License.Expiration == DateTime.MinValue)
                    return DateTime.MinValue;
                else
                    return this.License.Expiration;
            }
        }

        [LocaleCategory(nameof(Resources.Product), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.Quantity), typeof(Resources))]
        public int? Quantity
        {
            get
            {
                // A quantity of 0 becomes null, so the grid shows an empty field instead of 0,
                // while 5 stays 5.
                if (this.License.Quantity == 0)
                    return null;
                else
                    return this.License.Quantity;
            }
        }

        /// <summary>
        /// Shown through the same converter and the same non-editing editor as
        /// AdditionalAttributes.
        /// </summary>
        [LocaleCategory(nameof(Resources.Product), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.ProductFeatures), typeof(Resources))]
        [TypeConverter(typeof(LicenseAttributeCollectionConverter))]
        [Editor(typeof(System.Drawing.Design.UITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ReadOnlyCollection<ProductLicenseAttribute> ProductFeatures { get { return this.License.ProductFeatures.AsReadOnly(); } }
    }
}
