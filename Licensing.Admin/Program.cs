using System;
using System.Windows.Forms;
using GalvoLio.DotNet.Licensing.Ui;

namespace Licensing.Admin
{
    static class Program
    {
        /// <summary>
        /// Startet das Verwaltungsfenster für Lizenzkonfigurationen und Lizenzen.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new AdminForm());
        }
    }
}
