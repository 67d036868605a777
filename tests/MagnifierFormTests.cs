/*
 * Tests MagnifierForm's licence-dependent limits, its cycles for render engine, guide style and
 * cursor anchor, and its behaviour on screen. The on-screen tests cover how the captured frame is
 * scaled, clicks passing through a following lens but not a pinned one, placement next to the
 * pointer, and wheel zoom. The licence is set with TestVault before each lens is built. Pointer
 * input comes from xdotool or Cursor.Position, with messages pumped afterwards. Tests that show
 * the lens hide it again before disposing.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static LanveVan.Tests.TestInput;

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
                // Thirty steps go well past either cap, so the zoom must stop exactly at the cap.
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
                // Expiry alone changes nothing on the open lens; the next redraw checks the
                // licence again, cutting zoom from 8 to 3 and unpinning the lens.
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
                // Without Ultra, two steps from OpticalPixel go to CrispSharp and then straight
                // back, skipping InkBold.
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
                // The guide starts at None, so three steps run through the whole cycle and come
                // back.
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
                // Leaves the global skin at PureWhite for later tests.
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
                // At x 145 inside a page whose left edge is at screen x 100, the bar covers screen
                // x 245 to 254, centred on 250.
                page.Controls.Add(new Panel { BackColor = Color.Black, Bounds = new Rectangle(145, 0, 10, 300) });
                page.Show();
                // With the pointer on the bar's centre, the magnified bar lands in the middle of
                // the lens.
                Cursor.Position = new Point(250, 250);
                // Gives the page time to paint before the screen is copied.
                for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(20); }

                lens.SetZoomValue(4f);
                lens.SetMagnifierVisible(true);
                lens.SyncLayoutAndForceRedraw(showGuideThisFrame: false);

                Bitmap frame = lens.surfaceBitmap;
                int row = frame.Height / 2, dark = 0;
                for (int x = 0; x < frame.Width; x++)
                {
                    Color c = frame.GetPixel(x, row);
                    // A pixel counts as dark only when it is fully opaque and its red channel is
                    // below 128.
                    if (c.A == 255 && c.R < 128) dark++;
                }
                lens.SetMagnifierVisible(false);
                // The 10px bar at zoom 4 becomes 40 dark pixels across the frame's middle row.
                Assert.Equal(40, dark);
            }
        }

        [Fact]
        public void FollowingLensLetsARealClickThroughAndAPinnedLensTakesIt()
        {
            TestVault.StartFreshTrial();
            using (var page = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual,
                Bounds = new Rectangle(100, 100, 300, 300), ShowInTaskbar = false })
            using (var lens = new MagnifierForm())
            {
                int pageClicks = 0;
                page.MouseDown += (s, e) => pageClicks++;
                page.Show();
                XDoTool("mousemove 250 250");
                // One anchor step centres the lens on the pointer, as the placement test shows, so
                // the lens covers (250, 250) and the click lands under it.
                lens.CycleCursorAnchor();
                lens.SetMagnifierVisible(true);
                Pump(200);
                Assert.True(lens.Bounds.Contains(250, 250));

                XDoTool("click 1");
                Pump(200);
                // The page received the click through the following lens.
                Assert.Equal(1, pageClicks);

                lens.TogglePinned();
                XDoTool("click 1");
                Pump(200);
                lens.SetMagnifierVisible(false);
                // The pinned lens took the second click, so the page's count stays at 1.
                Assert.Equal(1, pageClicks);
            }
        }

        [Fact]
        public void AnchorPutsTheLensBelowRightOfThePointerOrCentredOnIt()
        {
            TestVault.StartFreshTrial();
            using (var lens = new MagnifierForm())
            {
                Cursor.Position = new Point(400, 300);
                lens.SetMagnifierVisible(true);
                // By default the lens's top-left corner sits 24px right of and below the pointer:
                // 400 + 24 = 424 and 300 + 24 = 324, with the default 300x200 size.
                Assert.Equal(new Rectangle(424, 324, 300, 200), lens.Bounds);
                lens.CycleCursorAnchor();
                lens.SyncLayoutAndForceRedraw(showGuideThisFrame: true);
                lens.SetMagnifierVisible(false);
                // Centred, the lens sits at 400 - 150 = 250 and 300 - 100 = 200.
                Assert.Equal(new Rectangle(250, 200, 300, 200), lens.Bounds);
            }
        }

        [Fact]
        public void WheelNotchZoomsAPinnedLensByHalfAStepAndAFollowingLensNot()
        {
            TestVault.StartFreshTrial();
            using (var lens = new MagnifierForm())
            {
                XDoTool("mousemove 400 300");
                lens.CycleCursorAnchor();
                lens.SetMagnifierVisible(true);
                Pump(200);
                // Mono sends the wheel to the focused window, so a click on the lens comes first.
                XDoTool("click 1 click 4");
                Pump(200);
                // The lens follows the pointer, so the wheel notch leaves zoom at its starting 2.
                Assert.Equal(2f, lens.CurrentZoom);

                lens.TogglePinned();
                XDoTool("click 1 click 4");
                Pump(200);
                lens.SetMagnifierVisible(false);
                // Pinned, one notch adds half a step of 0.5, taking 2 to 2.5.
                Assert.Equal(2.5f, lens.CurrentZoom);
            }
        }
    }
}
