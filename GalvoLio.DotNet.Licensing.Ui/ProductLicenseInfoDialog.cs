using System.Windows.Forms;

namespace GalvoLio.DotNet.Licensing.Ui
{
    /// <summary>
    /// Shows a licence read-only in a property grid, through ProductLicenseProperties.
    /// </summary>
    public partial class ProductLicenseInfoDialog : Form
    {
        public ProductLicenseInfoDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Must be set before the dialog is shown; the grid reads the licence through the wrapper.
        /// </summary>
        public ProductLicense License
        {
            get
            {
                return (this.propertyGrid.SelectedObject as ProductLicenseProperties)?.License;
            }
            set
            {
                this.propertyGrid.SelectedObject = new ProductLicenseProperties { License = value };
                this.propertyGrid.ExpandAllGridItems();
            }
        }
    }
}
