using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LanveVan.Tests
{
    public class MagnifierFormTests
    {
        [Theory]
        [InlineData(false, 10f)]
        [InlineData(true, 3f)]
        public void ZoomInStopsAtTheLicenceCap(bool expired, float cap)
        {
            if (expired) TestVault.LoadExpiredTrial(); else TestVault.StartFreshTrial();
            using (var lens = new MagnifierForm())
            {
                for (int i = 0; i < 30; i++) lens.ZoomIn();
                Assert.Equal(cap, lens.CurrentZoom);
            }
        }

        [Fact]
        public void TrialEndingWhileOpenDropsZoomAndPin()
        {
            TestVault.StartFreshTrial();
            using (var lens = new MagnifierForm())
            {
                lens.SetZoomValue(8f);
                lens.TogglePinned();
                TestVault.LoadExpiredTrial();
                lens.SyncLayoutAndForceRedraw(showGuideThisFrame: true);
                Assert.Equal(3f, lens.CurrentZoom);
                Assert.False(lens.IsPinned);
            }
        }

        [Fact]
        public void EngineCycleFollowsTheStrictOrderWithUltra()
        {
            TestVault.StartFreshTrial();
            using (var lens = new MagnifierForm())
            {
                Assert.Equal(RenderEngine.OpticalPixel, lens.CurrentEngine);
                lens.CycleRenderEngine();
                Assert.Equal(RenderEngine.CrispSharp, lens.CurrentEngine);
                lens.CycleRenderEngine();
                Assert.Equal(RenderEngine.InkBold, lens.CurrentEngine);
                lens.CycleRenderEngine();
                Assert.Equal(RenderEngine.OpticalPixel, lens.CurrentEngine);
            }
        }

        [Fact]
        public void EngineCycleSkipsInkBoldWithoutUltra()
        {
            TestVault.LoadExpiredTrial();
            using (var lens = new MagnifierForm())
            {
                lens.CycleRenderEngine();
                lens.CycleRenderEngine();
                Assert.Equal(RenderEngine.OpticalPixel, lens.CurrentEngine);
            }
        }

        [Fact]
        public void GuideCyclesNoneAmberSpotlight()
        {
            using (var lens = new MagnifierForm())
            {
                lens.CycleGuideStyle();
                Assert.Equal(GuideStyle.AmberBar, lens.CurrentGuide);
                lens.CycleGuideStyle();
                Assert.Equal(GuideStyle.Spotlight, lens.CurrentGuide);
                lens.CycleGuideStyle();
                Assert.Equal(GuideStyle.None, lens.CurrentGuide);
            }
        }

        [Fact]
        public void SkinChangeReachesTheDialogTheme()
        {
            using (var lens = new MagnifierForm())
            {
                lens.SetLensSkin(LensSkin.ForestGreen);
                Assert.Equal(LensSkin.ForestGreen, ThemeManager.CurrentSkin);
                lens.SetLensSkin(LensSkin.PureWhite);
            }
        }

        [Fact]
        public void FrameShowsThePointerAreaScaledByTheZoom()
        {
            TestVault.StartFreshTrial();
            // A white page with a 10px black bar whose centre is at screen x 250.
            using (var page = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual,
                Bounds = new Rectangle(100, 100, 300, 300), BackColor = Color.White, ShowInTaskbar = false })
            using (var lens = new MagnifierForm())
            {
                page.Controls.Add(new Panel { BackColor = Color.Black, Bounds = new Rectangle(145, 0, 10, 300) });
                page.Show();
                Cursor.Position = new Point(250, 250);
                for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(20); }

                lens.SetZoomValue(4f);
                lens.SetMagnifierVisible(true);
                lens.SyncLayoutAndForceRedraw(showGuideThisFrame: false);

                Bitmap frame = lens.surfaceBitmap;
                int row = frame.Height / 2, dark = 0;
                for (int x = 0; x < frame.Width; x++)
                {
                    Color c = frame.GetPixel(x, row);
                    if (c.A == 255 && c.R < 128) dark++;
                }
                lens.SetMagnifierVisible(false);
                Assert.Equal(40, dark);
            }
        }
    }
}
