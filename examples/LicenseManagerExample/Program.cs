using System;
using System.Configuration;
using System.Windows.Forms;
using GalvoLio.DotNet.Licensing;
using GalvoLio.DotNet.Licensing.Ui;

namespace LicenseManagerExample
{
    /// <summary>
    /// The program's own settings; the licence chosen by the user is kept in License.
    /// </summary>
    sealed class Settings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        public string License
        {
            get { return (string)this["License"]; }
            set { this["License"] = value; }
        }
    }

    static class Program
    {
        /// <summary>
        /// Prüft die Lizenz des Beispiels gegen den öffentlichen Schlüssel der angegebenen
        /// Lizenzkonfiguration und zeigt sie an; mit "renew" wird eine Lizenz aus den
        /// Benutzereinstellungen vorher ersetzt, eine License.lic neben dem Programm nicht.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Aufruf: LicenseManagerExample <Lizenzkonfiguration> [renew]");
                return 1;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Settings settings = new Settings();
            ProductLicenseManager manager = new ProductLicenseManager
            {
                PublicKey = ProductLicenseConfiguration.LoadFile(args[0]).PublicKey,
                Settings = settings,
                Assembly = typeof(Program).Assembly,
                AssemblyLicenseModuleName = "LicenseManagerExample",
            };

            if (!manager.InitializeLicense())
                return 1;

            if (args.Length > 1 && args[1] == "renew" && manager.LicenseScope == ProductLicenseScope.User)
                manager.RenewLicense();

            manager.ShowProductLicenseInfo();
            settings.Save();
            return 0;
        }
    }
}
