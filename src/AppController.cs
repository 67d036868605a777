using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LanveVan
{
    /// <summary>
    /// Owns the one lens and the one panel, runs the program's message loop and opens the
    /// program's dialogs.
    /// </summary>
    public class AppController
    {
        internal readonly MagnifierForm magnifier;
        internal readonly ToolbarForm toolbar;

        private ActivationUpgradeForm activationForm;
        private ManualForm manualForm;

        // Polls the mouse buttons so a click anywhere on the screen can collapse the panel; the
        // panel is a no-activate window and never hears of clicks outside itself.
        private readonly System.Windows.Forms.Timer globalClickTimer;
        private bool wasButtonDown = false;

        public AppController()
        {
            magnifier = new MagnifierForm();
            toolbar = new ToolbarForm(this, magnifier);

            globalClickTimer = new System.Windows.Forms.Timer();
            globalClickTimer.Interval = 30;
            globalClickTimer.Tick += GlobalClickTimer_Tick;
            globalClickTimer.Start();
        }

        /// <summary>
        /// Shows the panel, which shows the orb instead while collapsed, bounces the orb and runs
        /// a message loop with no main form, so its timers tick before the panel first loads,
        /// until the panel's exit button ends it.
        /// </summary>
        public void Run()
        {
            toolbar.Show();
            toolbar.TriggerOrbLaunchBounce();
            try
            {
                Application.Run();
            }
            finally
            {
                globalClickTimer.Stop();
                globalClickTimer.Dispose();
                if (manualForm != null && !manualForm.IsDisposed) manualForm.Dispose();
                if (!toolbar.IsDisposed) toolbar.Dispose();
                if (!magnifier.IsDisposed) magnifier.Dispose();
            }
        }

        private void GlobalClickTimer_Tick(object sender, EventArgs e)
        {
            // Only a new press counts, so a held button collapses the panel once.
            bool down = (NativeMethods.GetAsyncKeyState(NativeMethods.VK_LBUTTON) & 0x8000) != 0
                     || (NativeMethods.GetAsyncKeyState(NativeMethods.VK_RBUTTON) & 0x8000) != 0;
            if (down && !wasButtonDown && NativeMethods.GetCursorPos(out NativeMethods.POINT pt))
            {
                toolbar.NotifyGlobalMouseClick(new Point(pt.x, pt.y));
            }
            wasButtonDown = down;
        }

        /// <summary>
        /// Turns the lens off, or on; an expired trial with no licence opens the activation dialog
        /// with the expired banner instead.
        /// </summary>
        public void RequestToggleMagnifier()
        {
            if (magnifier.IsMagnifierVisible)
            {
                magnifier.SetMagnifierVisible(false);
                return;
            }
            if (LicenseSecurityManager.IsExpiredLocked())
            {
                ShowActivationModal(I18n.T("act_expired_banner"));
                return;
            }
            magnifier.SetMagnifierVisible(true);
        }

        public void ShowActivationModal(string reasonHint)
        {
            // One dialog at a time: a second request brings the open one to the front.
            if (activationForm != null && !activationForm.IsDisposed)
            {
                activationForm.Activate();
                activationForm.BringToFront();
                return;
            }
            using (activationForm = new ActivationUpgradeForm(reasonHint))
            {
                activationForm.ShowDialog();
            }
            activationForm = null;
        }

        public void ShowReferralModal()
        {
            using (ReferralForm form = new ReferralForm(this))
            {
                form.ShowDialog();
            }
        }

        public void ShowLegalModal()
        {
            using (LegalPrivacyForm form = new LegalPrivacyForm())
            {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// The manual is modeless with its own taskbar button; a second request brings the open
        /// window back instead of opening another.
        /// </summary>
        public void ShowManual()
        {
            if (manualForm != null && !manualForm.IsDisposed)
            {
                if (manualForm.WindowState == FormWindowState.Minimized) manualForm.WindowState = FormWindowState.Normal;
                manualForm.Activate();
                return;
            }
            manualForm = new ManualForm();
            manualForm.FormClosed += (s, e) => { manualForm.Dispose(); manualForm = null; };
            manualForm.Show();
        }

        /// <summary>
        /// The program's icon, drawn like the orb: an amber loupe with a dark handle.
        /// </summary>
        public static Icon CreateBrandIcon()
        {
            using (Bitmap bmp = new Bitmap(32, 32, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.Clear(Color.Transparent);
                    using (Pen handle = new Pen(Color.FromArgb(255, 30, 41, 59), 5f) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                    {
                        g.DrawLine(handle, 19f, 19f, 28f, 28f);
                    }
                    using (SolidBrush glass = new SolidBrush(Color.FromArgb(255, 248, 250, 252)))
                    {
                        g.FillEllipse(glass, 3f, 3f, 19f, 19f);
                    }
                    using (Pen rim = new Pen(Color.FromArgb(255, 245, 158, 11), 3.2f))
                    {
                        g.DrawEllipse(rim, 3f, 3f, 19f, 19f);
                    }
                }
                return Icon.FromHandle(bmp.GetHicon());
            }
        }
    }
}
