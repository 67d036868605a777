/*
 * Drives AppController end to end with real windows: the lens toggle under a live and an expired
 * trial, collapsing, docking and button rows of the expanded toolbar panel, the orb and exit flow
 * of Run, saving the language choice, and reuse of the manual window. Most tests go through
 * WithExpandedPanel, which starts a fresh trial, expands the panel and disposes both windows
 * afterwards. Input is real pointer input sent with xdotool, followed by Pump so the forms' timers
 * and handlers run before the assertions. Click targets are fixed pixel offsets from the panel's
 * edges. Tests that change the vault or the language put back a fresh trial or automatic language
 * in finally blocks, because that state carries over into later tests.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static LanveVan.Tests.TestInput;

namespace LanveVan.Tests
{
    public class AppControllerTests
    {
        [Fact]
        public void RightClickPathTurnsTheLensOnInTheTrialButNotWhenExpired()
        {
            TestVault.StartFreshTrial();
            AppController controller = new AppController();
            try
            {
                // Under a fresh trial the toggle flips visibility directly: the first call shows
                // the lens and the second hides it.
                controller.RequestToggleMagnifier();
                Assert.True(controller.magnifier.IsMagnifierVisible);
                controller.RequestToggleMagnifier();
                Assert.False(controller.magnifier.IsMagnifierVisible);

                // Expired: the activation dialog opens instead; a timer closes it once it shows.
                TestVault.LoadExpiredTrial();
                bool dialogShown = false;
                // A Forms timer ticks only while a message loop runs, which here can only be
                // inside RequestToggleMagnifier, so the dialogShown assertion depends on that call
                // pumping messages until the dialog is closed.
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    closer.Tick += (s, e) =>
                    {
                        // ToList copies the open forms first, because closing a form removes it
                        // from Application.OpenForms and would break an enumeration still in
                        // progress.
                        foreach (ActivationUpgradeForm f in Application.OpenForms.OfType<ActivationUpgradeForm>().ToList())
                        {
                            dialogShown = true;
                            f.Close();
                        }
                    };
                    closer.Start();
                    controller.RequestToggleMagnifier();
                }
                Assert.True(dialogShown);
                Assert.False(controller.magnifier.IsMagnifierVisible);
            }
            finally
            {
                // Restores a fresh trial even when an assertion failed, since an expired vault
                // would change the outcome of later tests.
                TestVault.StartFreshTrial();
                // Run is never called here, so the controller's windows are disposed by hand.
                controller.toolbar.Dispose();
                controller.magnifier.Dispose();
            }
        }

        /// <summary>Runs a test on the expanded panel, docked right, and disposes both windows after.</summary>
        private static void WithExpandedPanel(Action<AppController, ToolbarForm> test)
        {
            TestVault.StartFreshTrial();
            AppController controller = new AppController();
            ToolbarForm toolbar = controller.toolbar;
            try
            {
                toolbar.Show();
                toolbar.SetExpanded(true);
                // Past the panel's 350ms toggle debounce.
                Pump(450);
                Assert.True(toolbar.IsExpanded);
                test(controller, toolbar);
            }
            finally
            {
                toolbar.Dispose();
                controller.magnifier.Dispose();
            }
        }

        // A real click at a screen point, then time for the panel to handle it.
        private static void ClickAt(int x, int y)
        {
            // xdotool moves the pointer to the point and clicks button 1 there.
            XDoTool(string.Format("mousemove {0} {1} click 1", x, y));
            Pump(200);
        }

        [Fact]
        public void ClickOutsideTheExpandedPanelCollapsesItAndInsideDoesNot()
        {
            WithExpandedPanel((controller, toolbar) =>
            {
                // The point is 20px in from the panel's left edge at half its height, so it lies
                // inside the panel and must not collapse it.
                toolbar.NotifyGlobalMouseClick(new Point(toolbar.Left + 20, toolbar.Top + toolbar.Height / 2));
                Pump(100);
                Assert.True(toolbar.IsExpanded);

                // A real press elsewhere on the screen, seen by the controller's button watch.
                Point outside = new Point(toolbar.Left - 200, toolbar.Top + 300);
                XDoTool(string.Format("mousemove {0} {1} mousedown 1", outside.X, outside.Y));
                // The button is released in finally so that a failed pump cannot leave it held
                // down for later tests.
                try
                {
                    // The button is still held while this runs, so the panel must collapse on the
                    // press itself, within 300ms.
                    Pump(300);
                }
                finally
                {
                    XDoTool("mouseup 1");
                }
                Assert.False(toolbar.IsExpanded);
            });
        }

        [Fact]
        public void RunShowsTheOrbTopRightAndTheExitButtonEndsIt()
        {
            TestVault.StartFreshTrial();
            AppController controller = new AppController();
            ToolbarForm toolbar = controller.toolbar;
            // These start as an empty rectangle and true so that if step 0 never runs, the
            // position checks and the expanded-at-start check fail instead of passing by default.
            Rectangle orb = Rectangle.Empty;
            bool expandedAtStart = true;
            int step = 0;
            Stopwatch sw = Stopwatch.StartNew();
            // Driven by a timer, as the program's own timers run, so it stalls if none ticks in Run.
            System.Windows.Forms.Timer driver = new System.Windows.Forms.Timer { Interval = 50 };
            driver.Tick += (s, e) =>
            {
                // After 300ms the orb is taken to be the only visible form other than the toolbar;
                // Single throws if there is none or more than one.
                if (step == 0 && sw.ElapsedMilliseconds > 300)
                {
                    step = 1;
                    orb = Application.OpenForms.Cast<Form>().Single(f => f != toolbar && f.Visible).Bounds;
                    expandedAtStart = toolbar.IsExpanded;
                    // Clicks 41px in from the orb's top-left corner; the panel must expand from
                    // this click, because step 1 then aims at a button on the panel.
                    XDoTool(string.Format("mousemove {0} {1} click 1", orb.Left + 41, orb.Top + 41));
                }
                else if (step == 1 && sw.ElapsedMilliseconds > 900)
                {
                    // The exit button is the panel's bottom row.
                    step = 2;
                    // 120px in from the panel's left edge and 22px above its bottom, on the exit
                    // row.
                    XDoTool(string.Format("mousemove {0} {1} click 1", toolbar.Left + 120, toolbar.Bottom - 22));
                }
            };
            // Ends a Run that the exit button did not end.
            EventHandler stopper = (s, e) => { if (sw.ElapsedMilliseconds > 8000) { step = -1; Application.Exit(); } };
            driver.Start();
            Application.Idle += stopper;
            try
            {
                // Returns only when the message loop ends, either through the exit button or
                // through the stopper.
                controller.Run();
            }
            finally
            {
                // Both are removed so that the stopper and the driver cannot end or disturb an
                // Application.Run in a later test.
                Application.Idle -= stopper;
                driver.Dispose();
            }
            Rectangle work = Screen.PrimaryScreen.WorkingArea;
            // The orb must sit within 40px of both the right and the top edge of the primary
            // working area.
            Assert.InRange(work.Right - orb.Right, 0, 40);
            Assert.InRange(orb.Top - work.Top, 0, 40);
            Assert.False(expandedAtStart);
            Assert.Equal(2, step);
        }

        [Fact]
        public void DraggingTheTopBarDocksThePanelLeftThenTop()
        {
            WithExpandedPanel((controller, toolbar) =>
            {
                Rectangle work = Screen.PrimaryScreen.WorkingArea;
                // Drags to 5px inside the left edge at half the working area's height.
                DragTopBar(toolbar, work.Left + 5, work.Top + work.Height / 2);
                Assert.Equal(DockSide.Left, toolbar.CurrentDockSide);
                // Docked left, the panel is 310 wide and fills the working area's height, but
                // never less than 728; on a 700px-high working area it is still 728 tall.
                Assert.Equal(new Rectangle(work.Left, work.Top, 310, Math.Max(728, work.Height)), toolbar.Bounds);

                DragTopBar(toolbar, work.Left + work.Width / 2, work.Top + 5);
                Assert.Equal(DockSide.Top, toolbar.CurrentDockSide);
                // Docked at the top, the panel is 72 high and at least 960 wide, or the working
                // area's full width when that is greater.
                Assert.Equal(new Rectangle(work.Left, work.Top, Math.Max(960, work.Width), 72), toolbar.Bounds);
            });
        }

        // Presses on the empty top bar and drags to the point in steps the panel sees one by one.
        private static void DragTopBar(ToolbarForm toolbar, int x, int y)
        {
            // 120px in and 15px down from the panel's top-left corner, a point on the empty top
            // bar.
            Point start = new Point(toolbar.Left + 120, toolbar.Top + 15);
            XDoTool(string.Format("mousemove {0} {1} mousedown 1", start.X, start.Y));
            Pump(100);
            // The midpoint gives the panel at least one move between press and target; from (1700,
            // 15) to (5, 540) it is (852, 277).
            XDoTool(string.Format("mousemove {0} {1}", (start.X + x) / 2, (start.Y + y) / 2));
            Pump(100);
            XDoTool(string.Format("mousemove {0} {1}", x, y));
            Pump(100);
            XDoTool("mouseup 1");
            Pump(200);
        }

        [Fact]
        public void SizeButtonStepsTheLensThroughTheFourFramesInTheTrial()
        {
            WithExpandedPanel((controller, toolbar) =>
            {
                // The lens starts at 300x200, so four presses give 480x300, 640x400, 320x320 and
                // then 300x200 again, closing the cycle.
                Size[] expected = { new Size(480, 300), new Size(640, 400), new Size(320, 320), new Size(300, 200) };
                foreach (Size size in expected)
                {
                    // The frame button is the first row of the second card.
                    ClickAt(toolbar.Left + 120, toolbar.Top + 269);
                    Assert.Equal(size, controller.magnifier.CurrentLensSize);
                }
            });
        }

        [Fact]
        public void LanguageMenuChoiceSwitchesAndIsSavedInTheVault()
        {
            try
            {
                WithExpandedPanel((controller, toolbar) =>
                {
                    // The language button sits 182px above the panel's bottom; its menu opens
                    // above it, with 32px rows that start 5px below the menu's top.
                    int menuTop = toolbar.Bottom - 182 - 4 - (5 + 9 * 32 + 5);
                    // 16px below the language button's top edge, inside the button.
                    ClickAt(toolbar.Left + 120, toolbar.Bottom - 166);
                    // Row index times 32 plus 16 lands in the middle of the row; for index 3 that
                    // is menuTop + 5 + 96 + 16.
                    ClickAt(toolbar.Left + 120, menuTop + 5 + 32 * Array.IndexOf(I18n.SupportedLanguages, "de") + 16);
                    Assert.Equal("de", I18n.CurrentSelectionCode);

                    // After switching to fr in memory, reloading the vault must bring back de,
                    // which shows the menu click wrote the choice to the vault.
                    I18n.SetLanguage("fr");
                    LicenseSecurityManager.LoadEncryptedVault();
                    Assert.Equal("de", I18n.CurrentSelectionCode);
                });
            }
            finally
            {
                // Puts back automatic language and a fresh trial even when the test failed.
                I18n.SetLanguage("auto");
                TestVault.StartFreshTrial();
            }
        }

        [Fact]
        public void PromoEmailButtonCopiesTheAddress()
        {
            WithExpandedPanel((controller, toolbar) =>
            {
                // Seeding the clipboard with another value means the assertion can only pass if
                // the click itself copied the address.
                Clipboard.SetText("-");
                // 200px above the panel's bottom edge, on the promo email button.
                ClickAt(toolbar.Left + 120, toolbar.Bottom - 200);
                Assert.Equal("support@reader-vendor.example", Clipboard.GetText());
            });
        }

        [Fact]
        public void SecondShowManualBringsBackTheOpenWindow()
        {
            TestVault.StartFreshTrial();
            AppController controller = new AppController();
            try
            {
                // The second call must bring the open ManualForm forward rather than open another;
                // Single throws if two are open.
                controller.ShowManual();
                ManualForm first = Application.OpenForms.OfType<ManualForm>().Single();
                controller.ShowManual();
                Assert.Same(first, Application.OpenForms.OfType<ManualForm>().Single());
                first.Close();
            }
            finally
            {
                controller.toolbar.Dispose();
                controller.magnifier.Dispose();
            }
        }
    }
}
