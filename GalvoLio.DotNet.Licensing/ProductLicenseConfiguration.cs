/*
 * Holds the inputs for creating a license: the signing keys and pass phrase, the customer details,
 * the expiry, the quantity and the name/value lists. The factory methods create a fresh key pair,
 * with the private key encrypted under the pass phrase. The attributes give each property its
 * localized grid category, label and description. SaveFile and LoadFile store the whole object as
 * XML with XmlSerializer, so a saved configuration can later be passed to
 * ProductLicense.NewLicense.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using GalvoLio.DotNet.Common;
using GalvoLio.DotNet.Licensing.Properties;
using Standard.Licensing.Security.Cryptography;

namespace GalvoLio.DotNet.Licensing
{
    public class ProductLicenseConfiguration
    {
        /// <summary>
        /// The pass phrase is a random GUID string, so it must be kept with the configuration,
        /// because it is needed to use the private key.
        /// </summary>
        public static ProductLicenseConfiguration NewLicenseConfiguration()
        {
            return ProductLicenseConfiguration.NewLicenseConfiguration(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// The private key string is encrypted with passPhrase, and the public key string is what
        /// Validate later receives.
        /// </summary>
        public static ProductLicenseConfiguration NewLicenseConfiguration(string passPhrase)
        {
            KeyPair keyPair = KeyGenerator.Create().GenerateKeyPair();
            return new ProductLicenseConfiguration()
            {
                PassPhrase = passPhrase,
                PrivateKey = keyPair.ToEncryptedPrivateKeyString(passPhrase),
                PublicKey = keyPair.ToPublicKeyString()
            };
        }


        /// <summary>
        /// ReadOnly only blocks editing in the grid. The public setter remains, so XmlSerializer
        /// can restore the value.
        /// </summary>
        [ReadOnly(true)]
        [LocaleCategory(nameof(Resources.Encryption), typeof(Resources))]
        [LocaleDescription(nameof(Resources.PassPhraseDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.PassPhrase), typeof(Resources))]
        public string PassPhrase { get; set; }

        [ReadOnly(true)]
        [LocaleCategory(nameof(Resources.Encryption), typeof(Resources))]
        [LocaleDescription(nameof(Resources.PrivateKeyDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.PrivateKey), typeof(Resources))]
        public string PrivateKey { get; set; }

        [ReadOnly(true)]
        [LocaleCategory(nameof(Resources.Encryption), typeof(Resources))]
        [LocaleDescription(nameof(Resources.PublicKeyDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.PublicKey), typeof(Resources))]
        public string PublicKey { get; set; }


        [LocaleCategory(nameof(Resources.Customer), typeof(Resources))]
        [LocaleDescription(nameof(Resources.CustomerNameDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.CustomerName), typeof(Resources))]
        public string CustomerName { get; set; }

        [LocaleCategory(nameof(Resources.Customer), typeof(Resources))]
        [LocaleDescription(nameof(Resources.CustomerEmailDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.CustomerEmail), typeof(Resources))]
        public string CustomerEmail { get; set; }


        /// <summary>
        /// The getter-only list is created once with the object. Callers and the grid change its
        /// contents rather than replacing it.
        /// </summary>
        [LocaleCategory(nameof(Resources.Product), typeof(Resources))]
        [LocaleDescription(nameof(Resources.AdditionalAttributesDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.AdditionalAttributes), typeof(Resources))]
        [TypeConverter(typeof(LicenseAttributeCollectionConverter))]
        public List<ProductLicenseAttribute> AdditionalAttributes { get; } = new List<ProductLicenseAttribute>();

        /// <summary>
        /// Leaving this at DateTime.MinValue, or setting DateTime.MaxValue, makes NewLicense issue
        /// a non-expiring Standard license. Any other date makes it issue a Trial license.
        /// </summary>
        [LocaleCategory(nameof(Resources.Product), typeof(Resources))]
        [LocaleDescription(nameof(Resources.ExpirationDateDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.ExpirationDate), typeof(Resources))]
        public DateTime Expiration { get; set; } = DateTime.MinValue;

        [LocaleCategory(nameof(Resources.Product), typeof(Resources))]
        [LocaleDescription(nameof(Resources.ProductFeaturesDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.ProductFeatures), typeof(Resources))]
        [TypeConverter(typeof(LicenseAttributeCollectionConverter))]
        public List<ProductLicenseAttribute> ProductFeatures { get; } = new List<ProductLicenseAttribute>();

        /// <summary>
        /// A null value means no maximum utilization is written into the license.
        /// </summary>
        [LocaleCategory(nameof(Resources.Product), typeof(Resources))]
        [LocaleDescription(nameof(Resources.QuantityDescription), typeof(Resources))]
        [LocaleDisplayName(nameof(Resources.Quantity), typeof(Resources))]
        public int? Quantity { get; set; }

        public void SaveFile(string path)
        {
            // StreamWriter overwrites any existing file at path.
            using (StreamWriter sw = new StreamWriter(path))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ProductLicenseConfiguration));
                xmlSerializer.Serialize(sw, this);
            }
        }

        /// <summary>
        /// The file must hold XML written by SaveFile. Otherwise Deserialize throws.
        /// </summary>
        public static ProductLicenseConfiguration LoadFile(string path)
        {
            using (StreamReader sr = new StreamReader(path))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ProductLicenseConfiguration));
                return xmlSerializer.Deserialize(sr) as ProductLicenseConfiguration;
            }
        }
    }
}
