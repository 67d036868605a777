/*
 * Shows a borderless, topmost dialog where the user types a license key, a redeem code or both,
 * and passes them to LicenseSecurityManager to activate or upgrade a license. The constructor
 * builds the controls once and then colours them. Language and theme change events are queued onto
 * the UI thread, where they update text and colours in place; Dispose removes those handlers.
 * Until an activation attempt runs, the status label shows the active key and tier, the caller's
 * hint, or a default hint, and customStatusShown then keeps later refreshes from overwriting the
 * result. A successful activation shows a message box, sets DialogResult to OK and closes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics;

namespace LanveVan
{
    public class ActivationUpgradeForm : Form
    {
        private Panel headerPanel;
        private Panel bodyPanel;
        private Panel footerPanel;
        private Button btnCloseTop;
        private Label lblLicense;
        private Label lblRedeem;
        private TextBox txtLicenseKey;
        private TextBox txtRedeemCode;
        private Label lblStatusMsg;
        private Button btnActivate;
        private LinkLabel lnkOfficialSite;

        /// <summary>
        /// Hint supplied by the caller. It appears in the status label only when no license key is
        /// active, and it then takes precedence over the default hint.
        /// </summary>
        private string lockedReasonHint;
        /// <summary>
        /// Set after any activation attempt writes a success or error message, and never cleared.
        /// While it is set, ApplyTheme and RefreshLanguageUI leave the status label's colour and
        /// text alone.
        /// </summary>
        private bool customStatusShown = false;

        /// <summary>
        /// A null or empty reasonHint falls back to the localized default hint.
        /// </summary>
        public ActivationUpgradeForm(string reasonHint = null)
        {
            this.lockedReasonHint = reasonHint;

            this.Text = I18n.T("act_win_title");
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Size = new Size(640, 464);
            this.BackColor = ThemeManager.PanelBgOpaque;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.DoubleBuffered = true;
            // KeyPreview lets the form see Escape before the focused text box does, so Escape
            // closes the dialog from any field.
            this.KeyPreview = true;

            this.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };

            // BuildUI must run before ApplyTheme. ApplyTheme null-checks each control and would
            // skip any that do not exist yet.
            BuildUI();
            ApplyTheme();
            // These are static events, so they keep the form reachable until Dispose removes the
            // handlers.
            I18n.OnLanguageChanged += OnLangUpdated;
            ThemeManager.OnThemeChanged += OnThemeUpdated;

            // Focus is set in Shown because a control cannot take focus before the window is
            // visible. The caret goes to the end of any pre-filled active key, and any exception
            // is swallowed.
            this.Shown += (s, e) => { try { if (txtLicenseKey != null) { txtLicenseKey.Focus(); txtLicenseKey.SelectionStart = txtLicenseKey.Text.Length; } } catch {} };
        }

        /// <summary>
        /// The event may be raised off the UI thread, so RefreshLanguageUI is queued with
        /// BeginInvoke. The handle check avoids calling BeginInvoke before the window exists or
        /// after it is gone, and the catch covers a handle destroyed between the check and the
        /// call.
        /// </summary>
        private void OnLangUpdated()
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                try { this.BeginInvoke(new Action(RefreshLanguageUI)); } catch {}
            }
        }

        /// <summary>
        /// Same marshalling as OnLangUpdated, applied to theme changes.
        /// </summary>
        private void OnThemeUpdated()
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                try { this.BeginInvoke(new Action(ApplyTheme)); } catch {}
            }
        }

        /// <summary>
        /// Reads the current palette on every call, so calling it again after a theme switch
        /// recolours every existing control.
        /// </summary>
        private void ApplyTheme()
        {
            if (this.IsDisposed) return;
            SkinThemePalette p = ThemeManager.CurrentPalette;
            Color panelBgOpaque = ThemeManager.PanelBgOpaque;
            Color headerBg = ThemeManager.HeaderBg;
            Color footerBg = ThemeManager.FooterBg;
            Color cardBgOpaque = ThemeManager.Opaque(p.CardBg);
            // Dark themes use a fixed link colour instead of the palette accent.
            Color linkAcc = p.IsDarkTheme ? Color.FromArgb(94, 234, 212) : p.AccentColor;

            this.BackColor = panelBgOpaque;
            if (headerPanel != null) { headerPanel.BackColor = headerBg; headerPanel.Invalidate(); }
            if (bodyPanel != null) bodyPanel.BackColor = panelBgOpaque;
            if (footerPanel != null) { footerPanel.BackColor = footerBg; footerPanel.Invalidate(); }
            if (btnCloseTop != null)
            {
                btnCloseTop.BackColor = cardBgOpaque;
                btnCloseTop.ForeColor = p.PrimaryText;
                btnCloseTop.FlatAppearance.BorderSize = 1;
                btnCloseTop.FlatAppearance.BorderColor = p.CardBorder;
            }
            if (lblLicense != null) lblLicense.ForeColor = p.PrimaryText;
            if (lblRedeem != null) lblRedeem.ForeColor = p.SecondaryText;
            if (txtLicenseKey != null)
            {
                txtLicenseKey.BackColor = cardBgOpaque;
                txtLicenseKey.ForeColor = p.PrimaryText;
            }
            if (txtRedeemCode != null)
            {
                txtRedeemCode.BackColor = cardBgOpaque;
                txtRedeemCode.ForeColor = p.PrimaryText;
            }
            // The status colour is reset only while the label still shows informational text, not
            // a result message.
            if (lblStatusMsg != null && !customStatusShown) lblStatusMsg.ForeColor = p.SecondaryText;
            // The Activate button uses fixed colours whatever the palette. Because the constructor
            // calls ApplyTheme, these replace the colours set in BuildUI before the form is shown.
            if (btnActivate != null)
            {
                btnActivate.BackColor = Color.FromArgb(219, 234, 254);
                btnActivate.ForeColor = Color.FromArgb(30, 64, 175);
                btnActivate.FlatAppearance.BorderSize = 1;
                btnActivate.FlatAppearance.BorderColor = Color.FromArgb(147, 197, 253);
            }
            if (lnkOfficialSite != null)
            {
                lnkOfficialSite.LinkColor = linkAcc;
                lnkOfficialSite.ActiveLinkColor = p.PrimaryText;
                lnkOfficialSite.VisitedLinkColor = linkAcc;
            }
            this.Invalidate();
        }

        /// <summary>
        /// The header title is painted, not held in a control, so invalidating the header makes its
        /// Paint handler draw the newly translated title.
        /// </summary>
        private void RefreshLanguageUI()
        {
            if (this.IsDisposed) return;
            this.Text = I18n.T("act_win_title");
            if (headerPanel != null) headerPanel.Invalidate();
            if (lblLicense != null) lblLicense.Text = I18n.T("act_label_license");
            if (lblRedeem != null) lblRedeem.Text = I18n.T("act_label_redeem");
            if (btnActivate != null) btnActivate.Text = I18n.T("act_btn_activate_big");
            if (lnkOfficialSite != null) lnkOfficialSite.Text = I18n.T("act_footer_site_link");
            if (lblStatusMsg != null && !customStatusShown)
            {
                // Uses the same three-way choice as BuildUI. An active key "ABC" with tier "pro"
                // shows "ABC (PRO)". With no key, a non-empty hint is shown; otherwise the default
                // hint.
                lblStatusMsg.Text = !string.IsNullOrEmpty(LicenseSecurityManager.ActiveLicenseKey)
                    ? string.Format("{0} ({1})", LicenseSecurityManager.ActiveLicenseKey, LicenseSecurityManager.ActiveLicenseTier.ToUpperInvariant())
                    : (!string.IsNullOrEmpty(lockedReasonHint) ? lockedReasonHint : I18n.T("act_default_hint"));
            }
        }

        private void BuildUI()
        {
            // Read once when the UI is built and captured by the header's Paint handler, so the
            // expired banner reflects the state at that moment even if the license changes while
            // the dialog is open.
            bool isExpired = LicenseSecurityManager.IsExpiredLocked();
            headerPanel = new Panel { Dock = DockStyle.Top, Height = 68, BackColor = ThemeManager.HeaderBg };
            headerPanel.Paint += (s, e) => {
                SkinThemePalette p = ThemeManager.CurrentPalette;
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                using (Font fClear = new Font("Segoe UI", 19f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (SolidBrush bClear = new SolidBrush(p.PrimaryText)) g.DrawString("ClearRead", fClear, bClear, 28f, 20f);
                // The capsule sits at fixed pixel coordinates to the right of the painted name,
                // and the text is centred inside it.
                RectangleF rZoom = new RectangleF(132f, 20f, 62f, 26f);
                using (GraphicsPath pZoom = ImageEnhancer.CreateTrueCapsule(rZoom))
                using (SolidBrush bZoom = new SolidBrush(Color.FromArgb(245, 158, 11))) g.FillPath(bZoom, pZoom);
                using (Font fZoom = new Font("Segoe UI", 14.5f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (SolidBrush bZoomTxt = new SolidBrush(Color.FromArgb(15, 23, 42)))
                {
                    StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                    g.DrawString("Zoom", fZoom, bZoomTxt, rZoom, sf);
                }
                string hdrTitle = isExpired ? I18n.T("act_expired_banner") : I18n.T("act_header_title");
                Color expiredRed = p.IsDarkTheme ? Color.FromArgb(248, 113, 113) : Color.FromArgb(220, 38, 38);
                Color titleColor = isExpired ? expiredRed : p.PrimaryText;
                using (Font fTitle = new Font("Microsoft YaHei UI", 17f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (SolidBrush bTitle = new SolidBrush(titleColor))
                {
                    StringFormat sfTitle = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
                    // The title rectangle's width follows the form width and leaves room on the
                    // right for the close button. Long translations are trimmed with an ellipsis.
                    g.DrawString(hdrTitle, fTitle, bTitle, new RectangleF(210f, 14f, this.Width - 275f, 40f), sfTitle);
                }
                // Draws a separator along the header's bottom pixel row.
                using (Pen pHdrLine = new Pen(p.CardBorder, 1.4f)) g.DrawLine(pHdrLine, 0, headerPanel.Height - 1, headerPanel.Width, headerPanel.Height - 1);
            };
            // Both mouse lambdas share dragStart. Point.Empty doubles as "no press recorded", so
            // moves are ignored until a left press away from the exact origin. Pressing at
            // (100,30) and moving to (110,35) shifts the form by (10,5), which puts the press
            // point back under the cursor.
            Point dragStart = Point.Empty;
            headerPanel.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) dragStart = e.Location; };
            headerPanel.MouseMove += (s, e) => { if (e.Button == MouseButtons.Left && dragStart != Point.Empty) { this.Location = new Point(this.Left + e.X - dragStart.X, this.Top + e.Y - dragStart.Y); } };

            // this.Width is already 640 because Size is set before BuildUI, so the button's x
            // position is 586.
            btnCloseTop = new Button { Text = "✕", Font = new Font("Segoe UI", 15f, FontStyle.Bold, GraphicsUnit.Pixel), Size = new Size(40, 34), Location = new Point(this.Width - 54, 17), FlatStyle = FlatStyle.Flat, Cursor = Cursors.Hand };
            btnCloseTop.Click += (s, e) => Close();
            headerPanel.Controls.Add(btnCloseTop);

            bodyPanel = new Panel { Dock = DockStyle.Fill, BackColor = ThemeManager.PanelBgOpaque };

            lblLicense = new Label { Text = I18n.T("act_label_license"), Font = new Font("Microsoft YaHei UI", 12.5f, FontStyle.Bold), Bounds = new Rectangle(30, 18, 580, 32), AutoEllipsis = true };
            // Pre-filled with the active key, or an empty string when there is none, so clicking
            // Activate without edits re-submits that key.
            txtLicenseKey = new TextBox { Font = new Font("Consolas", 14f, FontStyle.Bold), Bounds = new Rectangle(32, 54, 576, 36), BorderStyle = BorderStyle.FixedSingle, Text = LicenseSecurityManager.ActiveLicenseKey ?? "" };

            lblRedeem = new Label { Text = I18n.T("act_label_redeem"), Font = new Font("Microsoft YaHei UI", 12.5f, FontStyle.Bold), Bounds = new Rectangle(30, 108, 580, 32), AutoEllipsis = true };
            txtRedeemCode = new TextBox { Font = new Font("Consolas", 14f, FontStyle.Bold), Bounds = new Rectangle(32, 144, 576, 36), BorderStyle = BorderStyle.FixedSingle };

            lblStatusMsg = new Label { Text = !string.IsNullOrEmpty(LicenseSecurityManager.ActiveLicenseKey)
                                            ? string.Format("{0} ({1})", LicenseSecurityManager.ActiveLicenseKey, LicenseSecurityManager.ActiveLicenseTier.ToUpperInvariant())
                                            : (!string.IsNullOrEmpty(lockedReasonHint) ? lockedReasonHint : I18n.T("act_default_hint")), Font = new Font("Microsoft YaHei UI", 12f, FontStyle.Bold), Bounds = new Rectangle(32, 194, 576, 52), AutoEllipsis = true };

            btnActivate = new Button { Text = I18n.T("act_btn_activate_big"), Font = new Font("Microsoft YaHei UI", 14f, FontStyle.Bold), Bounds = new Rectangle(32, 254, 576, 54), FlatStyle = FlatStyle.Flat, BackColor = Color.FromArgb(37, 99, 235), ForeColor = Color.White, Cursor = Cursors.Hand };
            btnActivate.FlatAppearance.BorderSize = 0;
            btnActivate.Click += new EventHandler(BtnActivate_Click);
            // Makes Enter in either text box trigger BtnActivate_Click.
            this.AcceptButton = btnActivate;

            bodyPanel.Controls.AddRange(new Control[] { lblLicense, txtLicenseKey, lblRedeem, txtRedeemCode, lblStatusMsg, btnActivate });

            footerPanel = new Panel { Dock = DockStyle.Bottom, Height = 60, BackColor = ThemeManager.FooterBg };
            footerPanel.Paint += (s, e) => {
                SkinThemePalette p = ThemeManager.CurrentPalette;
                using (Pen pFtLine = new Pen(p.CardBorder, 1.2f)) e.Graphics.DrawLine(pFtLine, 0, 0, footerPanel.Width, 0);
            };
            lnkOfficialSite = new LinkLabel { Text = I18n.T("act_footer_site_link"), Font = new Font("Microsoft YaHei UI", 13f, FontStyle.Bold), BackColor = Color.Transparent, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand };
            lnkOfficialSite.LinkClicked += (s, e) => { try { Process.Start(new ProcessStartInfo("https://vendor-site.example") { UseShellExecute = true }); } catch {} };
            footerPanel.Controls.Add(lnkOfficialSite);

            // Docked controls are laid out starting from the last one added. The header and footer
            // therefore claim their edges first, and the Fill body takes the space left between
            // them.
            this.Controls.Add(bodyPanel);
            this.Controls.Add(footerPanel);
            this.Controls.Add(headerPanel);

            // The form has no system border, so its Paint handler draws a frame inset by one pixel
            // along the form's edges.
            this.Paint += (s, e) => {
                SkinThemePalette p = ThemeManager.CurrentPalette;
                using (Pen pBorder = new Pen(p.PanelBorder, 1.8f)) e.Graphics.DrawRectangle(pBorder, 0, 0, this.Width - 1, this.Height - 1);
            };
        }

        /// <summary>
        /// The filled fields choose the path. With both filled, the typed key is upgraded with the
        /// code. With only the code filled, the active key is upgraded when allowed; otherwise the
        /// code is activated as a license key. Every other case activates the license field. Each
        /// outcome sets customStatusShown.
        /// </summary>
        private void BtnActivate_Click(object sender, EventArgs e)
        {
            // Trimming makes whitespace-only input count as empty when choosing the path.
            string entryLicense = (txtLicenseKey.Text ?? "").Trim();
            string entryRedeem = (txtRedeemCode.Text ?? "").Trim();
            string msg; string normalizedKey;

            SkinThemePalette p = ThemeManager.CurrentPalette;
            Color successColor = p.IsDarkTheme ? Color.FromArgb(52, 211, 153) : Color.FromArgb(5, 150, 105);
            Color errorColor = p.IsDarkTheme ? Color.FromArgb(248, 113, 113) : Color.FromArgb(220, 38, 38);

            if (!string.IsNullOrEmpty(entryLicense) && !string.IsNullOrEmpty(entryRedeem))
            {
                if (LicenseSecurityManager.RedeemReferralUpgrade(entryLicense, entryRedeem, out msg, out normalizedKey))
                {
                    // The key returned by the manager replaces the text the user typed.
                    txtLicenseKey.Text = normalizedKey;
                    customStatusShown = true;
                    lblStatusMsg.ForeColor = successColor;
                    lblStatusMsg.Text = msg;
                    MessageBox.Show(this, msg, "ClearRead Zoom", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    DialogResult = DialogResult.OK; Close();
                }
                else { customStatusShown = true; lblStatusMsg.ForeColor = errorColor; lblStatusMsg.Text = msg; }
                return;
            }

            if (string.IsNullOrEmpty(entryLicense) && !string.IsNullOrEmpty(entryRedeem))
            {
                // RedeemReferralUpgrade runs only in Standard mode with an active key. If it is
                // skipped or fails, execution falls through to ActivateLicense, and its msg and
                // normalizedKey are overwritten.
                if (LicenseSecurityManager.GetCurrentMode() == EntitlementMode.Standard && !string.IsNullOrEmpty(LicenseSecurityManager.ActiveLicenseKey) &&
                    LicenseSecurityManager.RedeemReferralUpgrade(LicenseSecurityManager.ActiveLicenseKey, entryRedeem, out msg, out normalizedKey))
                {
                    txtLicenseKey.Text = normalizedKey;
                    customStatusShown = true;
                    lblStatusMsg.ForeColor = successColor;
                    lblStatusMsg.Text = msg;
                    MessageBox.Show(this, msg, "ClearRead Zoom", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    DialogResult = DialogResult.OK; Close();
                    return;
                }

                if (LicenseSecurityManager.ActivateLicense(entryRedeem, out msg, out normalizedKey))
                {
                    // This path shows the typed code upper-cased with the invariant culture, not
                    // normalizedKey.
                    txtLicenseKey.Text = entryRedeem.ToUpperInvariant();
                    customStatusShown = true;
                    lblStatusMsg.ForeColor = successColor;
                    lblStatusMsg.Text = msg;
                    MessageBox.Show(this, msg, "ClearRead Zoom", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    DialogResult = DialogResult.OK; Close();
                    return;
                }

                // msg here comes from the failed ActivateLicense call, so a failure message from
                // the earlier upgrade attempt is never shown.
                customStatusShown = true;
                lblStatusMsg.ForeColor = errorColor;
                lblStatusMsg.Text = msg;
                return;
            }

            // Reached when the license field is filled and the code is empty, or when both are
            // empty. In the empty case, an empty string is passed and ActivateLicense's message is
            // displayed.
            if (LicenseSecurityManager.ActivateLicense(entryLicense, out msg, out normalizedKey))
            {
                customStatusShown = true;
                lblStatusMsg.ForeColor = successColor;
                lblStatusMsg.Text = msg;
                MessageBox.Show(this, msg, "ClearRead Zoom", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                DialogResult = DialogResult.OK; Close();
            }
            else
            {
                customStatusShown = true;
                lblStatusMsg.ForeColor = errorColor;
                lblStatusMsg.Text = msg;
            }
        }

        /// <summary>
        /// Unsubscribes from the static events so that later language or theme changes no longer
        /// reach this disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                I18n.OnLanguageChanged -= OnLangUpdated;
                ThemeManager.OnThemeChanged -= OnThemeUpdated;
            }
            base.Dispose(disposing);
        }
    }
}
