using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LanveVan
{
    /// <summary>
    /// Borderless, topmost dialog that offers the referral pitch for copying and explains the
    /// referrer's free Ultra upgrade. Its second button leads on to the activation dialog.
    /// </summary>
    public class ReferralForm : Form
    {
        private Panel headerPanel;
        private Panel bodyPanel;
        private Panel footerPanel;
        private Button btnCloseTop;
        private TextBox txtPitch;
        private Button btnCopy;
        private Label lblRuleTitle;
        private Label lblRuleDesc;
        private Button btnOpenActivation;
        private Label lblAffNote;

        private readonly AppController controller;

        public ReferralForm(AppController controller)
        {
            this.controller = controller;

            this.Text = I18n.T("ref_win_title");
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Set before BuildUI, which places the close button from Width.
            this.Size = new Size(640, 540);
            this.BackColor = ThemeManager.PanelBgOpaque;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.DoubleBuffered = true;
            // KeyPreview lets the form see Escape even while the pitch box has focus.
            this.KeyPreview = true;
            this.KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };

            BuildUI();
            ApplyTheme();
            // The copy button takes the first focus; a focused text box would show the pitch all
            // selected.
            this.ActiveControl = btnCopy;
            // Static events keep this form reachable until Dispose unsubscribes them.
            I18n.OnLanguageChanged += OnLangUpdated;
            ThemeManager.OnThemeChanged += OnThemeUpdated;
        }

        /// <summary>
        /// The event may be raised off the UI thread, so the refresh is posted with BeginInvoke;
        /// the catch covers the handle being destroyed between the check and the call.
        /// </summary>
        private void OnLangUpdated()
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                try { this.BeginInvoke(new Action(RefreshLanguageUI)); } catch {}
            }
        }

        private void OnThemeUpdated()
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                try { this.BeginInvoke(new Action(ApplyTheme)); } catch {}
            }
        }

        private void ApplyTheme()
        {
            if (this.IsDisposed) return;
            SkinThemePalette p = ThemeManager.CurrentPalette;
            Color panelBgOpaque = ThemeManager.PanelBgOpaque;
            Color cardBgOpaque = ThemeManager.Opaque(p.CardBg);
            // On dark themes the rule title uses a fixed teal instead of the palette accent.
            Color accent = p.IsDarkTheme ? Color.FromArgb(94, 234, 212) : p.AccentColor;

            this.BackColor = panelBgOpaque;
            if (headerPanel != null) { headerPanel.BackColor = ThemeManager.HeaderBg; headerPanel.Invalidate(); }
            if (bodyPanel != null) bodyPanel.BackColor = panelBgOpaque;
            if (footerPanel != null) { footerPanel.BackColor = ThemeManager.FooterBg; footerPanel.Invalidate(); }
            if (btnCloseTop != null)
            {
                btnCloseTop.BackColor = cardBgOpaque;
                btnCloseTop.ForeColor = p.PrimaryText;
                btnCloseTop.FlatAppearance.BorderSize = 1;
                btnCloseTop.FlatAppearance.BorderColor = p.CardBorder;
            }
            if (txtPitch != null)
            {
                txtPitch.BackColor = cardBgOpaque;
                txtPitch.ForeColor = p.PrimaryText;
            }
            if (lblRuleTitle != null) lblRuleTitle.ForeColor = accent;
            if (lblRuleDesc != null) lblRuleDesc.ForeColor = p.PrimaryText;
            if (lblAffNote != null) lblAffNote.ForeColor = p.SecondaryText;
            // Both buttons keep the fixed blue look of the activation dialog's button.
            foreach (Button b in new[] { btnCopy, btnOpenActivation })
            {
                if (b == null) continue;
                b.BackColor = Color.FromArgb(219, 234, 254);
                b.ForeColor = Color.FromArgb(30, 64, 175);
                b.FlatAppearance.BorderSize = 1;
                b.FlatAppearance.BorderColor = Color.FromArgb(147, 197, 253);
            }
            this.Invalidate();
        }

        private void RefreshLanguageUI()
        {
            if (this.IsDisposed) return;
            this.Text = I18n.T("ref_win_title");
            if (headerPanel != null) headerPanel.Invalidate();
            if (txtPitch != null) txtPitch.Text = I18n.T("ref_pitch_text");
            // The clipboard still holds the old language's pitch, so the button offers the copy
            // again rather than keeping the copied text.
            if (btnCopy != null) btnCopy.Text = I18n.T("ref_copy_btn");
            if (lblRuleTitle != null) lblRuleTitle.Text = I18n.T("ref_rule_title");
            if (lblRuleDesc != null) lblRuleDesc.Text = I18n.T("ref_rule_desc");
            if (btnOpenActivation != null) btnOpenActivation.Text = I18n.T("ref_open_act_btn");
            if (lblAffNote != null) lblAffNote.Text = I18n.T("ref_custom_aff_note");
        }

        private void BuildUI()
        {
            headerPanel = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = ThemeManager.HeaderBg };
            headerPanel.Paint += (s, e) => {
                SkinThemePalette p = ThemeManager.CurrentPalette;
                Graphics g = e.Graphics;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                // The title box runs from x=28 to Width-70 (570 at the 640px width), before the
                // close button at 586. Text that does not fit ends in an ellipsis.
                using (Font fTitle = new Font("Microsoft YaHei UI", 17f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (SolidBrush bTitle = new SolidBrush(p.PrimaryText))
                using (StringFormat sfTitle = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                {
                    g.DrawString(I18n.T("ref_win_title"), fTitle, bTitle, new RectangleF(28f, 12f, (float)this.Width - 98f, 40f), sfTitle);
                }
                using (Pen pHdrLine = new Pen(p.CardBorder, 1.4f)) g.DrawLine(pHdrLine, 0, headerPanel.Height - 1, headerPanel.Width, headerPanel.Height - 1);
            };
            // Each move shifts the form by the cursor's offset from the press point, so that point
            // stays under the cursor.
            Point dragStart = Point.Empty;
            headerPanel.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) dragStart = e.Location; };
            headerPanel.MouseMove += (s, e) => { if (e.Button == MouseButtons.Left && dragStart != Point.Empty) { this.Location = new Point(this.Left + e.X - dragStart.X, this.Top + e.Y - dragStart.Y); } };

            btnCloseTop = new Button { Text = "✕", Font = new Font("Segoe UI", 15f, FontStyle.Bold, GraphicsUnit.Pixel), Size = new Size(40, 34), Location = new Point(this.Width - 54, 15), FlatStyle = FlatStyle.Flat, Cursor = Cursors.Hand };
            btnCloseTop.Click += (s, e) => Close();
            headerPanel.Controls.Add(btnCloseTop);

            bodyPanel = new Panel { Dock = DockStyle.Fill, BackColor = ThemeManager.PanelBgOpaque };

            txtPitch = new TextBox { Text = I18n.T("ref_pitch_text"), Font = new Font("Microsoft YaHei UI", 11f), Bounds = new Rectangle(28, 18, 584, 132), Multiline = true, ReadOnly = true, WordWrap = true, ScrollBars = ScrollBars.Vertical, BorderStyle = BorderStyle.FixedSingle };

            // The texts may hold '&', so it isn't read as a mnemonic prefix.
            btnCopy = new Button { Text = I18n.T("ref_copy_btn"), Font = new Font("Microsoft YaHei UI", 12.5f, FontStyle.Bold), Bounds = new Rectangle(28, 160, 584, 46), FlatStyle = FlatStyle.Flat, Cursor = Cursors.Hand, UseMnemonic = false };
            btnCopy.Click += (s, e) => {
                // The pitch is taken from I18n, not the box, so it is always the current
                // language's full text. If setting the clipboard throws, the button keeps its text.
                try
                {
                    Clipboard.SetText(I18n.T("ref_pitch_text"));
                    btnCopy.Text = I18n.T("ref_copied_btn");
                }
                catch {}
            };

            lblRuleTitle = new Label { Text = I18n.T("ref_rule_title"), Font = new Font("Microsoft YaHei UI", 12f, FontStyle.Bold), Bounds = new Rectangle(26, 222, 588, 28), AutoEllipsis = true };
            lblRuleDesc = new Label { Text = I18n.T("ref_rule_desc"), Font = new Font("Microsoft YaHei UI", 10.5f), Bounds = new Rectangle(26, 252, 588, 66), AutoEllipsis = true };

            btnOpenActivation = new Button { Text = I18n.T("ref_open_act_btn"), Font = new Font("Microsoft YaHei UI", 12.5f, FontStyle.Bold), Bounds = new Rectangle(28, 326, 584, 46), FlatStyle = FlatStyle.Flat, Cursor = Cursors.Hand };
            // A modal dialog's loop only ends after this handler returns, so it is hidden first and
            // the activation dialog never opens over it.
            btnOpenActivation.Click += (s, e) => { Hide(); Close(); controller.ShowActivationModal(null); };

            bodyPanel.Controls.AddRange(new Control[] { txtPitch, btnCopy, lblRuleTitle, lblRuleDesc, btnOpenActivation });

            footerPanel = new Panel { Dock = DockStyle.Bottom, Height = 60, BackColor = ThemeManager.FooterBg };
            footerPanel.Paint += (s, e) => {
                SkinThemePalette p = ThemeManager.CurrentPalette;
                using (Pen pFtLine = new Pen(p.CardBorder, 1.2f)) e.Graphics.DrawLine(pFtLine, 0, 0, footerPanel.Width, 0);
            };
            lblAffNote = new Label { Text = I18n.T("ref_custom_aff_note"), Font = new Font("Microsoft YaHei UI", 9.5f), BackColor = Color.Transparent, Dock = DockStyle.Fill, Padding = new Padding(24, 0, 24, 0), TextAlign = ContentAlignment.MiddleCenter, UseMnemonic = false };
            footerPanel.Controls.Add(lblAffNote);

            // The Fill panel is added first, so it is laid out last and takes only the space left
            // between the header and the footer.
            this.Controls.Add(bodyPanel);
            this.Controls.Add(footerPanel);
            this.Controls.Add(headerPanel);

            this.Paint += (s, e) => {
                SkinThemePalette p = ThemeManager.CurrentPalette;
                using (Pen pBorder = new Pen(p.PanelBorder, 1.8f)) e.Graphics.DrawRectangle(pBorder, 0, 0, this.Width - 1, this.Height - 1);
            };
        }

        /// <summary>
        /// Unhooks the static handlers so they no longer reach a disposed form.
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
