using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LanveVan.Tests
{
    public class AppControllerTests
    {
        private static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            do { Application.DoEvents(); Thread.Sleep(10); } while (sw.ElapsedMilliseconds < ms);
        }

        private static void XDoTool(string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
        }

        [Fact]
        public void RightClickPathTurnsTheLensOnInTheTrialButNotWhenExpired()
        {
            TestVault.StartFreshTrial();
            AppController controller = new AppController();
            try
            {
                controller.RequestToggleMagnifier();
                Assert.True(controller.magnifier.IsMagnifierVisible);
                controller.RequestToggleMagnifier();
                Assert.False(controller.magnifier.IsMagnifierVisible);

                // Expired: the activation dialog opens instead; a timer closes it once it shows.
                TestVault.LoadExpiredTrial();
                bool dialogShown = false;
                using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    closer.Tick += (s, e) =>
                    {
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
                TestVault.StartFreshTrial();
                controller.toolbar.Dispose();
                controller.magnifier.Dispose();
            }
        }

        [Fact]
        public void ClickOutsideTheExpandedPanelCollapsesItAndInsideDoesNot()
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

                toolbar.NotifyGlobalMouseClick(new Point(toolbar.Left + 20, toolbar.Top + toolbar.Height / 2));
                Pump(100);
                Assert.True(toolbar.IsExpanded);

                // A real press elsewhere on the screen, seen by the controller's button watch.
                Point outside = new Point(toolbar.Left - 200, toolbar.Top + 300);
                XDoTool(string.Format("mousemove {0} {1} mousedown 1", outside.X, outside.Y));
                try
                {
                    Pump(300);
                }
                finally
                {
                    XDoTool("mouseup 1");
                }
                Assert.False(toolbar.IsExpanded);
            }
            finally
            {
                toolbar.Dispose();
                controller.magnifier.Dispose();
            }
        }
    }
}
