using System;
using System.Windows.Forms;

namespace LanveVan
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The vault holds the trial's first start, the licence and the language, so it is read
            // before any window asks for them.
            LicenseSecurityManager.LoadEncryptedVault();

            new AppController().Run();
        }
    }
}
