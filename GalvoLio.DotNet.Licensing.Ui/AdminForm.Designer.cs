namespace GalvoLio.DotNet.Licensing.Ui
{
    partial class AdminForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newConfigurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveConfigurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadConfigurationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.quitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createLicenseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showLicenseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.licenseMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(800, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newConfigurationMenuItem,
            this.toolStripSeparator2,
            this.saveConfigurationMenuItem,
            this.loadConfigurationMenuItem,
            this.toolStripSeparator1,
            this.quitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Size = new System.Drawing.Size(46, 20);
            this.fileMenuItem.Text = "Datei";
            // 
            // newConfigurationMenuItem
            // 
            this.newConfigurationMenuItem.Name = "newConfigurationMenuItem";
            this.newConfigurationMenuItem.Size = new System.Drawing.Size(178, 22);
            this.newConfigurationMenuItem.Text = "Neue Konfiguration";
            this.newConfigurationMenuItem.Click += new System.EventHandler(this.NewConfiguration_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(175, 6);
            // 
            // saveConfigurationMenuItem
            // 
            this.saveConfigurationMenuItem.Name = "saveConfigurationMenuItem";
            this.saveConfigurationMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveConfigurationMenuItem.Size = new System.Drawing.Size(178, 22);
            this.saveConfigurationMenuItem.Text = "Speichern...";
            this.saveConfigurationMenuItem.Click += new System.EventHandler(this.SaveConfiguration_Click);
            // 
            // loadConfigurationMenuItem
            // 
            this.loadConfigurationMenuItem.Name = "loadConfigurationMenuItem";
            this.loadConfigurationMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
            this.loadConfigurationMenuItem.Size = new System.Drawing.Size(178, 22);
            this.loadConfigurationMenuItem.Text = "Laden...";
            this.loadConfigurationMenuItem.Click += new System.EventHandler(this.LoadConfiguration_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // quitMenuItem
            // 
            this.quitMenuItem.Name = "quitMenuItem";
            this.quitMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.quitMenuItem.Size = new System.Drawing.Size(178, 22);
            this.quitMenuItem.Text = "Beenden";
            this.quitMenuItem.Click += new System.EventHandler(this.Quit_Click);
            // 
            // licenseMenuItem
            // 
            this.licenseMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createLicenseMenuItem,
            this.showLicenseMenuItem});
            this.licenseMenuItem.Name = "licenseMenuItem";
            this.licenseMenuItem.Size = new System.Drawing.Size(51, 20);
            this.licenseMenuItem.Text = "Lizenz";
            // 
            // createLicenseMenuItem
            // 
            this.createLicenseMenuItem.Name = "createLicenseMenuItem";
            this.createLicenseMenuItem.Size = new System.Drawing.Size(165, 22);
            this.createLicenseMenuItem.Text = "Lizenz erstellen...";
            this.createLicenseMenuItem.Click += new System.EventHandler(this.CreateLicense_Click);
            // 
            // showLicenseMenuItem
            // 
            this.showLicenseMenuItem.Name = "showLicenseMenuItem";
            this.showLicenseMenuItem.Size = new System.Drawing.Size(165, 22);
            this.showLicenseMenuItem.Text = "Lizenz anzeigen...";
            this.showLicenseMenuItem.Click += new System.EventHandler(this.ShowLicense_Click);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 24);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(800, 426);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // AdminForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "AdminForm";
            this.Text = "Licensing.Admin";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newConfigurationMenuItem;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem saveConfigurationMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadConfigurationMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem quitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createLicenseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showLicenseMenuItem;
    }
}
