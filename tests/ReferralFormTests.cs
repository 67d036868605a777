/*
 * Checks that ReferralForm's copy button, with Simplified Chinese selected, puts the pitch text
 * for that language on the clipboard and relabels itself with the copied text. The previous
 * language is read first and put back in finally.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LanveVan.Tests
{
    public class ReferralFormTests
    {
        [Fact]
        public void CopyButtonPutsCurrentLanguagePitchOnClipboard()
        {
            string before = I18n.CurrentSelectionCode;
            I18n.SetLanguage("zh_CN");
            try
            {
                using (var f = new ReferralForm(null))
                {
                    f.Show();
                    // Searches the buttons one level inside the form's top-level controls,
                    // matching the label in the current language; Single fails if none or several
                    // match.
                    Button copy = f.Controls.Cast<Control>().SelectMany(p => p.Controls.OfType<Button>())
                        .Single(b => b.Text == I18n.T("ref_copy_btn"));

                    copy.PerformClick();

                    Assert.Equal(I18n.T("ref_pitch_text"), Clipboard.GetText());
                    Assert.Equal(I18n.T("ref_copied_btn"), copy.Text);
                }
            }
            finally { I18n.SetLanguage(before); }
        }
    }
}
