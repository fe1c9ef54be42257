/*
 * Finds and validates the license the running program works under. A License.lic beside the
 * executable takes precedence and sets Application scope. Otherwise a license string kept in a
 * user setting is used; if it is missing or invalid, the user is asked repeatedly to pick a
 * license file, which is then stored back into the setting with User scope. Validation checks the
 * license against PublicKey, Assembly and the module name paired with that assembly's version, so
 * these properties and Settings must be set before InitializeLicense or RenewLicense is called.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GalvoLio.DotNet.Common.Ui;
using GalvoLio.DotNet.Licensing.Ui.Properties;

namespace GalvoLio.DotNet.Licensing.Ui
{
    public class ProductLicenseManager
    {
        public ProductLicense License { get; set; }

        public ProductLicenseScope LicenseScope { get; private set; }

        public string PublicKey { get; set; }

        public ApplicationSettingsBase Settings { get; set; }

        public string SettingsPropertyName { get; set; } = "License";

        public Assembly Assembly { get; set; }

        public string AssemblyLicenseModuleName { get; set; }

        private Tuple<string, Version> AssemblyLicenseModuleVersion { get { return new Tuple<string, Version>(this.AssemblyLicenseModuleName, this.Assembly.GetName().Version); } }

        /// <summary>
        /// Fixed file name in the executable's directory. If that file exists, the license scope is
        /// Application.
        /// </summary>
        private string ApplicationLicensePath { get { return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "License.lic"); } }

        public bool InitializeLicense()
        {
            // Once this file exists it alone decides: a failed load or validation returns false
            // without falling back to the user setting.
            if (File.Exists(this.ApplicationLicensePath))
            {
                ProductLicense license = null;

                try
                {
                    license = ProductLicense.LoadFile(this.ApplicationLicensePath);
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.ShowErrorEx(ex, Application.ProductName, Form.ActiveForm?.Handle ?? IntPtr.Zero);
                    return false;
                }

                if (!license.Validate(this.PublicKey, new[] { this.Assembly }, this.AssemblyLicenseModuleVersion))
                {
                    MessageBoxHelper.ShowError(Resources.InvalidLicense, Application.ProductName);
                    return false;
                }

                this.License = license;
                this.LicenseScope = ProductLicenseScope.Application;
            }
            else
            {
                ProductLicense license = null;

                try
                {
                    // A missing setting, a non-string value or any exception from Load leaves
                    // license null, which leads to the prompt below rather than to an error.
                    license = ProductLicense.Load(this.Settings[this.SettingsPropertyName] as string);
                }
                catch (Exception)
                {
                }

                if (license == null || !license.Validate(this.PublicKey, new[] { this.Assembly }, this.AssemblyLicenseModuleVersion))
                {
                    // Loops until a file validates. Answering anything but Yes, or cancelling the
                    // file dialog, ends with false; a file that fails to load shows its error and
                    // the question is asked again.
                    do
                    {
                        if (MessageBoxHelper.ShowQuestion(Resources.RenewInvalidLicense, Application.ProductName, false) != DialogResult.Yes)
                            return false;

                        var dlg = new OpenFileDialog
                        {
                            Filter = Resources.LicenseOpenFilter,
                        };

                        if (dlg.ShowDialog() != DialogResult.OK)
                            return false;

                        try
                        {
                            license = ProductLicense.LoadFile(dlg.FileName);
                        }
                        catch (Exception ex)
                        {
                            MessageBoxHelper.ShowErrorEx(ex, Application.ProductName, Form.ActiveForm?.Handle ?? IntPtr.Zero);
                            license = null;
                        }
                    }
                    while (license == null || !license.Validate(this.PublicKey, new[] { this.Assembly }, this.AssemblyLicenseModuleVersion));

                    // Only a newly chosen license is written back in its string form. The indexer
                    // changes the in-memory value, and ApplicationSettingsBase writes it to
                    // storage only when Save is called.
                    this.Settings[this.SettingsPropertyName] = license.ToString();
                }

                this.License = license;
                this.LicenseScope = ProductLicenseScope.User;
            }

            return true;
        }

        public bool RenewLicense()
        {
            // Throws unless LicenseScope is User, which InitializeLicense and this method set when
            // the license comes from the user setting.
            if (this.LicenseScope != ProductLicenseScope.User)
                throw new InvalidOperationException();

            var dlg = new OpenFileDialog
            {
                Filter = Resources.LicenseOpenFilter,
            };

            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            ProductLicense license = null;

            try
            {
                license = ProductLicense.LoadFile(dlg.FileName);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowErrorEx(ex, Application.ProductName, Form.ActiveForm?.Handle ?? IntPtr.Zero);
                return false;
            }

            // Unlike in InitializeLicense, an exception from Validate is caught here and reported
            // like a load failure.
            try
            {
                if (!license.Validate(this.PublicKey, new[] { this.Assembly }, this.AssemblyLicenseModuleVersion))
                {
                    MessageBoxHelper.ShowError(Resources.InvalidLicense, Application.ProductName);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowErrorEx(ex, Application.ProductName, Form.ActiveForm?.Handle ?? IntPtr.Zero);
                return false;
            }

            // The setting and the in-memory license change only after validation succeeds, so a
            // rejected file leaves the current license in place.
            this.Settings[this.SettingsPropertyName] = license.ToString();
            this.License = license;
            this.LicenseScope = ProductLicenseScope.User;
            return true;
        }

        public void ShowProductLicenseInfo()
        {
            using (var dialog = new ProductLicenseInfoDialog
            {
                License = this.License,
            })
            {
                dialog.ShowDialog();
            }
        }
    }
}
