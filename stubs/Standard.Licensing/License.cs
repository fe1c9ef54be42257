// Stand-in for the Standard.Licensing package, which NuGet does not serve here: only the members
// that GalvoLio.DotNet.Licensing calls, written from those calls. A licence is an XML element
// signed with RSA and SHA-256 (see KeyGenerator.cs and ValidationChain.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Standard.Licensing.Security.Cryptography;
using Standard.Licensing.Validation;

namespace Standard.Licensing
{
    public enum LicenseType
    {
        Standard,
        Trial
    }

    public class Customer
    {
        public string Name { get; internal set; }

        public string Email { get; internal set; }
    }

    /// <summary>
    /// Name/value pairs kept as child elements of one licence element.
    /// </summary>
    public class LicenseAttributes
    {
        private readonly XElement element;

        internal LicenseAttributes(XElement element)
        {
            this.element = element;
        }

        public IDictionary<string, string> GetAll()
        {
            return this.element.Elements("Attribute").ToDictionary(a => (string)a.Attribute("name"), a => a.Value);
        }

        /// <summary>
        /// Null when no attribute has that name.
        /// </summary>
        public string Get(string name)
        {
            return this.element.Elements("Attribute").FirstOrDefault(a => (string)a.Attribute("name") == name)?.Value;
        }
    }

    public class License
    {
        private readonly XElement xml;

        private License(XElement xml)
        {
            this.xml = xml;
        }

        public static ILicenseBuilder New()
        {
            return new LicenseBuilder();
        }

        /// <summary>
        /// Reads the XML that ToString gives, whitespace included, so that it is exactly what was
        /// signed; the signature is checked only by Validate.
        /// </summary>
        public static License Load(string xmlString)
        {
            XElement xml = XElement.Parse(xmlString, LoadOptions.PreserveWhitespace);
            if (xml.Name != "License")
                throw new FormatException("Keine Lizenz.");
            return new License(xml);
        }

        public Customer Customer
        {
            get
            {
                XElement customer = this.xml.Element("Customer");
                return customer == null ? null : new Customer { Name = (string)customer.Element("Name"), Email = (string)customer.Element("Email") };
            }
        }

        public LicenseType Type
        {
            get { return (LicenseType)Enum.Parse(typeof(LicenseType), (string)this.xml.Element("Type") ?? nameof(LicenseType.Standard)); }
        }

        public DateTime Expiration
        {
            get
            {
                string expiration = (string)this.xml.Element("Expiration");
                return expiration == null ? DateTime.MaxValue : XmlConvert.ToDateTime(expiration, XmlDateTimeSerializationMode.RoundtripKind);
            }
        }

        public int Quantity
        {
            get { return (int?)this.xml.Element("Quantity") ?? 0; }
        }

        public LicenseAttributes AdditionalAttributes
        {
            get { return this.Attributes("LicenseAttributes"); }
        }

        public LicenseAttributes ProductFeatures
        {
            get { return this.Attributes("ProductFeatures"); }
        }

        private LicenseAttributes Attributes(string name)
        {
            XElement element = this.xml.Element(name);
            return element == null ? null : new LicenseAttributes(element);
        }

        public ValidationChain Validate()
        {
            return new ValidationChain(this);
        }

        /// <summary>
        /// True when the Signature element signs the rest of the licence under the public key.
        /// </summary>
        internal bool VerifySignature(string publicKey)
        {
            XElement signature = this.xml.Element("Signature");
            if (signature == null)
                return false;
            try
            {
                using (RSACryptoServiceProvider rsa = KeyPair.ImportKey(Convert.FromBase64String(publicKey)))
                {
                    // This stub checks an RSA signature over SHA-256, while Standard.Licensing
                    // signs and verifies with ECDSA, so licences made by the real package never
                    // pass here.
                    return rsa.VerifyData(SignedBytes(this.xml), "SHA256", Convert.FromBase64String(signature.Value));
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                return false;
            }
        }

        /// <summary>
        /// The licence without its signature, as the bytes that are signed.
        /// </summary>
        internal static byte[] SignedBytes(XElement xml)
        {
            XElement unsigned = new XElement(xml);
            unsigned.Element("Signature")?.Remove();
            return Encoding.UTF8.GetBytes(unsigned.ToString(SaveOptions.DisableFormatting));
        }

        internal static License Sign(XElement xml, string privateKey, string passPhrase)
        {
            using (RSACryptoServiceProvider rsa = KeyPair.DecryptPrivateKey(privateKey, passPhrase))
            {
                byte[] signature = rsa.SignData(SignedBytes(xml), "SHA256");
                xml.Add(new XElement("Signature", Convert.ToBase64String(signature)));
            }
            return new License(xml);
        }

        public override string ToString()
        {
            return this.xml.ToString(SaveOptions.DisableFormatting);
        }
    }

    public interface ILicenseBuilder
    {
        ILicenseBuilder WithUniqueIdentifier(Guid id);

        ILicenseBuilder LicensedTo(string name, string email);

        ILicenseBuilder As(LicenseType type);

        ILicenseBuilder ExpiresAt(DateTime date);

        ILicenseBuilder WithMaximumUtilization(int utilization);

        ILicenseBuilder WithAdditionalAttributes(IDictionary<string, string> attributes);

        ILicenseBuilder WithProductFeatures(IDictionary<string, string> productFeatures);

        License CreateAndSignWithPrivateKey(string privateKey, string passPhrase);
    }

    internal class LicenseBuilder : ILicenseBuilder
    {
        private readonly XElement xml = new XElement("License");

        public ILicenseBuilder WithUniqueIdentifier(Guid id)
        {
            this.xml.SetElementValue("Id", id);
            return this;
        }

        public ILicenseBuilder LicensedTo(string name, string email)
        {
            this.xml.SetElementValue("Customer", null);
            this.xml.Add(new XElement("Customer", new XElement("Name", name ?? ""), new XElement("Email", email ?? "")));
            return this;
        }

        public ILicenseBuilder As(LicenseType type)
        {
            this.xml.SetElementValue("Type", type);
            return this;
        }

        public ILicenseBuilder ExpiresAt(DateTime date)
        {
            this.xml.SetElementValue("Expiration", XmlConvert.ToString(date, XmlDateTimeSerializationMode.RoundtripKind));
            return this;
        }

        public ILicenseBuilder WithMaximumUtilization(int utilization)
        {
            this.xml.SetElementValue("Quantity", utilization);
            return this;
        }

        public ILicenseBuilder WithAdditionalAttributes(IDictionary<string, string> attributes)
        {
            return this.WithAttributes("LicenseAttributes", attributes);
        }

        public ILicenseBuilder WithProductFeatures(IDictionary<string, string> productFeatures)
        {
            return this.WithAttributes("ProductFeatures", productFeatures);
        }

        private ILicenseBuilder WithAttributes(string name, IDictionary<string, string> attributes)
        {
            this.xml.SetElementValue(name, null);
            this.xml.Add(new XElement(name, attributes.Select(a => new XElement("Attribute", new XAttribute("name", a.Key), a.Value ?? ""))));
            return this;
        }

        public License CreateAndSignWithPrivateKey(string privateKey, string passPhrase)
        {
            return License.Sign(new XElement(this.xml), privateKey, passPhrase);
        }
    }
}
