/*
 * Verifies that changing the skin while LegalPrivacyForm is open replaces the clause cards in its
 * scroll panel with new cards of the same text. It also checks that the old card, its title
 * control and that title's font are all disposed. The current skin is read first and set back in
 * finally, because ThemeManager's skin is global.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static LanveVan.Tests.TestInput;

namespace LanveVan.Tests
{
    public class LegalPrivacyFormTests
    {
        [Fact]
        public void ThemeChangeRebuildsTheClauseCardsAndDisposesTheOldOnes()
        {
            LensSkin skin = ThemeManager.CurrentSkin;
            try
            {
                using (LegalPrivacyForm form = new LegalPrivacyForm())
                {
                    form.Show();
                    // The scrolling area is the only direct Panel child with AutoScroll set;
                    // Single fails if that changes.
                    Panel scroll = form.Controls.OfType<Panel>().Single(p => p.AutoScroll);
                    // The first card and its first child, the title, are kept so they can be
                    // compared after the rebuild.
                    Control card = scroll.Controls[0];
                    Control title = card.Controls[0];
                    Font titleFont = title.Font;

                    // Always picks a skin other than the current one, so that a change really
                    // happens.
                    ThemeManager.SetSkin(skin == LensSkin.ObsidianGray ? LensSkin.PureWhite : LensSkin.ObsidianGray);
                    Pump(200);

                    Assert.NotSame(card, scroll.Controls[0]);
                    Assert.Equal(title.Text, scroll.Controls[0].Controls[0].Text);
                    Assert.True(card.IsDisposed);
                    Assert.True(title.IsDisposed);
                    // Calling GetHeight on a disposed GDI+ Font throws an ArgumentException, so
                    // this shows the old title's font was disposed as well.
                    Assert.ThrowsAny<ArgumentException>(() => titleFont.GetHeight());
                }
            }
            finally
            {
                ThemeManager.SetSkin(skin);
            }
        }
    }
}
