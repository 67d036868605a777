/*
 * Checks that pressing the activate button with no key entered keeps the dialog open, shows the
 * empty-key message and leaves a fresh trial in Trial mode.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LanveVan.Tests
{
    public class ActivationUpgradeFormTests
    {
        [Fact]
        public void ActivateWithAnEmptyKeyShowsTheEmptyKeyMessageAndKeepsTheMode()
        {
            TestVault.StartFreshTrial();
            using (var f = new ActivationUpgradeForm())
            {
                f.Show();
                // The buttons and labels sit one level down, inside the form's top-level
                // containers, so the children of every container are flattened into one array
                // before searching.
                Control[] body = f.Controls.Cast<Control>().SelectMany(p => p.Controls.Cast<Control>()).ToArray();
                body.OfType<Button>().Single(b => b.Text == I18n.T("act_btn_activate_big")).PerformClick();

                Assert.Contains(body.OfType<Label>(), l => l.Text == I18n.T("lic_err_empty"));
                Assert.True(f.Visible);
                Assert.Equal(EntitlementMode.Trial, LicenseSecurityManager.GetCurrentMode());
            }
        }
    }
}
