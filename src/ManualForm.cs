/*
 * Shows a borderless, always-on-top help window with two pages stacked in one vertical scroll: an
 * animated demo page with four selectable feature tiles, and a large-print manual page built from
 * localized text sections. A 33 ms timer advances a shared animation clock, eases `scrollY` toward
 * `targetScrollY`, and asks for a repaint. `OnPaint` redraws everything from that state and
 * records each clickable area into the `rect*` fields. The mouse and keyboard handlers hit-test
 * against those rectangles and only change state fields, so the next paint shows the result.
 * `WndProc` adds edge resizing, and a header press starts a window drag.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;

namespace LanveVan
{
    /// <summary>
    /// Custom-painted form whose clickable areas are plain rectangles refreshed on every paint.
    /// Nothing is a child control. All text comes from the `Get*` localization helpers at the
    /// bottom, each switching on `I18n.CurrentLang`.
    /// </summary>
    public class ManualForm : Form
    {
        /// <summary>
        /// Standard Win32 message and hit-test codes. `WndProc` returns the HT* values to turn
        /// client edges into resize borders, and `ManualForm_MouseDown` sends `WM_NCLBUTTONDOWN`
        /// with `HTCAPTION` to start a window move.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int HTCAPTION = 0x2;
        private const int HTCLIENT = 0x1;
        private const int HTLEFT = 10;
        private const int HTRIGHT = 11;
        private const int HTTOP = 12;
        private const int HTTOPLEFT = 13;
        private const int HTTOPRIGHT = 14;
        private const int HTBOTTOM = 15;
        private const int HTBOTTOMLEFT = 16;
        private const int HTBOTTOMRIGHT = 17;
        /// <summary>
        /// Width in pixels of the invisible resize band along each client edge while the window is
        /// in the normal state.
        /// </summary>
        private const int ResizeGripBorderPx = 8;
        /// <summary>
        /// Height of the fixed header strip. Page content scrolls beneath it and is clipped below
        /// it, and several hit tests use it to split header clicks from page clicks.
        /// </summary>
        private const int HeaderHeight = 76;

        /// <summary>
        /// Drives both the demo animation and the scroll easing. It is created in the constructor
        /// and stopped and disposed in `Dispose`.
        /// </summary>
        private Timer animTimer;
        /// <summary>
        /// Index 0..3 of the selected feature tile. `DrawPage1InteractiveDemo` maps it to one of
        /// four showcase routines, and arrow keys wrap it modulo 4.
        /// </summary>
        private int activeTab = 0;
        /// <summary>
        /// Animation clock in seconds. It advances only while `isPlaying` is true, and every
        /// showcase derives its phase from it. It wraps by 3600 so float precision stays usable
        /// during long sessions.
        /// </summary>
        private float animTimeSec = 0.0f;
        /// <summary>
        /// Unix-millisecond time of the previous tick, used to measure the real elapsed time
        /// between timer ticks.
        /// </summary>
        private long lastTickMs;
        private bool isPlaying = true;

        /// <summary>
        /// `scrollY` is the offset currently drawn. `targetScrollY` is where input wants to go.
        /// Handlers set only the target, and `OnAnimTick` moves `scrollY` toward it each tick.
        /// </summary>
        private float scrollY = 0;
        private float targetScrollY = 0;
        /// <summary>
        /// Largest allowed scroll offset. The 820 here only applies until the first paint, because
        /// `OnPaint` recomputes it from the measured content height.
        /// </summary>
        private float maxScrollY = 820;

        /// <summary>
        /// Hit rectangles filled in during painting. The page ones are reset to empty at the start
        /// of each paint, so a rectangle is clickable only where it was last drawn. Empty
        /// rectangles never contain a point.
        /// </summary>
        private Rectangle rectJumpBtn = Rectangle.Empty;
        private Rectangle rectMaxBtn = Rectangle.Empty;
        private Rectangle rectCloseBtn = Rectangle.Empty;
        private Rectangle rectTab0 = Rectangle.Empty;
        private Rectangle rectTab1 = Rectangle.Empty;
        private Rectangle rectTab2 = Rectangle.Empty;
        private Rectangle rectTab3 = Rectangle.Empty;
        private Rectangle rectPlayPauseBtn = Rectangle.Empty;
        private Rectangle rectPage1GoManualBtn = Rectangle.Empty;
        private Rectangle rectBackTopBtn = Rectangle.Empty;
        private Rectangle rectWebsiteLink = Rectangle.Empty;

        /// <summary>
        /// Name of the interactive zone under the mouse ("close", "max", "jump", "tab0".."tab3",
        /// "play", "top", "web"), or empty for none. Draw code compares against these exact strings
        /// to pick hover colors.
        /// </summary>
        private string hoveredZone = "";

        /// <summary>
        /// Sets up a borderless, double-buffered, top-most window centered on the primary screen,
        /// starts the animation timer, and wires input plus the global language and theme events.
        /// </summary>
        public ManualForm()
        {
            Text = "ClearRead [Zoom] - " + GetLangHeaderTitle();
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;

            // Sizes the window to 72% by 78% of the working area, but not below 980×660. For
            // example, a 1920×1040 working area gives w = round(1382.4) = 1382 and h =
            // round(811.2) = 811, centered by halving the leftover space.
            Rectangle sa = Screen.PrimaryScreen.WorkingArea;
            int w = Math.Max(980, (int)Math.Round(sa.Width * 0.72));
            int h = Math.Max(660, (int)Math.Round(sa.Height * 0.78));
            Bounds = new Rectangle(sa.Left + (sa.Width - w) / 2, sa.Top + (sa.Height - h) / 2, w, h);
            MinimumSize = new Size(880, 600);

            BackColor = ThemeManager.PanelBgOpaque;
            ShowInTaskbar = true;
            TopMost = true;
            KeyPreview = true;
            // Every pixel is painted in `OnPaint`, so background erasing is skipped. Double
            // buffering avoids flicker from the roughly 30 repaints per second, and `ResizeRedraw`
            // repaints the whole form when its size changes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // If the icon cannot be created, the form keeps its default icon and no exception
            // escapes the constructor.
            try { Icon = AppController.CreateBrandIcon(); } catch { }

            // Seeds the tick clock so the first `OnAnimTick` measures a small real interval
            // instead of time since 1970.
            lastTickMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            animTimer = new Timer();
            // 33 ms is about 30 ticks per second. `OnAnimTick` clamps the measured step, so late
            // or coalesced ticks do not jump the animation.
            animTimer.Interval = 33;
            animTimer.Tick += OnAnimTick;
            animTimer.Start();

            MouseMove += ManualForm_MouseMove;
            MouseDown += ManualForm_MouseDown;
            MouseDoubleClick += ManualForm_MouseDoubleClick;
            MouseWheel += ManualForm_MouseWheel;
            KeyDown += ManualForm_KeyDown;
            // These are static events, so they keep this form reachable until `Dispose` removes
            // the handlers.
            I18n.OnLanguageChanged += OnLanguageChanged;
            ThemeManager.OnThemeChanged += OnThemeUpdated;
        }

        /// <summary>
        /// Height of the demo page: the visible area under the header, but never under 620. Page 2
        /// starts exactly this far below page 1's top, and that is also the scroll target for "go
        /// to manual".
        /// </summary>
        private int GetPage1Height()
        {
            return Math.Max(620, ClientSize.Height - HeaderHeight);
        }

        /// <summary>
        /// Adds resize borders to the borderless window by reclassifying hit tests near the client
        /// edges. Maximized or minimized windows keep the default result.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_NCHITTEST && WindowState == FormWindowState.Normal)
            {
                // Only points the default handler already calls client area are reclassified. Any
                // other result is left untouched.
                if ((int)m.Result != HTCLIENT) return;

                // `LParam` packs screen x in the low word and y in the high word. Casting each
                // word to `short` keeps negative coordinates on monitors left of or above the
                // primary one.
                int lp = unchecked((int)m.LParam.ToInt64());
                Point screen = new Point(unchecked((short)(lp & 0xFFFF)), unchecked((short)((lp >> 16) & 0xFFFF)));
                Point client = PointToClient(screen);

                // A point can be near two edges at once. For example, with a 1000×700 client, (3,
                // 695) has left true (3 ≤ 8) and bottom true (695 ≥ 692).
                bool left = client.X <= ResizeGripBorderPx;
                bool right = client.X >= ClientSize.Width - ResizeGripBorderPx;
                bool top = client.Y <= ResizeGripBorderPx;
                bool bottom = client.Y >= ClientSize.Height - ResizeGripBorderPx;

                // Corners are tested before single edges so the point above resolves to
                // `HTBOTTOMLEFT` and gets a diagonal resize, not a plain side resize.
                if (top && left) m.Result = (IntPtr)HTTOPLEFT;
                else if (top && right) m.Result = (IntPtr)HTTOPRIGHT;
                else if (bottom && left) m.Result = (IntPtr)HTBOTTOMLEFT;
                else if (bottom && right) m.Result = (IntPtr)HTBOTTOMRIGHT;
                else if (left) m.Result = (IntPtr)HTLEFT;
                else if (right) m.Result = (IntPtr)HTRIGHT;
                else if (top) m.Result = (IntPtr)HTTOP;
                else if (bottom) m.Result = (IntPtr)HTBOTTOM;
            }
        }

        /// <summary>
        /// Refreshes the caption and repaints after a language switch. The `Get*` helpers read
        /// `I18n.CurrentLang` at draw time, so invalidating is enough to relocalize all painted
        /// text.
        /// </summary>
        private void OnLanguageChanged()
        {
            if (IsDisposed) return;
            // The event may fire on another thread, so the call is re-posted to the UI thread. A
            // failed `BeginInvoke`, such as while the handle is being torn down, is ignored.
            if (InvokeRequired)
            {
                try { BeginInvoke(new Action(OnLanguageChanged)); } catch { }
                return;
            }
            Text = "ClearRead [Zoom] - " + GetLangHeaderTitle();
            Invalidate();
        }

        /// <summary>
        /// Same UI-thread marshalling as `OnLanguageChanged`. The back color is reset because
        /// `BackColor` is a stored property, whereas the painted colors are read from
        /// `ThemeManager` on each paint.
        /// </summary>
        private void OnThemeUpdated()
        {
            if (IsDisposed) return;
            if (InvokeRequired)
            {
                try { BeginInvoke(new Action(OnThemeUpdated)); } catch { }
                return;
            }
            BackColor = ThemeManager.PanelBgOpaque;
            Invalidate();
        }

        /// <summary>
        /// Detaches from both static events so the form can be collected, then tears down the timer
        /// before the base class releases the window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                I18n.OnLanguageChanged -= OnLanguageChanged;
                ThemeManager.OnThemeChanged -= OnThemeUpdated;
                // The timer is stopped first so no further tick runs against a disposing form.
                // Nulling the field makes a repeated dispose skip this block.
                if (animTimer != null) { animTimer.Stop(); animTimer.Dispose(); animTimer = null; }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Advances the animation clock while playing and eases the scroll toward its target. It
        /// repaints only when one of these actually changed.
        /// </summary>
        private void OnAnimTick(object sender, EventArgs e)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            // The real elapsed time is clamped to 5–100 ms. For example, a 500 ms stall after a
            // busy moment advances the animation by only 0.1 s, and a burst of back-to-back ticks
            // still moves it 5 ms each.
            float dt = Math.Min(0.100f, Math.Max(0.005f, (now - lastTickMs) / 1000.0f));
            lastTickMs = now;

            bool needsRepaint = false;
            if (isPlaying)
            {
                animTimeSec += dt;
                // Wraps the clock back into 0..3600 s. The showcases use it through periodic
                // functions and moduli, though cycles whose period does not divide 3600 restart at
                // a different point.
                if (animTimeSec > 3600f) animTimeSec -= 3600f;
                needsRepaint = true;
            }

            // Exponential easing: each tick covers 24% of the remaining gap. For example, going
            // from 0 to 660 moves 158.4 px on the first tick, then 120.4, and so on, until the gap
            // is at most 0.6 px.
            if (Math.Abs(targetScrollY - scrollY) > 0.6f)
            {
                scrollY += (targetScrollY - scrollY) * 0.24f;
                needsRepaint = true;
            }
            else if (scrollY != targetScrollY)
            {
                // Snaps the last sub-pixel gap so the loop stops repainting once the scroll
                // settles.
                scrollY = targetScrollY;
                needsRepaint = true;
            }

            // Skips invalidation while hidden, so a hidden window does no painting work even
            // though the timer keeps ticking.
            if (needsRepaint && Visible) Invalidate();
        }

        /// <summary>
        /// Handles keys at form level (`KeyPreview` is on): Escape closes, Left/Right cycle tiles,
        /// Space toggles playback, and Up/Down and Page keys move the scroll target by 200 px
        /// within 0..`maxScrollY`.
        /// </summary>
        private void ManualForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { Close(); return; }
            // Adding 3 modulo 4 steps backward without going negative, so tile 0 wraps to 3.
            if (e.KeyCode == Keys.Left) { activeTab = (activeTab + 3) % 4; Invalidate(); return; }
            if (e.KeyCode == Keys.Right) { activeTab = (activeTab + 1) % 4; Invalidate(); return; }
            if (e.KeyCode == Keys.Space) { isPlaying = !isPlaying; Invalidate(); return; }
            // Scroll keys change only `targetScrollY`. `OnAnimTick` will ease toward it and
            // trigger the repaint itself.
            if (e.KeyCode == Keys.Next || e.KeyCode == Keys.Down) { targetScrollY = Math.Min(maxScrollY, targetScrollY + 200); return; }
            if (e.KeyCode == Keys.Prior || e.KeyCode == Keys.Up) { targetScrollY = Math.Max(0, targetScrollY - 200); return; }
        }

        /// <summary>
        /// Each wheel event moves the target 100 px, using only the sign of `Delta`, so a
        /// high-resolution wheel sending small deltas still scrolls a full step per event.
        /// </summary>
        private void ManualForm_MouseWheel(object sender, MouseEventArgs e)
        {
            float step = e.Delta > 0 ? -100 : 100;
            targetScrollY = Math.Max(0, Math.Min(maxScrollY, targetScrollY + step));
        }

        /// <summary>
        /// A left double-click on empty header space toggles maximize, matching a normal title bar.
        /// Double-clicks on the three header buttons are excluded so they do not also toggle.
        /// </summary>
        private void ManualForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && e.Y <= HeaderHeight)
            {
                if (!rectCloseBtn.Contains(e.Location) && !rectMaxBtn.Contains(e.Location) && !rectJumpBtn.Contains(e.Location))
                {
                    ToggleMaximize();
                }
            }
        }

        /// <summary>
        /// Flips between maximized and normal. `WndProc` only adds resize edges in the normal
        /// state, so maximized windows have none.
        /// </summary>
        private void ToggleMaximize()
        {
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            Invalidate();
        }

        /// <summary>
        /// Works out which zone is under the cursor, sets a hand cursor over any zone, and repaints
        /// when the zone changes.
        /// </summary>
        private void ManualForm_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.Location;
            string next = "";

            // Header buttons are tested first. Page zones count only below the header, because
            // page rectangles scrolled up under the header keep their coordinates but are hidden
            // there.
            if (rectCloseBtn.Contains(p)) next = "close";
            else if (rectMaxBtn.Contains(p)) next = "max";
            else if (rectJumpBtn.Contains(p)) next = "jump";
            else if (p.Y > HeaderHeight)
            {
                // The demo's "read manual" button reports the same "jump" zone as the header jump
                // button, so hovering either one paints both in the hover color.
                if (rectTab0.Contains(p)) next = "tab0";
                else if (rectTab1.Contains(p)) next = "tab1";
                else if (rectTab2.Contains(p)) next = "tab2";
                else if (rectTab3.Contains(p)) next = "tab3";
                else if (rectPlayPauseBtn.Contains(p)) next = "play";
                else if (rectPage1GoManualBtn.Contains(p)) next = "jump";
                else if (rectBackTopBtn.Contains(p)) next = "top";
                else if (rectWebsiteLink.Contains(p)) next = "web";
            }

            Cursor = string.IsNullOrEmpty(next) ? Cursors.Default : Cursors.Hand;
            // Repaints only on a zone change. While the demo plays, the timer already repaints
            // every tick.
            if (next != hoveredZone) { hoveredZone = next; Invalidate(); }
        }

        /// <summary>
        /// Left-click dispatch in priority order: header buttons, then a header drag, then page
        /// elements. Each branch returns, so one click triggers at most one action.
        /// </summary>
        private void ManualForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            Point p = e.Location;

            // The header buttons are checked before the drag test so a click on them is not
            // swallowed by the window-move loop.
            if (rectCloseBtn.Contains(p)) { Close(); return; }
            if (rectMaxBtn.Contains(p)) { ToggleMaximize(); return; }
            if (rectJumpBtn.Contains(p))
            {
                int p1H = GetPage1Height();
                // The jump button toggles between the page 2 top (p1H) and 0, depending on which
                // half of page 1 the target is in. For example, with p1H = 660, a target of 0
                // becomes 660 and a target of 400 becomes 0.
                targetScrollY = targetScrollY < p1H * 0.5f ? p1H : 0;
                return;
            }

            // Drag window by the header area
            if (p.Y <= HeaderHeight && p.Y > ResizeGripBorderPx)
            {
                // Releasing mouse capture and posting `WM_NCLBUTTONDOWN` with `HTCAPTION` hands
                // the drag to the system move loop, as if the header were a real caption. Points
                // in the top `ResizeGripBorderPx` rows are excluded from this drag.
                NativeMethods.ReleaseCapture();
                NativeMethods.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
                return;
            }

            // Choosing a tile also scrolls back to the top so the tile row and its stage are in
            // view.
            if (rectTab0.Contains(p)) { activeTab = 0; targetScrollY = 0; Invalidate(); return; }
            if (rectTab1.Contains(p)) { activeTab = 1; targetScrollY = 0; Invalidate(); return; }
            if (rectTab2.Contains(p)) { activeTab = 2; targetScrollY = 0; Invalidate(); return; }
            if (rectTab3.Contains(p)) { activeTab = 3; targetScrollY = 0; Invalidate(); return; }
            if (rectPlayPauseBtn.Contains(p)) { isPlaying = !isPlaying; Invalidate(); return; }
            // `GetPage1Height()` equals page 2's offset. `OnPaint` keeps `maxScrollY` at least
            // that large, so this target is never clamped short.
            if (rectPage1GoManualBtn.Contains(p)) { targetScrollY = GetPage1Height(); return; }
            if (rectBackTopBtn.Contains(p)) { targetScrollY = 0; return; }
            
            if (rectWebsiteLink.Contains(p))
            {
                // Opens the fixed site address through the shell's default handler. Any launch
                // failure is ignored and the form stays open.
                try { Process.Start(new ProcessStartInfo("https://magnifier.example/#install") { UseShellExecute = true }); } catch {}
            }
        }

        /// <summary>
        /// Paints the whole window on each call: both pages in a clipped, scrolled canvas, then the
        /// scrollbar, the fixed header and the outer frame. It also recomputes `maxScrollY` and the
        /// hit rectangles that the input handlers use.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            SkinThemePalette pal = ThemeManager.CurrentPalette;

            // The full client area is cleared first because background erasing is disabled in the
            // constructor.
            g.Clear(ThemeManager.PanelBgOpaque);

            // Reset interactive click targets before redrawing both pages
            rectTab0 = Rectangle.Empty; rectTab1 = Rectangle.Empty; rectTab2 = Rectangle.Empty; rectTab3 = Rectangle.Empty;
            // Clearing these before redrawing means any element not drawn in this pass cannot be
            // clicked through a stale rectangle.
            rectPlayPauseBtn = Rectangle.Empty; rectPage1GoManualBtn = Rectangle.Empty; rectBackTopBtn = Rectangle.Empty; rectWebsiteLink = Rectangle.Empty;

            // The canvas starts under the header and is clipped to at least 100 px high. Page
            // drawing may run past it in both directions, and the clip hides the overflow.
            int p1H = GetPage1Height();
            Rectangle canvasRect = new Rectangle(0, HeaderHeight, ClientSize.Width, Math.Max(100, ClientSize.Height - HeaderHeight));
            GraphicsState gs1 = g.Save();
            g.SetClip(canvasRect);

            // Both pages are laid out in window coordinates shifted up by the rounded scroll
            // offset. Page 1 begins at `startY`, and page 2 begins p1H below it.
            int startY = HeaderHeight - (int)Math.Round(scrollY);
            DrawPage1InteractiveDemo(g, startY, p1H, pal);
            int nextY = DrawPage2LargePrintManual(g, startY + p1H, pal);
            // The scroll range is the content height minus the visible height, plus 28 px of
            // slack, and at least p1H. For example, with a 660 px viewport, p1H = 660 and 2000 px
            // of content, 2000 - 660 + 28 = 1368, so `maxScrollY` is 1368.
            maxScrollY = Math.Max(p1H, nextY - startY - (ClientSize.Height - HeaderHeight) + 28);
            // Input handlers clamp against the previous `maxScrollY`, so this pulls the target
            // back if the content or window shrank. `scrollY` then eases to the new limit.
            if (targetScrollY > maxScrollY) targetScrollY = maxScrollY;
            g.Restore(gs1);

            // RIGHT SCROLLBAR
            if (maxScrollY > 20f)
            {
                // The thumb length is the visible fraction of the total height, with a 52 px
                // minimum. For example, viewport 660 and max 1368 give track 636 and thumb 636 ×
                // 660 / 2028 ≈ 206 px.
                int trackFull = ClientSize.Height - HeaderHeight - 24;
                int thumbH = Math.Max(52, (int)(trackFull * ((ClientSize.Height - HeaderHeight) / (ClientSize.Height - HeaderHeight + maxScrollY))));
                // The thumb position follows the drawn `scrollY`, not the target, so it glides
                // with the content. The range goes from 12 px below the header to the end of the
                // track.
                float ratio = scrollY / maxScrollY;
                int thumbY = (HeaderHeight + 12) + (int)((trackFull - thumbH) * ratio);

                Rectangle rTh = new Rectangle(ClientSize.Width - 11, thumbY, 6, thumbH);
                using (GraphicsPath ptTh = ImageEnhancer.CreateRoundedRectangle(rTh, 3))
                using (SolidBrush bTh = new SolidBrush(Color.FromArgb(145, pal.SecondaryText)))
                {
                    g.FillPath(bTh, ptTh);
                }
            }

            // The header is drawn after the page and scrollbar so it always sits on top. This call
            // also sets the three header button rectangles that the mouse handlers use.
            DrawFixedHeader(g, p1H, pal);

            using (Pen pFrame = new Pen(pal.PanelBorder, 1.8f))
                g.DrawRectangle(pFrame, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }

        /// <summary>
        /// Draws the fixed header: brand title and badge on the left, a shrink-to-fit localized
        /// subtitle in the middle, and jump, maximize and close buttons anchored to the right edge.
        /// </summary>
        private void DrawFixedHeader(Graphics g, int page1H, SkinThemePalette pal)
        {
            int w = ClientSize.Width;

            using (SolidBrush b = new SolidBrush(ThemeManager.HeaderBg))
                g.FillRectangle(b, new Rectangle(0, 0, w, HeaderHeight));
            using (Pen pLine = new Pen(pal.CardBorder, 1.4f))
                g.DrawLine(pLine, 0, HeaderHeight - 1, w, HeaderHeight - 1);

            // Records where the title badge ends so the middle subtitle can start 12 px after it.
            // The 230 fallback is overwritten below.
            int titleRight = 230;
            using (Font fTitle = new Font("Segoe UI", 17.5f, FontStyle.Bold))
            using (SolidBrush bTitle = new SolidBrush(pal.PrimaryText))
            {
                SizeF szT = g.MeasureString("ClearRead", fTitle);
                int tx = 24;
                int ty = (HeaderHeight - (int)Math.Ceiling(szT.Height)) / 2;
                g.DrawString("ClearRead", fTitle, bTitle, tx, ty);

                int capsX = tx + (int)Math.Ceiling(szT.Width) + 10;
                // The badge sits right after the measured brand text, with its vertical position
                // fixed to fit the 76 px header.
                Rectangle rCaps = new Rectangle(capsX, 23, 72, 30);
                titleRight = rCaps.Right;
                using (GraphicsPath ptCaps = ImageEnhancer.CreateRoundedRectangle(rCaps, 8))
                using (SolidBrush bCaps = new SolidBrush(Color.FromArgb(245, 158, 11)))
                using (Pen pCapsBorder = new Pen(Color.FromArgb(15, 23, 42), 1f))
                {
                    g.FillPath(bCaps, ptCaps);
                    g.DrawPath(pCapsBorder, ptCaps);
                }
                using (Font fCaps = new Font("Segoe UI", 12.5f, FontStyle.Bold))
                using (SolidBrush bCapsText = new SolidBrush(Color.FromArgb(15, 23, 42)))
                using (StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    g.DrawString("Zoom", fCaps, bCapsText, rCaps, fmt);
                }
            }

            // The buttons are positioned from the right edge: close is 88 px wide at w-112,
            // maximize is 40 px at w-160, and jump is 206 px at w-376, with 8 px gaps between
            // them.
            rectCloseBtn = new Rectangle(w - 112, 19, 88, 38);
            rectMaxBtn = new Rectangle(w - 160, 19, 40, 38);
            rectJumpBtn = new Rectangle(w - 376, 19, 206, 38);

            int titleLeft = titleRight + 12;
            int titleGap = 12;
            string midTitle = "· " + GetLangHeaderTitle();
            // The subtitle gets the space between the title badge and the jump button, but at
            // least 140 px even if that overlaps on narrow windows.
            RectangleF rMid = new RectangleF(titleLeft, 10, Math.Max(140, rectJumpBtn.Left - titleLeft - titleGap), HeaderHeight - 20);

            float ptMid = 19f;
            // Tries sizes from 19 pt down in 0.7 pt steps and stops at the first that fits. If
            // 12.7 pt still does not fit, the loop exits at about 12.0 pt unmeasured, and the
            // ellipsis trimming below cuts any overflow.
            for (; ptMid > 12.5f; ptMid -= 0.7f)
            {
                using (Font fMeasure = new Font("Microsoft YaHei UI", ptMid, FontStyle.Bold))
                if (g.MeasureString(midTitle, fMeasure).Width <= rMid.Width) break;
            }

            using (Font fMid = new Font("Microsoft YaHei UI", ptMid, FontStyle.Bold))
            using (SolidBrush bMid = new SolidBrush(pal.PrimaryText))
            using (StringFormat fmtMid = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                g.DrawString(midTitle, fMid, bMid, rMid, fmtMid);
            }

            // The jump label flips once the drawn scroll passes half of page 1. Its click handler
            // uses the same half-page split on the target, so label and action stay in step.
            bool isLowerHalf = scrollY >= page1H * 0.5f;
            string jumpText = isLowerHalf ? "↑ " + GetBtnDemoLabel() : "↓ " + GetBtnManualLabel();
            Color jmpBg = hoveredZone == "jump" ? Color.FromArgb(186, 230, 253) : Color.FromArgb(224, 242, 254);
            Color jmpFg = Color.FromArgb(3, 105, 161);

            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rectJumpBtn, 8))
            using (SolidBrush b = new SolidBrush(jmpBg))
            using (Pen p = new Pen(Color.FromArgb(125, 211, 252), 1.3f))
            {
                g.FillPath(b, pt);
                g.DrawPath(p, pt);
            }
            // The jump and close labels use the shared auto-fit helper, shrinking from 12 pt
            // toward 10 pt to fit the button width.
            DrawAutoFitPointLine(g, rectJumpBtn, jumpText, 12f, 10f, jmpFg, FontStyle.Bold, StringAlignment.Center);

            Color tBtnBg = ThemeManager.Opaque(pal.CardBg);
            Color tBtnBgH = ThemeManager.Opaque(pal.CardHoverBg);
            Color bgMax = hoveredZone == "max" ? tBtnBgH : tBtnBg;
            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rectMaxBtn, 8))
            using (SolidBrush b = new SolidBrush(bgMax))
            using (Pen p = new Pen(pal.CardBorder, 1.2f))
            {
                g.FillPath(b, pt);
                g.DrawPath(p, pt);
            }
            using (Font fIcon = new Font("Segoe UI Symbol", 13.5f, FontStyle.Bold))
            using (SolidBrush bText = new SolidBrush(pal.PrimaryText))
            using (StringFormat fmtC = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                // The glyph shows the action's state: one symbol when maximized and another when
                // normal.
                g.DrawString(WindowState == FormWindowState.Maximized ? "❐" : "□", fIcon, bText, rectMaxBtn, fmtC);
            }

            Color bgClose = hoveredZone == "close" ? tBtnBgH : tBtnBg;
            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rectCloseBtn, 8))
            using (SolidBrush b = new SolidBrush(bgClose))
            using (Pen p = new Pen(pal.CardBorder, 1.2f))
            {
                g.FillPath(b, pt);
                g.DrawPath(p, pt);
            }
            DrawAutoFitPointLine(g, rectCloseBtn, "✕ " + GetBtnCloseLabel(), 12f, 10f, pal.PrimaryText, FontStyle.Bold, StringAlignment.Center);
        }

        /// <summary>
        /// Lays out page 1 from `topY`: a banner, a 2×2 grid of feature tiles, a clipped stage
        /// showing the active tile's animation, and a footer with play/pause, a hint and a "read
        /// manual" button. The tile, play and manual hit rectangles are recorded here.
        /// </summary>
        private void DrawPage1InteractiveDemo(Graphics g, int topY, int page1H, SkinThemePalette pal)
        {
            int panelMarginX = 32;
            // The content width leaves 32 px margins on both sides plus 10 px for the scrollbar.
            // For example, a 1000 px client gives 926 px.
            int panelW = ClientSize.Width - panelMarginX * 2 - 10;
            Color tBg = ThemeManager.Opaque(pal.CardBg);

            int bannerH = 66;
            Rectangle rBanner = new Rectangle(panelMarginX, topY + 12, panelW, bannerH);
            using (GraphicsPath ptB = ImageEnhancer.CreateRoundedRectangle(rBanner, 12))
            using (SolidBrush bB = new SolidBrush(tBg))
            using (Pen pBorder = new Pen(pal.CardBorder, 1.4f))
            {
                g.FillPath(bB, ptB);
                g.DrawPath(pBorder, ptB);
            }
            using (SolidBrush bStrip = new SolidBrush(Color.FromArgb(245, 158, 11)))
                g.FillRectangle(bStrip, rBanner.X + 10, rBanner.Y + 12, 6, rBanner.Height - 24);

            using (Font fStar = new Font("Microsoft YaHei UI", 16f, FontStyle.Bold))
            using (SolidBrush bStar = new SolidBrush(Color.FromArgb(217, 119, 6)))
            {
                g.DrawString("★", fStar, bStar, rBanner.X + 24, rBanner.Y + 9);
            }
            DrawAutoFitPointLine(g, new Rectangle(rBanner.X + 54, rBanner.Y + 6, rBanner.Width - 74, 30), GetTrialBannerTitle(), 16.5f, 12.5f, pal.PrimaryText, FontStyle.Bold, StringAlignment.Near);
            DrawAutoFitPointLine(g, new Rectangle(rBanner.X + 54, rBanner.Y + 35, rBanner.Width - 74, 24), GetTrialBannerSub(), 12f, 9.8f, pal.SecondaryText, FontStyle.Regular, StringAlignment.Near);

            int tileGap = 12;
            int rowGap = 8;
            // The right tile takes whatever width is left, so an odd width does not lose a pixel.
            // For example, 927 gives a 457 px left tile and a 458 px right tile.
            int tileW = (panelW - tileGap) / 2;
            int tileRightW = panelW - tileW - tileGap;
            int tileH = 68;
            int tb1Y = rBanner.Bottom + 10;
            int tb2Y = tb1Y + tileH + rowGap;

            // The tile rectangles double as click and hover targets for `activeTab` 0..3 and are
            // rebuilt every paint at the current scroll position.
            rectTab0 = new Rectangle(panelMarginX, tb1Y, tileW, tileH);
            rectTab1 = new Rectangle(panelMarginX + tileW + tileGap, tb1Y, tileRightW, tileH);
            rectTab2 = new Rectangle(panelMarginX, tb2Y, tileW, tileH);
            rectTab3 = new Rectangle(panelMarginX + tileW + tileGap, tb2Y, tileRightW, tileH);

            // Each tile gets its label and description from the same index, and the active and
            // hovered flags pick its colors.
            DrawFeatureShowcaseCard(g, rectTab0, 0, GetTabLabel(0), GetFeatureCardDesc(0), activeTab == 0, hoveredZone == "tab0", pal);
            DrawFeatureShowcaseCard(g, rectTab1, 1, GetTabLabel(1), GetFeatureCardDesc(1), activeTab == 1, hoveredZone == "tab1", pal);
            DrawFeatureShowcaseCard(g, rectTab2, 2, GetTabLabel(2), GetFeatureCardDesc(2), activeTab == 2, hoveredZone == "tab2", pal);
            DrawFeatureShowcaseCard(g, rectTab3, 3, GetTabLabel(3), GetFeatureCardDesc(3), activeTab == 3, hoveredZone == "tab3", pal);

            int footerH = 44;
            int stageTopY = tb2Y + tileH + 12;
            // The parts above the stage take 244 px from `topY`, so the stage gets p1H - 310 px
            // with a 310 px floor. With the 620 px minimum page that is exactly 310, and the
            // footer then ends 8 px before page 2.
            int stageH = Math.Max(310, page1H - (stageTopY - topY) - footerH - 22);
            Rectangle rStage = new Rectangle(panelMarginX, stageTopY, panelW, stageH);
            using (GraphicsPath ptS = ImageEnhancer.CreateRoundedRectangle(rStage, 14))
            using (SolidBrush bS = new SolidBrush(tBg))
            using (Pen pS = new Pen(pal.CardBorder, 1.5f))
            {
                g.FillPath(bS, ptS);
                g.DrawPath(pS, ptS);
            }

            // The stage clip is intersected with the canvas clip already set by `OnPaint`, so
            // showcase drawing stays inside both the rounded stage and the area below the header.
            GraphicsState gsStage = g.Save();
            using (GraphicsPath ptClip = ImageEnhancer.CreateRoundedRectangle(rStage, 14))
                g.SetClip(ptClip, CombineMode.Intersect);

            // The dispatch order has to match the order used by GetTabLabel and GetFeatureCardDesc.
            if (activeTab == 0) DrawRoundMorandiLensShowcase(g, rStage, pal);
            else if (activeTab == 1) DrawPinnedWheelZoomShowcase(g, rStage, pal);
            else if (activeTab == 2) DrawQualitySpecimenShowcase(g, rStage, pal);
            else DrawAmberRulerZeroOverlapShowcase(g, rStage, pal);

            g.Restore(gsStage);

            // The footer row sits 14 px under the stage. Play/pause is fixed at 160 px on the left
            // and the manual button at 296 px on the right.
            int footerY = rStage.Bottom + 14;
            rectPlayPauseBtn = new Rectangle(panelMarginX, footerY, 160, footerH);
            Color playBg = hoveredZone == "play" ? ThemeManager.Opaque(pal.CardHoverBg) : Color.FromArgb(241, 245, 249);
            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rectPlayPauseBtn, 9))
            using (SolidBrush b = new SolidBrush(playBg))
            using (Pen p = new Pen(pal.CardBorder, 1.3f))
            {
                g.FillPath(b, pt);
                g.DrawPath(p, pt);
            }
            DrawAutoFitPointLine(g, rectPlayPauseBtn, (isPlaying ? "⏸ " + GetBtnPause() : "▶ " + GetBtnPlay()), 13f, 10.5f, pal.PrimaryText, FontStyle.Bold, StringAlignment.Center);

            // Clicking this button jumps straight to page 2. It shares the "jump" hover zone with
            // the header's jump button.
            rectPage1GoManualBtn = new Rectangle(panelMarginX + panelW - 296, footerY, 296, footerH);
            Color jBg = hoveredZone == "jump" ? Color.FromArgb(186, 230, 253) : Color.FromArgb(224, 242, 254);
            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rectPage1GoManualBtn, 9))
            using (SolidBrush b = new SolidBrush(jBg))
            using (Pen p = new Pen(Color.FromArgb(125, 211, 252), 1.3f))
            {
                g.FillPath(b, pt);
                g.DrawPath(p, pt);
            }
            DrawAutoFitPointLine(g, rectPage1GoManualBtn, "↓ " + GetReadLargeManualBtn(), 13f, 10.5f, Color.FromArgb(3, 105, 161), FontStyle.Bold, StringAlignment.Center);

            // The hint fills the gap between the two footer buttons, with at least 80 px. Its text
            // shrinks and is trimmed with an ellipsis when space is short.
            Rectangle rStageFoot = new Rectangle(rectPlayPauseBtn.Right + 16, footerY, Math.Max(80, rectPage1GoManualBtn.Left - rectPlayPauseBtn.Right - 28), footerH);
            DrawAutoFitPointLine(g, rStageFoot, GetStageFooterHint(), 12.5f, 10f, pal.SecondaryText, FontStyle.Regular, StringAlignment.Near);
        }

        /// <summary>
        /// Draws one line of text vertically centered in `rect`, stepping the font down in 0.6 pt
        /// steps from `maxPt` until it fits within `rect.Width - 8`. Rectangles 10 px wide or less,
        /// or 8 px high or less, are skipped.
        /// </summary>
        private void DrawAutoFitPointLine(Graphics g, Rectangle rect, string text, float maxPt, float minPt, Color color, FontStyle style, StringAlignment align)
        {
            if (rect.Width <= 10 || rect.Height <= 8) return;
            float pt = maxPt;
            // The loop stops once the size is no longer above `minPt`. For 12→10 it measures 12,
            // 11.4, 10.8 and 10.2, and if none fit, it uses about 9.6 unmeasured. Trimming then
            // ends the text with an ellipsis.
            for (; pt > minPt; pt -= 0.6f)
            {
                using (Font f = new Font("Microsoft YaHei UI", pt, style))
                if (g.MeasureString(text, f).Width <= rect.Width - 8f) break;
            }
            // Fonts are created and disposed per call, so every call pays for font creation.
            // Callers may draw many lines per paint.
            using (Font font = new Font("Microsoft YaHei UI", pt, style))
            using (SolidBrush brush = new SolidBrush(color))
            using (StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap) { Alignment = align, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                g.DrawString(text, font, brush, rect, fmt);
            }
        }

        /// <summary>
        /// Draws one feature tile: a rounded card whose fill and border show active and hover
        /// state, a numbered badge, an auto-fit title, and a wrapping description trimmed to the
        /// card.
        /// </summary>
        private void DrawFeatureShowcaseCard(Graphics g, Rectangle rect, int idx, string title, string desc, bool active, bool hovered, SkinThemePalette pal)
        {
            Color tBg = ThemeManager.Opaque(pal.CardBg);
            Color tBgH = ThemeManager.Opaque(pal.CardHoverBg);
            // The active state outranks hover: an active card always gets the fixed highlight
            // color for the current theme darkness, and only inactive cards use the palette's
            // hover color.
            Color cardBg = active ? (pal.IsDarkTheme ? Color.FromArgb(30, 58, 95) : Color.FromArgb(240, 249, 255)) : (hovered ? tBgH : tBg);
            Color cardBorder = active ? Color.FromArgb(2, 132, 199) : (hovered ? Color.FromArgb(148, 163, 184) : pal.CardBorder);

            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rect, 10))
            using (SolidBrush b = new SolidBrush(cardBg))
            using (Pen p = new Pen(cardBorder, active ? 1.8f : 1.1f))
            {
                g.FillPath(b, pt);
                g.DrawPath(p, pt);
            }

            Rectangle rIx = new Rectangle(rect.X + 12, rect.Y + 10, 32, 22);
            Color ixBg = active ? Color.FromArgb(2, 132, 199) : Color.FromArgb(226, 232, 240);
            Color ixFg = active ? Color.White : Color.FromArgb(51, 65, 85);
            using (GraphicsPath ptIx = ImageEnhancer.CreateRoundedRectangle(rIx, 6))
            using (SolidBrush bIx = new SolidBrush(ixBg))
            {
                g.FillPath(bIx, ptIx);
            }
            using (Font fIx = new Font("Microsoft YaHei UI", 9.5f, FontStyle.Bold))
            using (SolidBrush txIx = new SolidBrush(ixFg))
            using(StringFormat fmtIx = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                // The badge number is the one-based index with a leading zero. For example, idx 3
                // shows "04".
                g.DrawString("0" + (idx + 1), fIx, txIx, rIx, fmtIx);
            }

            Color titleColor = active ? (pal.IsDarkTheme ? Color.White : Color.FromArgb(3, 105, 161)) : pal.PrimaryText;
            // The title starts 10 px after the badge and stops 12 px before the card's right edge.
            Rectangle rTitle = new Rectangle(rIx.Right + 10, rect.Y + 8, rect.Width - (rIx.Right - rect.X) - 22, 24);
            DrawAutoFitPointLine(g, rTitle, title, 12.2f, 10f, titleColor, FontStyle.Bold, StringAlignment.Near);

            Rectangle rDesc = new Rectangle(rect.X + 12, rect.Y + 34, rect.Width - 24, rect.Height - 38);
            using (Font fDesc = new Font("Microsoft YaHei UI", 9f, FontStyle.Regular))
            using (SolidBrush bDesc = new SolidBrush(pal.SecondaryText))
            using (StringFormat fmtDesc = new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Near, Trimming = StringTrimming.EllipsisCharacter })
            {
                g.DrawString(desc, fDesc, bDesc, rDesc, fmtDesc);
            }
        }

        /// <summary>
        /// Shows three image modes side by side in equal columns, each with a badge, a specimen and
        /// a caption, plus a pill row at the bottom. The third column's depth value cycles over
        /// time.
        /// </summary>
        private void DrawQualitySpecimenShowcase(Graphics g, Rectangle stage, SkinThemePalette pal)
        {
            int pillsH = 92;
            int marginX = 24;
            int colGap = 16;
            // Three columns share the width left after 24 px margins and two 16 px gaps. For
            // example, a 926 px stage gives (926 - 48 - 32) / 3 = 282 px each.
            int colW = (stage.Width - marginX * 2 - colGap * 2) / 3;
            int colY = stage.Y + 20;
            int colH = stage.Height - pillsH - 42;
            Rectangle rCol1 = new Rectangle(stage.X + marginX, colY, colW, colH);
            Rectangle rCol2 = new Rectangle(stage.X + marginX + colW + colGap, colY, colW, colH);
            Rectangle rCol3 = new Rectangle(stage.X + marginX + (colW + colGap) * 2, colY, colW, colH);

            int[] inkCycle = { 1, 2, 2, 3, 4, 5, 2, 2 };
            // The depth walks through the 8-entry sequence at 1.15 steps per second, about 7 s per
            // full cycle. The same value drives both the column title and the depth demo.
            int inkDepth = inkCycle[(int)(animTimeSec * 1.15f) % inkCycle.Length];
            int specimenTop = 52;
            // The specimen box is at least 120 px tall. With the minimum 310 px stage, `colH` is
            // 176, so the 120 px floor applies.
            int specimenH = Math.Max(120, colH - 128);

            DrawCompareColumnFrame(g, rCol1, "1. " + I18n.T("engine_pixel") + " (10x)", GetPixelEngineDesc(), Color.FromArgb(3, 105, 161), Color.FromArgb(224, 242, 254), pal);
            DrawOpticalSharpSpecimenCard(g, new Rectangle(rCol1.X + 18, rCol1.Y + specimenTop, rCol1.Width - 36, specimenH), pal);

            DrawCompareColumnFrame(g, rCol2, "2. " + I18n.T("engine_crisp"), GetCrispEngineDesc(), Color.FromArgb(6, 95, 70), Color.FromArgb(209, 250, 229), pal);
            DrawCrispHdSpecimenCard(g, new Rectangle(rCol2.X + 18, rCol2.Y + specimenTop, rCol2.Width - 36, specimenH), animTimeSec);

            DrawCompareColumnFrame(g, rCol3, "3. " + I18n.T("engine_ink") + " (" + inkDepth + "/5)", GetInkEngineDesc(inkDepth), Color.FromArgb(180, 83, 9), Color.FromArgb(254, 243, 199), pal);
            DrawInkBoldDepthDemo(g, new Rectangle(rCol3.X + 18, rCol3.Y + specimenTop, rCol3.Width - 36, specimenH), inkDepth);

            DrawThreeStagePills(g, stage, pal, "1. " + I18n.T("engine_pixel") + " →", GetEngineCyclePillDesc(0), "2. " + I18n.T("engine_crisp") + " →", GetEngineCyclePillDesc(1), "3. " + I18n.T("engine_ink") + " (1~5)", GetEngineCyclePillDesc(2));
        }

        /// <summary>
        /// Draws a comparison column: a rounded frame, a colored title badge, and a wrapped caption
        /// pinned 68 px above the column bottom.
        /// </summary>
        private void DrawCompareColumnFrame(Graphics g, Rectangle r, string title, string sub, Color badgeFg, Color badgeBg, SkinThemePalette pal)
        {
            Color colBg = pal.IsDarkTheme ? Color.FromArgb(30, 41, 59) : Color.FromArgb(248, 250, 252);
            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(r, 12))
            using (SolidBrush b = new SolidBrush(colBg))
            using (Pen p = new Pen(pal.CardBorder, 1.3f))
            {
                g.FillPath(b, pt);
                g.DrawPath(p, pt);
            }
            Rectangle rBg = new Rectangle(r.X + 14, r.Y + 12, r.Width - 28, 32);
            using (GraphicsPath ptB = ImageEnhancer.CreateRoundedRectangle(rBg, 8))
            using (SolidBrush bB = new SolidBrush(badgeBg))
            {
                g.FillPath(bB, ptB);
            }
            DrawAutoFitPointLine(g, new Rectangle(rBg.X + 10, rBg.Y, rBg.Width - 20, rBg.Height), title, 13.5f, 10.5f, badgeFg, FontStyle.Bold, StringAlignment.Near);
            using (Font fSub = new Font("Microsoft YaHei UI", 12f, FontStyle.Regular))
            using (SolidBrush bSub = new SolidBrush(pal.SecondaryText))
            {
                // The caption box is a fixed 60 px tall at the bottom, so longer text is cut off
                // by the box.
                g.DrawString(sub, fSub, bSub, new RectangleF(r.X + 16, r.Bottom - 68, r.Width - 32, 60f));
            }
        }

        /// <summary>
        /// Draws a white card with sample text on the left and a coarse cell grid on the right.
        /// Cells matching '#' in the pattern are filled, and every cell gets a light outline.
        /// </summary>
        private void DrawOpticalSharpSpecimenCard(Graphics g, Rectangle box, SkinThemePalette pal)
        {
            using (SolidBrush bB = new SolidBrush(Color.White))
            using (Pen pB = new Pen(pal.CardBorder, 1.2f))
            {
                g.FillRectangle(bB, box);
                g.DrawRectangle(pB, box);
            }

            // The text side takes 56% of the card width, and the grid gets the remainder minus
            // padding.
            int glyphW = (int)(box.Width * 0.56);
            Rectangle rtGlyphs = new Rectangle(box.X + 12, box.Y + 10, glyphW - 14, box.Height - 20);
            Rectangle rtPixelGrid = new Rectangle(box.X + glyphW + 4, box.Y + 12, box.Width - glyphW - 16, box.Height - 24);

            using (Font fC = new Font("Microsoft YaHei UI", 22f, FontStyle.Bold))
            using (Font fLabel = new Font("Consolas", 13.5f, FontStyle.Bold))
            {
                using (SolidBrush bC = new SolidBrush(Color.FromArgb(15, 23, 42)))
                using (SolidBrush bP = new SolidBrush(Color.FromArgb(3, 105, 161)))
                {
                    g.DrawString("永 Aa", fC, bC, rtGlyphs.X, rtGlyphs.Y + 8);
                    g.DrawString("10x PIXEL", fLabel, bP, rtGlyphs.X + 2, rtGlyphs.Bottom - 36);
                }
            }

            // The cell size fits about 9 columns and 8 rows, clamped to 7..12 px. The leftover
            // space is split evenly so the grid is centered.
            int gridSize = Math.Max(7, Math.Min(12, Math.Min(rtPixelGrid.Width / 9, rtPixelGrid.Height / 8)));
            int gridCols = rtPixelGrid.Width / gridSize;
            int gridRows = rtPixelGrid.Height / gridSize;
            int gx0 = rtPixelGrid.X + (rtPixelGrid.Width - gridCols * gridSize) / 2;
            int gy0 = rtPixelGrid.Y + (rtPixelGrid.Height - gridRows * gridSize) / 2;

            // The pattern is 8 columns by 6 rows and is placed centered in the grid by the offsets
            // below. Cells outside it are drawn empty.
            string[] matrix = { "...##...", "..####..", ".##..##.", ".######.", ".##..##.", ".##..##." };
            int letOx = Math.Max(0, (gridCols - 8) / 2);
            int letOy = Math.Max(0, (gridRows - 6) / 2);

            // For example, a 14-column grid gives offset (14 - 8) / 2 = 3, so pattern column 0
            // lands in grid column 3.
            for (int yy = 0; yy < gridRows; yy++)
            for (int xx = 0; xx < gridCols; xx++)
            {
                int mRow = yy - letOy; int mCol = xx - letOx;
                // The bounds checks let grid cells outside the pattern read as unfilled instead of
                // indexing past the arrays.
                bool hit = mRow >= 0 && mRow < matrix.Length && mCol >= 0 && mCol < matrix[mRow].Length && matrix[mRow][mCol] == '#';
                Rectangle rPx = new Rectangle(gx0 + xx * gridSize, gy0 + yy * gridSize, gridSize, gridSize);
                if (hit)
                {
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(15, 23, 42)))
                        g.FillRectangle(b, rPx);
                }
                using (Pen p = new Pen(Color.FromArgb(226, 232, 240), 1f))
                {
                    g.DrawRectangle(p, rPx);
                }
            }
        }

        /// <summary>
        /// Draws a gradient card with a sliding circle, two layered polygons and a caption. Only
        /// the circle moves, driven by `sec`.
        /// </summary>
        private void DrawCrispHdSpecimenCard(Graphics g, Rectangle box, float sec)
        {
            using (LinearGradientBrush bg = new LinearGradientBrush(box, Color.FromArgb(240, 249, 255), Color.FromArgb(224, 242, 254), LinearGradientMode.ForwardDiagonal))
            using (Pen pBg = new Pen(Color.FromArgb(147, 197, 253), 1.3f))
            {
                g.FillRectangle(bg, box);
                g.DrawRectangle(pBg, box);
            }

            // The sine swings ±10. The circle uses half of that, so it drifts ±5 px horizontally
            // about every 4.5 s.
            float shift = (float)(Math.Sin(sec * 1.4f) * 10f);
            using (SolidBrush b1 = new SolidBrush(Color.FromArgb(167, 243, 208)))
            using (SolidBrush b2 = new SolidBrush(Color.FromArgb(110, 231, 183)))
            using (SolidBrush b3 = new SolidBrush(Color.FromArgb(245, 158, 11)))
            {
                // The circle diameter is a third of the box height, capped at 40 px, and it sits
                // 24 px in from the right edge.
                int r = Math.Min(40, box.Height / 3);
                g.FillEllipse(b3, box.Right - r - 24 + shift * 0.5f, box.Y + 18, r, r);
                PointF[] p1 = { new PointF(box.X + 2, box.Bottom - 2), new PointF(box.X + box.Width * 0.30f, box.Bottom - box.Height * 0.45f), new PointF(box.X + box.Width * 0.62f, box.Bottom - box.Height * 0.18f), new PointF(box.Right - 2, box.Bottom - box.Height * 0.38f), new PointF(box.Right - 2, box.Bottom - 2) };
                PointF[] p2 = { new PointF(box.X + 2, box.Bottom - 2), new PointF(box.X + box.Width * 0.18f, box.Bottom - box.Height * 0.28f), new PointF(box.X + box.Width * 0.52f, box.Bottom - box.Height * 0.42f), new PointF(box.Right - 2, box.Bottom - 16), new PointF(box.Right - 2, box.Bottom - 2) };
                g.FillPolygon(b1, p1);
                g.FillPolygon(b2, p2);
            }

            using (Font fT = new Font("Georgia", 18f, FontStyle.Bold))
            using (SolidBrush bT = new SolidBrush(Color.FromArgb(15, 23, 42)))
            {
                g.DrawString("Smooth HD", fT, bT, box.X + 16, box.Y + 16);
            }
        }

        /// <summary>
        /// Draws text whose size, opacity and weight grow with `depth`, plus a five-segment meter
        /// with the first `depth` segments lit.
        /// </summary>
        private void DrawInkBoldDepthDemo(Graphics g, Rectangle box, int depth)
        {
            using (SolidBrush bB = new SolidBrush(Color.White))
            using (Pen pB = new Pen(Color.FromArgb(203, 213, 225), 1.3f))
            {
                g.FillRectangle(bB, box);
                g.DrawRectangle(pB, box);
            }

            // For example, depth 1 gives 15.05 pt at alpha 187, and depth 5 gives 17.25 pt at
            // alpha 255. The `Math.Min` keeps alpha valid if depth ever went above 5.
            float inkPt = 14.5f + depth * 0.55f;
            int inkAlpha = Math.Min(255, 170 + depth * 17);
            // Depth 1 draws regular weight and depth 2 and up draw bold, so the jump from 1 to 2
            // is the most visible change.
            FontStyle inkStyle = depth < 2 ? FontStyle.Regular : FontStyle.Bold;
            using (Font fInk = new Font("Microsoft YaHei UI", inkPt, inkStyle))
            using (SolidBrush bInk = new SolidBrush(Color.FromArgb(inkAlpha, 15, 23, 42)))
            {
                g.DrawString("ClearRead 2.0", fInk, bInk, box.X + 16, box.Y + 12);
                g.DrawString(GetSampleSharpSentence(), fInk, bInk, box.X + 16, box.Y + 46);
            }

            Rectangle rTrack = new Rectangle(box.X + 14, box.Bottom - 36, box.Width - 28, 26);
            using (GraphicsPath ptTrack = ImageEnhancer.CreateRoundedRectangle(rTrack, 6))
            using (SolidBrush bTrack = new SolidBrush(Color.FromArgb(241, 245, 249)))
            {
                g.FillPath(bTrack, ptTrack);
            }
            // Five equal segments share the track width minus 16 px, each at least 8 px. Lit
            // segments use a different color when depth is exactly 2.
            for (int step = 1; step <= 5; step++)
            {
                int segW = (rTrack.Width - 16) / 5;
                Rectangle rSeg = new Rectangle(rTrack.X + 8 + (step - 1) * segW + 3, rTrack.Y + 5, Math.Max(8, segW - 6), 16);
                bool lit = step <= depth;
                Color segColor = lit ? (depth == 2 ? Color.FromArgb(56, 189, 248) : Color.FromArgb(147, 197, 253)) : Color.FromArgb(226, 232, 240);
                using (GraphicsPath ptSeg = ImageEnhancer.CreateRoundedRectangle(rSeg, 4))
                using (SolidBrush bSeg = new SolidBrush(segColor))
                {
                    g.FillPath(bSeg, ptSeg);
                }
            }
        }

        /// <summary>
        /// Animates a round lens gliding over a sample document. The lens shows a highlighted band
        /// and text, and its rim color cycles through seven skins, with matching dots showing which
        /// is current. Three pills follow at the bottom.
        /// </summary>
        private void DrawRoundMorandiLensShowcase(Graphics g, Rectangle stage, SkinThemePalette pal)
        {
            int pillsH = 92;
            Rectangle docStage = new Rectangle(stage.X + 24, stage.Y + 20, stage.Width - 48, stage.Height - pillsH - 42);
            Color docBg = pal.IsDarkTheme ? Color.FromArgb(24, 34, 52) : Color.FromArgb(248, 250, 252);
            Color inkColor = pal.IsDarkTheme ? Color.White : Color.FromArgb(15, 23, 42);
            using (GraphicsPath ptD = ImageEnhancer.CreateRoundedRectangle(docStage, 12))
            using (SolidBrush bD = new SolidBrush(docBg))
            using (Pen pD = new Pen(pal.CardBorder, 1.3f))
            {
                g.FillPath(bD, ptD);
                g.DrawPath(pD, ptD);
            }

            using (Font fHead = new Font("Microsoft YaHei UI", 14f, FontStyle.Bold))
            using (Font fLine = new Font("Microsoft YaHei UI", 11.5f, FontStyle.Regular))
            using (SolidBrush bHead = new SolidBrush(pal.PrimaryText))
            using (SolidBrush bLine = new SolidBrush(pal.SecondaryText))
            {
                g.DrawString(GetSimDocHeading(), fHead, bHead, docStage.X + 26, docStage.Y + 18);
                // Up to six sample lines share the space under the heading, at least 26 px apart.
                int lineStep = Math.Max(26, (docStage.Height - 72) / 6);
                for (int i = 0; i < 6; i++)
                {
                    int lineY = docStage.Y + 54 + i * lineStep;
                    // A line is skipped, along with all after it, once it would end within 8 px of
                    // the document bottom, so short stages show fewer lines.
                    if (lineY + 24 > docStage.Bottom - 8) break;
                    g.DrawString(GetSimDocLine(i), fLine, bLine, new RectangleF(docStage.X + 26, lineY, docStage.Width - 52, 24f));
                }
            }

            // The lens path repeats every 7 s. `phase` runs 0..1 over that cycle.
            float cycleSec = animTimeSec % 7f;
            float phase = cycleSec / 7f;
            // The lens diameter follows the document height minus 24, kept between 180 and 264 px.
            int lensD = Math.Max(180, Math.Min(264, docStage.Height - 24));
            // The horizontal sine runs at the base rate and the vertical one at twice that,
            // tracing a figure-eight. The sway is 42% of the spare width, up to 260 px, and the
            // vertical bob is up to 24 px.
            float lensCx = docStage.X + docStage.Width * 0.5f + (float)Math.Sin(phase * Math.PI * 2) * Math.Min(260f, (docStage.Width - lensD) * 0.42f);
            float lensCy = docStage.Y + docStage.Height * 0.5f + (float)Math.Sin(phase * Math.PI * 4) * Math.Min(24f, (docStage.Height - lensD) * 0.25f);

            LensSkin[] skins = { LensSkin.CyberPurple, LensSkin.ElectricBlue, LensSkin.ForestGreen, LensSkin.WarmCoral, LensSkin.AmberGold, LensSkin.PureWhite, LensSkin.ObsidianGray };
            // Skins change every 1.8 s, so all seven pass in 12.6 s. The same index highlights the
            // matching dot below.
            int skinIdx = (int)(animTimeSec / 1.8f) % skins.Length;
            Color rimOuter, rimInner;
            ImageEnhancer.GetSkinColors(skins[skinIdx], out rimOuter, out rimInner);

            RectangleF rLens = new RectangleF(lensCx - lensD / 2f, lensCy - lensD / 2f, lensD, lensD);
            // A faint shadow ellipse is offset right and down before the lens is drawn over it.
            using (SolidBrush bShadow = new SolidBrush(Color.FromArgb(32, 15, 23, 42)))
            {
                g.FillEllipse(bShadow, rLens.X + 4f, rLens.Y + 6f, rLens.Width, rLens.Height);
            }

            // The lens interior is clipped to an ellipse inset by 4 px, so the band, text and
            // glare stay inside the rim.
            GraphicsState gsLens = g.Save();
            using (GraphicsPath ptLens = new GraphicsPath())
            {
                ptLens.AddEllipse(rLens.X + 4f, rLens.Y + 4f, rLens.Width - 8f, rLens.Height - 8f);
                g.SetClip(ptLens, CombineMode.Intersect);
            }
            using (SolidBrush bLens = new SolidBrush(pal.IsDarkTheme ? Color.FromArgb(30, 41, 59) : Color.White))
            {
                g.FillEllipse(bLens, rLens);
            }

            // The highlighted band is 54 px tall, centered on the lens center, and inset 8 px from
            // the sides.
            RectangleF rBand = new RectangleF(rLens.X + 8f, lensCy - 26f, rLens.Width - 16f, 54f);
            using (SolidBrush bBand = new SolidBrush(Color.FromArgb(48, 245, 158, 11)))
            using (Pen pBand = new Pen(Color.FromArgb(200, 245, 158, 11), 1.6f))
            {
                g.FillRectangle(bBand, rBand);
                g.DrawLine(pBand, rBand.Left, rBand.Top, rBand.Right, rBand.Top);
                g.DrawLine(pBand, rBand.Left, rBand.Bottom, rBand.Right, rBand.Bottom);
            }

            using (Font fMain = new Font("Microsoft YaHei UI", 19f, FontStyle.Bold))
            using (Font fSub = new Font("Segoe UI", 14.5f, FontStyle.Bold))
            using (SolidBrush bMain = new SolidBrush(inkColor))
            using (SolidBrush bSub = new SolidBrush(Color.FromArgb(3, 105, 161)))
            using (StringFormat fmtLens = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(GetRoundLensZoomMainText(), fMain, bMain, rBand, fmtLens);
                g.DrawString("ClearRead Optical 10x", fSub, bSub, new RectangleF(rLens.X + 10f, lensCy + 32f, rLens.Width - 20f, 34f), fmtLens);
            }

            RectangleF rBadge = new RectangleF(lensCx - 72f, rLens.Y + 18f, 144f, 24f);
            using (GraphicsPath ptBadge = ImageEnhancer.CreateTrueCapsule(rBadge))
            using (SolidBrush bBadge = new SolidBrush(Color.FromArgb(224, 242, 254)))
            using (Pen pBadge = new Pen(Color.FromArgb(125, 211, 252), 1.1f))
            {
                g.FillPath(bBadge, ptBadge);
                g.DrawPath(pBadge, ptBadge);
            }
            DrawAutoFitPointLine(g, Rectangle.Round(rBadge), "Ultra · 10x Round", 10.5f, 8.5f, Color.FromArgb(3, 105, 161), FontStyle.Bold, StringAlignment.Center);

            using (Pen pGlare = new Pen(Color.FromArgb(120, 255, 255, 255), 3f))
            {
                pGlare.StartCap = LineCap.Round;
                pGlare.EndCap = LineCap.Round;
                g.DrawArc(pGlare, rLens.X + 20f, rLens.Y + 14f, rLens.Width - 40f, rLens.Height * 0.45f, 200f, 105f);
            }
            // The clip is restored before the rims are stroked, so the 6 px outer rim is not cut
            // off by the interior clip.
            g.Restore(gsLens);

            using (Pen pRimOuter = new Pen(rimOuter, 6f))
            using (Pen pRimInner = new Pen(rimInner, 2f))
            {
                g.DrawEllipse(pRimOuter, rLens);
                g.DrawEllipse(pRimInner, rLens.X + 3.5f, rLens.Y + 3.5f, rLens.Width - 7f, rLens.Height - 7f);
            }

            // Draws one dot per skin, 24 px apart, along the document's bottom-left. The current
            // skin gets a thicker blue outline.
            int dotsX = docStage.X + 24;
            int dotsY = docStage.Bottom - 26;
            for (int k = 0; k < skins.Length; k++)
            {
                Color dotOuter, dotInner;
                ImageEnhancer.GetSkinColors(skins[k], out dotOuter, out dotInner);
                Rectangle rDot = new Rectangle(dotsX + k * 24, dotsY, 16, 16);
                using (SolidBrush bDot = new SolidBrush(dotOuter))
                using (Pen pDot = new Pen(k == skinIdx ? Color.FromArgb(3, 105, 161) : Color.FromArgb(148, 163, 184), k == skinIdx ? 2.2f : 1f))
                {
                    g.FillEllipse(bDot, rDot);
                    g.DrawEllipse(pDot, rDot);
                }
            }

            DrawThreeStagePills(g, stage, pal, GetTabRoundPillTitle(0), GetTabRoundPillDesc(0), GetTabRoundPillTitle(1), GetTabRoundPillDesc(1), GetTabRoundPillTitle(2), GetTabRoundPillDesc(2));
        }

        /// <summary>
        /// Shows a reading-guide demo: four sample lines with one focus line drawn larger over a
        /// translucent band. Every 3.5 s it alternates to a mode that also dims the other lines.
        /// </summary>
        private void DrawAmberRulerZeroOverlapShowcase(Graphics g, Rectangle stage, SkinThemePalette pal)
        {
            int pillsH = 92;
            Rectangle docStage = new Rectangle(stage.X + 24, stage.Y + 20, stage.Width - 48, stage.Height - pillsH - 42);
            Color docBg = pal.IsDarkTheme ? Color.FromArgb(24, 34, 52) : Color.White;
            Color inkColor = pal.IsDarkTheme ? Color.White : Color.FromArgb(15, 23, 42);
            using (GraphicsPath ptD = ImageEnhancer.CreateRoundedRectangle(docStage, 14))
            using (SolidBrush bD = new SolidBrush(docBg))
            using (Pen pD = new Pen(Color.FromArgb(134, 239, 172), 4f))
            using (Pen pD2 = new Pen(pal.CardBorder, 1f))
            {
                g.FillPath(bD, ptD);
                g.DrawPath(pD, ptD);
                g.DrawPath(pD2, ptD);
            }

            // The dim mode is on during every odd 3.5 s interval, so each mode shows for 3.5 s.
            bool spotlight = ((int)(animTimeSec / 3.5f)) % 2 == 1;
            Rectangle rBadge = new Rectangle(docStage.X + 18, docStage.Y + 14, Math.Min(docStage.Width - 36, 420), 28);
            using (GraphicsPath ptBadge = ImageEnhancer.CreateRoundedRectangle(rBadge, 7))
            using (SolidBrush bBadge = new SolidBrush(Color.FromArgb(224, 242, 254)))
            using (Pen pBadge = new Pen(Color.FromArgb(125, 211, 252), 1.1f))
            {
                g.FillPath(bBadge, ptBadge);
                g.DrawPath(pBadge, ptBadge);
            }
            DrawAutoFitPointLine(g, rBadge, GetRulerModeBadge(spotlight), 11.5f, 9f, Color.FromArgb(3, 105, 161), FontStyle.Bold, StringAlignment.Center);

            int linesTop = docStage.Y + 56;
            int linesH = Math.Max(140, docStage.Bottom - linesTop - 16);
            // The four lines split the space under the badge, which is at least 140 px, so each
            // line slot is at least 35 px.
            int lineH = linesH / 4;
            int focusIdx = ((int)(animTimeSec * 0.85f)) % 4;

            for (int i = 0; i < 4; i++)
            {
                // The focus line is skipped here and redrawn later at a larger size on top of the
                // band, so it is never drawn twice.
                if (i == focusIdx) continue;
                Rectangle rLine = new Rectangle(docStage.X + 26, linesTop + i * lineH + 4, docStage.Width - 52, lineH - 8);
                using (Font fT = new Font("Microsoft YaHei UI", 13f, FontStyle.Regular))
                using (SolidBrush bT = new SolidBrush(pal.SecondaryText))
                using (StringFormat fmtLine = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                {
                    g.DrawString(GetSimRulerLine(i), fT, bT, rLine, fmtLine);
                }
                // In dim mode, each non-focus line gets a dark overlay, stronger on dark themes,
                // reaching 6 px past the text on both sides.
                if (spotlight)
                {
                    using (SolidBrush bDim = new SolidBrush(Color.FromArgb(pal.IsDarkTheme ? 105 : 42, 15, 23, 42)))
                        g.FillRectangle(bDim, rLine.X - 6, rLine.Y, rLine.Width + 12, rLine.Height);
                }
            }

            // The band is painted before the focus text, so the text stays fully visible on top of
            // the translucent fill.
            Rectangle rRuler = new Rectangle(docStage.X + 22, linesTop + focusIdx * lineH + 2, docStage.Width - 44, lineH - 4);
            using (SolidBrush bR = new SolidBrush(Color.FromArgb(50, 245, 158, 11)))
            using (Pen pR = new Pen(Color.FromArgb(225, 245, 158, 11), 2f))
            {
                g.FillRectangle(bR, rRuler);
                g.DrawLine(pR, rRuler.Left, rRuler.Top, rRuler.Right, rRuler.Top);
                g.DrawLine(pR, rRuler.Left, rRuler.Bottom, rRuler.Right, rRuler.Bottom);
            }
            // The focus text is inset 12 px inside the band and shrinks from 17.5 pt toward 12 pt
            // to fit.
            Rectangle rInside = new Rectangle(rRuler.X + 12, rRuler.Y + 2, rRuler.Width - 24, rRuler.Height - 4);
            DrawAutoFitPointLine(g, rInside, GetSimRulerLine(focusIdx), 17.5f, 12f, inkColor, FontStyle.Bold, StringAlignment.Near);

            DrawThreeStagePills(g, stage, pal, GetRulerPillTitle(0), GetRulerPillDesc(0), GetRulerPillTitle(1), GetRulerPillDesc(1), GetRulerPillTitle(2), GetRulerPillDesc(2));
        }

        /// <summary>
        /// Shows a zoom demo: a pinned frame whose center text grows and shrinks with an animated
        /// zoom value, and a side panel with that value as a number, a fill bar and a mouse with a
        /// bobbing wheel.
        /// </summary>
        private void DrawPinnedWheelZoomShowcase(Graphics g, Rectangle stage, SkinThemePalette pal)
        {
            int pillsH = 92;
            Rectangle docStage = new Rectangle(stage.X + 24, stage.Y + 20, stage.Width - 48, stage.Height - pillsH - 42);
            Color docBg = pal.IsDarkTheme ? Color.FromArgb(24, 34, 52) : Color.White;
            Color inkColor = pal.IsDarkTheme ? Color.White : Color.FromArgb(15, 23, 42);
            float cycleSec = animTimeSec % 6f;
            // Zoom eases on a cosine over 6 s from 1.2 up to 10.0 and back. For example, at 1.5 s,
            // cos(π/2) = 0, so zoom = 1.2 + 0.5 × 8.8 = 5.6.
            float animZoom = 1.2f + (float)(0.5 - 0.5 * Math.Cos(cycleSec / 6f * Math.PI * 2)) * 8.8f;
            // The frame takes 66% of the width. The meter gets the rest after a 16 px gap.
            int leftW = (int)(docStage.Width * 0.66);

            Rectangle rLeft = new Rectangle(docStage.X, docStage.Y, leftW, docStage.Height);
            using (GraphicsPath ptL = ImageEnhancer.CreateRoundedRectangle(rLeft, 14))
            using (SolidBrush bL = new SolidBrush(docBg))
            using (Pen pL = new Pen(Color.FromArgb(147, 197, 253), 4f))
            {
                g.FillPath(bL, ptL);
                g.DrawPath(pL, ptL);
            }

            Rectangle rBadge = new Rectangle(rLeft.X + 16, rLeft.Y + 14, Math.Min(rLeft.Width - 32, 410), 28);
            using (GraphicsPath ptBadge = ImageEnhancer.CreateRoundedRectangle(rBadge, 7))
            using (SolidBrush bBadge = new SolidBrush(Color.FromArgb(224, 242, 254)))
            using (Pen pBadge = new Pen(Color.FromArgb(125, 211, 252), 1.1f))
            {
                g.FillPath(bBadge, ptBadge);
                g.DrawPath(pBadge, ptBadge);
            }
            DrawAutoFitPointLine(g, rBadge, GetPinnedBadgeText(animZoom), 11.5f, 9f, Color.FromArgb(3, 105, 161), FontStyle.Bold, StringAlignment.Center);

            GraphicsState gsView = g.Save();
            Rectangle rView = new Rectangle(rLeft.X + 16, rLeft.Y + 52, rLeft.Width - 32, rLeft.Height - 68);
            g.SetClip(rView, CombineMode.Intersect);
            // The live text maps the zoom range onto 13.5..29.5 pt. At 5.6x it is 13.5 + 0.5 × 16
            // = 21.5 pt, and the clip keeps larger text inside the frame view.
            float livePt = 13.5f + (animZoom - 1.2f) / 8.8f * 16f;
            using (Font fLive = new Font("Microsoft YaHei UI", livePt, FontStyle.Bold))
            using (SolidBrush bLive = new SolidBrush(inkColor))
            using (StringFormat fmtLive = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawString(GetPinnedZoomLiveWord(), fLive, bLive, rView, fmtLive);
            }
            g.Restore(gsView);

            // The meter column fills the space right of the frame, with the same height as the
            // document area.
            Rectangle rMeter = new Rectangle(rLeft.Right + 16, docStage.Y, docStage.Width - leftW - 16, docStage.Height);
            using (GraphicsPath ptM = ImageEnhancer.CreateRoundedRectangle(rMeter, 14))
            using (SolidBrush bM = new SolidBrush(Color.FromArgb(248, 250, 252)))
            using (Pen pM = new Pen(pal.CardBorder, 1.3f))
            {
                g.FillPath(bM, ptM);
                g.DrawPath(pM, ptM);
            }
            DrawAutoFitPointLine(g, new Rectangle(rMeter.X + 14, rMeter.Y + 14, rMeter.Width - 28, 30), GetWheelMeterTitle(), 13.5f, 10.5f, Color.FromArgb(15, 23, 42), FontStyle.Bold, StringAlignment.Center);
            DrawAutoFitPointLine(g, new Rectangle(rMeter.X + 14, rMeter.Y + 50, rMeter.Width - 28, 46), string.Format("{0:0.0}x", animZoom), 24f, 16f, Color.FromArgb(3, 105, 161), FontStyle.Bold, StringAlignment.Center);

            int barX = rMeter.X + 32;
            int barW = Math.Max(24, rMeter.Width - 64);
            int barY = rMeter.Y + 108;
            int barH = 14;
            Rectangle rBar = new Rectangle(barX, barY, barW, barH);
            using (GraphicsPath ptBar = ImageEnhancer.CreateTrueCapsule(rBar))
            using (SolidBrush bBar = new SolidBrush(Color.FromArgb(226, 232, 240)))
            {
                g.FillPath(bBar, ptBar);
            }
            float fillRatio = (animZoom - 1.2f) / 8.8f;
            // The fill width follows the same normalized zoom as the text size. A 14 px minimum
            // keeps the capsule drawable at 1.2x.
            int fillW = Math.Max(14, (int)(barW * fillRatio));
            using (GraphicsPath ptFill = ImageEnhancer.CreateTrueCapsule(new Rectangle(barX, barY, fillW, barH)))
            using (SolidBrush bFill = new SolidBrush(Color.FromArgb(56, 189, 248)))
            {
                g.FillPath(bFill, ptFill);
            }

            int mouseW = 48;
            int mouseH = 72;
            int mouseX = rMeter.X + (rMeter.Width - mouseW) / 2;
            int mouseY = barY + 30;
            Rectangle rMouse = new Rectangle(mouseX, mouseY, mouseW, mouseH);
            using (GraphicsPath ptMouse = ImageEnhancer.CreateRoundedRectangle(rMouse, 20))
            using (SolidBrush bMouse = new SolidBrush(Color.White))
            using (Pen pMouse = new Pen(Color.FromArgb(148, 163, 184), 2f))
            {
                g.FillPath(bMouse, ptMouse);
                g.DrawPath(pMouse, ptMouse);
            }
            // The wheel bobs ±3 px at 6 radians per second, about once a second, independent of
            // the zoom cycle.
            float wheelBob = (float)Math.Sin(animTimeSec * 6f) * 3f;
            Rectangle rWheel = new Rectangle(mouseX + mouseW / 2 - 5, (int)(mouseY + 14 + wheelBob), 10, 18);
            using (GraphicsPath ptWheel = ImageEnhancer.CreateTrueCapsule(rWheel))
            using (SolidBrush bWheel = new SolidBrush(Color.FromArgb(3, 105, 161)))
            {
                g.FillPath(bWheel, ptWheel);
            }

            DrawThreeStagePills(g, stage, pal, GetPinnedPillTitle(0), GetPinnedPillDesc(0), GetPinnedPillTitle(1), GetPinnedPillDesc(1), GetPinnedPillTitle(2), GetPinnedPillDesc(2));
        }

        /// <summary>
        /// Draws three equal pills along the bottom of a stage, each with an auto-fit title and a
        /// wrapped description. Callers pass exactly three title/description pairs.
        /// </summary>
        private void DrawThreeStagePills(Graphics g, Rectangle stage, SkinThemePalette pal, string t1, string d1, string t2, string d2, string t3, string d3)
        {
            int marginX = 24;
            int pillGap = 14;
            // The width is split after 24 px margins and two 14 px gaps. For example, a 926 px
            // stage gives (926 - 48 - 28) / 3 = 283 px per pill.
            int pillW = (stage.Width - marginX * 2 - pillGap * 2) / 3;
            int pillH = 86;
            // The pills end 14 px above the stage bottom. The showcases size their upper area as
            // stage height minus 134, which ends 114 px above the bottom, leaving a 14 px gap over
            // the pills.
            int pillY = stage.Bottom - pillH - 14;
            string[] titles = { t1, t2, t3 };
            string[] descs = { d1, d2, d3 };
            Color pillBg = pal.IsDarkTheme ? Color.FromArgb(51, 65, 85) : Color.FromArgb(241, 245, 249);

            for (int i = 0; i < 3; i++)
            {
                Rectangle rPill = new Rectangle(stage.X + marginX + i * (pillW + pillGap), pillY, pillW, pillH);
                using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rPill, 10))
                using (SolidBrush b = new SolidBrush(pillBg))
                using (Pen p = new Pen(pal.CardBorder, 1.1f))
                {
                    g.FillPath(b, pt);
                    g.DrawPath(p, pt);
                }
                DrawAutoFitPointLine(g, new Rectangle(rPill.X + 12, rPill.Y + 8, rPill.Width - 24, 24), titles[i], 13f, 10.2f, pal.PrimaryText, FontStyle.Bold, StringAlignment.Near);
                using (Font fD = new Font("Microsoft YaHei UI", 11.2f, FontStyle.Regular))
                using (SolidBrush bD = new SolidBrush(pal.SecondaryText))
                {
                    g.DrawString(descs[i], fD, bD, new RectangleF(rPill.X + 12, rPill.Y + 34, rPill.Width - 24, pillH - 40));
                }
            }
        }

        /// <summary>
        /// Lays out page 2 from `startY` downward: a divider, a heading with a back-to-demo button,
        /// one card per manual section sized to its text, and a site footer card. Returns the y
        /// just past the content, which `OnPaint` uses to size the scroll range.
        /// </summary>
        private int DrawPage2LargePrintManual(Graphics g, int startY, SkinThemePalette pal)
        {
            int panelMarginX = 32;
            int panelW = ClientSize.Width - panelMarginX * 2 - 10;
            Color tBg = ThemeManager.Opaque(pal.CardBg);
            // `currentY` is the running layout cursor. Each block draws at it and then moves it
            // down by its own height plus spacing.
            int currentY = startY + 14;

            using (Pen pS = new Pen(pal.CardBorder, 1.6f))
                g.DrawLine(pS, panelMarginX, currentY, panelMarginX + panelW, currentY);
            currentY += 22;

            // The back button sits at the right end of the heading row. Clicking it sets the
            // scroll target to 0.
            rectBackTopBtn = new Rectangle(panelMarginX + panelW - 196, currentY, 196, 42);
            Color backBg = hoveredZone == "top" ? ThemeManager.Opaque(pal.CardHoverBg) : tBg;
            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rectBackTopBtn, 9))
            using (SolidBrush bb = new SolidBrush(backBg))
            using (Pen pp = new Pen(pal.CardBorder, 1.3f))
            {
                g.FillPath(bb, pt);
                g.DrawPath(pp, pt);
            }
            DrawAutoFitPointLine(g, rectBackTopBtn, "↑ " + GetBtnDemoLabel(), 12.5f, 10.5f, pal.PrimaryText, FontStyle.Bold, StringAlignment.Center);

            // The heading takes the width left of the button, at least 220 px, and shrinks from 22
            // pt toward 15 pt.
            Rectangle titleR = new Rectangle(panelMarginX, currentY, Math.Max(220, rectBackTopBtn.Left - panelMarginX - 16), 44);
            DrawAutoFitPointLine(g, titleR, GetPage2Heading(), 22f, 15f, pal.PrimaryText, FontStyle.Bold, StringAlignment.Near);
            currentY += 58;

            // Each section is a [title, body] pair. Only indexes 0 and 1 are read, and the body
            // may hold "\n" for separate bullet lines.
            string[][] secs = GetManualSections();
            for (int i = 0; i < secs.Length; i++)
            {
                string title = secs[i][0]; string txt = secs[i][1];
                using (Font fB = new Font("Microsoft YaHei UI", 13.8f, FontStyle.Regular))
                using (Font fTitle = new Font("Microsoft YaHei UI", 16.5f, FontStyle.Bold))
                {
                    // The body is measured wrapped at `panelW - 52`. The card height is that plus
                    // 74 px for the title and padding, and at least 112 px. For example, 150 px of
                    // text gives a 224 px card.
                    SizeF szB = g.MeasureString(txt, fB, panelW - 52);
                    int dynH = Math.Max(112, (int)Math.Ceiling(szB.Height) + 74);
                    Rectangle rSec = new Rectangle(panelMarginX, currentY, panelW, dynH);
                    using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rSec, 13))
                    using (SolidBrush bs = new SolidBrush(tBg))
                    using (Pen pp = new Pen(pal.CardBorder, 1.3f))
                    {
                        g.FillPath(bs, pt);
                        g.DrawPath(pp, pt);
                    }
                    using (SolidBrush bBar = new SolidBrush(Color.FromArgb(56, 189, 248)))
                    {
                        g.FillRectangle(bBar, rSec.X + 10, rSec.Y + 16, 6, rSec.Height - 32);
                    }
                    using (SolidBrush bTtl = new SolidBrush(pal.PrimaryText))
                    using (SolidBrush bBdy = new SolidBrush(pal.SecondaryText))
                    {
                        g.DrawString(title, fTitle, bTtl, new RectangleF(rSec.X + 28, rSec.Y + 14, panelW - 44, 34));
                        g.DrawString(txt, fB, bBdy, new RectangleF(rSec.X + 28, rSec.Y + 52, panelW - 44, dynH - 60));
                    }
                    // Cards are stacked with a 16 px gap. Card height follows the measured body
                    // height, so longer translations make the page, and `maxScrollY`, larger.
                    currentY += dynH + 16;
                }
            }

            // The footer card is the website click target and spans the full content width.
            rectWebsiteLink = new Rectangle(panelMarginX, currentY + 4, panelW, 74);
            Color wBg = hoveredZone == "web" ? Color.FromArgb(224, 242, 254) : Color.FromArgb(241, 245, 249);
            // Dark themes replace the fixed light fills with palette-based ones, keeping the hover
            // difference.
            if (pal.IsDarkTheme) wBg = hoveredZone == "web" ? ThemeManager.Opaque(pal.CardHoverBg) : tBg;

            using (GraphicsPath pt = ImageEnhancer.CreateRoundedRectangle(rectWebsiteLink, 13))
            using (SolidBrush b = new SolidBrush(wBg))
            using (Pen p = new Pen(pal.CardBorder, 1.4f))
            {
                g.FillPath(b, pt);
                g.DrawPath(p, pt);
            }
            DrawAutoFitPointLine(g, new Rectangle(rectWebsiteLink.X + 22, rectWebsiteLink.Y + 10, rectWebsiteLink.Width - 44, 28), "★ " + GetOfficialFooterTitle(), 15f, 11.5f, pal.PrimaryText, FontStyle.Bold, StringAlignment.Near);
            Color webFg = pal.IsDarkTheme ? Color.FromArgb(56, 189, 248) : Color.FromArgb(2, 132, 199);
            DrawAutoFitPointLine(g, new Rectangle(rectWebsiteLink.X + 22, rectWebsiteLink.Y + 38, rectWebsiteLink.Width - 44, 26), "➤ magnifier.example  |  support@magnifier.example", 13f, 10.5f, webFg, FontStyle.Underline, StringAlignment.Near);

            // The extra 24 px becomes bottom padding once `OnPaint` turns this into the scroll
            // range.
            return rectWebsiteLink.Bottom + 24;
        }

        /// <summary>
        /// Localized subtitle for the header and window caption. Any language code not listed falls
        /// back to English.
        /// </summary>
        private string GetLangHeaderTitle()
        {
            switch (I18n.CurrentLang) {
                case "zh_CN": return "大字版操作指南 & 四大实效演示";
                case "zh_TW": return "大字版操作指南 & 四大實效演示";
                case "ja": return "操作ガイド & 4大特長ライブ実演";
                case "ko": return "사용 가이드 & 4대 핵심 기능 데모";
                case "es": return "Guía y demostración de 4 funciones clave";
                case "de": return "Anleitung & 4-Funktionen-Live-Demo";
                case "fr": return "Guide et démo des 4 atouts majeurs";
                default: return "User Guide & 4-Feature Live Showcase";
            }
        }

        /// <summary>
        /// Label for the header jump button while it points down to the manual. Unlisted languages
        /// get English.
        /// </summary>
        private string GetBtnManualLabel()
        {
            switch (I18n.CurrentLang) {
                case "zh_CN": return "大字操作手册";
                case "zh_TW": return "大字操作手冊";
                case "ja": return "マニュアル";
                case "ko": return "설명서 보기";
                case "es": return "Ver manual";
                case "de": return "Handbuch";
                case "fr": return "Manuel complet";
                default: return "Full Manual";
            }
        }

        /// <summary>
        /// Label for returning to the demo, shared by the header jump button (upper state) and page
        /// 2's back button.
        /// </summary>
        private string GetBtnDemoLabel()
        {
            switch (I18n.CurrentLang) {
                case "zh_CN": return "返回实效演示";
                case "zh_TW": return "返回實效演示";
                case "ja": return "デモへ戻る";
                case "ko": return "데모로 이동";
                case "es": return "Ver demo";
                case "de": return "Zur Demo";
                case "fr": return "Voir démo";
                default: return "Back to Demo";
            }
        }

        private string GetBtnCloseLabel()
        {
            switch (I18n.CurrentLang) {
                case "zh_CN": return "关闭";
                case "zh_TW": return "關閉";
                case "ja": return "閉じる";
                case "ko": return "닫기";
                case "es": return "Cerrar";
                case "de": return "Schließen";
                case "fr": return "Fermer";
                default: return "Close";
            }
        }

        private string GetTrialBannerTitle()
        {
            switch (I18n.CurrentLang) {
                case "zh_CN": return "24 小时全功能免费试用 · 请亲自体验惊艳效果";
                case "zh_TW": return "24 小時全功能免費試用 · 請親自體驗驚豔效果";
                case "ja": return "24 時間全機能無料トライアル · 驚きの鮮明さをご体験ください";
                case "ko": return "24시간 전 기능 무료 체험 · 놀라운 선명도를 직접 경험하세요";
                case "es": return "Prueba gratuita completa 24 h · Experimente la claridad real";
                case "de": return "24 Std. Vollversion kostenlos testen · Jetzt Klarheit erleben";
                case "fr": return "Essai complet gratuit 24 h · Découvrez une netteté bluffante";
                default: return "24h Full-Feature Free Trial · Experience Ultra Clarity Firsthand";
            }
        }

        private string GetTrialBannerSub()
        {
            switch (I18n.CurrentLang) {
                case "zh_CN": return "经典圆框 7 色护眼 / 固定边框 + 滚轮 10x 无极缩放 / 三档画质浓墨 1-5 级 / 防跳行导读标尺";
                case "zh_TW": return "經典圓框 7 色護眼 / 固定邊框 + 滾輪 10x 無極縮放 / 三檔畫質濃墨 1-5 級 / 防跳行導讀標尺";
                case "ja": return "円形モランディ7色枠 / 枠固定+ホイール10x無段階拡大 / 3種画質＆濃淡1-5 / 行ズレ防止定規";
                case "ko": return "클래식 원형 7색 모란디 / 프레임 고정+휠 10x 줌 / 3종 화질 및 진하기 1~5 / 줄 놓침 방지 자";
                case "es": return "Lupa circular 7 temas / Fijar marco + zoom 10x / 3 motores y Tinta 1-5 / Regla anti-salto";
                case "de": return "Klassische Rundlupe 7 Farben / Rahmen Fix + Rad-Zoom 10x / 3 Optik & Tinte 1-5 / Lese-Hilfe";
                case "fr": return "Loupe ronde 7 teintes / Fixer cadre + zoom 10x / 3 moteurs & Encre 1-5 / Règle anti-saut";
                default: return "Classic Round Lens 7 Skins / Pin Frame + 10x Wheel Zoom / 3 Engines & Ink 1-5 / Reading Rulers";
            }
        }

        /// <summary>
        /// Tile label by index for the current language. Any index other than 0–2 gets the fourth
        /// label, matching the `else` branch that draws the fourth showcase.
        /// </summary>
        private string GetTabLabel(int idx)
        {
            switch (I18n.CurrentLang) {
                case "zh_CN": if (idx == 0) return "经典圆框"; if (idx == 1) return "10 倍光学变焦"; if (idx == 2) return "浓墨加深"; return "防跳行标尺";
                case "zh_TW": if (idx == 0) return "經典圓框"; if (idx == 1) return "10 倍光學變焦"; if (idx == 2) return "濃墨加深"; return "防跳行標尺";
                case "ja": if (idx == 0) return "クラシック円形ルーペ"; if (idx == 1) return "10倍光学ズーム"; if (idx == 2) return "濃墨強調 (1~5段)"; return "行ズレ防止定規";
                case "ko": if (idx == 0) return "클래식 원형 루페"; if (idx == 1) return "10배 광학 줌"; if (idx == 2) return "진한 잉크 강조"; return "줄 놓침 방지 자";
                case "es": if (idx == 0) return "Lupa Circular Clásica"; if (idx == 1) return "Zoom Óptico 10x"; if (idx == 2) return "Realce Tinta Oscura"; return "Regla de Lectura";
                case "de": if (idx == 0) return "Klassische Rundlupe"; if (idx == 1) return "10x Optischer Zoom"; if (idx == 2) return "Tiefen-Tinte (1-5)"; return "Leseführungs-Lineal";
                case "fr": if (idx == 0) return "Loupe Ronde Classique"; if (idx == 1) return "Zoom Optique 10x"; if (idx == 2) return "Renfort Encre 1-5"; return "Règle Anti-Saut";
                default: if (idx == 0) return "Classic Round Lens"; if (idx == 1) return "10x Optical Zoom"; if (idx == 2) return "Ink Bold Depth 1-5"; return "Anti-Skip Ruler";
            }
        }

        /// <summary>
        /// Tile description by index, with the same 0/1/2/else mapping as `GetTabLabel`, so a
        /// tile's title and text always describe the same showcase.
        /// </summary>
        private string GetFeatureCardDesc(int idx)
        {
            switch (I18n.CurrentLang) {
                case "zh_CN": if (idx == 0) return "复古优雅圆镜形态与柔和莫兰迪护眼皮肤，零盲区聚焦视线。"; if (idx == 1) return "1.2x – 10.0x 无极变焦，像素点对点采样清晰锐利。"; if (idx == 2) return "1~5 级可调墨色深度，暗字更黑、白底更亮，极低视力清晰可读。"; return "琥珀导读尺与聚光灯追踪阅读行，告别串行与漏行困扰。";
                case "zh_TW": if (idx == 0) return "復古優雅圓鏡形態與柔和莫蘭迪護眼皮膚，零盲區聚焦視線。"; if (idx == 1) return "1.2x – 10.0x 無極變焦，像素點對點採樣清晰銳利。"; if (idx == 2) return "1~5 級可調墨色深度，暗字更黑、白底更亮，極低視力清晰可讀。"; return "琥珀導讀尺與聚光燈追蹤閱讀行，告別串行與漏行困擾。";
                case "ja": if (idx == 0) return "洗練された円形レンズとモランディ色の優しい枠で視線を集中。"; if (idx == 1) return "1.2x – 10.0x 無段階ズーム、画素サンプリングでくっきり高精細。"; if (idx == 2) return "1〜5段階の濃墨補正で黒文字をより濃く、白背景をより明るく表示。"; return "琥珀色定規とスポットライトが行を追い、読み飛ばしを徹底防止。";
                case "ko": if (idx == 0) return "우아한 원형 렌즈와 모란디 눈 보호 스킨으로 시야를 또렷이 집중합니다."; if (idx == 1) return "1.2x – 10.0x 무단계 줌과 픽셀 단위 샘플링으로 선명한 가독성을 제공."; if (idx == 2) return "1~5단계 잉크 깊이 조절로 글자는 더 진하게, 배경은 더 밝게 강조합니다."; return "호박색 가이드 자와 스포트라이트가 읽는 줄을 추적해 줄 바꿈 실수를 방지.";
                case "es": if (idx == 0) return "Lente circular retro con 7 tonos Morandi relajantes y enfoque sin puntos ciegos."; if (idx == 1) return "Zoom continuo 1.2x – 10.0x con muestreo de píxeles nítido y sin desenfoque."; if (idx == 2) return "Profundidad de tinta 1-5 para oscurecer texto y aclarar el fondo al instante."; return "Regla ámbar y foco lineal que siguen la lectura sin saltar renglones.";
                case "de": if (idx == 0) return "Elegante Rundlupe mit 7 sanften Morandi-Farben für blendfreies Fokussieren."; if (idx == 1) return "Stufenloser 1.2x – 10.0x Zoom mit gestochen scharfer Pixel-Abtastung."; if (idx == 2) return "Einstellbare Tintentiefe 1-5: dunklere Schrift und hellerer Hintergrund."; return "Bernstein-Leselineal und Spotlight verfolgen jede Zeile zuverlässig.";
                case "fr": if (idx == 0) return "Loupe ronde élégante aux 7 teintes Morandi apaisantes sans zone aveugle."; if (idx == 1) return "Zoom fluide 1.2x – 10.0x avec échantillonnage pixel net et précis."; if (idx == 2) return "Profondeur d'encre 1 à 5 : texte plus noir et fond lumineux haute lisibilité."; return "Règle ambrée et projecteur de ligne pour ne jamais sauter une ligne.";
                default: if (idx == 0) return "Retro circular lens with 7 calming Morandi skins for zero-blindspot focus."; if (idx == 1) return "1.2x – 10.0x stepless wheel zoom with crisp pixel point-sampling clarity."; if (idx == 2) return "1-5 adjustable ink depth makes strokes darker and paper brighter for readability."; return "Amber guide bar & spotlight track reading lines cleanly without skipping rows.";
            }
        }

        /// <summary>
        /// Compact one-line localizers for footer and stage text. Each falls back to English for
        /// unlisted codes.
        /// </summary>
        private string GetBtnPause() { switch (I18n.CurrentLang) { case "zh_CN": return "暂停演示"; case "zh_TW": return "暫停演示"; case "ja": return "一時停止"; case "ko": return "일시정지"; case "es": return "Pausar"; case "de": return "Pause"; case "fr": return "Pause"; default: return "Pause"; } }
        private string GetBtnPlay() { switch (I18n.CurrentLang) { case "zh_CN": return "播放演示"; case "zh_TW": return "播放演示"; case "ja": return "再生"; case "ko": return "재생"; case "es": return "Reproducir"; case "de": return "Abspielen"; case "fr": return "Lire"; default: return "Play"; } }
        private string GetStageFooterHint() { switch (I18n.CurrentLang) { case "zh_CN": return "支持滚轮下滑阅读完整手册 · 可拖拽窗口四边或最大化查看"; case "zh_TW": return "支援滾輪下滑閱讀完整手冊 · 可拖曳邊框或最大化檢視"; case "ja": return "ホイールで下の詳細マニュアルへ・ウィンドウ端ドラッグでサイズ変更可能"; case "ko": return "휠로 아래 전체 설명서 스크롤 · 창 테두리 드래그 및 최대화 지원"; case "es": return "Desplace hacia abajo para el manual completo · Redimensionable"; case "de": return "Nach unten scrollen für Handbuch · Frei skalierbares Fenster"; case "fr": return "Faites défiler pour le manuel complet · Fenêtre redimensionnable"; default: return "Scroll down for full large-print manual · Drag window edges to resize"; } }
        private string GetReadLargeManualBtn() { switch (I18n.CurrentLang) { case "zh_CN": return "查看大字版详细操作手册"; case "zh_TW": return "查看大字版詳細操作手冊"; case "ja": return "大文字マニュアルを開く"; case "ko": return "큰 글씨 전체 설명서 보기"; case "es": return "Ir al manual en letra grande"; case "de": return "Zum Großdruck-Handbuch"; case "fr": return "Aller au manuel grand texte"; default: return "View Large-Print Manual"; } }

        /// <summary>
        /// Only Chinese, Japanese and Korean have their own text here. Other languages, including
        /// those supported elsewhere in this form, show the English line.
        /// </summary>
        private string GetRoundLensZoomMainText() { switch (I18n.CurrentLang) { case "zh_CN": return "经典圆框 · 10x 字字锐利"; case "zh_TW": return "經典圓框 · 10x 字字銳利"; case "ja": return "円形レンズ · 10x 超鮮明"; case "ko": return "원형 렌즈 · 10x 또렷한 글씨"; default: return "Round 10x Crisp Text"; } }
        /// <summary>
        /// Both Chinese variants share one simplified-script string set. Any other language gets
        /// English, and indexes above 1 get the third pill.
        /// </summary>
        private string GetTabRoundPillTitle(int idx) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") { if (idx == 0) return "❖ 经典圆框 + 莫兰迪柔光边框"; if (idx == 1) return "❖ 10x 中英文高清同步放大"; return "❖ 实时跟随 50fps 零卡死"; } if (idx == 0) return "❖ Circular Bezel + Morandi Pastels"; if (idx == 1) return "❖ Crisp 10x Bilingual Magnification"; return "❖ Live 50fps Desktop Capture"; }
        private string GetTabRoundPillDesc(int idx) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") { if (idx == 0) return "点击单钮循环切换尺寸即可召出经典圆形放大镜，配莫兰迪淡浅粉/浅雾霾蓝。"; if (idx == 1) return "微缩英文说明书、网页小号宋体与 CAD 细节轻松放大至 10 倍，圆润无锐角。"; return "实时捕捉背后桌面最新内容，关闭网页或切换窗口画面毫秒级跟着更新。"; } if (idx == 0) return "Cycle Frame Size to reveal the classic round lens with Pastel Pink or Mist Blue rims."; if (idx == 1) return "Enlarge tiny bilingual documents and diagrams cleanly up to 10.0x clarity."; return "Captures live desktop continuously so closed/scrolled windows never freeze."; }
        /// <summary>
        /// Badge text for the ruler demo. The flag chooses between the dimming and band
        /// descriptions in step with the demo's 3.5 s mode switch.
        /// </summary>
        private string GetRulerModeBadge(bool spotlight) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") return spotlight ? "聚光灯防跳行 · 柔和压暗非焦点行 (绝不挡字)" : "琥珀导读条 · 半透明荧光黄居文字底层 (绝不挡字)"; return spotlight ? "Spotlight Guide · Focuses One Line Cleanly Above Dim Layer" : "Amber Reading Ruler · Translucent Highlight Under Topmost Bold Text"; }
        private string GetPinnedZoomLiveWord() { switch (I18n.CurrentLang) { case "zh_CN": return "单手滚轮丝滑缩放 1.2x ~ 10.0x"; case "zh_TW": return "單手滾輪絲滑縮放 1.2x ~ 10.0x"; case "ja": return "片手ホイール 1.2x 〜 10.0x ズーム"; case "ko": return "한 손 마우스 휠 1.2x ~ 10.0x 확대"; default: return "Wheel Zoom 1.2x — 10.0x"; } }
        private string GetWheelMeterTitle() { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") return "当前无极滚轮倍率"; return "Live Wheel Magnification"; }
        private string GetPinnedPillTitle(int idx) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") { if (idx == 0) return "❖ 点击「固定边框 + 滚轮缩放」"; if (idx == 1) return "❖ 滚轮直调 1.2x ~ 10.0x"; return "❖ 实时穿透刷新 + 智能截屏"; } if (idx == 0) return "❖ Pin Frame + Wheel Zoom (Alt+P)"; if (idx == 1) return "❖ Stepless 1.2x–10.0x Wheel"; return "❖ Live Capture + Smart Snip"; }
        private string GetPinnedPillDesc(int idx) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") { if (idx == 0) return "按下按钮或 Alt+P 锁定边框位置，无需键盘单手滚轮即可任意调整倍率。"; if (idx == 1) return "Standard 版可调 1.2x–3.0x，Ultra 高级版解锁全部 10.0x 超高清倍率。"; return "平时保持 WDA 穿透 50fps 同步背后网页；按下 Win+Shift+S / Alt+A 瞬间显形截图。"; } if (idx == 0) return "Lock the frame via button or Alt+P to zoom effortlessly with mouse wheel alone."; if (idx == 1) return "Standard supports 1.2x–3.0x; Ultra unlocks full stepless 10.0x optical clarity."; return "Captures live desktop at 50fps; press Win+Shift+S / Alt+A / PrtScn to reveal for snip."; }
        /// <summary>
        /// The zoom value is formatted to one decimal in every language, so the badge matches the
        /// meter's "0.0x" number.
        /// </summary>
        private string GetPinnedBadgeText(float animZoom) { switch (I18n.CurrentLang) { case "zh_CN": return string.Format("● 已固定边框 (Alt+P) · {0:0.0}x · 实时刷新", animZoom); case "zh_TW": return string.Format("● 已固定邊框 (Alt+P) · {0:0.0}x · 即時刷新", animZoom); case "ja": return string.Format("● 枠固定中 (Alt+P) · {0:0.0}x · ライブ更新", animZoom); case "ko": return string.Format("● 프레임 고정됨 (Alt+P) · {0:0.0}x · 실시간 갱신", animZoom); default: return string.Format("● Frame Pinned (Alt+P) · {0:0.0}x · Live Refresh", animZoom); } }
        private string GetSimDocHeading() { switch (I18n.CurrentLang) { case "zh_CN": return "Windows 全局超高清阅读文档示例 (10pt 细小文字)"; case "zh_TW": return "Windows 全局超高畫質閱讀文件範例 (10pt 細小文字)"; case "ja": return "Windows 全画面高精細リーディング見本 (10pt 文字)"; case "ko": return "Windows 전역 초고해상도 읽기 문서 예시 (10pt 글자)"; default: return "Live Desktop Fine-Print Document Sample (10pt Text)"; } }
        /// <summary>
        /// One sample document line for the lens demo. Chinese variants share one list, and all
        /// others use English.
        /// </summary>
        private string GetSimDocLine(int idx)
        {
            if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW")
            {
                string[] zh = { "1. 点击淡薄荷绿「▶ 开启高清阅读」或双击滚轮，立即启动 50fps 实时放大。", "2. 按住控制面板顶部可停靠右/左/上/下四边；7 款柔和莫兰迪皮肤全窗同步。", "3. 严格按「光学锐度(10x) → 高清原彩 → 浓墨加深(1-5级)」顺序单钮循环切换。", "4. 点击「固定边框 + 滚轮缩放」(Alt+P) 锁定位置后，单手滚动滚轮 1.2x–10x 变焦。", "5. 浓墨加深默认设于 2/5 轻度清爽档位，可通过 [- / +] 自由调控至 5/5 深黑。", "6. 偏移跟随时全程可截图；固定或重叠态实时刷新底层，按截图键自动显形防丢失。" };
                // Taking the index modulo the list length wraps any non-negative index, so callers
                // cannot read past the six lines.
                return zh[idx % zh.Length];
            }
            string[] en = { "1. Click soft mint Start ClearRead or double-click wheel for 50fps live magnification.", "2. Dock the dashboard on Right, Left, Top, or Bottom; all 7 pastel skins sync globally.", "3. Cycle strictly through Optical Sharp (10x) -> Crisp HD -> Ink Bold (Depth 1–5).", "4. Use Pin Frame + Wheel Zoom (Alt+P) to lock window and scroll 1.2x to 10.0x.", "5. Ink Bold defaults to 2/5 crisp enhancement; adjust smoothly 1–5 without smudging.", "6. Offset follow stays screenshot-ready; pinned refreshes live and reveals on snip keys." };
            return en[idx % en.Length];
        }
        private string GetSampleSharpSentence() { switch (I18n.CurrentLang) { case "zh_CN": return "微细字体浓墨加黑"; case "zh_TW": return "微細字體濃墨加黑"; case "ja": return "細字を濃墨で強調"; case "ko": return "가는 글씨 진하게 보정"; default: return "Crisp Ink Contrast"; } }
        private string GetPixelEngineDesc() { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") return "NearestNeighbor 硬件像素格子感\n10x 放大字字如刀切，电路 UI 零虚化"; return "Pure NearestNeighbor 10x pixel lattice\nRazor-sharp strokes with zero blur"; }
        private string GetCrispEngineDesc() { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") return "HighQualityBicubic 平滑自然放大\n摄影写真、插画色彩细腻真实顺滑"; return "HighQualityBicubic smooth interpolation\nRich natural colors for photos & art"; }
        private string GetInkEngineDesc(int depth) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") return string.Format("当前 {0}/5 级 · 默认推荐 2 级轻度清爽\n专治网页灰浅细字，可调至 5 级浓黑", depth); return string.Format("Depth {0}/5 (Recommended default: 2)\nDeepens faint web text cleanly up to 5/5", depth); }
        private string GetEngineCyclePillDesc(int idx) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") { if (idx == 0) return "第 1 档：还原物理放大镜像素锋利颗粒"; if (idx == 1) return "第 2 档：看图读海报平滑饱满原彩"; return "第 3 档：[- 2 / 5 +] 自由微调浓墨深浅"; } if (idx == 0) return "Step 1: True 10x pixel-sharp clarity"; if (idx == 1) return "Step 2: Smooth HD daily photos"; return "Step 3: [-] 1~5 [+] adjustable ink depth"; }
        /// <summary>
        /// Sample line for the ruler demo. The modulo 4 wraps the index the same way the demo's
        /// `focusIdx` does.
        /// </summary>
        private string GetSimRulerLine(int i)
        {
            if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW")
            {
                string[] zh = { "第 1 行：开启阅读后，点击面板「导读标尺」或按 Alt + W 切换琥珀线 / 聚光灯", "第 2 行：半透明荧光琥珀导读条严格位于文字底层，上方放大文字 100% 清晰浮现", "第 3 行：长篇金融合同、股票表格与 Dense 代码逐行锁定阅读，眼睛再也不串行", "第 4 行：导读条高度会随当前放大倍率智能等比例缩放，始终恰好框住一整行文字" };
                return zh[i % 4];
            }
            string[] en = { "Line 1: Toggle Reading Ruler on the panel or press Alt+W for AmberBar / Spotlight", "Line 2: Translucent amber highlighter sits strictly below topmost sharp bold text", "Line 3: Lock onto dense contracts, spreadsheets, or code without ever skipping lines", "Line 4: Guide slit height scales proportionally with zoom to frame each row cleanly" };
            return en[i % 4];
        }
        private string GetRulerPillTitle(int idx) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") { if (idx == 0) return "❖ 严格底层渲染绝不遮字"; if (idx == 1) return "❖ 琥珀荧光线 & 单行聚光灯"; return "❖ 自适应倍率导读行高"; } if (idx == 0) return "❖ Strictly Zero Text Occlusion"; if (idx == 1) return "❖ AmberBar & Spotlight Slit"; return "❖ Zoom-Scaled Line Height"; }
        private string GetRulerPillDesc(int idx) { if (I18n.CurrentLang == "zh_CN" || I18n.CurrentLang == "zh_TW") { if (idx == 0) return "严格遵循先铺底层正文、再画半透明琥珀条、最顶层渲染加粗清晰的文字。"; if (idx == 1) return "两种柔和防跳行导读模式一键切换，大幅降低长时间阅读带来的视觉疲劳。"; return "放大至 3x 或 8x 时导读带自动变高，无论字体多大使人都能轻松对准本行。"; } if (idx == 0) return "Renders base text first, translucent amber bar second, crisp bold text on very top."; if (idx == 1) return "Switch softly between amber highlight band or dark vignette focus slit anytime."; return "Slit height adapts smoothly across 1.2x–10.0x zoom levels to cradle any text size."; }
        private string GetPage2Heading() { switch (I18n.CurrentLang) { case "zh_CN": return "大字版详细操作手册"; case "zh_TW": return "大字版詳細操作手冊"; case "ja": return "大文字・詳細操作マニュアル"; case "ko": return "큰 글씨 상세 사용 설명서"; case "es": return "Manual detallado en letra grande"; case "de": return "Ausführliches Großdruck-Handbuch"; case "fr": return "Manuel détaillé en grands caractères"; default: return "Large-Print Complete User Manual"; } }
        private string GetOfficialFooterTitle() { switch (I18n.CurrentLang) { case "zh_CN": return "欢迎定制专属高清阅读系统 · 官网免费下载与购买"; case "zh_TW": return "歡迎定制專屬高畫質閱讀系統 · 官網免費下載與購買"; case "ja": return "専用高精細リーダーのカスタマイズ対応 · 公式ダウンロード＆購入"; case "ko": return "맞춤형 고화질 읽기 시스템 문의 · 공식 웹사이트 다운로드 및 구매"; case "es": return "Personalización avanzada y descarga oficial"; case "de": return "Individuelle Anpassung & Offizieller Download"; case "fr": return "Personnalisation sur mesure & Téléchargement officiel"; default: return "Custom Enterprise Editions & Official Download / Upgrade"; } }
        /// <summary>
        /// Manual sections for page 2, one [title, body] pair per section. Every language branch
        /// here has five sections, but their bodies differ in length, which changes page 2's
        /// height.
        /// </summary>
        private string[][] GetManualSections() {
            switch (I18n.CurrentLang) {
                // The `zh_CN` case has no body of its own and falls through to `zh_TW`, so both
                // Chinese variants share this set.
                case "zh_CN":
                case "zh_TW": return new string[][] { new string[]{"1. 清爽「开启高清阅读」主开关 & 悬浮放大镜 (Clear / Read)", "• 点击控制面板顶部淡薄荷翡翠绿「▶ 开启高清阅读」（运行中转为淡珊瑚红「■ 关闭高清阅读」），或双击滚轮 / 按 Alt+Z 立即开关。\n• 移动跟随状态下，放大镜左上角标题胶囊直观展示「Alt+Z 启停 / ESC 退出」，按键盘 ESC 立即收起。\n• 角落微缩放大镜采用亮琥珀框空心字「Clear」与深炭黑「Read」，可自由拖拽放置到屏幕任意边缘。"}, new string[]{"2. 严格三档画质单钮循环、浓墨 1-5 级深浅可调 & 尺寸皮肤", "• 画质单钮固定按「光学锐度 (10x 像素颗粒) → 高清原彩 (摄影自然平滑) → 浓墨加深 (1-5 级) → 光学锐度」顺次循环。\n• 切换至「浓墨加深」时自动展开「[-  2 / 5  +]」深度调节条；默认 2 级轻度清爽防止粗字粘连。\n• 单钮顺次切换四种尺寸（含 Ultra 专属「经典圆形放大镜」）与七套全软件同步莫兰迪柔和皮肤。"}, new string[]{"3. 「固定边框 + 滚轮缩放」(Alt+P) · 实时刷新与智能截图可见", "• 点击淡雾蓝「固定边框 + 滚轮缩放」（激活后显示「● 已固定边框 (滚轮缩放)」）或按 Alt+P 锁定边框位置。\n• 无论移动还是固定模式均保持 50fps 实时捕获底层桌面（关闭网页或滚动内容立即同步变化，绝不卡死）。\n• 偏移跟随时全程可截图；固定或重叠态按下 Win+Shift+S / PrtScn / Alt+A / Ctrl+Alt+A 或光标悬停放大镜不动，即刻显形供截图工具清晰拍摄。"}, new string[]{"4. 柔和护眼导读标尺、四边任务栏停靠 & 全软件同肤同步", "• 控制面板采用莫兰迪淡雅浅色设计，支持拖拽顶部吸附右 / 左 / 上 / 下四边（自动切换横竖条布局）。\n• 切换皮肤后，欢迎页、正版激活窗、推荐好友弹窗、操作指南与法律条款同步更换同色柔光主题。\n• Alt+W 循环切换半透明琥珀导读条与聚光灯，Alt+A 切换鼠标偏移位置。"}, new string[]{"5. 24 小时全功能免费试用、推荐好友升级与正版隐私承诺", "• 首次安装赠送 24 小时全功能免费试用（右上角柔和浅琥珀计时胶囊；Standard 浅天蓝，Ultra 浅翡翠绿）。\n• 推荐好友升级规则：分享专属邀请码给好友，好友成功购买激活后，仅为您本人（推荐人）免费升级至终身 Ultra 高级版！\n• 隐私安全：100% 本地内存渲染，绝不上传屏幕截图或读取剪贴板。"} };
                case "ja": return new string[][] { new string[]{"1. 「ClearRead 開始」とミニ Clear/Read ルーペ", "• ミント色ボタン「ClearRead 開始」（稼働中はコーラル「ClearRead 停止」）やホイール2回 / Alt+Z で即切替。\n• 追従モード中は左上バッジに「Alt+Z 切替 / ESC 終了」が表示され、ESC で即非表示になります。"}, new string[]{"2. 3種画質ワンボタン循環・濃淡1〜5段階・円形ルーペ", "• 固定サイクル：光学シャープ(10x) → 高精細HD → インク強調(1-5段階) → 光学シャープ。\n• サイズ切替でモランディ枠の「円形拡大鏡 (Ultra)」も利用できます。"}, new string[]{"3. 「枠固定 + ホイール拡大」(Alt+P) とリアルタイム更新＆スクショ両立", "• 「枠固定 + ホイール拡大」中は片手ホイールで 1.2x〜10.0x ズーム可能。\n• 背景ウィンドウを閉じても 50fps で即座に画面が更新され、スクショキー (PrtScn / Win+Shift+S / Alt+A) で綺麗に写ります。"}, new string[]{"4. 全ウィンドウ同期モランディ配色・読書定規・4辺ドック", "• パネルの上端を4辺にドラッグしてドックでき、7つの優しい淡色テーマが全画面に同時反映されます。"}, new string[]{"5. 24時間無料体験・紹介者限定無料アップグレード", "• ご友人が登録すると紹介者であるお客様ご本人のみが無料で Ultra 版へアップグレードされます。"} };
                case "ko": return new string[][] { new string[]{"1. 「ClearRead 켜기/끄기」 & 미니 Clear/Read 돋보기", "• 파스텔 민트「ClearRead 켜기」(실행 시 코랄「ClearRead 끄기」) 또는 휠 더블클릭 / Alt+Z로 전환.\n• 추적 모드에서는 렌즈 좌상단에 Alt+Z / ESC 안내가 함께 표시됩니다."}, new string[]{"2. 3종 화질 순환 · 진하기 1~5단계 · 클래식 원형 렌즈", "• 광학 샤프(10x) → 고화질 HD → 잉크 볼드(1~5단계, 기본 2단계) 순으로 순환합니다."}, new string[]{"3. 「프레임 고정 + 휠 줌」(Alt+P) 및 실시간 갱신/스크린샷", "• 고정 모드에서도 뒤 창을 닫으면 50fps로 즉시 새로고침되며, PrtScn / Win+Shift+S / Alt+A 입력 시 캡처 가능 상태로 자동 전환됩니다."}, new string[]{"4. 전 창 동기화 파스텔 테마 · 반투명 형광 자 · 4면 도킹", "• 7가지 모란디 테마 변경 시 환영창, 안내창, 인증창이 즉시 동기화됩니다."}, new string[]{"5. 24시간 무료 체험 & 추천인 전용 Ultra 무료 업그레이드", "• 친구가 구매 인증을 완료하면 추천인 본인만 무료로 Ultra 등급으로 업그레이드됩니다."} };
                case "es": return new string[][] { new string[]{"1. Botón Menta/Coral Iniciar y Lupa Flotante Clear / Read", "• Pulse Iniciar ClearRead (verde menta suave en espera, coral suave al activar) o doble clic en rueda / Alt+Z.\n• En seguimiento la insignia superior muestra Alt+Z Alternar / ESC Salir."}, new string[]{"2. Ciclo Estricto de 3 Motores, Tinta 1–5 y Lupa Circular Ultra", "• Orden fijo: Óptica Nítida (10x píxel) -> HD Suave -> Tinta Oscura ([- 2 / 5 +]) -> Óptica Nítida.\n• Alterne fácilmente tamaños (incluida Lupa Circular Ultra) y 7 temas suaves sincronizados."}, new string[]{"3. Fijar Marco + Zoom Rueda (Alt+P) · Refresco 50fps y Capturas", "• Bloquee el marco y amplíe 1.2x–10.0x con la rueda.\n• Captura el escritorio en tiempo real a 50fps; pulse Win+Shift+S / PrtScn / Alt+A / Ctrl+Alt+A para capturar la lupa con nitidez."}, new string[]{"4. Paleta Morandi Sincronizada, Regla sin Tapar Letras y Anclaje", "• Panel, bienvenida, guía, activación y legal comparten el tema claro pastel activo.\n• La banda ámbar translúcida se dibuja estrictamente bajo el texto en primer plano."}, new string[]{"5. Prueba 24 h y Mejora Gratuita Solo al Referente", "• Insignias pastel por licencia y botón azul mica; solo USTED (el referente) recibe la mejora gratuita a Ultra al activar su amigo."} };
                case "de": return new string[][] { new string[]{"1. Sanfter Mint/Koralle-Schalter & Clear / Read Mini-Lupe", "• Starten Sie per sanft-grünem ClearRead Start (aktiv Koralle), Rad-Doppelklick oder Alt+Z.\n• Im Folgemodus zeigt die Kachel oben links Alt+Z Ein/Aus / ESC Beenden."}, new string[]{"2. Fester 3-Modi-Zyklus, Tinte 1–5 & Klassische Rundlupe", "• Feste Reihenfolge: Optik-Schärfe (10x) -> HD Weich -> Tinte ([- 2 / 5 +]) -> Optik-Schärfe.\n• Ein-Klick-Wechsel auf die Rundlupe (Ultra) sowie 7 Pastell-Designs."}, new string[]{"3. Rahmen Fix + Rad-Zoom (Alt+P) · Live-50fps & Screenshot-Schlau", "• Fenster fixieren und per Rad 1.2x–10.0x zoomen.\n• Erfasst stets den echten Desktop in Echtzeit; bei Win+Shift+S / PrtScn / Alt+A automatisch für Screenshots sichtbar."}, new string[]{"4. Pastell-Synchronisation, Klartext-Lesehilfe & 4-Ränder-Docking", "• Alle Fenster folgen demselben Morandi-Design; die Bernstein-Leselinie liegt stets unter dem Text."}, new string[]{"5. 24-Std.-Gratis-Test & Gratis-Upgrade Nur für Empfehler", "• Nur Ihre eigene Lizenz (als Empfehler) wird bei Aktivierung durch einen Freund kostenlos auf Ultra hochgestuft."} };
                case "fr": return new string[][] { new string[]{"1. Bouton Menthe/Corail & Loupe Flottante Clear / Read", "• Lancez ClearRead (vert menthe doux au repos, rose corail actif) ou double-clic molette / Alt+Z.\n• En mode suivi, le badge affiche Alt+Z Basculer / ESC Quitter."}, new string[]{"2. Cycle Strict 3 Moteurs, Encre 1–5 & Loupe Ronde (Ultra)", "• Ordre strict : Optique Nette (10x) -> HD Fluide -> Encre Foncée ([- 2 / 5 +]) -> Optique Nette.\n• Inclut le format Loupe Ronde Ultra et 7 thèmes pastel synchronisés."}, new string[]{"3. Fixer Cadre + Zoom Mol. (Alt+P) · Flux 50fps & Captures Nettes", "• Verrouillez le cadre et zoomez à la molette de 1.2x à 10.0x en direct (50fps sans image figée).\n• Win+Shift+S / PrtScn / Alt+A / Ctrl+Alt+A révèlent la loupe pour toute capture d'écran."}, new string[]{"4. Palette Pastel Unifiée, Règle sans Masquage & Ancrage 4 Bords", "• Toutes les fenêtres suivent le thème Morandi actif ; le surlignage ambré reste sous le texte."}, new string[]{"5. Essai 24 h & Mise à Niveau Gratuite Parrain Uniquement", "• Partagez votre code : lorsque votre ami s'active, VOUS seul (le parrain) passez gratuitement à Ultra."} };
                default: return new string[][] { new string[]{"1. Soft Mint Start/Stop Button & Floating Clear / Read Orb", "• Click Start ClearRead (soft mint green when ready, soft coral pink when active), or press Alt+Z / double-click wheel.\n• Follow mode shows Alt+Z Toggle / ESC Exit right in the top-left lens badge—press ESC anytime to dismiss."}, new string[]{"2. Strict 3-Engine Cycle, Ink Depth 1–5 & Round Lens (Ultra)", "• Strict Engine Order: Optical Sharp (10x pixel lattice) -> Crisp HD -> Ink Bold ([- 2 / 5 +]) -> Optical Sharp.\n• Single buttons also cycle Frame Sizes (including Ultra Circular Lens) and 7 synchronized soft pastel skins."}, new string[]{"3. Pin Frame + Wheel Zoom (Alt+P) · Real-Time Capture & Smart Screenshot", "• Click Pin Frame + Wheel Zoom (Alt+P) to lock the frame and scroll 1.2x–10.0x smoothly.\n• Both Follow and Pinned modes capture the desktop live at 50fps (closing/scrolling windows behind updates instantly).\n• Press Win+Shift+S, PrtScn, Alt+A, or Ctrl+Alt+A (or pause cursor inside lens) to reveal WDA_NONE for crisp snips."}, new string[]{"4. Synchronized Morandi Light Palette, Zero-Occlusion Rulers & 4-Edge Docking", "• Dashboard, Welcome Splash, Activation, Referral, Legal, and Manual all share the calm active pastel theme.\n• Drag the top bar to dock along any screen edge; Alt+W cycles translucent AmberBar / Spotlight guides."}, new string[]{"5. 24h Full Trial, Referrer-Only Upgrade & Offline Privacy", "• Soft pastel status pills (Trial Amber / Standard Sky / Ultra Mint) + soft Mica Blue Activate CTA.\n• Share your referral code—when your friend activates, only YOUR license (the referrer) upgrades to Ultra for free!"} };
            }
        }
    }
}
