// Stand-in for the Standard.Licensing package (see License.cs): the checks that License.Validate
// starts. The chain is one object that collects its checks, so a check added to it through a
// reference that the caller drops still counts in AssertValidLicense.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Standard.Licensing.Validation
{
    public class ValidationFailure
    {
        public string Message { get; set; }
    }

    public class LicenseExpiredValidationFailure : ValidationFailure
    {
        public LicenseExpiredValidationFailure()
        {
            this.Message = "Die Lizenz ist abgelaufen.";
        }
    }

    public class ValidationChain
    {
        private class Check
        {
            public Predicate<License> Assertion;
            public ValidationFailure Failure;
            public Predicate<License> Condition = license => true;
        }

        private readonly License license;
        private readonly List<Check> checks = new List<Check>();

        internal ValidationChain(License license)
        {
            this.license = license;
        }

        public ValidationChain Signature(string publicKey)
        {
            return this.AssertThat(license => license.VerifySignature(publicKey), new ValidationFailure { Message = "Die Signatur der Lizenz ist ungültig." });
        }

        /// <summary>
        /// An assembly's build date is its file's last write time; none may be after the expiry.
        /// </summary>
        public ValidationChain ProductBuildDate(Assembly[] assemblies)
        {
            return this.AssertThat(license => assemblies.All(assembly => File.GetLastWriteTime(assembly.Location) <= license.Expiration), new ValidationFailure { Message = "Das Programm ist neuer als die Lizenz." });
        }

        public ValidationChain ExpirationDate()
        {
            return this.AssertThat(license => license.Expiration > DateTime.Now, new LicenseExpiredValidationFailure());
        }

        public ValidationChain AssertThat(Predicate<License> predicate, ValidationFailure failure)
        {
            this.checks.Add(new Check { Assertion = predicate, Failure = failure });
            return this;
        }

        /// <summary>
        /// The check added last runs only when the predicate holds for the licence.
        /// </summary>
        public ValidationChain When(Predicate<License> predicate)
        {
            this.checks.Last().Condition = predicate;
            return this;
        }

        public ValidationChain And()
        {
            return this;
        }

        public IEnumerable<ValidationFailure> AssertValidLicense()
        {
            return this.checks.Where(check => check.Condition(this.license) && !check.Assertion(this.license)).Select(check => check.Failure).ToList();
        }
    }
}
