/*
 * Wraps a signed license, and creates one from a ProductLicenseConfiguration or loads one from XML
 * text or a file. The read-only properties turn the license contents back into plain values and
 * fresh attribute lists. Validate checks the signature on every license. For trial licenses it
 * also checks the build date and the expiry date. It can also require a minimum version that is
 * stored as a product feature.
 */
using GalvoLio.DotNet.Common;
using GalvoLio.DotNet.Licensing.Properties;
using Standard.Licensing;
using Standard.Licensing.Security.Cryptography;
using Standard.Licensing.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GalvoLio.DotNet.Licensing
{
    public class ProductLicense
    {
        /// <summary>
        /// Each call gets a new random unique identifier, so two licenses built from the same
        /// configuration still differ.
        /// </summary>
        public static ProductLicense NewLicense(ProductLicenseConfiguration configuration)
        {
            ILicenseBuilder licenseBuilder = Standard.Licensing.License.New()
                .WithUniqueIdentifier(Guid.NewGuid());

            // The customer is set only when the configuration has a name or an email.
            if (!string.IsNullOrEmpty(configuration.CustomerName) || !string.IsNullOrEmpty(configuration.CustomerEmail))
            {
                licenseBuilder.LicensedTo(configuration.CustomerName, configuration.CustomerEmail);
            }

            // The configuration's default Expiration of DateTime.MinValue, like MaxValue, gives a
            // Standard license with no expiry. Any other date, such as 2030-01-31, gives a Trial
            // license that expires at that date.
            if (configuration.Expiration == DateTime.MaxValue || configuration.Expiration == DateTime.MinValue)
            {
                licenseBuilder.As(LicenseType.Standard);
            }
            else
            {
                licenseBuilder.As(LicenseType.Trial)
                    .ExpiresAt(configuration.Expiration);
            }

            // When Quantity is null, no maximum utilization is written.
            if (configuration.Quantity != null)
            {
                licenseBuilder.WithMaximumUtilization(configuration.Quantity.Value);
            }

            if (configuration.AdditionalAttributes.Count > 0)
            {
                Dictionary<string, string> additionalAttributes = new Dictionary<string, string>();
                foreach (var ad in configuration.AdditionalAttributes)
                {
                    // Dictionary.Add throws on a null Name, or when two attributes share a Name.
                    additionalAttributes.Add(ad.Name, ad.Value);
                }
                licenseBuilder.WithAdditionalAttributes(additionalAttributes);
            }

            if (configuration.ProductFeatures.Count > 0)
            {
                Dictionary<string, string> productFeatures = new Dictionary<string, string>();
                foreach (var pf in configuration.ProductFeatures)
                {
                    productFeatures.Add(pf.Name, pf.Value);
                }
                licenseBuilder.WithProductFeatures(productFeatures);
            }

            // The private key must have been encrypted with this same pass phrase, as
            // NewLicenseConfiguration does.
            return new ProductLicense(licenseBuilder.CreateAndSignWithPrivateKey(configuration.PrivateKey, configuration.PassPhrase));
        }

        /// <summary>
        /// Instances come only from NewLicense, Load and LoadFile.
        /// </summary>
        private ProductLicense(Standard.Licensing.License internalLicense)
        {
            InternalLicense = internalLicense;
        }

        /// <summary>
        /// A new list of new attribute objects is built on each read, so editing it does not change
        /// the license.
        /// </summary>
        public List<ProductLicenseAttribute> AdditionalAttributes
        {
            get
            {
                List<ProductLicenseAttribute> list = new List<ProductLicenseAttribute>();
                if (InternalLicense.AdditionalAttributes != null)
                {
                    foreach (var keyValuePair in InternalLicense.AdditionalAttributes.GetAll())
                    {
                        list.Add(new ProductLicenseAttribute() { Name = keyValuePair.Key, Value = keyValuePair.Value });
                    }
                }
                return list;
            }
        }

        public string CustomerName
        {
            get
            {
                return InternalLicense.Customer?.Name;
            }
        }

        public string CustomerEmail
        {
            get
            {
                return InternalLicense.Customer?.Email;
            }
        }

        /// <summary>
        /// A non-trial license reports DateTime.MaxValue. A configuration left at MinValue
        /// therefore reads back as MaxValue here.
        /// </summary>
        public DateTime Expiration
        {
            get
            {
                if (InternalLicense.Type == LicenseType.Trial)
                {
                    return InternalLicense.Expiration;
                }
                return DateTime.MaxValue;
            }
        }

        public int Quantity
        {
            get
            {
                return InternalLicense.Quantity;
            }
        }   

        public List<ProductLicenseAttribute> ProductFeatures
        {
            get
            {
                List<ProductLicenseAttribute> list = new List<ProductLicenseAttribute>();
                if (InternalLicense.ProductFeatures != null)
                {
                    foreach (var keyValuePair in InternalLicense.ProductFeatures.GetAll())
                    {
                        list.Add(new ProductLicenseAttribute() { Name = keyValuePair.Key, Value = keyValuePair.Value });
                    }
                }
                return list;
            }
        }

        private Standard.Licensing.License InternalLicense { get; }

        /// <summary>
        /// The method returns true only when no validation failure is produced. When moduleVersion
        /// is given, Item1 names a product feature and Item2 is the minimum version it must hold.
        /// For example, a feature "Export" = "2.1" passes for version 2.0 and fails for 3.0, and a
        /// value that does not parse as a Version fails.
        /// </summary>
        public bool Validate(string puplicKey, Assembly[] assemblies, Tuple<string, Version> moduleVersion = null)
        {
            var result = InternalLicense.Validate()
                .Signature(puplicKey)
                .And()
                .ProductBuildDate(assemblies)
                .When(lic => lic.Type == LicenseType.Trial)
                .And()
                .ExpirationDate()
                .When(lic => lic.Type == LicenseType.Trial);

            if (moduleVersion != null)
            {
                // A license without product features cannot hold the required version, so it fails
                // at once.
                if (InternalLicense.ProductFeatures == null)
                {
                    return false;
                }

                try
                {
                    // The failure added here is of the expired type. Callers see only the boolean
                    // result.
                    result.And().AssertThat(lic => { return Version.TryParse(lic.ProductFeatures.Get(moduleVersion.Item1), out Version featureVersion) && moduleVersion.Item2 <= featureVersion; },
                           new LicenseExpiredValidationFailure());
                }
                catch (Exception) 
                {
                    return false;
                }
            }

            // AssertValidLicense yields the failures, so an empty sequence means the license is
            // valid.
            return result.AssertValidLicense().Any() == false;
        }



        public static ProductLicense Load(string xmlString)
        {
            return new ProductLicense(Standard.Licensing.License.Load(xmlString));
        }

        public static ProductLicense LoadFile(string path)
        {
            // The file is read as UTF-8, which matches the encoding that SaveFile writes.
            return Load(System.IO.File.ReadAllText(path, System.Text.Encoding.UTF8));
        }

        public void SaveFile(string path)
        {
            // The text written is the license's XML form from ToString, which Load can parse back.
            System.IO.File.WriteAllText(path, InternalLicense.ToString(), System.Text.Encoding.UTF8);
        }


        public override string ToString()
        {
            return InternalLicense.ToString();
        }
    }
}
