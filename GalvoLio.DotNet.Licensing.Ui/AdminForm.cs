/*
 * Lets an administrator build, edit, save and load a product license configuration in a property
 * grid, and issue or inspect license files. The configuration being edited lives only as the
 * grid's selected object: the Configuration property reads and replaces it there, then refreshes
 * which menu items are enabled. Each file action follows one pattern. A file dialog opens and a
 * cancel returns silently; otherwise the load or save runs in a try block, and any exception's
 * message is shown in an error box.
 */
using System;
using System.Windows.Forms;
using GalvoLio.DotNet.Licensing.Ui.Properties;

namespace GalvoLio.DotNet.Licensing.Ui
{
    public partial class AdminForm : Form
    {
        public AdminForm()
        {
            // UpdateEnableStatus touches the menu items, so it must run after InitializeComponent
            // creates them; with nothing selected, Save and Create start disabled.
            this.InitializeComponent();
            this.UpdateEnableStatus();
        }

        public ProductLicenseConfiguration Configuration
        {
            get
            {
                // Null when nothing is selected or when the selected object is of another type.
                return this.propertyGrid.SelectedObject as ProductLicenseConfiguration;
            }
            set
            {
                this.propertyGrid.SelectedObject = value;
                // Expands the nested properties so every setting is visible without extra clicks.
                this.propertyGrid.ExpandAllGridItems();
                this.UpdateEnableStatus();
            }
        }

        private void UpdateEnableStatus()
        {
            // Save and Create need a configuration, while New, Load and Show do not, so only these
            // two items depend on the selection.
            this.saveConfigurationMenuItem.Enabled = this.Configuration != null;
            this.createLicenseMenuItem.Enabled = this.Configuration != null;
        }

        private void NewConfiguration_Click(object sender, EventArgs e)
        {
            this.Configuration = ProductLicenseConfiguration.NewLicenseConfiguration();
        }

        private void SaveConfiguration_Click(object sender, EventArgs e)
        {
            var dlg = new SaveFileDialog
            {
                DefaultExt = Resources.LicenseConfigurationFileExtension,
                FileName = Resources.LicenseConfigurationFileName,
                Filter = Resources.LicenseConfigurationSaveFilter
            };

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                // This handler runs only while the menu item is enabled, and the item is enabled
                // only when Configuration is non-null.
                this.Configuration.SaveFile(dlg.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void LoadConfiguration_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog
            {
                Filter = Resources.LicenseConfigurationOpenFilter
            };

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                // If LoadFile throws, the grid keeps the previous configuration, because the
                // assignment happens only after LoadFile returns.
                this.Configuration = ProductLicenseConfiguration.LoadFile(dlg.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Quit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void CreateLicense_Click(object sender, EventArgs e)
        {
            var dlg = new SaveFileDialog
            {
                DefaultExt = Resources.LicenseFileExtension,
                FileName = Resources.LicenseFileName,
                Filter = Resources.LicenseSaveFilter
            };

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                // The license is built from the grid's current values, including edits that have
                // not been saved.
                var license = ProductLicense.NewLicense(this.Configuration);
                license.SaveFile(dlg.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowLicense_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog
            {
                Filter = Resources.LicenseOpenFilter
            };

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            try
            {
                // The license loads inside the initializer, so a bad file throws before the dialog
                // exists and is reported by the catch below; the using block disposes the dialog
                // once it closes.
                using (var dialog = new ProductLicenseInfoDialog
                {
                    License = ProductLicense.LoadFile(dlg.FileName),
                })
                {
                    dialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
