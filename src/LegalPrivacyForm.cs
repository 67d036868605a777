/*
 * Shows a borderless, always-on-top window that lists localized legal and privacy clauses as a
 * vertical stack of cards, with a painted header and footer around a scrolling area. The
 * constructor builds the controls, applies the current theme, and then subscribes to static
 * language and theme events. Those events are marshalled onto the UI thread and either repaint the
 * header and footer or rebuild every clause card. The cards copy palette colors when they are
 * created, so any theme or language change discards and recreates them. Dispose unsubscribes from
 * both static events.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LanveVan
{
    public class LegalPrivacyForm : Form
    {
        /// <summary>
        /// These controls are assigned once in BuildUI. ApplyTheme and RefreshLanguageUI later read
        /// them to recolor or relabel the window without rebuilding the header and footer.
        /// </summary>
        private Panel headerPanel;
        private Panel footerPanel;
        private Panel scrollPanel;
        private Button topClose;

        /// <summary>
        /// The window has no system border or title bar. Escape, the header close button and header
        /// dragging are therefore the only built-in ways to close or move it.
        /// </summary>
        public LegalPrivacyForm()
        {
            this.Text = I18n.T("legal_win_title");
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Size = new Size(740, 640);
            this.BackColor = ThemeManager.PanelBgOpaque;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.DoubleBuffered = true;
            // KeyPreview lets the form see Escape before a focused child control, such as the
            // close button or a scrolled label, handles the key.
            this.KeyPreview = true;
            
            this.KeyDown += (s, e) => {
                if (e.KeyCode == Keys.Escape) Close();
            };

            // BuildUI must run before ApplyTheme, because ApplyTheme recolors the panels and
            // button it creates. Both of them call PopulateClauses, so the cards are built twice
            // during construction.
            BuildUI();
            ApplyTheme();

            // These are static events, so they keep this form reachable until Dispose removes the
            // handlers.
            I18n.OnLanguageChanged += OnLangUpdated;
            ThemeManager.OnThemeChanged += OnThemeUpdated;
        }

        /// <summary>
        /// The event may be raised from any thread, so the refresh is posted to the form's UI
        /// thread. Without a window handle, BeginInvoke cannot post, so a form that is not yet
        /// shown or is already destroyed ignores the change.
        /// </summary>
        private void OnLangUpdated()
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                // The handle can be destroyed between the check and the call. The empty catch
                // drops the posted refresh in that case rather than letting the exception reach
                // the code that raised the event.
                try { this.BeginInvoke(new Action(RefreshLanguageUI)); } catch { }
            }
        }

        /// <summary>
        /// Follows the same marshalling rule as OnLangUpdated: it only queues ApplyTheme on the UI
        /// thread when a live handle exists.
        /// </summary>
        private void OnThemeUpdated()
        {
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                try { this.BeginInvoke(new Action(ApplyTheme)); } catch { }
            }
        }

        /// <summary>
        /// The header, footer and form paint handlers read the palette at paint time, so
        /// invalidating them is enough. The close button colors and the clause cards were fixed
        /// when they were created, so they have to be reassigned or rebuilt here.
        /// </summary>
        private void ApplyTheme()
        {
            // A posted call can run after the form has closed, and touching disposed controls
            // would throw.
            if (this.IsDisposed) return;
            var pal = ThemeManager.CurrentPalette;
            var bgOpaque = ThemeManager.PanelBgOpaque;
            var cardBgOpaque = ThemeManager.Opaque(pal.CardBg);

            this.BackColor = bgOpaque;
            if (headerPanel != null)
            {
                headerPanel.BackColor = ThemeManager.HeaderBg;
                headerPanel.Invalidate();
            }
            if (footerPanel != null)
            {
                footerPanel.BackColor = ThemeManager.FooterBg;
                footerPanel.Invalidate();
            }
            if (scrollPanel != null)
            {
                scrollPanel.BackColor = bgOpaque;
            }
            if (topClose != null)
            {
                topClose.BackColor = cardBgOpaque;
                topClose.ForeColor = pal.PrimaryText;
                // The flat button's border is first given its size and color here, not in BuildUI,
                // so it follows every theme change.
                topClose.FlatAppearance.BorderSize = 1;
                topClose.FlatAppearance.BorderColor = pal.CardBorder;
            }

            // Each card stores its background and label colors at creation, so a rebuild is the
            // only way to move them to the new palette.
            PopulateClauses();
            this.Invalidate();
        }

        /// <summary>
        /// The header paint handler looks up the localized title on every paint, so invalidating
        /// the header is enough for it. The button text and the clause cards hold their strings, so
        /// they are set again.
        /// </summary>
        private void RefreshLanguageUI()
        {
            if (this.IsDisposed) return;
            this.Text = I18n.T("legal_win_title");
            if (headerPanel != null) headerPanel.Invalidate();
            if (footerPanel != null) footerPanel.Invalidate();
            if (topClose != null) topClose.Text = "✕  " + I18n.T("btn_close");
            PopulateClauses();
        }

        private void BuildUI()
        {
            // ── Header Panel ──
            headerPanel = new Panel {
                Dock = DockStyle.Top,
                Height = 66,
                BackColor = ThemeManager.HeaderBg
            };
            // Everything in the header is drawn at fixed pixel positions on each paint, using the
            // current palette, so it follows theme and language changes without rebuilding
            // controls.
            headerPanel.Paint += (s, e) =>
            {
                var pal = ThemeManager.CurrentPalette;
                var g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                using (var f1 = new Font("Segoe UI", 17f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (var b1 = new SolidBrush(pal.PrimaryText))
                {
                    // Draws a fixed wordmark that does not change with the language.
                    g.DrawString("ClearRead", f1, b1, 24, 21);
                }

                // This rectangle sets both the capsule badge and the box its label is centered in.
                // The two must share it, or the text would drift off the badge.
                RectangleF zoomRect = new RectangleF(118f, 20f, 56f, 25f);
                using (var zoomPathCapsule = ImageEnhancer.CreateTrueCapsule(zoomRect))
                using (var zoomBadgeBrush = new SolidBrush(Color.FromArgb(245, 158, 11)))
                {
                    // The badge fill and its label color are fixed values, so the badge looks the
                    // same in every theme.
                    g.FillPath(zoomBadgeBrush, zoomPathCapsule);
                }

                using (var f2 = new Font("Segoe UI", 13f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (var b2 = new SolidBrush(Color.FromArgb(15, 23, 42)))
                {
                    using (var sfCenter = new StringFormat(StringFormatFlags.NoWrap){
                        Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center})
                    {
                        g.DrawString("Zoom", f2, b2, zoomRect, sfCenter);
                    }
                }

                using (var f3 = new Font("Microsoft YaHei UI", 14f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (var b3 = new SolidBrush(pal.PrimaryText))
                {
                    var sfTitle = new StringFormat(StringFormatFlags.NoWrap){
                        Alignment = StringAlignment.Near,
                        LineAlignment = StringAlignment.Center,
                        Trimming = StringTrimming.EllipsisCharacter
                    };
                    // The title box starts at x 186 and is Width − 310 wide. For the 740 px window
                    // that is 430 px, so it ends at 616, before the close button at 626. Longer
                    // titles are cut with an ellipsis instead of wrapping, because of NoWrap.
                    g.DrawString(I18n.T("legal_win_title"), f3, b3, new RectangleF(186, 13, Width - 310, 40), sfTitle);
                }

                // Bottom glass border divider
                using (var divPen = new Pen(pal.CardBorder, 1.4f))
                {
                    // Drawn at Height − 1, so the divider lands on the last visible pixel row of
                    // the header.
                    g.DrawLine(divPen, 0, headerPanel.Height - 1, headerPanel.Width, headerPanel.Height - 1);
                }
            };

            // Window dragging logic
            Point dragStart = Point.Empty;
            // Stores where inside the header the left button was pressed. Moves then keep that
            // point under the cursor.
            headerPanel.MouseDown += (s, e) => { if (e.Button == MouseButtons.Left) dragStart = e.Location; };
            // The window moves by the cursor's offset from the grab point. A grab at (100, 30)
            // followed by a move to (110, 35) shifts the window 10 px right and 5 px down. The
            // move only happens while the left button is held.
            headerPanel.MouseMove += (s, e) =>
            {
                if (e.Button == MouseButtons.Left && dragStart != Point.Empty)
                {
                    Location = new Point(Left + e.X - dragStart.X, Top + e.Y - dragStart.Y);
                }
            };

            // Its x position is computed from the form width set in the constructor: 740 − 114 =
            // 626. With a width of 92, its right edge sits at 718, 22 px inside the window edge.
            topClose = new Button {
                Text = "✕  " + I18n.T("btn_close"),
                Font = new Font("Microsoft YaHei UI", 12.5f, FontStyle.Bold, GraphicsUnit.Pixel),
                Size = new Size(92, 34),
                Location = new Point(Width - 114, 16),
                FlatStyle = FlatStyle.Flat,
                Cursor = Cursors.Hand
            };
            // Closing disposes the form, so the cards, the event unsubscriptions in Dispose and
            // the card font cleanup all run.
            topClose.Click += (s, e) => Close();
            headerPanel.Controls.Add(topClose);

            // ── Footer Panel ──
            footerPanel = new Panel {
                Dock = DockStyle.Bottom,
                Height = 64,
                BackColor = ThemeManager.FooterBg
            };
            // The footer line is redrawn on every paint, and the hardware fingerprint is fetched
            // again each time. Its text follows language changes and the palette without any
            // stored strings.
            footerPanel.Paint += (s, e) =>
            {
                var pal = ThemeManager.CurrentPalette;
                using (var div = new Pen(pal.CardBorder, 1.2f))
                {
                    e.Graphics.DrawLine(div, 0, 0, footerPanel.Width, 0);
                }

                string hwidLabel = I18n.T("hw_id_label") + " (1-PC Lock): " + LicenseSecurityManager.GetHardwareFingerprint();
                string mfgSupport = I18n.T("trust_badge") + "  ·  https://www.reader-vendor.example";

                // In a dark theme the accent is replaced by a fixed light color. The same choice
                // is repeated for the card titles in CreateClauseCard, so the two stay visually
                // matched.
                var softCyan = pal.IsDarkTheme ? Color.FromArgb(94, 234, 212) : pal.AccentColor;
                using (var fMono = new Font("Consolas", 12.5f, FontStyle.Bold, GraphicsUnit.Pixel))
                using (var bSoftCyan = new SolidBrush(softCyan))
                using (var fBtn = new Font("Segoe UI", 11.5f, FontStyle.Regular, GraphicsUnit.Pixel))
                using (var bBtnSecondary = new SolidBrush(pal.SecondaryText))
                {
                    // Two fixed lines: the fingerprint line at y 12 in a monospaced font, and the
                    // support line at y 34.
                    e.Graphics.DrawString(hwidLabel, fMono, bSoftCyan, 24, 12);
                    e.Graphics.DrawString(mfgSupport, fBtn, bBtnSecondary, 24, 34);
                }
            };

            // ── Scroll Content Panel ──
            scrollPanel = new Panel {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                Padding = new Padding(22, 18, 22, 24),
                BackColor = ThemeManager.PanelBgOpaque
            };

            // The cards are built before the panel joins the form. They take their positions from
            // their own Location, not from the panel's Padding.
            PopulateClauses();

            // Docked controls are laid out from the last one added to the first. So the header and
            // footer claim their strips first, and the Fill panel, added first, gets only the
            // space left between them.
            this.Controls.Add(scrollPanel);
            this.Controls.Add(footerPanel);
            this.Controls.Add(headerPanel);

            // Draws a one-line frame around the borderless window. The rectangle is reduced by 1
            // on each axis because DrawRectangle covers one extra pixel to the right and below.
            this.Paint += (s, e) =>
            {
                var pal = ThemeManager.CurrentPalette;
                using (var pen = new Pen(pal.PanelBorder, 1.6f)) {
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                }
            };
        }

        /// <summary>
        /// Rebuilds the clause cards from the current language and palette. It is called on every
        /// theme or language change, and returns early if the scroll panel does not exist yet.
        /// </summary>
        private void PopulateClauses()
        {
            if (scrollPanel == null) return;
            // Suspending layout keeps the panel from re-laying out and recomputing its scroll
            // range after each card is removed or added, until ResumeLayout.
            scrollPanel.SuspendLayout();
            // The old cards are disposed, not just removed, which also disposes their labels.
            while (scrollPanel.Controls.Count > 0) scrollPanel.Controls[0].Dispose();

            // Each row of the array is one clause: column 0 is the title and column 1 is the body.
            string[,] clauses = GetLocalizedClauses();
            int currentY = 16;

            // Cards are stacked with a 14 px gap, starting at y 16. With card heights of 90 and
            // 110, the first sits at y 16 and the second at 16 + 90 + 14 = 120, and the spacer
            // then goes at 120 + 110 + 14 = 244.
            for (int i = 0; i < clauses.GetLength(0); i++)
            {
                // The width of 668 at x 22 puts each card's right edge at 690, inside the 740 px
                // window. It leaves room for a vertical scroll bar.
                var card = CreateClauseCard(clauses[i, 0], clauses[i, 1], 668);
                card.Location = new Point(22, currentY);
                scrollPanel.Controls.Add(card);
                currentY += card.Height + 14;
            }

            // AutoScroll sizes its range to the lowest child control. This empty panel adds 20 px
            // below the last card so that the last card is not flush with the bottom when scrolled
            // to the end.
            var spacer = new Panel { Size = new Size(668, 20), Location = new Point(22, currentY), BackColor = Color.Transparent };
            scrollPanel.Controls.Add(spacer);
            scrollPanel.ResumeLayout();
        }

        /// <summary>
        /// Picks the clause table by exact match on the current language code. Any code not listed,
        /// including regional variants with other spellings, falls back to the English table. Every
        /// table has seven rows. Bodies use \n to separate bullet lines, and the labels show those
        /// as line breaks.
        /// </summary>
        private string[,] GetLocalizedClauses()
        {
            string lang = I18n.CurrentLang;

            switch (lang)
            {
                case "zh_CN":
                    return new string[,]
                    {
                        { "1. 100% 本地零上传隐私承诺", "• 100% 本地实时渲染：ClearRead Zoom Desktop 的所有屏幕区域采样、高清原彩重采样、光学锐度增强与浓墨加深（InkBold）管线均 100% 在您计算机本地内存中完成，绝不录制、存储或上传任何屏幕内容或按键数据。\n• 极简授权校验：仅在试用时间校准与许可证激活时，向安全网关发送 SHA-256 匿名硬件指纹哈希与激活码签名，不采集任何个人身份信息（PII）。" },
                        { "2. 15 天有条件退款与最终销售政策", "• 先试后买承诺：软件内置 24 小时全功能免费试用，请您充分验证兼容性和视觉效果后再购买。\n• 15 天有条件退款：购买 15 个自然日内若在 Windows 设备上出现核心功能故障且经官方支持（support@reader-vendor.example）无法修复的，凭订单号申请全额退款。\n• 最终销售条款：成功激活并正常使用、或购超 15 天、或参与推荐获赠 Ultra 的许可，均视为最终销售（Final Sale）。" },
                        { "3. 单机硬件指纹锁与密钥遗失免责", "• 严格 1 码 1 机（1 Key = 1 PC）：每枚激活码在首次激活时与当前计算机的 SHA-256 硬件指纹永久绑定，严禁跨设备共享、倒卖或公开传播。\n• 密钥保管责任：请妥善保管购买凭证与激活码副本；同台电脑重装系统可使用原激活码直接恢复。" },
                        { "4. 推荐升级防欺诈与连带吊销条款", "• 推荐好友购买（仅推荐人本人免费升级 Ultra）：Standard 基础版用户推荐 1 位好友新购任意正版后，凭您的激活码与好友新购码可仅为您（推荐人）免费升级为终身 Ultra 高级版。\n• 反欺诈吊销：严禁自买自退、虚拟卡套利或恶意拒付（Chargeback）。如好友订单退款或拒付，系统将自动吊销所获 Ultra 权益。" },
                        { "5. 知识产权保护与禁止逆向工程", "• 知识产权受国际公约与著作权法保护；严禁对本软件进行反编译、反汇编、内存补丁（Memory Patching）、系统时钟篡改或制作破解注册机。" },
                        { "6. 非医疗器械与 DRM 受保护窗口说明", "• 本软件属于桌面辅助阅读工具，不构成医疗器械、眼科诊断或临床治疗手段。\n• 受 Windows 系统底层版权保护（HDCP / DRM / WDA_EXCLUDEFROMCAPTURE）限制，银行/流媒体安全控件窗口可能呈黑色区域，属操作系统级合规限制。" },
                        { "7. 官方支持、定制服务与分销合作 (Affiliate)", "• 官方支持、专属系统定制与分销合作邮箱：support@reader-vendor.example\n• 官方网站与购买页面：https://www.reader-vendor.example" }
                    };
                case "zh_TW":
                    return new string[,]
                    {
                        { "1. 100% 本地零上傳隱私承諾", "• 100% 本地即時渲染：ClearRead Zoom Desktop 的所有螢幕區域採樣、高清原彩與濃墨加深管線均於本機記憶體完成，絕不錄製或上傳任何螢幕畫面與按鍵資料。\n• 極簡授權校驗：僅於試用校準與金鑰啟用時傳送 SHA-256 匿名硬體指紋雜湊與簽章，絕不蒐集個人隱私資訊。" },
                        { "2. 15 天有條件退款與最終銷售政策", "• 內建 24 小時全功能免費試用；購買日起 15 天內若於 Windows 上出現核心功能故障且經 support@reader-vendor.example 協助仍無法排除者可申請全額退款。\n• 成功啟用並正常使用、或購超 15 天、或參與推薦換贈 Ultra 之許可視為最終銷售。" },
                        { "3. 單機硬體鎖與金鑰遺失免責", "• 嚴格 1 碼 1 機（1 Key = 1 PC）綁定本機 SHA-256 硬體指紋，嚴禁多人共用或公開散布；同機重灌可使用原金鑰直接恢復。" },
                        { "4. 推薦升級防欺詐條款", "• Standard 用戶推薦 1 位好友新購並啟用後可免費升級終身 Ultra；若好友訂單發生退款或拒付（Chargeback），系統將自動連帶吊銷所獲 Ultra 升級權益。" },
                        { "5. 智慧財產權與禁止逆向工程", "• 嚴禁對本軟體進行反編譯、記憶體修補、竄改系統時間或製作破解工具，違者將喪失正版授權。" },
                        { "6. 非醫療器材與 DRM 受保護視窗說明", "• 本系統屬於閱讀輔助效率軟體，非醫療診斷器材；受 Windows HDCP / DRM 保護的銀行或串流視窗無法採樣係屬作業系統層級安全限制。" },
                        { "7. 官方技術支援與客製分銷聯繫", "• 技術支援、企業客製與 Affiliate 分銷合作信箱：support@reader-vendor.example\n• 官方網站：https://www.reader-vendor.example" }
                    };
                case "ja":
                    return new string[,]
                    {
                        { "1. 100% ローカル処理・完全プライバシー保護", "• 画面キャプチャ、ピクセル拡大、高精細HD、濃墨強調（InkBold）のすべての画像処理は100%お客様のPCメモリ内で完結し、画面データや入力履歴を外部に送信・保存することは一切ありません。\n• 試用期間の確認とライセンス認証時のみ、匿名化された SHA-256 端末IDと署名データを通信します。" },
                        { "2. 15日間の条件付き返金および最終販売規定", "• ご購入前に24時間の全機能無料トライアルで十分にご確認いただけます。\n• 購入後15日以内にWindows環境で致命的な技術不具合が発生し、サポート（support@reader-vendor.example）で解決できない場合は全額返金いたします。" },
                        { "3. 1ライセンス1PC厳格ロックとキー管理責任", "• 各ライセンスキーは初回認証時にPC固有のハードウェア指紋へ恒久的に紐付けられます（1 Key = 1 PC）。第三者との共有・公開は禁止されています。" },
                        { "4. 友達紹介アップグレードにおける不正防止規定", "• Standard版ユーザーが新規購入の友達を1名紹介すると無料でUltra版へ昇格します。紹介先注文の返金・チャージバックが発生した場合、付与されたUltra権限は自動失効します。" },
                        { "5. 知的財産権保護およびリバースエンジニアリング禁止", "• 逆コンパイル、メモリパッチ、システム時刻改ざん、認証回避ツールの作成を固く禁じます。" },
                        { "6. 非医療機器およびDRM保護ウィンドウに関する免責", "• 本ソフトウェアは視認支援・閲覧補助ツールであり医療機器ではありません。HDCP/DRM保護された動画や金融ウィンドウはOS仕様により黒く表示される場合があります。" },
                        { "7. サポート・カスタム開発・アフィリエイト窓口", "• カスタマイズ開発・販売提携（Affiliate）・サポート連絡先：support@reader-vendor.example\n• 公式サイト：https://www.reader-vendor.example" }
                    };
                case "ko":
                    return new string[,]
                    {
                        { "1. 100% 로컬 처리 및 개인정보 무수집 원칙", "• 화면 캡처, 픽셀 확대 및 진한 잉크 강조 등 모든 렌더링은 100% 사용자 PC의 로컬 RAM 내에서만 실행되며 어떠한 화면 이미지나 키 입력도 외부 서버로 전송하지 않습니다.\n• 체험 기간 동기화 및 정품 인증 시에만 익명화된 SHA-256 하드웨어 ID 해시를 확인합니다." },
                        { "2. 15일 조건부 환불 및 최종 판매 정책", "• 구매 전 24시간 모든 기능 무료 체험이 제공됩니다. 구매 후 15일 이내에 기술 지원(support@reader-vendor.example)으로도 해결되지 않는 치명적 실행 오류 시 전액 환불이 가능합니다." },
                        { "3. 1키 1PC 하드웨어 귀속 및 키 보관 책임", "• 모든 정품 키는 최초 인증 시 해당 PC의 고유 하드웨어 ID에 귀속됩니다(1 Key = 1 PC). 공유 또는 유출로 인한 키 분실에 대해서는 재발급이 제한될 수 있습니다." },
                        { "4. 친구 추천 업그레이드 부정행위 방지", "• Standard 사용자가 신규 구매 친구 1명을 추천하면 무료로 Ultra 등급으로 승격됩니다. 단, 추천 주문의 환불이나 지불거절(Chargeback) 발생 시 부여된 Ultra 권한이 자동 회수됩니다." },
                        { "5. 지식재산권 및 리버스 엔지니어링 금지", "• 역컴파일, 메모리 변조, 시스템 시간 조작 및 우회 패치 제작을 엄격히 금지합니다." },
                        { "6. 비의료기기 및 DRM 보안 창 면책 고지", "• 본 소프트웨어는 화면 읽기 보조 도구이며 의료기기가 아닙니다. Windows DRM/HDCP 보안 보호 창은 OS 보안 정책에 의해 검게 표시될 수 있습니다." },
                        { "7. 고객 지원, 맞춤 제작 및 제휴(Affiliate) 문의", "• 맞춤형 시스템 제작, 어필리에이트 제휴 및 기술 문의: support@reader-vendor.example\n• 공식 웹사이트: https://www.reader-vendor.example" }
                    };
                case "es":
                    return new string[,]
                    {
                        { "1. Garantía de Privacidad 100% Local (Sin Subidas)", "• Renderizado 100% local en memoria RAM: toda captura de pantalla y mejora óptica (Nítido HD, Píxel Puro, Tinta Negra) se procesa en tu propio PC sin grabar ni subir contenido ni pulsaciones.\n• Verificación mínima: solo se envía el hash SHA-256 anónimo del dispositivo al activar una licencia." },
                        { "2. Política de Reembolso Condicional de 15 Días", "• Prueba completa de 24 h antes de comprar. Dentro de los 15 días posteriores a la compra, si existe un fallo técnico grave irresoluble por support@reader-vendor.example, procede reembolso completo." },
                        { "3. Bloqueo 1 Clave = 1 PC y Responsabilidad de Clave", "• Cada clave queda vinculada permanentemente a la huella SHA-256 de 1 ordenador. Prohibido compartir o revender." },
                        { "4. Política Antifraude en Recomendación a Amigos", "• Si el pedido del amigo referido sufre devolución o contracargo (Chargeback), la mejora gratuita a Ultra quedará revocada automáticamente." },
                        { "5. Propiedad Intelectual e Ingeniería Inversa", "• Queda prohibido descompilar, parchar memoria, manipular el reloj del sistema o crear generadores de claves." },
                        { "6. Aviso No Médico y Ventanas Protegidas por DRM", "• Herramienta asistiva de lectura de escritorio; no es un dispositivo médico. Ventanas bajo DRM/HDCP del sistema pueden verse negras por restricción de Windows." },
                        { "7. Soporte Oficial, Personalización y Afiliados", "• Contacto para soporte, desarrollo a medida o afiliación (Affiliate): support@reader-vendor.example\n• Sitio oficial: https://www.reader-vendor.example" }
                    };
                case "de":
                    return new string[,]
                    {
                        { "1. 100% Lokaler Datenschutz (Kein Upload)", "• Vollständig lokale RAM-Verarbeitung: Alle Vergrößerungen sowie Schärfe- und Tinte-Fett-Filter laufen ausschließlich lokal auf Ihrem PC. Es werden keinerlei Bildschirminhalte aufgezeichnet oder übertragen.\n• Lediglich zur Lizenzaktivierung wird ein anonymer SHA-256 Hardware-Hash übermittelt." },
                        { "2. 15-Tage bedingte Rückerstattung & Endverkauf", "• Nutzen Sie den kostenlosen 24h-Volltest vor dem Kauf. Bei unlösbaren technischen Kernfehlern innerhalb von 15 Tagen über support@reader-vendor.example erstatten wir den Kaufpreis." },
                        { "3. Strikte 1-Lizenz-1-PC Bindung", "• Jeder Schlüssel wird fest an die Hardware-ID eines Rechners gebunden. Weitergabe oder gemeinsame Nutzung ist untersagt." },
                        { "4. Anti-Betrugs-Richtlinie für Freundesempfehlungen", "• Wird die Bestellung eines geworbenen Freundes storniert oder zurückgebucht (Chargeback), wird das kostenlose Ultra-Upgrade automatisch widerrufen." },
                        { "5. Urheberrecht & Verbot von Reverse Engineering", "• Dekompilierung, Speicher-Patching, Systemuhr-Manipulation und Keygens sind strengstens untersagt." },
                        { "6. Kein Medizinprodukt & DRM-geschützte Fenster", "• Reine Lesehilfe-Software, kein medizinisches Gerät. DRM-/HDCP-geschützte Fenster können aus Windows-Sicherheitsgründen schwarz bleiben." },
                        { "7. Support, Sonderanfertigung & Affiliate-Kontakt", "• Kontakt für Support, individuelle Systemanpassung & Affiliate: support@reader-vendor.example\n• Offizielle Website: https://www.reader-vendor.example" }
                    };
                case "fr":
                    return new string[,]
                    {
                        { "1. Confidentialité 100 % Locale Garantie", "• Traitement 100 % en mémoire locale : la capture et les filtres (Pixel Pur, HD Net, Encre Forte) s'exécutent localement sans jamais envoyer ni enregistrer votre écran ou vos frappes.\n• Seul un hachage matériel SHA-256 anonyme est vérifié lors de l'activation." },
                        { "2. Remboursement Conditionnel sous 15 Jours", "• Profitez de l'essai complet de 24 h avant achat. Remboursement intégral sous 15 jours uniquement en cas de dysfonctionnement technique majeur non résolu par support@reader-vendor.example." },
                        { "3. Verrouillage Strict 1 Clé = 1 PC", "• Chaque licence est liée définitivement à l'empreinte matérielle SHA-256 d'un seul ordinateur. Partage et revente interdits." },
                        { "4. Politique Anti-Fraude de Parrainage", "• En cas de remboursement ou d'opposition (Chargeback) sur la commande de l'ami parrainé, l'upgrade gratuit vers Ultra est révoqué automatiquement." },
                        { "5. Propriété Intellectuelle et Rétro-ingénierie", "• La décompilation, modification mémoire, falsification d'horloge ou contournement de licence est strictement interdite." },
                        { "6. Mention Non Médicale & Fenêtres DRM", "• Outil logiciel d'aide à la lecture et non un dispositif médical. Les fenêtres protégées HDCP / DRM restent masquées par sécurité Windows." },
                        { "7. Support, Sur-Mesure & Partenariats Affiliate", "• Assistance, développement sur mesure et partenariats Affiliate : support@reader-vendor.example\n• Site officiel : https://www.reader-vendor.example" }
                    };
                default:
                    return new string[,]
                    {
                        { "1. 100% Local Privacy Guarantee (Zero Cloud Upload)", "• 100% Local Real-Time Rendering: All screen capture, NearestNeighbor lattice sharpening, Bicubic scaling, and Ink Bold filters execute strictly in local RAM. No screen content or keystrokes are ever recorded or uploaded.\n• Minimal Verification: Only an anonymous SHA-256 hardware fingerprint hash and signed key are exchanged upon activation." },
                        { "2. 15-Day Conditional Refund & Final Sale Policy", "• Try Before You Buy: A full-featured 24-hour Ultra trial is built in so you can test compatibility first.\n• Conditional Refund: Within 15 calendar days of purchase, if a critical malfunction persists on your Windows PC after working with support@reader-vendor.example, a full refund may be granted. Normal activated keys are Final Sale." },
                        { "3. Strict 1-Key = 1-PC Hardware Lock", "• Every license permanently binds to one computer's SHA-256 hardware ID. Key sharing, reselling, or public distribution is strictly prohibited. Reinstalling Windows on the same PC can reuse the original key." },
                        { "4. Anti-Fraud & Referral Revocation Policy", "• Free Ultra Referral: A Standard user referring 1 new friend purchase receives a free lifetime Ultra upgrade. If the referred order is refunded or charged back, the gifted Ultra upgrade is automatically revoked." },
                        { "5. Intellectual Property & Anti-Reverse Engineering", "• Decompiling, disassembling, memory patching, clock tampering, or bypassing license verification is strictly prohibited." },
                        { "6. Non-Medical & Protected DRM Window Notice", "• This software is a desktop reading efficiency utility and not a medical device. Windows DRM/HDCP-protected windows (such as banking controls or protected streaming) may appear black due to OS security." },
                        { "7. Support, Custom Systems & Affiliate Partnerships", "• Support, bespoke customization, and Affiliate inquiries: support@reader-vendor.example\n• Official Website: https://www.reader-vendor.example" }
                    };
            }
        }

        /// <summary>
        /// Builds one clause card whose height fits its wrapped text. Its background and label
        /// colors come from the palette at call time, but its border is drawn with whatever palette
        /// is current when it paints.
        /// </summary>
        private Panel CreateClauseCard(string title, string body, int width)
        {
            var pal = ThemeManager.CurrentPalette;
            var opCardBg = ThemeManager.Opaque(pal.CardBg);
            // Uses the same dark-theme substitute for the accent as the footer, so the titles
            // match the fingerprint line.
            var softCyan = pal.IsDarkTheme ? Color.FromArgb(94, 234, 212) : pal.AccentColor;
            
            var card = new Panel { Width = width, BackColor = opCardBg };
            
            // A MaximumSize of width − 32 with height 0 lets the AutoSize label wrap at 636 px for
            // a 668 px card, and grow downward as far as the text needs.
            var lblTitle = new Label {
                Text = title,
                Font = new Font("Microsoft YaHei UI", 14.5f, FontStyle.Bold, GraphicsUnit.Pixel),
                ForeColor = softCyan,
                Location = new Point(16, 12),
                MaximumSize = new Size(width - 32, 0),
                AutoSize = true
            };
            
            var lblBody = new Label {
                Text = body,
                Font = new Font("Microsoft YaHei UI", 13f, FontStyle.Regular, GraphicsUnit.Pixel),
                ForeColor = pal.PrimaryText,
                Location = new Point(16, 40),
                MaximumSize = new Size(width - 32, 0),
                AutoSize = true
            };

            // The labels are owned by the card, so disposing the card in PopulateClauses disposes
            // them too.
            card.Controls.Add(lblTitle);
            card.Controls.Add(lblBody);
            // A label does not dispose the font it is given, so the card releases both fonts,
            // whether it is rebuilt or closed with the form.
            card.Disposed += (s, e) => { lblTitle.Font.Dispose(); lblBody.Font.Dispose(); };

            // Forcing layout here makes AutoSize compute the wrapped title height now. The card is
            // not yet parented, and Bottom would otherwise be stale.
            lblTitle.PerformLayout();
            // The body's initial top of 40 is replaced by the title's real bottom plus an 8 px
            // gap. A title that wraps to two lines therefore pushes the body down instead of
            // overlapping it.
            lblBody.Top = lblTitle.Bottom + 8;
            lblBody.PerformLayout();
            // For example, a title at y 12 that is 20 px tall ends at 32, so the body starts at
            // 40. A 60 px body ends at 100, giving a card height of 116 with 16 px of bottom
            // margin.
            card.Height = lblBody.Bottom + 16;

            // The border is read from the palette on each paint and drawn at Width − 1 and Height
            // − 1, so it stays inside the card's own area.
            card.Paint += (s, e) => {
                var cpal = ThemeManager.CurrentPalette;
                using (var pen = new Pen(cpal.CardBorder, 1.1f)) {
                    e.Graphics.DrawRectangle(pen, 0, 0, card.Width - 1, card.Height - 1);
                }
            };

            return card;
        }

        /// <summary>
        /// Removing the handlers from the static events only when disposing explicitly lets the
        /// form be collected afterward. It also stops later language or theme changes from trying
        /// to post to a closed window.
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
