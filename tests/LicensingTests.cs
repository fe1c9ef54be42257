/*
 * Tests the licensing library end to end: saving and loading a configuration, issuing and saving a
 * signed license, validating it against a public key, expiry and feature version rules, the
 * property grid helpers, and the manager that reads a license from application settings. The
 * LicenseKeys fixture creates two key pairs once for the whole class. Each test builds a fresh
 * configuration from the first pair through Configuration(), so it can change fields without
 * affecting other tests. The second pair serves only as a wrong public key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using GalvoLio.DotNet.Licensing;
using GalvoLio.DotNet.Licensing.Ui;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One key pair for all licensing tests, since generating one takes a while.
    /// </summary>
    public class LicenseKeys
    {
        /// <summary>
        /// Only the key fields of this configuration are used elsewhere, and its property metadata
        /// is read in the display test.
        /// </summary>
        public ProductLicenseConfiguration Configuration { get; } = ProductLicenseConfiguration.NewLicenseConfiguration();

        /// <summary>
        /// This is an independent pair, used only to show that a license does not validate under a
        /// foreign public key.
        /// </summary>
        public ProductLicenseConfiguration Other { get; } = ProductLicenseConfiguration.NewLicenseConfiguration();
    }

    public class LicensingTests : IClassFixture<LicenseKeys>
    {
        /// <summary>
        /// This array is passed to every Validate call, and the manager test uses its single entry
        /// as the licensed assembly.
        /// </summary>
        private static readonly Assembly[] Assemblies = { typeof(LicensingTests).Assembly };
        private readonly LicenseKeys keys;

        public LicensingTests(LicenseKeys keys)
        {
            // xUnit builds a new LicensingTests for each test but injects the same LicenseKeys
            // instance, so key generation runs once per class.
            this.keys = keys;
        }

        /// <summary>
        /// This minimal settings store has one user-scoped string; the manager test puts a
        /// serialized license in it.
        /// </summary>
        private sealed class Settings : ApplicationSettingsBase
        {
            [UserScopedSetting]
            public string License
            {
                // The indexer key must equal the property name, because ApplicationSettingsBase
                // finds setting values by that name.
                get { return (string)this["License"]; }
                set { this["License"] = value; }
            }
        }

        /// <summary>
        /// A configuration with the shared keys, a customer, a trial expiry, a quantity, an
        /// attribute and the feature Modul = 2.0.
        /// </summary>
        private ProductLicenseConfiguration Configuration()
        {
            // Each call returns a new object that copies the shared keys, so tests that change
            // fields stay independent.
            ProductLicenseConfiguration configuration = new ProductLicenseConfiguration
            {
                PassPhrase = this.keys.Configuration.PassPhrase,
                PrivateKey = this.keys.Configuration.PrivateKey,
                PublicKey = this.keys.Configuration.PublicKey,
                CustomerName = "Muster GmbH",
                CustomerEmail = "kunde@example.de",
                Expiration = DateTime.Today.AddYears(5),
                Quantity = 5,
            };
            // Edition is a free attribute; a second Edition entry must make NewLicense throw, as
            // checked further down.
            configuration.AdditionalAttributes.Add(new ProductLicenseAttribute { Name = "Edition", Value = "Profi" });
            // The version tests below compare their required versions against Modul = 2.0.
            configuration.ProductFeatures.Add(new ProductLicenseAttribute { Name = "Modul", Value = "2.0" });
            return configuration;
        }

        private static string[] Pairs(IEnumerable<ProductLicenseAttribute> attributes)
        {
            // Turns attributes into "Name=Value" strings, so lists can be compared in order with
            // one Assert.Equal.
            return attributes.Select(a => a.Name + "=" + a.Value).ToArray();
        }

        [Fact]
        public void NewLicenseConfiguration_ShowsGermanTextsAndReadOnlyKeys()
        {
            // The metadata is read through TypeDescriptor, the same way a property grid reads it.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this.keys.Configuration);

            PropertyDescriptor publicKey = properties["PublicKey"];
            Assert.Equal("Öffentlicher Schlüssel", publicKey.DisplayName);
            Assert.Equal("Verschlüsselung", publicKey.Category);
            Assert.Equal("Öffentlicher Schlüssel, mit dem das Programm die Lizenz prüft.", publicKey.Description);
            // The key fields are read-only in the grid, while the customer and term fields below
            // stay editable.
            Assert.True(publicKey.IsReadOnly);
            Assert.True(properties["PrivateKey"].IsReadOnly);
            Assert.True(properties["PassPhrase"].IsReadOnly);

            PropertyDescriptor customerName = properties["CustomerName"];
            Assert.Equal("Name", customerName.DisplayName);
            Assert.Equal("Kunde", customerName.Category);
            Assert.False(customerName.IsReadOnly);
            Assert.False(properties["Expiration"].IsReadOnly);
        }

        [Fact]
        public void Configuration_SavedAndLoaded_KeepsKeysCustomerTermsAttributesAndFeatures()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            string path = Path.GetTempFileName();
            // Path.GetTempFileName creates an empty file, and SaveFile writes the configuration
            // into it.
            configuration.SaveFile(path);

            ProductLicenseConfiguration loaded = ProductLicenseConfiguration.LoadFile(path);

            Assert.Equal(configuration.PassPhrase, loaded.PassPhrase);
            Assert.Equal(configuration.PrivateKey, loaded.PrivateKey);
            Assert.Equal(configuration.PublicKey, loaded.PublicKey);
            Assert.Equal("Muster GmbH", loaded.CustomerName);
            Assert.Equal("kunde@example.de", loaded.CustomerEmail);
            // Expiration is DateTime.Today plus five years, with no time part, and it must come
            // back exactly equal.
            Assert.Equal(configuration.Expiration, loaded.Expiration);
            Assert.Equal(5, loaded.Quantity);
            Assert.Equal(new[] { "Edition=Profi" }, Pairs(loaded.AdditionalAttributes));
            Assert.Equal(new[] { "Modul=2.0" }, Pairs(loaded.ProductFeatures));
        }

        [Fact]
        public void License_IssuedSavedAndLoaded_ValidatesAndKeepsTerms()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            string path = Path.GetTempFileName();
            // NewLicense uses the configuration's private key and pass phrase; a wrong pass phrase
            // makes it throw, as tested below.
            ProductLicense.NewLicense(configuration).SaveFile(path);

            ProductLicense license = ProductLicense.LoadFile(path);

            // Validation passes here only with the public key that belongs to the issuing private
            // key.
            Assert.True(license.Validate(configuration.PublicKey, Assemblies));
            Assert.Equal("Muster GmbH", license.CustomerName);
            Assert.Equal("kunde@example.de", license.CustomerEmail);
            Assert.Equal(configuration.Expiration, license.Expiration);
            Assert.Equal(5, license.Quantity);
            Assert.Equal(new[] { "Edition=Profi" }, Pairs(license.AdditionalAttributes));
            Assert.Equal(new[] { "Modul=2.0" }, Pairs(license.ProductFeatures));
        }

        [Fact]
        public void License_WithBlankCustomerName_SavedAndLoaded_Validates()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            // A single space as the customer name must survive the save and load unchanged, and
            // the license must still validate.
            configuration.CustomerName = " ";
            string path = Path.GetTempFileName();
            ProductLicense.NewLicense(configuration).SaveFile(path);

            ProductLicense license = ProductLicense.LoadFile(path);

            Assert.True(license.Validate(configuration.PublicKey, Assemblies));
            Assert.Equal(" ", license.CustomerName);
        }

        [Fact]
        public void License_FailsWithOtherPublicKeyOrChangedXml()
        {
            ProductLicense license = ProductLicense.NewLicense(this.Configuration());
            // ToString gives the license text and Load parses it, so a changed name still loads
            // but breaks the signature.
            ProductLicense changed = ProductLicense.Load(license.ToString().Replace("Muster GmbH", "Fremde GmbH"));

            // The unchanged license fails against the other pair's public key.
            Assert.False(license.Validate(this.keys.Other.PublicKey, Assemblies));
            Assert.Equal("Fremde GmbH", changed.CustomerName);
            Assert.False(changed.Validate(this.keys.Configuration.PublicKey, Assemblies));
        }

        [Fact]
        public void License_ExpiredTrialFails_UnlimitedLicensePasses()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            configuration.Expiration = DateTime.Today.AddDays(-1);
            // An expiry of yesterday makes validation fail.
            Assert.False(ProductLicense.NewLicense(configuration).Validate(configuration.PublicKey, Assemblies));

            // DateTime.MinValue means no expiry: the issued license stores DateTime.MaxValue and
            // validates.
            configuration.Expiration = DateTime.MinValue;
            ProductLicense unlimited = ProductLicense.NewLicense(configuration);
            Assert.Equal(DateTime.MaxValue, unlimited.Expiration);
            Assert.True(unlimited.Validate(configuration.PublicKey, Assemblies));
        }

        [Fact]
        public void License_ModuleVersionMustBeAFeatureAtLeastThatVersion()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            ProductLicense license = ProductLicense.NewLicense(configuration);

            // With the feature Modul = 2.0, required versions 2.0 and 1.5 pass and 2.1 fails. A
            // feature name the license lacks also fails.
            Assert.True(license.Validate(configuration.PublicKey, Assemblies, Tuple.Create("Modul", new Version(2, 0))));
            Assert.True(license.Validate(configuration.PublicKey, Assemblies, Tuple.Create("Modul", new Version(1, 5))));
            Assert.False(license.Validate(configuration.PublicKey, Assemblies, Tuple.Create("Modul", new Version(2, 1))));
            Assert.False(license.Validate(configuration.PublicKey, Assemblies, Tuple.Create("Anderes", new Version(1, 0))));

            configuration.ProductFeatures.Clear();
            // With no features at all, any module requirement fails, even version 1.0.
            Assert.False(ProductLicense.NewLicense(configuration).Validate(configuration.PublicKey, Assemblies, Tuple.Create("Modul", new Version(1, 0))));
        }

        [Fact]
        public void NewLicense_ThrowsOnWrongPassPhraseOrRepeatedAttributeName()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            configuration.PassPhrase = "falsch";
            // ThrowsAny is used because the exact exception type for a wrong pass phrase is not
            // fixed here.
            Assert.ThrowsAny<Exception>(() => ProductLicense.NewLicense(configuration));

            configuration = this.Configuration();
            configuration.AdditionalAttributes.Add(new ProductLicenseAttribute { Name = "Edition", Value = "Basis" });
            // Only a repeated attribute name is required to throw exactly ArgumentException.
            Assert.Throws<ArgumentException>(() => ProductLicense.NewLicense(configuration));
        }

        [Fact]
        public void LoadFile_ThrowsOnTheOtherKindOfFile()
        {
            string configurationPath = Path.GetTempFileName();
            string licensePath = Path.GetTempFileName();
            this.Configuration().SaveFile(configurationPath);
            ProductLicense.NewLicense(this.Configuration()).SaveFile(licensePath);

            // Each loader rejects the other kind of file, so a license cannot be opened as a
            // configuration or the other way round.
            Assert.ThrowsAny<Exception>(() => ProductLicenseConfiguration.LoadFile(licensePath));
            Assert.ThrowsAny<Exception>(() => ProductLicense.LoadFile(configurationPath));
        }

        [Fact]
        public void ProductLicenseProperties_ShowsNoExpiryAsMinValueAndNoQuantityAsEmpty()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            // ProductLicenseProperties wraps an issued license for display and passes expiry and
            // quantity through unchanged.
            ProductLicenseProperties trial = new ProductLicenseProperties { License = ProductLicense.NewLicense(configuration) };
            Assert.Equal(configuration.Expiration, trial.Expiration);
            Assert.Equal(5, trial.Quantity);

            configuration.Expiration = DateTime.MaxValue;
            configuration.Quantity = null;
            ProductLicenseProperties unlimited = new ProductLicenseProperties { License = ProductLicense.NewLicense(configuration) };
            // In display, the stored MaxValue ("no expiry") maps back to MinValue, and a null
            // quantity stays null.
            Assert.Equal(DateTime.MinValue, unlimited.Expiration);
            Assert.Null(unlimited.Quantity);
        }

        [Fact]
        public void LicenseAttributeCollectionConverter_GivesReadOnlyRowsForLicenseAndEditableRowsForConfiguration()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            // The nameless feature is added only to this configuration, not to the license issued
            // on the next lines.
            configuration.ProductFeatures.Add(new ProductLicenseAttribute { Value = "1.0" });
            LicenseAttributeCollectionConverter converter = new LicenseAttributeCollectionConverter();

            PropertyDescriptor[] licenseRows = converter.GetProperties(null, new ProductLicenseProperties { License = ProductLicense.NewLicense(this.Configuration()) }.ProductFeatures, null).Cast<PropertyDescriptor>().ToArray();
            // Rows are named by attribute name, and license rows cannot be edited.
            Assert.Equal(new[] { "Modul" }, licenseRows.Select(r => r.DisplayName));
            Assert.True(licenseRows.Single().IsReadOnly);

            PropertyDescriptor[] configurationRows = converter.GetProperties(null, configuration.ProductFeatures, null).Cast<PropertyDescriptor>().ToArray();
            // A feature without a name shows the placeholder "(ohne Namen)" instead of being left
            // out.
            Assert.Equal(new[] { "Modul", "(ohne Namen)" }, configurationRows.Select(r => r.DisplayName));
            Assert.False(configurationRows[0].IsReadOnly);
            // SetValue is called with a null component and still writes straight into the
            // configuration's attribute.
            configurationRows[0].SetValue(null, "3.0");
            Assert.Equal("3.0", configuration.ProductFeatures[0].Value);
        }

        [Fact]
        public void InitializeLicense_TakesValidLicenseFromSettings()
        {
            ProductLicenseConfiguration configuration = this.Configuration();
            // The feature is named after AssemblyLicenseModuleName and set to the test assembly's
            // own version, so the module check is met exactly.
            configuration.ProductFeatures.Add(new ProductLicenseAttribute { Name = "Tests", Value = Assemblies[0].GetName().Version.ToString() });
            // The license is stored in settings as its ToString text, the same form that Load
            // reads.
            Settings settings = new Settings { License = ProductLicense.NewLicense(configuration).ToString() };
            ProductLicenseManager manager = new ProductLicenseManager
            {
                PublicKey = configuration.PublicKey,
                Settings = settings,
                Assembly = Assemblies[0],
                AssemblyLicenseModuleName = "Tests",
            };

            // The expected scope, User, matches the user-scoped setting that holds the license.
            Assert.True(manager.InitializeLicense());
            Assert.Equal(ProductLicenseScope.User, manager.LicenseScope);
            Assert.Equal("Muster GmbH", manager.License.CustomerName);
        }
    }
}
