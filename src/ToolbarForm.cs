/*
 * Runs the magnifier's control panel as a borderless, non-activating topmost window that docks to
 * one screen edge and collapses into a small draggable orb. SetExpanded swaps between the docked
 * panel and the MiniOrbOverlayForm orb. While the panel is open, BuildLayoutRects fills the rect*
 * hit rectangles for the current dock side. RedrawSurface then paints into an off-screen bitmap
 * with those same rectangles and pushes the bitmap to screen through UpdateLayeredWindow. Mouse
 * handlers hit-test the same rectangles, so any control moved in a layout method is moved for
 * drawing, hovering and clicking at once. A 120 ms timer drives orb opacity, the trial countdown
 * badge and auto-collapse, and LangMenuPopupForm draws the language list as its own layered
 * topmost window.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LanveVan
{
    /// <summary>
    /// Owns two helper windows, the orb and the language popup, and shares hover, drag and activity
    /// state with them through private fields. The panel is never painted through WinForms; every
    /// visible change must end in RedrawSurface.
    /// </summary>
    public class ToolbarForm : Form
    {
        /// <summary>
        /// Returned from WndProc as the answer to WM_MOUSEACTIVATE, so clicking the panel, orb or
        /// popup does not take focus away from the window the user is reading. The nested forms
        /// reuse these constants.
        /// </summary>
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int MA_NOACTIVATE = 3;

        private AppController controller;
        private MagnifierForm magnifier;

        // ==========================================
        // 全自适应坞站参数体系
        // ==========================================
        private DockSide currentDockSide = DockSide.Right;
        /// <summary>
        /// isExpanded is the logical open state that most methods check; allowCardVisible gates
        /// SetVisibleCore so a plain Show() cannot reveal the panel. SetExpanded always sets both
        /// flags together.
        /// </summary>
        private bool isExpanded = false;
        private bool allowCardVisible = false;

        /// <summary>
        /// Orb size in pixels, used for the orb window, its bitmap and clamping; several places use
        /// 55, which is half of it, as the orb centre.
        /// </summary>
        private const int OrbSize = 110;
        /// <summary>
        /// Width of the left or right dock, height of the top or bottom dock.
        /// ComputeClosestDockSide also uses both as the hysteresis bands around the current side.
        /// </summary>
        private const int VerticalBarWidth = 310;
        private const int HorizontalBarHeight = 72;         // 上下横向坞站厚度

        /// <summary>
        /// Milliseconds since the epoch of the last accepted expand or collapse; SetExpanded
        /// ignores a toggle that comes within ExpandToggleDebounceMs of it.
        /// </summary>
        private long lastExpandToggleMs = 0;
        private const long ExpandToggleDebounceMs = 350;

        // ==========================================
        // 用户自定义悬浮球坐标状态机制
        // ==========================================
        private readonly ToolbarForm.MiniOrbOverlayForm miniOrbForm;
        /// <summary>
        /// hasUserDraggedOrb stays false until the orb is dropped somewhere by hand; until then
        /// GetEffectiveOrbPosition rewrites lockedOrbPos to the default corner of the primary
        /// screen every time.
        /// </summary>
        private bool hasUserDraggedOrb = false;
        private Point lockedOrbPos = new Point(0, 0);

        // 试用期倒计时与徽章渲染缓存
        private long trialEndUnixSec = 0;
        /// <summary>
        /// Label plus mode of the badge as last drawn. DrawStatusTrueCapsule writes it and the
        /// timer compares a freshly built key against it, so the panel is redrawn about once a
        /// minute while the trial countdown ticks.
        /// </summary>
        private string lastBadgeRenderKey = "";

        // 拖拽状态变量
        private bool isDragging = false;
        /// <summary>
        /// dragMoved turns true only after the cursor has moved more than 12 px from
        /// dragStartScreenPt, so a short press with a little jitter never re-docks the panel.
        /// </summary>
        private bool dragMoved = false;
        private Point dragStartScreenPt;
        /// <summary>
        /// Runs every 120 ms for the whole life of the form; it is started in the constructor and
        /// only stopped on exit or Dispose.
        /// </summary>
        private System.Windows.Forms.Timer edgeCheckTimer;
        /// <summary>
        /// Updated by any mouse activity on the panel or popup; EdgeCheckTimer_Tick collapses the
        /// panel once this is AutoCollapseSeconds old.
        /// </summary>
        private DateTime lastPanelActivityTime = DateTime.UtcNow;

        // 悬浮语言菜单为独立 TopMost 悬浮层，确保不被主面板 Bounds 裁剪
        private ToolbarForm.LangMenuPopupForm langPopupForm;

        // GDI+ 层级画布
        private Bitmap? surfaceBitmap;
        /// <summary>
        /// Bitmap and Graphics always exist together at the panel's size; ReallocateSurface
        /// replaces both, and RedrawSurface returns early while either is null.
        /// </summary>
        private Graphics? surfaceGraphics;

        // 点击热区矩形
        private Rectangle rectHeaderDrag, rectCollapseBtn;
        private Rectangle rectStatusBadge;
        /// <summary>
        /// Each control's rectangle is in panel client coordinates and is rebuilt by
        /// BuildLayoutRects. A control not present in the current layout is set to Rectangle.Empty,
        /// and that empty rectangle is what drawing and hit-testing check to skip it.
        /// </summary>
        private Rectangle rectCard1, rectCard2, rectCard3;
        private Rectangle rectTogglePowerBtn, rectPinWheelBtn;
        private Rectangle rectZoomOutBtn, rectZoomSliderTrack, rectZoomInBtn;
        /// <summary>
        /// True from a press on the zoom track until mouse up, so moves keep setting zoom even when
        /// the cursor leaves the track. It also keeps the timer from auto-collapsing.
        /// </summary>
        private bool isDraggingSlider = false;

        private Rectangle rectEngineCycleBtn, rectEngineUltraTag;
        private Rectangle rectInkDepthRow, rectInkMinusBtn, rectInkValuePill, rectInkPlusBtn;
        private Rectangle rectFrameCycleBtn, rectFrameUltraTag;
        private Rectangle rectSkinCycleBtn, rectSkinUltraTag;
        private Rectangle rectGuideBtn, rectAnchorBtn;

        private Rectangle rectActivateBtn, rectReferFriendBtn;
        private Rectangle rectPromoCard;
        private Rectangle rectPromoDownloadBtn;
        private Rectangle rectPromoEmailBtn;
        /// <summary>
        /// Unix milliseconds until which the email button shows its "copied" text; 0 means no
        /// notice. The click sets it 2400 ms ahead and the timer resets it to 0 and redraws once
        /// that time passes.
        /// </summary>
        private long promoEmailCopiedUntilMs = 0;
        private Rectangle rectLangBtn;
        private Rectangle rectLegalBtn, rectManualBtn, rectExitBtn;

        // 悬停高亮区域
        private string hoveredZone = "";

        public bool IsExpanded => isExpanded;
        public DockSide CurrentDockSide => currentDockSide;

        /// <summary>
        /// Top and bottom docks use the single-row layout and drawing; Left and Right use the tall
        /// card layout.
        /// </summary>
        private bool IsHorizontalDock => currentDockSide == DockSide.Top || currentDockSide == DockSide.Bottom;

        /// <summary>
        /// Builds the panel hidden and docked right on the primary screen, creates both helper
        /// windows and starts the edge timer. The panel only appears through SetExpanded(true);
        /// until then SetVisibleCore shows the orb instead.
        /// </summary>
        public ToolbarForm(AppController controller, MagnifierForm magnifier)
        {
            this.controller = controller;
            this.magnifier = magnifier;

            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;

            // Starting bounds match GetDockBounds(DockSide.Right, work): 310 px wide and at least
            // 728 px tall even on a shorter work area.
            Rectangle work = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(work.Right - VerticalBarWidth, work.Top);
            this.Size = new Size(VerticalBarWidth, Math.Max(728, work.Height));

            // The surface must exist before BuildLayoutRects and any RedrawSurface, which draw
            // into it.
            ReallocateSurface(this.Width, this.Height);

            // Default orb spot 18 px in from the top-right corner of the work area; on a 1920-wide
            // area at x=0 that is x = 1920 - 110 - 18 = 1792.
            this.lockedOrbPos = new Point(work.Right - OrbSize - 18, work.Top + 18);
            this.hasUserDraggedOrb = false;

            // 同步试用期倒计时锚点
            SyncTrialClockAnchor();

            // The orb is created before the layout and event wiring so that SetVisibleCore, which
            // may run during the first Show, always finds it.
            this.miniOrbForm = new ToolbarForm.MiniOrbOverlayForm(this, controller, magnifier, lockedOrbPos);
            this.langPopupForm = new ToolbarForm.LangMenuPopupForm(this);

            // Fills the rect* fields for the Right dock that was just applied, so the hit tests
            // have valid rectangles before the first expand.
            BuildLayoutRects();

            // 事件挂载
            this.MouseDown += new MouseEventHandler(this.ToolbarForm_MouseDown);
            this.MouseMove += new MouseEventHandler(this.ToolbarForm_MouseMove);
            this.MouseUp += new MouseEventHandler(this.ToolbarForm_MouseUp);
            // Clearing hoveredZone on leave removes any hover highlight; the redraw only happens
            // while the panel is open.
            this.MouseLeave += (s, e) => { hoveredZone = ""; if (isExpanded) RedrawSurface(); };

            // Magnifier state and language changes both go through OnSharedStateUpdated, which
            // rebuilds the layout and repaints all three windows.
            magnifier.OnStateChanged += OnSharedStateUpdated;
            I18n.OnLanguageChanged += OnSharedStateUpdated;
            // The entitlement handler may fire outside the UI message loop, so the work is posted
            // with BeginInvoke. That needs a live handle, hence the guard; a failed post is
            // swallowed and the badge catches up on a later change.
            LicenseSecurityManager.OnEntitlementChanged += () =>
            {
                if (this.IsHandleCreated && !this.IsDisposed)
                {
                    // The trial anchor is re-synced before redrawing so the badge shows the new
                    // remaining time at once.
                    try { this.BeginInvoke((Action)(() => { SyncTrialClockAnchor(); OnSharedStateUpdated(); })); } catch { }
                }
            };

            // 120 ms is short enough for the orb fade on hover and for the auto-collapse check to
            // feel immediate.
            this.edgeCheckTimer = new System.Windows.Forms.Timer();
            this.edgeCheckTimer.Interval = 120;
            this.edgeCheckTimer.Tick += new EventHandler(this.EdgeCheckTimer_Tick);
            this.edgeCheckTimer.Start();
        }

        /// <summary>
        /// Public entry that plays the orb's shrink-and-rebound animation; it does nothing once the
        /// orb window has been disposed.
        /// </summary>
        public void TriggerOrbLaunchBounce()
        {
            if (miniOrbForm != null && !miniOrbForm.IsDisposed)
            {
                miniOrbForm.StartBounceAnimation();
            }
        }

        /// <summary>
        /// 抢先试用模式下，按剩余秒数（上限不足一天）重新计算倒计时截止时间。
        /// </summary>
        private void SyncTrialClockAnchor()
        {
            // Only Trial mode sets an anchor; other modes leave trialEndUnixSec as it is, and
            // GetStatusCapsuleData does not read it outside Trial.
            if (LicenseSecurityManager.GetCurrentMode() == EntitlementMode.Trial)
            {
                long remainingSec = Math.Max(0, LicenseSecurityManager.GetTrialRemainingSecondsUtc());
                // Caps the countdown below one day so the badge stays in hours and minutes: 90000
                // s left becomes 86399, shown as 23h 59m. A negative remainder was already raised
                // to 0 on the line above.
                if (remainingSec >= 86400) remainingSec = 86399;
                // The badge later subtracts the current time from this fixed end, so it counts
                // down without asking LicenseSecurityManager on every tick.
                this.trialEndUnixSec = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + remainingSec;
            }
        }

        // =======================================================
        // 面板主题调色板
        // =======================================================
        internal static SkinThemePalette GetEffectivePalette(LensSkin skin)
        {
            // Starts from the skin palette from ImageEnhancer and overrides some fields for three
            // skins. PureWhite gets a full light slate scheme with IsDarkTheme false; ObsidianGray
            // and AmberGold only get a new accent. Both the panel and the language popup call
            // this, so their colours match.
            SkinThemePalette pal = ImageEnhancer.GetSkinThemePalette(skin);

            if (skin == LensSkin.PureWhite)
            {
                pal.PanelBg = Color.FromArgb(255, 248, 250, 252);
                pal.PanelBorder = Color.FromArgb(255, 226, 232, 240);
                pal.PrimaryText = Color.FromArgb(255, 15, 23, 42);
                pal.SecondaryText = Color.FromArgb(255, 51, 65, 85);
                pal.CardBg = Color.FromArgb(255, 255, 255, 255);
                pal.CardHoverBg = Color.FromArgb(255, 241, 245, 249);
                pal.CardBorder = Color.FromArgb(255, 226, 232, 240);
                pal.AccentColor = Color.FromArgb(255, 2, 132, 199);
                pal.TrackBg = Color.FromArgb(255, 203, 213, 225);
                pal.IsDarkTheme = false;
            }
            else if (skin == LensSkin.ObsidianGray)
            {
                pal.AccentColor = Color.FromArgb(255, 56, 189, 248);
            }
            else if (skin == LensSkin.AmberGold)
            {
                pal.AccentColor = Color.FromArgb(255, 180, 83, 9);
            }

            // 面板底色强制不透明
            pal.PanelBg = ThemeManager.Opaque(pal.PanelBg);
            return pal;
        }

        // =======================================================
        // 自定义拖拽与边界自动吸附
        // =======================================================
        
        internal void LockCustomOrbPosition(Point pos)
        {
            // Called by the orb after a drag. From here on GetEffectiveOrbPosition returns this
            // clamped point instead of the default corner.
            this.hasUserDraggedOrb = true;
            this.lockedOrbPos = ClampOrbPositionToWorkArea(pos);
        }

        private Point ClampOrbPositionToWorkArea(Point pt)
        {
            // The target monitor is chosen from the orb centre (x+55, y+55), so an orb dropped
            // across two monitors is clamped into the one holding most of it.
            Screen targetScreen = Screen.FromPoint(new Point(pt.X + 55, pt.Y + 55));
            Rectangle wa = targetScreen.WorkingArea;
            // Keeps all of the orb inside the work area with a 4 px margin. On an area from 0 to
            // 1920, x ends up between 4 and 1920 - 110 - 4 = 1806.
            int x = Math.Max(wa.Left + 4, Math.Min(wa.Right - OrbSize - 4, pt.X));
            int y = Math.Max(wa.Top + 4, Math.Min(wa.Bottom - OrbSize - 4, pt.Y));
            return new Point(x, y);
        }

        /// <summary>
        /// A user-placed position is re-clamped on every call, so a monitor layout change cannot
        /// leave the orb off screen. Otherwise the default corner of the current primary screen is
        /// recomputed and stored.
        /// </summary>
        private Point GetEffectiveOrbPosition()
        {
            if (hasUserDraggedOrb) return ClampOrbPositionToWorkArea(lockedOrbPos);
            Rectangle work = Screen.PrimaryScreen.WorkingArea;
            lockedOrbPos = new Point(work.Right - OrbSize - 18, work.Top + 18);
            return lockedOrbPos;
        }

        /// <summary>
        /// Layout is rebuilt before the redraw because the ink stepper row in the vertical layout
        /// appears or disappears with the engine and the Ultra state. The orb and popup are only
        /// repainted while visible.
        /// </summary>
        private void OnSharedStateUpdated()
        {
            if (isExpanded) { BuildLayoutRects(); RedrawSurface(); }
            if (miniOrbForm != null && !miniOrbForm.IsDisposed && miniOrbForm.Visible) { miniOrbForm.RedrawSurface(); }
            if (langPopupForm != null && !langPopupForm.IsDisposed && langPopupForm.Visible) { langPopupForm.RedrawSurface(); }
        }

        /// <summary>
        /// Together with the WM_MOUSEACTIVATE handling this keeps showing the panel from stealing
        /// focus.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                // Adds three extended window style bits to the base set; the orb and the language
                // popup add the same three, so all three windows are created alike.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x00080000;
                cp.ExStyle |= 0x00000080;
                cp.ExStyle |= 0x00000008;
                return cp;
            }
        }

        /// <summary>
        /// Every request to show the panel while allowCardVisible is false, including the first
        /// show at startup, is turned into showing the orb at its effective position. The handle is
        /// still created so layered updates and BeginInvoke work while the panel stays hidden.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (value && !allowCardVisible)
            {
                if (!IsHandleCreated) CreateHandle();
                base.SetVisibleCore(false);
                if (miniOrbForm != null && !miniOrbForm.IsDisposed)
                {
                    miniOrbForm.Location = GetEffectiveOrbPosition();
                    miniOrbForm.Show();
                    miniOrbForm.RedrawSurface();
                }
                return;
            }
            base.SetVisibleCore(value);
        }

        protected override void WndProc(ref Message m)
        {
            // Any mouse activation is refused before base handling, so clicks reach the panel's
            // mouse events while the previous window keeps focus.
            if (m.Msg == WM_MOUSEACTIVATE) { m.Result = (IntPtr)MA_NOACTIVATE; return; }
            base.WndProc(ref m);
        }

        /// <summary>
        /// UpdateLayeredSurface needs a window handle, so a panel that was expanded before its
        /// handle existed is painted as soon as the handle arrives.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (isExpanded) RedrawSurface();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            base.OnPaint(e);
        }

        /// <summary>
        /// Sizes are floored at 72 by 60 px. When the size is unchanged the existing bitmap is
        /// kept, so repeated docks to the same side do not reallocate. Otherwise the Graphics is
        /// disposed before the bitmap it draws on.
        /// </summary>
        private void ReallocateSurface(int w, int h)
        {
            w = Math.Max(HorizontalBarHeight, w);
            h = Math.Max(60, h);
            if (surfaceBitmap != null && surfaceBitmap.Width == w && surfaceBitmap.Height == h) return;
            if (surfaceGraphics != null) { surfaceGraphics.Dispose(); surfaceGraphics = null; }
            if (surfaceBitmap != null) { surfaceBitmap.Dispose(); surfaceBitmap = null; }
            surfaceBitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            // Fixed 96 DPI keeps point-sized fonts the same pixel size on the bitmap regardless of
            // what resolution the bitmap would otherwise report.
            surfaceBitmap.SetResolution(96, 96);
            surfaceGraphics = Graphics.FromImage(surfaceBitmap);
            surfaceGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            surfaceGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            surfaceGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
        }

        /// <summary>
        /// Maps a side to screen bounds within a work area: vertical docks are 310 px wide and at
        /// least 728 px tall, horizontal docks are 72 px tall and at least 960 px wide. On a
        /// 1920x1040 area Bottom gives (0, 968, 1920, 72). The minimums let a small work area push
        /// the panel past its edge.
        /// </summary>
        private Rectangle GetDockBounds(DockSide side, Rectangle work)
        {
            switch (side)
            {
                case DockSide.Left:
                    return new Rectangle(work.Left, work.Top, VerticalBarWidth, Math.Max(728, work.Height));
                case DockSide.Top:
                    return new Rectangle(work.Left, work.Top, Math.Max(960, work.Width), HorizontalBarHeight);
                case DockSide.Bottom:
                    return new Rectangle(work.Left, work.Bottom - HorizontalBarHeight, Math.Max(960, work.Width), HorizontalBarHeight);
                case DockSide.Right:
                default:
                    return new Rectangle(work.Right - VerticalBarWidth, work.Top, VerticalBarWidth, Math.Max(728, work.Height));
            }
        }

        /// <summary>
        /// Order matters. The side is stored first because BuildLayoutRects picks its layout from
        /// IsHorizontalDock and reads Width and Height from the bounds just set. The surface is
        /// resized before anything draws into it.
        /// </summary>
        private void ApplyDockGeometry(DockSide side, Rectangle work)
        {
            currentDockSide = side;
            Rectangle r = GetDockBounds(side, work);
            this.Bounds = r;

            ReallocateSurface(r.Width, r.Height);
            BuildLayoutRects();
            RedrawSurface();
        }

        // =======================================================
        // 智能坞站自适应布局计算引擎
        // =======================================================
        
        private void BuildLayoutRects()
        {
            // Both layout methods read this.Width and this.Height, so this must run after the
            // bounds for the current dock have been applied.
            if (IsHorizontalDock)
            {
                BuildHorizontalLayoutRects();
            }
            else
            {
                BuildVerticalLayoutRects();
            }
        }

        // 左侧/右侧纵向模式布局
        private void BuildVerticalLayoutRects()
        {
            // Stacks three cards from the top. Card 1 holds power, pin, zoom and engine. Card 2
            // holds frame, skin, guide and anchor. Card 3 holds promo, language, activate and
            // refer. Legal, manual and exit sit under card 3. With W = 310 the content is 286 px
            // wide and the inner buttons start at x = 22 with width 266.
            int W = this.Width;
            int H = this.Height;

            // padX is the card inset from the panel edge and innerGap the button inset inside a
            // card; bx and bw are the resulting button x and width.
            int padX = 12;
            int contentW = W - padX * 2;
            int innerGap = 10;
            int bx = padX + innerGap;
            int bw = contentW - innerGap * 2;

            rectHeaderDrag = new Rectangle(0, 0, W, 38);
            rectCollapseBtn = new Rectangle(W - padX - 30, 5, 30, 28);
            rectStatusBadge = new Rectangle(padX, 39, 156, 22);

            // cursorY moves down by each control's height plus a 5 px gap. Trace: power 73–119,
            // pin 124–156, zoom row 161–195, engine from 200.
            int cardY1 = 66;
            int cursorY = cardY1 + 7;

            rectTogglePowerBtn = new Rectangle(bx, cursorY, bw, 46); cursorY += 51;
            rectPinWheelBtn = new Rectangle(bx, cursorY, bw, 32); cursorY += 37;

            rectZoomOutBtn = new Rectangle(bx, cursorY, 34, 34);
            rectZoomSliderTrack = new Rectangle(bx + 39, cursorY, bw - 78, 34);
            rectZoomInBtn = new Rectangle(bx + bw - 34, cursorY, 34, 34); cursorY += 39;

            rectEngineCycleBtn = new Rectangle(bx, cursorY, bw, 32);
            rectEngineUltraTag = new Rectangle(bx + bw - 60, cursorY + 3, 56, 26);

            // The ink stepper row exists only for the InkBold engine with Ultra active. It adds 69
            // instead of 39 px, so card 1 grows by 30 px. Because this depends on magnifier state,
            // the layout must be rebuilt when that state changes.
            bool showInkStepper = (magnifier != null && magnifier.CurrentEngine == RenderEngine.InkBold && LicenseSecurityManager.IsUltraActive());
            if (showInkStepper)
            {
                rectInkDepthRow = new Rectangle(bx, cursorY + 36, bw, 26);
                rectInkMinusBtn = new Rectangle(bx + bw - 108, cursorY + 38, 30, 22);
                rectInkValuePill = new Rectangle(bx + bw - 74, cursorY + 38, 40, 22);
                rectInkPlusBtn = new Rectangle(bx + bw - 30, cursorY + 38, 30, 22);
                cursorY += 69;
            }
            else
            {
                rectInkDepthRow = Rectangle.Empty;
                rectInkMinusBtn = Rectangle.Empty;
                rectInkValuePill = Rectangle.Empty;
                rectInkPlusBtn = Rectangle.Empty;
                cursorY += 39;
            }

            // Card 1 wraps everything placed so far. Without the stepper its height is 239 - 66 =
            // 173.
            rectCard1 = new Rectangle(padX, cardY1, contentW, cursorY - cardY1);

            // Card 2 starts 7 px below card 1. Its four rows sit at offsets 0, 37, 74 and 111 from
            // cursorY, and the card ends 148 px below cursorY. Without the stepper it runs from
            // 246 to 401.
            int cardY2 = rectCard1.Bottom + 7;
            cursorY = cardY2 + 7;

            rectFrameCycleBtn = new Rectangle(bx, cursorY, bw, 32);
            rectFrameUltraTag = new Rectangle(bx + bw - 60, cursorY + 3, 56, 26);

            rectSkinCycleBtn = new Rectangle(bx, cursorY + 37, bw, 32);
            rectSkinUltraTag = new Rectangle(bx + bw - 60, cursorY + 40, 56, 26);

            rectGuideBtn = new Rectangle(bx, cursorY + 74, bw, 32);
            rectAnchorBtn = new Rectangle(bx, cursorY + 111, bw, 30);

            int cursorYAfterCard2 = cursorY + 148;
            rectCard2 = new Rectangle(padX, cardY2, contentW, cursorYAfterCard2 - cardY2);

            // 第三张卡片与底部按钮贴底排列；面板较矮时紧跟第二张卡片
            int card3H = 204;
            int fixedBottomStackH = 6 + 68; // 卡片下间距 + 底部按钮区高度

            // Card 3 sticks to the bottom leaving 74 px for the button stack, but never rises
            // above card 2. At H = 1040 it starts at max(408, 1040 - 74 - 204) = 762; at the 728
            // minimum it starts at max(408, 450) = 450.
            int card3Y = Math.Max(rectCard2.Bottom + 7, H - fixedBottomStackH - card3H);
            rectCard3 = new Rectangle(padX, card3Y, contentW, card3H);

            cursorY = card3Y + 7;

            rectPromoCard = new Rectangle(bx, cursorY, bw, 84);
            rectPromoDownloadBtn = new Rectangle(bx + 6, cursorY + 39, bw - 12, 20);
            rectPromoEmailBtn = new Rectangle(bx + 6, cursorY + 61, bw - 12, 19);

            rectLangBtn = new Rectangle(bx, cursorY + 89, bw, 31);
            rectActivateBtn = new Rectangle(bx, cursorY + 125, bw, 30);
            rectReferFriendBtn = new Rectangle(bx, cursorY + 125 + 35, bw, 30);

            // 法律/手册/退出按钮位于第三张卡片下方
            int legalTop = card3Y + card3H + 6;
            // Legal and manual share one row with an 8 px gap; manual takes any odd pixel. With
            // contentW 286, halfW is 139 and manual is 139 wide at x = 159.
            int halfW = (contentW - 8) / 2;
            rectLegalBtn = new Rectangle(padX, legalTop, halfW, 27);
            rectManualBtn = new Rectangle(padX + halfW + 8, legalTop, contentW - halfW - 8, 27);
            rectExitBtn = new Rectangle(padX, legalTop + 32, contentW, 29);
        }

        // 上下边模式横向超长布局
        private void BuildHorizontalLayoutRects()
        {
            // Lays out 17 slots in one row by weight: drag header, badge, power, pin, zoom group,
            // engine, frame, skin, guide, anchor, language, activate, refer, legal, manual,
            // collapse and exit. The collapse slot (15) has weight 0 and a fixed width, so the
            // other 16 share the width that is left.
            int W = this.Width;
            int H = this.Height;

            int padX = 8;
            int rowInnerY = 12;
            int btnH = 48;

            // Gaps widen to 6 px on bars at least 1650 px wide.
            int gap = W >= 1650 ? 6 : 4;
            int count = 17;

            // The collapse button is W/46 clamped to 30–36 px. At W = 1920 it is 36; at the 960
            // minimum it is 30.
            int collapseBtnW = Math.Max(30, Math.Min(36, W / 46));
            // Width shared by the weighted slots after padding, 16 gaps and the collapse button.
            // At W = 1920: 1920 - 16 - 96 - 36 = 1772. The 740 floor is not reached at the 960
            // minimum width, where the result is 854.
            int usableW = Math.Max(740, W - padX * 2 - gap * (count - 1) - collapseBtnW);

            // Weights sum to 117.2. The zoom group (index 4, 10.2) and power (index 2, 9.6) are
            // widest. Changing a weight changes every slot, because each share is weight over the
            // total.
            float[] weights = new float[] {
                7.6f, 7.4f, 9.6f, 7.8f, 10.2f, 8.4f, 7.8f, 8.8f, 5.4f, 5.2f, 7.4f, 6.6f, 7.2f, 4.5f, 4.5f, 0.0f, 8.8f
            };

            // The total includes the zero weight of slot 15, so it adds nothing.
            float totalW = 0;
            for (int i = 0; i < weights.Length; i++) totalW += weights[i];

            int[] itemWidths = new int[count];
            int accum = collapseBtnW;
            for (int i = 0; i < count; i++)
            {
                // Each weighted slot gets a floored share and at least 38 px; slot 15 takes the
                // fixed collapse width. accum starts at the collapse width, so that width is
                // counted exactly once.
                if (i == 15) itemWidths[i] = collapseBtnW;
                else
                {
                    itemWidths[i] = Math.Max(38, (int)Math.Floor(usableW * (weights[i] / totalW)));
                    accum += itemWidths[i];
                }
            }
            // restW is the pixels lost to flooring, usually a few. It is given to the zoom group
            // so the row ends exactly at W - padX; when it is zero or negative the widths are left
            // as they are.
            int restW = W - padX * 2 - gap * (count - 1) - accum;
            if (restW > 0) itemWidths[4] += restW;

            int[] xPositions = new int[count];
            int cx = padX;
            for (int i = 0; i < count; i++)
            {
                xPositions[i] = cx;
                cx += itemWidths[i] + gap;
            }

            // The drag header covers the full bar height from x = 0 to halfway into the gap after
            // slot 0, so there is no dead strip between it and the badge.
            rectHeaderDrag = new Rectangle(0, 0, xPositions[0] + itemWidths[0] + gap / 2, H);
            rectStatusBadge = new Rectangle(xPositions[1], rowInnerY + 8, itemWidths[1], 32);
            rectTogglePowerBtn = new Rectangle(xPositions[2], 6, itemWidths[2], 60);
            rectPinWheelBtn = new Rectangle(xPositions[3], rowInnerY, itemWidths[3], btnH);

            // Zoom −/+ buttons are a fifth of the group, clamped to 22–26 px. The track takes the
            // rest minus 2 px on each side, and at least 40 px.
            int zoomBtnW = Math.Max(22, Math.Min(26, itemWidths[4] / 5));
            rectZoomOutBtn = new Rectangle(xPositions[4], rowInnerY, zoomBtnW, btnH);
            rectZoomSliderTrack = new Rectangle(xPositions[4] + zoomBtnW + 2, rowInnerY, Math.Max(40, itemWidths[4] - zoomBtnW * 2 - 4), btnH);
            rectZoomInBtn = new Rectangle(xPositions[4] + itemWidths[4] - zoomBtnW, rowInnerY, zoomBtnW, btnH);

            rectEngineCycleBtn = new Rectangle(xPositions[5], rowInnerY, itemWidths[5], btnH);
            // The horizontal bar has no Ultra tags, promo card or ink stepper. Their rectangles
            // are emptied so the hit tests and the draw methods skip them.
            rectEngineUltraTag = Rectangle.Empty;
            rectFrameCycleBtn = new Rectangle(xPositions[6], rowInnerY, itemWidths[6], btnH);
            rectFrameUltraTag = Rectangle.Empty;
            rectSkinCycleBtn = new Rectangle(xPositions[7], rowInnerY, itemWidths[7], btnH);
            rectSkinUltraTag = Rectangle.Empty;
            rectGuideBtn = new Rectangle(xPositions[8], rowInnerY, itemWidths[8], btnH);
            rectAnchorBtn = new Rectangle(xPositions[9], rowInnerY, itemWidths[9], btnH);

            rectLangBtn = new Rectangle(xPositions[10], rowInnerY + 6, itemWidths[10], 36);
            rectActivateBtn = new Rectangle(xPositions[11], rowInnerY, itemWidths[11], btnH);
            rectReferFriendBtn = new Rectangle(xPositions[12], rowInnerY, itemWidths[12], btnH);
            rectLegalBtn = new Rectangle(xPositions[13], rowInnerY, itemWidths[13], btnH);
            rectManualBtn = new Rectangle(xPositions[14], rowInnerY, itemWidths[14], btnH);

            rectCollapseBtn = new Rectangle(xPositions[15], rowInnerY + 6, itemWidths[15], btnH - 12);
            rectExitBtn = new Rectangle(xPositions[16], rowInnerY, itemWidths[16], btnH);

            rectPromoCard = Rectangle.Empty;
            rectPromoDownloadBtn = Rectangle.Empty;
            rectPromoEmailBtn = Rectangle.Empty;
            rectInkDepthRow = Rectangle.Empty;
            rectInkMinusBtn = Rectangle.Empty;
            rectInkValuePill = Rectangle.Empty;
            rectInkPlusBtn = Rectangle.Empty;
        }

        /// <summary>
        /// Opens the docked panel or returns to the orb. A call that matches the current state is
        /// ignored, and so is a real toggle within 350 ms of the last one. Example: a collapse at t
        /// followed by an expand at t + 200 ms is dropped. A dropped call does not move
        /// lastExpandToggleMs.
        /// </summary>
        public void SetExpanded(bool expand)
        {
            // Wall-clock milliseconds, compared only against lastExpandToggleMs.
            long now = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
            if (isExpanded == expand) return;
            if (now - lastExpandToggleMs < ExpandToggleDebounceMs) return;
            lastExpandToggleMs = now;

            if (expand)
            {
                // The panel opens on the monitor under the orb's centre, so an orb parked on a
                // second monitor opens the panel there, on the side stored in currentDockSide.
                Screen targetScreen = Screen.PrimaryScreen;
                // 在悬浮球所在屏幕展开，沿用当前停靠边
                if (miniOrbForm != null && !miniOrbForm.IsDisposed)
                {
                    Point orbCenter = new Point(miniOrbForm.Left + 55, miniOrbForm.Top + 55);
                    targetScreen = Screen.FromPoint(orbCenter);
                    miniOrbForm.Hide();
                }
                Rectangle workArea = targetScreen.WorkingArea;
                isExpanded = true;
                // allowCardVisible must be true before Show(), or SetVisibleCore would turn the
                // show back into showing the orb.
                allowCardVisible = true;
                hoveredZone = "";
                lastPanelActivityTime = DateTime.UtcNow;
                // Applying geometry redraws once, and the redraw after Show() paints again with a
                // handle certain to exist.
                ApplyDockGeometry(currentDockSide, workArea);
                this.Show();
                RedrawSurface();
            }
            else
            {
                // On collapse all transient interaction state is cleared, so a drag or slider
                // press cut short by auto-collapse cannot carry over to the next expand.
                if (langPopupForm != null && !langPopupForm.IsDisposed && langPopupForm.Visible) langPopupForm.Hide();
                isExpanded = false;
                allowCardVisible = false;
                isDragging = false;
                dragMoved = false;
                isDraggingSlider = false;
                hoveredZone = "";
                this.Hide();

                if (miniOrbForm != null && !miniOrbForm.IsDisposed)
                {
                    miniOrbForm.Location = GetEffectiveOrbPosition();
                    miniOrbForm.ResetInteractionState();
                    miniOrbForm.Show();
                    miniOrbForm.RedrawSurface();
                }
                // The orb is topmost too, so the magnifier is raised again after the orb is shown.
                EnsureMagnifierTopMost();
            }
        }

        /// <summary>
        /// Collapses the open panel when a click lands outside both the panel and a visible
        /// language popup. The collapse is posted with BeginInvoke instead of running inside the
        /// caller, and it goes through the usual debounce in SetExpanded.
        /// </summary>
        public void NotifyGlobalMouseClick(Point screenPt)
        {
            if (!isExpanded || !this.Visible) return;
            if (this.Bounds.Contains(screenPt)) return;
            if (langPopupForm != null && !langPopupForm.IsDisposed && langPopupForm.Visible)
            {
                if (langPopupForm.Bounds.Contains(screenPt)) return;
            }
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                try { this.BeginInvoke((Action)(() => SetExpanded(false))); } catch { }
            }
        }

        /// <summary>
        /// Seconds without hover, drag or clicks on the panel or popup before the timer collapses
        /// it.
        /// </summary>
        private const double AutoCollapseSeconds = 15.0;

        /// <summary>
        /// Reads the cursor in screen coordinates once per tick. While collapsed it only updates
        /// orb opacity; while expanded it handles the copied-notice expiry, the badge refresh and
        /// auto-collapse, in that order.
        /// </summary>
        private void EdgeCheckTimer_Tick(object sender, EventArgs e)
        {
            if (!NativeMethods.GetCursorPos(out NativeMethods.POINT pt)) return;
            Point screenPt = new Point(pt.x, pt.y);

            if (!isExpanded)
            {
                if (miniOrbForm != null && !miniOrbForm.IsDisposed && miniOrbForm.Visible)
                {
                    miniOrbForm.UpdateHoverOpacity(screenPt);
                }
                return;
            }

            if (!this.Visible) return;
            // 邮箱复制提示到期后恢复原始文案
            if (promoEmailCopiedUntilMs > 0) {
                long nowMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                if (nowMs >= promoEmailCopiedUntilMs) {
                    promoEmailCopiedUntilMs = 0;
                    RedrawSurface();
                }
            }

            // The badge data is rebuilt only to get its label. A label or mode that differs from
            // lastBadgeRenderKey triggers a redraw; the trial text changes once a minute, so this
            // redraws about once per minute.
            string capLabel;
            Color capBg, capFg, capBorder;
            GetStatusCapsuleData(out capLabel, out capBg, out capFg, out capBorder);

            string currentBadgeKey = capLabel + "|" + LicenseSecurityManager.GetCurrentMode();
            if (currentBadgeKey != lastBadgeRenderKey)
            {
                RedrawSurface();
            }

            // Hovering a visible popup counts as activity, so choosing a language from it does not
            // race the auto-collapse.
            bool popupHovered = false;
            if (langPopupForm != null && !langPopupForm.IsDisposed && langPopupForm.Visible)
            {
                popupHovered = langPopupForm.Bounds.Contains(screenPt);
            }

            bool mainHovered = this.Bounds.Contains(screenPt);
            // Activity pushes the collapse deadline forward and ends the tick; the idle check
            // below runs only when the cursor is away and no drag is running.
            if (mainHovered || popupHovered || isDragging || isDraggingSlider)
            {
                lastPanelActivityTime = DateTime.UtcNow;
                return;
            }

            // SetExpanded(false) may be dropped by the debounce, in which case a later tick tries
            // again, since lastPanelActivityTime is left unchanged.
            if ((DateTime.UtcNow - lastPanelActivityTime).TotalSeconds >= AutoCollapseSeconds)
            {
                SetExpanded(false);
            }
        }

        /// <summary>
        /// Clears the bitmap to transparent, picks the horizontal or vertical painter for the
        /// current dock, then pushes the result to screen. It does nothing while collapsed or
        /// before the surface exists.
        /// </summary>
        public void RedrawSurface()
        {
            if (!isExpanded || surfaceGraphics == null || surfaceBitmap == null) return;
            surfaceGraphics.Clear(Color.Transparent);

            SkinThemePalette pal = GetEffectivePalette(magnifier.CurrentSkin);
            if (IsHorizontalDock) DrawHorizontalDockBar(surfaceGraphics, pal);
            else DrawVerticalDockBar(surfaceGraphics, pal);

            UpdateLayeredSurface();
        }

        // =======================================================
        // 授权状态徽章
        // =======================================================
        private void GetStatusCapsuleData(out string text, out Color bg, out Color fg, out Color borderCol)
        {
            // Returns the badge text and colours for the current entitlement mode. Ultra and
            // Standard use fixed words. Trial counts down to trialEndUnixSec. Any other mode shows
            // the localised "expired" text.
            EntitlementMode mode = LicenseSecurityManager.GetCurrentMode();
            if (mode == EntitlementMode.Ultra)
            {
                text = "Ultra";
                bg = Color.FromArgb(255, 209, 250, 229);
                fg = Color.FromArgb(255, 6, 95, 70);
                borderCol = Color.FromArgb(255, 110, 231, 183);
            }
            else if (mode == EntitlementMode.Standard)
            {
                text = "Standard";
                bg = Color.FromArgb(255, 224, 242, 254);
                fg = Color.FromArgb(255, 3, 105, 161);
                borderCol = Color.FromArgb(255, 125, 211, 252);
            }
            else if (mode == EntitlementMode.Trial)
            {
                // Example: 5430 s left gives h = 1 and m = 30, drawn as the localised trial word
                // followed by "1h 30m"; minutes are always two digits. An anchor in the past gives
                // 0h 00m.
                long nowSec = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                long remainingSec = Math.Max(0, trialEndUnixSec - nowSec);
                int h = (int)(remainingSec / 3600);
                int m = (int)((remainingSec % 3600) / 60);
                text = $"{I18n.T("badge_trial")} {h}h {m:00}m";
                bg = Color.FromArgb(255, 254, 243, 199);
                fg = Color.FromArgb(255, 180, 83, 9);
                borderCol = Color.FromArgb(255, 252, 211, 77);
            }
            else
            {
                text = I18n.T("badge_expired");
                bg = Color.FromArgb(255, 255, 228, 230);
                fg = Color.FromArgb(255, 159, 18, 57);
                borderCol = Color.FromArgb(255, 253, 164, 175);
            }
        }

        // 授权状态胶囊徽章绘制
        private void DrawStatusTrueCapsule(Graphics g, Rectangle rect, float fontSizePt)
        {
            // Fills a full-round capsule, then picks the largest bold font that fits 10 px
            // narrower than the capsule. The label and mode drawn are recorded so the timer can
            // tell when the badge is out of date.
            string text; Color bg, fg, border;
            GetStatusCapsuleData(out text, out bg, out fg, out border);
            lastBadgeRenderKey = text + "|" + LicenseSecurityManager.GetCurrentMode();

            RectangleF rF = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            using (GraphicsPath gp = ImageEnhancer.CreateTrueCapsule(rF))
            using (var br = new SolidBrush(bg))
            using (var pen = new Pen(border, 1.1f))
            {
                g.FillPath(br, gp); g.DrawPath(pen, gp);
            }

            // Steps down 0.4 pt while above 7.8 pt. From 8.8 it tries 8.8, 8.4 and 8.0, then ends
            // at about 7.6 without testing it; ellipsis trimming cuts any remaining overflow.
            float actualFontSizePt = fontSizePt;
            for (; actualFontSizePt > 7.8f; actualFontSizePt -= 0.4f)
            {
                using (Font testFont = new Font("Microsoft YaHei UI", actualFontSizePt, FontStyle.Bold, GraphicsUnit.Point))
                {
                    if (g.MeasureString(text, testFont).Width <= rF.Width - 10) break;
                }
            }

            using (Font font = new Font("Microsoft YaHei UI", actualFontSizePt, FontStyle.Bold, GraphicsUnit.Point))
            using (var textBrush = new SolidBrush(fg))
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) 
                { 
                    Alignment = StringAlignment.Center, 
                    LineAlignment = StringAlignment.Center, 
                    Trimming = StringTrimming.EllipsisCharacter 
                };
                g.DrawString(text, font, textBrush, rF, sf);
            }
        }

        // =======================================================
        // 绘制坞站主面板底色与贴边描边
        // =======================================================
        private void DrawPanelShell(Graphics g, SkinThemePalette pal)
        {
            // Fills the whole surface with the opaque panel colour and draws a 2 px line on the
            // edge that faces the screen's interior.
            int W = this.Width;
            int H = this.Height;
            Rectangle rect = new Rectangle(0, 0, W, H);
            using (SolidBrush br = new SolidBrush(pal.PanelBg))
            {
                g.FillRectangle(br, rect);
            }
            using (Pen borderPen = new Pen(pal.PanelBorder, 2f))
            {
                // A right dock draws the line at its left edge and a left dock at its right edge.
                // Top draws along the bottom edge, and any other side, which is Bottom, along the
                // top edge.
                if (currentDockSide == DockSide.Right) g.DrawLine(borderPen, 1, 0, 1, H);
                else if (currentDockSide == DockSide.Left) g.DrawLine(borderPen, W - 2, 0, W - 2, H);
                else if (currentDockSide == DockSide.Top) g.DrawLine(borderPen, 0, H - 2, W, H - 2);
                else g.DrawLine(borderPen, 0, 1, W, 1);
            }
        }

        /// <summary>
        /// Dots are 2.8 px in diameter on a 5 px grid, drawn with alpha 165; a 2 by 3 grid covers
        /// about 8 by 13 px.
        /// </summary>
        private void DrawDragGripDots(Graphics g, int x, int y, int cols, int rows, Color color)
        {
            using (var dotBrush = new SolidBrush(Color.FromArgb(165, color)))
            {
                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < cols; c++)
                    {
                        g.FillEllipse(dotBrush, x + c * 5, y + r * 5, 2.8f, 2.8f);
                    }
                }
            }
        }

        // 白色分组卡片容器 (圆角 8px)
        private void DrawWhiteSectionCard(Graphics g, Rectangle rect, SkinThemePalette pal)
        {
            // Empty rectangles are skipped, so a card absent from the current layout costs
            // nothing. The colours depend only on light or dark theme, not on the skin.
            if (rect.IsEmpty) return;
            Color bg = pal.IsDarkTheme ? Color.FromArgb(255, 24, 34, 52) : Color.White;
            Color border = pal.IsDarkTheme ? Color.FromArgb(255, 51, 65, 85) : Color.FromArgb(255, 226, 232, 240);

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 8))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(border, 1f))
            {
                g.FillPath(br, gp); g.DrawPath(pen, gp);
            }
        }

        // 带滑块开关与状态胶囊的选项行
        private void DrawWebToggleRow(Graphics g, Rectangle rect, string labelText, string statePillText, bool isOn, bool showLock, bool hovered, SkinThemePalette pal, Color onTrackColor)
        {
            // Hover wins over on/off for the fill, and the border takes the row's own on-colour
            // when hovered. Layout runs right to left: switch, then state pill or lock, then the
            // label in whatever width remains.
            Color bg = hovered ? pal.CardHoverBg : (isOn
                ? (pal.IsDarkTheme ? Color.FromArgb(255, 34, 48, 68) : Color.FromArgb(255, 248, 250, 252))
                : pal.CardBg);
            Color border = hovered ? onTrackColor : pal.CardBorder;

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 7))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(border, hovered ? 1.3f : 1f))
            {
                g.FillPath(br, gp); g.DrawPath(pen, gp);
            }

            // The 36 by 20 px switch sits 10 px from the right edge, centred vertically. The 16 px
            // knob sits 2 px inside one end: on means the right end.
            int trackW = 36;
            int trackH = 20;
            Rectangle track = new Rectangle(rect.Right - 10 - trackW, rect.Y + (rect.Height - trackH) / 2, trackW, trackH);

            Color offTrackCol = pal.IsDarkTheme ? Color.FromArgb(255, 71, 85, 105) : Color.FromArgb(255, 203, 213, 225);
            Color trackCol = isOn ? onTrackColor : offTrackCol;

            using (GraphicsPath gpTrack = ImageEnhancer.CreateTrueCapsule(track))
            using (var brTrack = new SolidBrush(trackCol))
            {
                g.FillPath(brTrack, gpTrack);
            }

            // The knob is drawn over a faint shadow offset 1 px down.
            int knobR = 16;
            int knobX = isOn ? track.Right - knobR - 2 : track.X + 2;
            int knobY = track.Y + 2;

            using (SolidBrush shadowBr = new SolidBrush(Color.FromArgb(38, 15, 23, 42)))
            {
                g.FillEllipse(shadowBr, knobX, knobY + 1, knobR, knobR);
            }
            g.FillEllipse(Brushes.White, knobX, knobY, knobR, knobR);

            // 状态胶囊（开=绿色，关=灰色）
            int rightCursor = track.X - 6;
            // The pill width is the measured text plus 12, clamped to 40–68 px. A pill and a lock
            // are never both drawn; a non-empty pill text wins.
            if (!string.IsNullOrEmpty(statePillText))
            {
                int pillW = 52;
                using (var pf = new Font("Microsoft YaHei UI", 8.2f, FontStyle.Bold, GraphicsUnit.Point))
                {
                    int rawW = (int)Math.Ceiling(g.MeasureString(statePillText, pf).Width) + 12;
                    pillW = Math.Max(40, Math.Min(68, rawW));
                }
                Rectangle stateRect = new Rectangle(rightCursor - pillW, rect.Y + (rect.Height - 20) / 2, pillW, 20);

                Color pillBg = isOn
                    ? (pal.IsDarkTheme ? Color.FromArgb(255, 6, 78, 59) : Color.FromArgb(255, 209, 250, 229))
                    : (pal.IsDarkTheme ? Color.FromArgb(255, 51, 65, 85) : Color.FromArgb(255, 226, 232, 240));
                Color pillFg = isOn
                    ? (pal.IsDarkTheme ? Color.FromArgb(255, 167, 243, 208) : Color.FromArgb(255, 6, 95, 70))
                    : (pal.IsDarkTheme ? Color.FromArgb(255, 203, 213, 225) : Color.FromArgb(255, 100, 116, 139));

                using (GraphicsPath gpPill = ImageEnhancer.CreateTrueCapsule(stateRect))
                using (var pillBr = new SolidBrush(pillBg))
                {
                    g.FillPath(pillBr, gpPill);
                }
                DrawAutoFitLine(g, stateRect, statePillText, 8.2f, 7.2f, pillFg, FontStyle.Bold, StringAlignment.Center);
                rightCursor = stateRect.X - 6;
            }
            else if (showLock)
            {
                DrawSmallLockBadge(g, rightCursor - 14, rect.Y + (rect.Height - 13) / 2, pal.AccentColor);
                rightCursor -= 18;
            }

            // The label always gets at least 32 px, even if the pill or lock would leave less.
            Rectangle txtRect = new Rectangle(rect.X + 10, rect.Y, Math.Max(32, rightCursor - (rect.X + 10)), rect.Height);
            Color txtCol = isOn ? pal.PrimaryText : (pal.IsDarkTheme ? Color.FromArgb(255, 203, 213, 225) : Color.FromArgb(255, 51, 65, 85));
            FontStyle txtSty = isOn ? FontStyle.Bold : FontStyle.Regular;
            DrawAutoFitLine(g, txtRect, labelText, 10.0f, 8.2f, txtCol, txtSty, StringAlignment.Near);
        }

        // 跟随定位选项行：左侧标题 + 右侧带 ↻ 的模式胶囊
        private void DrawAnchorOptionRow(Graphics g, Rectangle rect, string labelText, string modeText, bool centerAnchor, bool hovered, SkinThemePalette pal)
        {
            // Same shell as a toggle row, but the right side is a mode capsule whose text ends in
            // "↻". The capsule width follows the measured text plus 14, clamped to 64–110 px; the
            // label fills the rest.
            Color bg = hovered ? pal.CardHoverBg : pal.CardBg;
            Color border = hovered ? Color.FromArgb(255, 2, 132, 199) : pal.CardBorder;

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 7))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(border, hovered ? 1.3f : 1.0f))
            {
                g.FillPath(br, gp); g.DrawPath(pen, gp);
            }

            // The measurement uses an 8.4 pt font, while the text is drawn by DrawAutoFitLine
            // starting at 8.5 pt and shrinking if needed.
            int btnW = 74;
            using (Font tf = new Font("Microsoft YaHei UI", 8.4f, FontStyle.Bold, GraphicsUnit.Point))
            {
                int w = (int)Math.Ceiling(g.MeasureString(modeText + " ↻", tf).Width) + 14;
                btnW = Math.Max(64, Math.Min(110, w));
            }

            Rectangle anchorBtnRect = new Rectangle(rect.Right - 8 - btnW, rect.Y + (rect.Height - 21) / 2, btnW, 21);

            Color capBg = centerAnchor ? Color.FromArgb(255, 224, 242, 254) : (pal.IsDarkTheme ? Color.FromArgb(255, 51, 65, 85) : Color.FromArgb(255, 226, 232, 240));
            Color capText = centerAnchor ? Color.FromArgb(255, 3, 105, 161) : (pal.IsDarkTheme ? Color.FromArgb(255, 226, 232, 240) : Color.FromArgb(255, 51, 65, 85));

            using (GraphicsPath gpCap = ImageEnhancer.CreateTrueCapsule(anchorBtnRect))
            using (var brCap = new SolidBrush(capBg))
            {
                g.FillPath(brCap, gpCap);
            }

            string combinedLabel = modeText + " ↻";
            DrawAutoFitLine(g, anchorBtnRect, combinedLabel, 8.5f, 7.2f, capText, FontStyle.Bold, StringAlignment.Center);

            // The label stops 6 px short of the capsule and keeps at least 36 px.
            Rectangle labelRect = new Rectangle(rect.X + 10, rect.Y, Math.Max(36, anchorBtnRect.X - (rect.X + 16)), rect.Height);
            DrawAutoFitLine(g, labelRect, labelText, 9.8f, 8.2f, pal.SecondaryText, FontStyle.Regular, StringAlignment.Near);
        }

        // =======================================================
        // 纵向坞站面板绘制
        // =======================================================
        private void DrawVerticalDockBar(Graphics g, SkinThemePalette pal)
        {
            // Paints the tall layout in order: shell, header, badge and hint, the three cards,
            // then each control in its card rectangle. Each control takes its hover flag from
            // comparing hoveredZone with the key that ToolbarForm_MouseMove assigns to it.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // Both values are read once per paint, so every control in this frame agrees on the
            // Ultra state.
            bool isUltra = LicenseSecurityManager.IsUltraActive();
            EntitlementMode mode = LicenseSecurityManager.GetCurrentMode();

            DrawPanelShell(g, pal);

            // 卡片内控件使用的浅色/深色配色
            SkinThemePalette cardPal = pal;
            // cardPal carries fixed card colours per light/dark theme, used for the controls inside
            // the section cards.
            if (!pal.IsDarkTheme)
            {
                cardPal.CardBg = Color.FromArgb(255, 248, 250, 252);
                cardPal.CardHoverBg = Color.FromArgb(255, 241, 245, 249);
                cardPal.CardBorder = Color.FromArgb(255, 226, 232, 240);
            }
            else
            {
                cardPal.CardBg = Color.FromArgb(255, 30, 41, 59);
                cardPal.CardHoverBg = Color.FromArgb(255, 41, 53, 72);
                cardPal.CardBorder = Color.FromArgb(255, 51, 65, 85);
            }

            // Grip dots at the top-left corner, just left of the title text.
            DrawDragGripDots(g, 11, 13, 2, 3, Color.FromArgb(255, 100, 116, 139));

            // The Zoom capsule follows the measured title width plus 2 px, capped at x = 122. It
            // therefore always ends well before the collapse button at W - 42.
            float headerTextEndX = 112f;
            using (Font titleFont = new Font("Segoe UI", 12, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush titleBr = new SolidBrush(pal.PrimaryText))
            {
                g.DrawString("ClearRead", titleFont, titleBr, 22, 9);
                SizeF titleSize = g.MeasureString("ClearRead", titleFont);
                headerTextEndX = Math.Min(122f, 22f + titleSize.Width + 2f);
            }

            RectangleF zoomCapsule = new RectangleF(headerTextEndX, 9.5f, 48, 20);
            using (GraphicsPath zoomPath = ImageEnhancer.CreateTrueCapsule(zoomCapsule))
            using (SolidBrush zoomBg = new SolidBrush(Color.FromArgb(255, 245, 158, 11)))
            {
                g.FillPath(zoomBg, zoomPath);
            }
            using (Font zoomFont = new Font("Segoe UI", 9, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush zoomTextBr = new SolidBrush(Color.FromArgb(15, 23, 42)))
            {
                StringFormat sfZoom = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                g.DrawString("Zoom", zoomFont, zoomTextBr, zoomCapsule, sfZoom);
            }

            DrawCollapseDashButton(g, rectCollapseBtn, hoveredZone == "collapse", pal);
            DrawStatusTrueCapsule(g, rectStatusBadge, 8.8f);

            // The dock hint is right-aligned between the badge and the panel's right edge and
            // trimmed with an ellipsis, so long translations shorten instead of overlapping the
            // badge.
            string dockHint = GetDockHintText(true);
            Color hintCol = pal.IsDarkTheme ? pal.SecondaryText : Color.FromArgb(255, 100, 116, 139);
            
            using (Font hintFont = new Font("Microsoft YaHei UI", 8.5f, FontStyle.Regular, GraphicsUnit.Point))
            using (SolidBrush hintBr = new SolidBrush(hintCol))
            {
                StringFormat sfHint = new StringFormat(StringFormatFlags.NoWrap) 
                { 
                    Alignment = StringAlignment.Far, 
                    LineAlignment = StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisCharacter
                };
                g.DrawString(dockHint, hintFont, hintBr, new RectangleF(rectStatusBadge.Right + 4, 39, this.Width - rectStatusBadge.Right - 16, 22), sfHint);
            }

            // 三个分组卡片
            DrawWhiteSectionCard(g, rectCard1, pal);
            DrawWhiteSectionCard(g, rectCard2, pal);
            DrawWhiteSectionCard(g, rectCard3, pal);

            // The main button shows the action that a click would take: a stop label on red while
            // the magnifier is on, a play label on green while it is off.
            bool powerOn = magnifier.IsMagnifierVisible;
            Color powerBg = powerOn ? Color.FromArgb(255, 255, 228, 230) : Color.FromArgb(255, 209, 250, 229);
            Color powerFg = powerOn ? Color.FromArgb(255, 159, 18, 57) : Color.FromArgb(255, 6, 95, 70);
            string powerText = powerOn ? ("■  " + I18n.T("power_on")) : ("▶  " + I18n.T("power_off"));
            // 主开关按钮：关闭时淡绿，开启时淡红
            DrawMainPowerButton(g, rectTogglePowerBtn, powerText, powerOn, hoveredZone == "power", pal, powerBg, powerFg);

            // The pin row has no state pill; it shows a lock when Ultra is not active, since a
            // click then opens the activation modal instead of toggling.
            string pinText = magnifier.IsPinned ? I18n.T("pin_on") : I18n.T("pin_off");
            DrawWebToggleRow(g, rectPinWheelBtn, pinText, "", magnifier.IsPinned, !isUltra, hoveredZone == "pin", cardPal, Color.FromArgb(255, 2, 132, 199));

            // The zoom −/+ buttons use the card palette so they match the card they sit in.
            DrawThemeButton(g, rectZoomOutBtn, "−", false, hoveredZone == "zout", cardPal, cardPal.CardBg, pal.PrimaryText, 12f);
            DrawThemeButton(g, rectZoomInBtn, "+", false, hoveredZone == "zin", cardPal, cardPal.CardBg, pal.PrimaryText, 12f);
            DrawZoomSlider(g, rectZoomSliderTrack, magnifier.CurrentZoom, isUltra, cardPal, false);

            // Without Ultra the Ultra tag rectangle is passed and labelled "✦ Ultra". With Ultra
            // an empty rectangle is passed, so DrawCycleFeatureButton draws its ↻ icon instead and
            // the "↻" badge text goes unused.
            DrawCycleFeatureButton(g, rectEngineCycleBtn, GetEngineCycleLabel(magnifier.CurrentEngine, false), cardPal,
                pal.AccentColor, hoveredZone == "eng_cycle", false, Color.Empty,
                !isUltra ? rectEngineUltraTag : Rectangle.Empty, hoveredZone == "eng_ultra", isUltra ? "↻" : "✦ Ultra", 10f);

            // 浓墨模式下的浓度调节行
            if (!rectInkDepthRow.IsEmpty) DrawInkDepthStepperRow(g, cardPal);

            // The frame label includes the live lens size; see GetFrameCycleLabel.
            DrawCycleFeatureButton(g, rectFrameCycleBtn, GetFrameCycleLabel(magnifier.CurrentSizeIndex, magnifier.IsCustomStretchedSize, magnifier.CurrentLensSize, false), cardPal,
                Color.FromArgb(100, 116, 139), hoveredZone == "frame_cycle", false, Color.Empty,
                !isUltra ? rectFrameUltraTag : Rectangle.Empty, hoveredZone == "frame_ultra", isUltra ? "↻" : "✦ Ultra", 10f);

            // The skin button shows a colour dot in the palette's swatch colour, and its hover
            // border uses the magnifier's border colour.
            DrawCycleFeatureButton(g, rectSkinCycleBtn, GetSkinCycleLabel(magnifier.CurrentSkin, false), cardPal,
                magnifier.CurrentBorderColor, hoveredZone == "skin_cycle", true, pal.SwatchColor,
                !isUltra ? rectSkinUltraTag : Rectangle.Empty, hoveredZone == "skin_ultra", isUltra ? "↻" : "✦ Ultra", 10f);



            // The guide row's pill shows the active guide style, or the localised off word when
            // there is no guide.
            bool guideOn = magnifier.CurrentGuide != GuideStyle.None;
            string guideTitle = GetLocalizedRulerTitle();
            string guideLabel = guideOn
                ? (magnifier.CurrentGuide == GuideStyle.AmberBar ? I18n.T("guide_amber") : I18n.T("guide_spot"))
                : GetLocalizedOffBadge();
            DrawWebToggleRow(g, rectGuideBtn, guideTitle, guideLabel, guideOn, false, hoveredZone == "guide", cardPal, Color.FromArgb(255, 16, 185, 129));

            bool anchorCenter = magnifier.CursorAnchorMode == CursorAnchor.Center;
            string anchorLabel = anchorCenter ? I18n.T("anchor_center") : I18n.T("anchor_br");
            DrawAnchorOptionRow(g, rectAnchorBtn, GetLocalizedAnchorPrefix(), anchorLabel, anchorCenter, hoveredZone == "anchor", cardPal);

            // 推广卡片
            DrawPromoCustomizationCard(g, cardPal);

            // 语言选择框
            DrawBottomLanguageComboBox(g, rectLangBtn, cardPal, langPopupForm != null && langPopupForm.Visible, hoveredZone == "lang");

            // For Ultra the button shows the first 10 characters of the hardware fingerprint, so
            // that string must be at least 10 characters long. Other modes show the localised
            // activate text.
            string actText = mode == EntitlementMode.Ultra
                ? ("✦ " + I18n.T("badge_ultra") + " · " + LicenseSecurityManager.GetHardwareFingerprint().Substring(0, 10))
                : I18n.T("btn_activate");
            // The activate and refer buttons use fixed light colours whatever the skin; only their
            // hover fill changes.
            Color actBg = hoveredZone == "activate" ? Color.FromArgb(191, 219, 254) : Color.FromArgb(219, 234, 254);
            Color actFg = Color.FromArgb(30, 64, 175);
            DrawOutlinedLightButton(g, rectActivateBtn, actText, actBg, Color.FromArgb(147, 197, 253), actFg, 9.6f);

            DrawOutlinedLightButton(g, rectReferFriendBtn, I18n.T("btn_refer_friend"), hoveredZone == "refer" ? Color.FromArgb(241, 245, 249) : cardPal.CardBg, Color.FromArgb(203, 213, 225), pal.PrimaryText, 9.5f);
            DrawThemeButton(g, rectLegalBtn, I18n.T("btn_legal"), false, hoveredZone == "legal", pal, pal.CardBg, pal.SecondaryText, 9.0f);
            DrawThemeButton(g, rectManualBtn, I18n.T("btn_manual"), false, hoveredZone == "manual", pal, pal.CardBg, pal.AccentColor, 9.4f);

            Color softBg = hoveredZone == "exit" ? Color.FromArgb(203, 213, 225) : Color.FromArgb(226, 232, 240);
            DrawExitSoftButton(g, rectExitBtn, I18n.T("btn_exit_system"), softBg, Color.FromArgb(71, 85, 105), Color.FromArgb(203, 213, 225), 9.8f);
        }

        /// <summary>
        /// Draws the ink depth row: label on the left, then −, a "depth / 5" pill and +. The −,
        /// pill and + positions come from BuildVerticalLayoutRects, and this method does nothing
        /// while that row is empty.
        /// </summary>
        private void DrawInkDepthStepperRow(Graphics g, SkinThemePalette pal)
        {
            if (rectInkDepthRow.IsEmpty) return;
            Color bg = pal.IsDarkTheme ? Color.FromArgb(30, 41, 59) : Color.FromArgb(241, 245, 249);
            Color border = pal.IsDarkTheme ? Color.FromArgb(71, 85, 105) : Color.FromArgb(203, 213, 225);

            using (GraphicsPath gpRow = ImageEnhancer.CreateRoundedRectangle(rectInkDepthRow, 7))
            using (SolidBrush brRow = new SolidBrush(bg))
            using (Pen penRow = new Pen(border, 1.1f))
            {
                g.FillPath(brRow, gpRow);
                g.DrawPath(penRow, gpRow);
            }

            // The label runs up to 12 px before the minus button, at least 40 px wide.
            Rectangle labelR = new Rectangle(rectInkDepthRow.X + 10, rectInkDepthRow.Y, Math.Max(40, rectInkMinusBtn.Left - rectInkDepthRow.X - 12), rectInkDepthRow.Height);
            DrawAutoFitLine(g, labelR, I18n.T("ink_depth_label") + ":", 9.6f, 8.0f, pal.PrimaryText, FontStyle.Bold, StringAlignment.Near);

            DrawOutlinedLightButton(g, rectInkMinusBtn, "−", hoveredZone == "ink_minus" ? Color.FromArgb(226, 232, 240) : Color.White, Color.FromArgb(203, 213, 225), Color.FromArgb(15, 23, 42), 11f);

            // Shows the magnifier's current ink depth over a fixed 5, e.g. "3 / 5".
            string depthStr = string.Format("{0} / 5", magnifier.InkBoldDepth);
            using (GraphicsPath pillPath = ImageEnhancer.CreateRoundedRectangle(rectInkValuePill, 6))
            using (SolidBrush pillBr = new SolidBrush(Color.FromArgb(224, 242, 254)))
            using (Pen pillPen = new Pen(Color.FromArgb(125, 211, 252), 1f))
            {
                g.FillPath(pillBr, pillPath);
                g.DrawPath(pillPen, pillPath);
            }
            using (Font pillFont = new Font("Segoe UI", 9.2f, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush pillTxt = new SolidBrush(Color.FromArgb(3, 105, 161)))
            {
                StringFormat sfPill = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                g.DrawString(depthStr, pillFont, pillTxt, rectInkValuePill, sfPill);
            }

            DrawOutlinedLightButton(g, rectInkPlusBtn, "+", hoveredZone == "ink_plus" ? Color.FromArgb(226, 232, 240) : Color.White, Color.FromArgb(203, 213, 225), Color.FromArgb(15, 23, 42), 11f);
        }

        /// <summary>
        /// Rounded button with a 1.1 px border and centred bold text that shrinks, but not below
        /// about 7.8 pt.
        /// </summary>
        private void DrawOutlinedLightButton(Graphics g, Rectangle rect, string text, Color bg, Color borderCol, Color fg, float fontSizePt)
        {
            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 7))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(borderCol, 1.1f))
            {
                g.FillPath(br, gp);
                g.DrawPath(pen, gp);
            }
            DrawAutoFitLine(g, rect, text, fontSizePt, 7.8f, fg, FontStyle.Bold, StringAlignment.Center);
        }

        // 推广卡片：标题、副标题、下载按钮与复制邮箱按钮
        private void DrawPromoCustomizationCard(Graphics g, SkinThemePalette pal)
        {
            // Draws nothing in the horizontal layout, where the promo rectangles are empty. The
            // card border highlights when any of its three zones is hovered.
            if (rectPromoCard.IsEmpty) return;

            bool hovPromo = hoveredZone == "promo_card" || hoveredZone == "promo_download" || hoveredZone == "promo_email";
            Color bg = pal.IsDarkTheme ? Color.FromArgb(255, 30, 41, 59) : Color.FromArgb(255, 248, 250, 252);
            Color border = hovPromo ? Color.FromArgb(255, 148, 163, 184) : pal.CardBorder;

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rectPromoCard, 8))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(border, hovPromo ? 1.3f : 1.0f))
            {
                g.FillPath(br, gp);
                g.DrawPath(pen, gp);
            }

            Color titleCol = pal.IsDarkTheme ? Color.White : Color.FromArgb(255, 15, 23, 42);
            Color subCol = pal.IsDarkTheme ? Color.FromArgb(255, 203, 213, 225) : Color.FromArgb(255, 100, 116, 139);

            Rectangle titleRect = new Rectangle(rectPromoCard.X + 6, rectPromoCard.Y + 3, rectPromoCard.Width - 12, 18);
            DrawAutoFitLine(g, titleRect, I18n.T("promo_card_title"), 9.8f, 7.8f, titleCol, FontStyle.Bold, StringAlignment.Center);

            Rectangle subRect = new Rectangle(rectPromoCard.X + 6, rectPromoCard.Y + 21, rectPromoCard.Width - 12, 16);
            DrawAutoFitLine(g, subRect, I18n.T("promo_card_sub"), 8.6f, 7.4f, subCol, FontStyle.Regular, StringAlignment.Center);
            
            bool dlHov = hoveredZone == "promo_download";
            Color dlBg = dlHov ? Color.FromArgb(255, 226, 232, 240) : Color.FromArgb(255, 255, 255, 255);
            using (GraphicsPath dlGp = ImageEnhancer.CreateRoundedRectangle(rectPromoDownloadBtn, 5))
            using (SolidBrush dlBr = new SolidBrush(dlBg))
            using (Pen dlPen = new Pen(Color.FromArgb(255, 226, 232, 240), 1f))
            {
                g.FillPath(dlBr, dlGp);
                g.DrawPath(dlPen, dlGp);
            }
            DrawAutoFitLine(g, rectPromoDownloadBtn, I18n.T("promo_card_download"), 9.2f, 7.6f, Color.FromArgb(255, 30, 41, 59), FontStyle.Bold, StringAlignment.Center);

            // The "copied" state is read from the clock at paint time, so it ends on the first
            // redraw after the deadline; the timer forces that redraw.
            bool emailCopied = (promoEmailCopiedUntilMs > 0 && DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() < promoEmailCopiedUntilMs);
            bool emailHov = hoveredZone == "promo_email";
            Color emailBg = emailCopied ? Color.FromArgb(255, 209, 250, 229) : (emailHov ? Color.FromArgb(255, 226, 232, 240) : Color.FromArgb(255, 255, 255, 255));
            Color emailBorder = emailCopied ? Color.FromArgb(255, 110, 231, 183) : Color.FromArgb(255, 226, 232, 240);
            Color emailText = emailCopied ? Color.FromArgb(255, 6, 95, 70) : Color.FromArgb(255, 100, 116, 139);

            using (GraphicsPath emailGp = ImageEnhancer.CreateRoundedRectangle(rectPromoEmailBtn, 5))
            using (SolidBrush emailBr = new SolidBrush(emailBg))
            using (Pen emailPen = new Pen(emailBorder, 1f))
            {
                g.FillPath(emailBr, emailGp);
                g.DrawPath(emailPen, emailGp);
            }
            string emailLabelText = emailCopied ? I18n.T("promo_email_copied") : I18n.T("promo_card_email");
            DrawAutoFitLine(g, rectPromoEmailBtn, emailLabelText, 8.8f, 7.2f, emailText, FontStyle.Bold, StringAlignment.Center);
        }


        /// <summary>
        /// Picks the largest font from maxPt down in 0.45 pt steps whose measured width fits the
        /// rectangle minus 6 px. Once the size is no longer above minPt it stops testing and draws
        /// at that size, letting ellipsis trimming cut what still does not fit.
        /// </summary>
        private void DrawAutoFitLine(Graphics g, Rectangle rect, string text, float maxPt, float minPt, Color color, FontStyle style, StringAlignment align)
        {
            float fontSize = maxPt;
            // Example with maxPt 10 and minPt 8.2: it tries 10, 9.55, 9.1 and 8.65, and then stops
            // near 8.2.
            for (; fontSize > minPt; fontSize -= 0.45f)
            {
                using (Font testFont = new Font("Microsoft YaHei UI", fontSize, style, GraphicsUnit.Point))
                {
                    if (g.MeasureString(text, testFont).Width <= rect.Width - 6) break;
                }
            }
            using (Font textFont = new Font("Microsoft YaHei UI", fontSize, style, GraphicsUnit.Point))
            using (SolidBrush textBrush = new SolidBrush(color))
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) 
                { 
                    Alignment = align, 
                    LineAlignment = StringAlignment.Center, 
                    Trimming = StringTrimming.EllipsisCharacter 
                };
                g.DrawString(text, textFont, textBrush, rect, sf);
            }
        }

        /// <summary>
        /// Fills the button with the given colour, or a stronger red or green while hovered, and
        /// borders it in the state colour. The text is sized to fit the inner rectangle.
        /// </summary>
        private void DrawMainPowerButton(Graphics g, Rectangle rect, string mainText, bool active, bool hovered, SkinThemePalette pal, Color bg, Color fg)
        {
            Color fillBg = hovered ? (active ? Color.FromArgb(254, 205, 211) : Color.FromArgb(167, 243, 208)) : bg;

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 8))
            using (SolidBrush br = new SolidBrush(fillBg))
            {
                g.FillPath(br, gp);
                Color border = active ? Color.FromArgb(253, 164, 175) : Color.FromArgb(110, 231, 183);
                using (Pen pen = new Pen(border, hovered ? 1.8f : 1.3f))
                {
                    g.DrawPath(pen, gp);
                }
            }

            // 按宽度自动缩小字号
            Rectangle trimmedRect = new Rectangle(rect.X + 8, rect.Y + 2, rect.Width - 16, rect.Height - 4);
            // Narrow buttons (under 160 px) start at 10.5 pt, others at 11.8 pt. Steps of 0.5 pt
            // go down while above 8.8 pt, fitting within the inner width minus 4 px.
            float baseFontSize = rect.Width < 160 ? 10.5f : 11.8f;
            for (; baseFontSize > 8.8f; baseFontSize -= 0.5f)
            {
                using (Font testFont = new Font("Microsoft YaHei UI", baseFontSize, FontStyle.Bold, GraphicsUnit.Point))
                {
                    if (g.MeasureString(mainText, testFont).Width <= trimmedRect.Width - 4)
                        break;
                }
            }

            using (Font font = new Font("Microsoft YaHei UI", baseFontSize, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush textBrush = new SolidBrush(fg))
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap)
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisCharacter
                };
                g.DrawString(mainText, font, textBrush, trimmedRect, sf);
            }
        }

        /// <summary>
        /// Globe icon in a d-sized square: outer ring, a central meridian, an inner ellipse 54%
        /// wide, the equator, and two latitude lines at 26% and 74% of the height.
        /// </summary>
        private void DrawGlobeVectorIcon(Graphics g, float x, float y, float d, Color ringColor)
        {
            using (Pen pen = new Pen(ringColor, 1.6f))
            using (Pen grid = new Pen(Color.FromArgb(215, ringColor), 1.1f))
            {
                g.DrawEllipse(pen, x, y, d, d);
                g.DrawLine(grid, x + d * 0.5f, y + 0.5f, x + d * 0.5f, y + d - 0.5f);
                g.DrawEllipse(grid, x + d * 0.23f, y, d * 0.54f, d);
                g.DrawLine(grid, x + 0.5f, y + d * 0.5f, x + d - 0.5f, y + d * 0.5f);
                g.DrawLine(grid, x + d * 0.14f, y + d * 0.26f, x + d * 0.86f, y + d * 0.26f);
                g.DrawLine(grid, x + d * 0.14f, y + d * 0.74f, x + d * 0.86f, y + d * 0.74f);
            }
        }

        /// <summary>
        /// Language selector: border in the accent colour while hovered or open (2 px when open), a
        /// globe on the left, the label, and a ▴ or ▾ arrow in a 22 px column on the right.
        /// </summary>
        private void DrawBottomLanguageComboBox(Graphics g, Rectangle rect, SkinThemePalette pal, bool open, bool hovered)
        {
            Color bg = hovered ? pal.CardHoverBg : pal.CardBg;
            Color border = open ? pal.AccentColor : (hovered ? pal.AccentColor : pal.CardBorder);

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 8))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(border, open ? 2.0f : 1.3f))
            {
                g.FillPath(br, gp);
                g.DrawPath(pen, gp);
            }

            // Under 145 px, as in the horizontal bar, the label is shortened to "Auto" or a short
            // language tag. Otherwise the full display name of the current selection is shown.
            bool compact = rect.Width < 145;
            float globeD = compact ? 14f : 16f;
            float globeX = rect.X + (compact ? 6 : 10);
            float globeY = rect.Y + (rect.Height - globeD) / 2f;
            Color ringCol = pal.IsDarkTheme ? Color.FromArgb(255, 56, 189, 248) : Color.FromArgb(255, 2, 132, 199);
            DrawGlobeVectorIcon(g, globeX, globeY, globeD, ringCol);

            string labelText = compact ? (I18n.IsAutoMode ? "Auto" : GetShortLangDisplay(I18n.CurrentLang)) : I18n.GetLanguageDisplayName(I18n.CurrentSelectionCode);
            // The text starts after the globe and stops 26 px before the right edge, leaving the
            // arrow column clear; it is at least 26 px wide.
            int textX = (int)(globeX + globeD) + (compact ? 5 : 8);
            Rectangle textRect = new Rectangle(textX, rect.Y, Math.Max(26, rect.Right - 26 - textX), rect.Height);
            using (Font font = new Font("Microsoft YaHei UI", compact ? 9.0f : 9.8f, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush textBr = new SolidBrush(pal.PrimaryText))
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap)
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisCharacter
                };
                g.DrawString(labelText, font, textBr, textRect, sf);
            }

            string arrowText = open ? "▴" : "▾";
            using (Font arrowFont = new Font("Segoe UI", 14, FontStyle.Bold, GraphicsUnit.Pixel))
            using (SolidBrush arrowBr = new SolidBrush(pal.AccentColor))
            {
                StringFormat sfAr = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                Rectangle arrowRect = new Rectangle(rect.Right - 26, rect.Y, 22, rect.Height);
                g.DrawString(arrowText, arrowFont, arrowBr, arrowRect, sfAr);
            }
        }

        /// <summary>
        /// Built-in translations for the guide row title; any code not listed here falls back to
        /// English. GetLocalizedAnchorPrefix and GetLocalizedOffBadge below work the same way.
        /// </summary>
        private string GetLocalizedRulerTitle()
        {
            switch (I18n.CurrentLang)
            {
                case "zh_CN": return "防跳行导读标尺";
                case "zh_TW": return "防跳行導讀標尺";
                case "ja": return "行ズレ防止定規";
                case "ko": return "줄 놓침 방지 자";
                case "es": return "Regla Anti-Salto";
                case "de": return "Lesehilfe-Lineal";
                case "fr": return "Règle Anti-Saut";
                default: return "Reading Ruler";
            }
        }

        private string GetLocalizedAnchorPrefix()
        {
            switch (I18n.CurrentLang)
            {
                case "zh_CN": return "跟随定位";
                case "zh_TW": return "跟隨定位";
                case "ja": return "追従位置";
                case "ko": return "추적 위치";
                case "es": return "Anclaje";
                case "de": return "Anker";
                case "fr": return "Ancrage";
                default: return "Anchor";
            }
        }

        /// <summary>
        /// Only six codes are listed; all others, including es and fr, get "OFF".
        /// </summary>
        private string GetLocalizedOffBadge()
        {
            switch (I18n.CurrentLang)
            {
                case "zh_CN": return "关闭";
                case "zh_TW": return "關閉";
                case "ja": return "切";
                case "ko": return "끔";
                case "de": return "Aus";
                default: return "OFF";
            }
        }

        // ═══════════════════════════════════════
        // 上边/下边横向坞站绘制
        // ═══════════════════════════════════════
        private void DrawHorizontalDockBar(Graphics g, SkinThemePalette pal)
        {
            // Paints the single-row layout. Text is smaller below 1550 px of bar width, and the
            // cycle buttons use the short labels and no Ultra tags.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            bool isUltra = LicenseSecurityManager.IsUltraActive();
            EntitlementMode mode = LicenseSecurityManager.GetCurrentMode();
            
            // btnFontPt is the starting size for most buttons; each one still shrinks to fit its
            // slot.
            bool compactW = this.Width < 1550;
            float btnFontPt = compactW ? 8.8f : 9.6f;

            DrawPanelShell(g, pal);

            int headerStartX = rectHeaderDrag.X + 6;
            DrawDragGripDots(g, headerStartX, 29, 2, 3, pal.SecondaryText);
            // A header slot at least 118 px wide fits the title with a Zoom capsule right-aligned
            // in it. A narrower slot gets only a wider Zoom capsule after the grip dots.
            if (rectHeaderDrag.Width >= 118)
            {
                using (Font titleFont = new Font("Segoe UI", compactW ? 9 : 10.2f, FontStyle.Bold, GraphicsUnit.Point))
                using (SolidBrush titleBr = new SolidBrush(pal.PrimaryText))
                {
                    g.DrawString("ClearRead", titleFont, titleBr, headerStartX + 10, 26);
                }

                float zoomW = compactW ? 34f : 40f;
                RectangleF zoomCapsule = new RectangleF(rectHeaderDrag.Right - zoomW - 4f, 25, zoomW, 20);
                using (GraphicsPath zoomPath = ImageEnhancer.CreateTrueCapsule(zoomCapsule))
                using (SolidBrush zoomBg = new SolidBrush(Color.FromArgb(255, 245, 158, 11)))
                {
                    g.FillPath(zoomBg, zoomPath);
                }
                using (Font zoomFont = new Font("Segoe UI", 8, FontStyle.Bold, GraphicsUnit.Point))
                using (SolidBrush zoomTextBr = new SolidBrush(Color.FromArgb(15, 23, 42)))
                {
                    StringFormat sfZoom = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                    g.DrawString("Zoom", zoomFont, zoomTextBr, zoomCapsule, sfZoom);
                }
            }
            else
            {
                // The capsule is at least 46 px wide, measured from the header's own width minus
                // its left offset.
                RectangleF tinyZoom = new RectangleF(headerStartX + 10, 24, Math.Max(46f, rectHeaderDrag.Width - headerStartX - 14), 22);
                using (GraphicsPath zoomPath = ImageEnhancer.CreateTrueCapsule(tinyZoom))
                using (SolidBrush zoomBg = new SolidBrush(Color.FromArgb(255, 245, 158, 11)))
                {
                    g.FillPath(zoomBg, zoomPath);
                }
                using (Font zoomFont = new Font("Segoe UI", 8.2f, FontStyle.Bold, GraphicsUnit.Point))
                using (SolidBrush zoomTextBr = new SolidBrush(Color.FromArgb(15, 23, 42)))
                {
                    StringFormat sfZoom = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                    g.DrawString("Zoom", zoomFont, zoomTextBr, tinyZoom, sfZoom);
                }
            }

            DrawStatusTrueCapsule(g, rectStatusBadge, compactW ? 8.5f : 9.6f);

            bool isOn = magnifier.IsMagnifierVisible;
            Color pwrBg = isOn ? Color.FromArgb(255, 255, 228, 230) : Color.FromArgb(255, 209, 250, 229);
            Color pwrFg = isOn ? Color.FromArgb(255, 159, 18, 57) : Color.FromArgb(255, 6, 95, 70);
            string pwrText = isOn ? ("■ " + I18n.T("power_on")) : ("▶ " + I18n.T("power_off"));
            // 主开关按钮：关闭时淡绿，开启时淡红
            DrawMainPowerButton(g, rectTogglePowerBtn, pwrText, isOn, hoveredZone == "power", pal, pwrBg, pwrFg);

            // Pin is a plain button here. It shows a dot and a blue fill while pinned, and
            // secondary text colour when not pinned and not Ultra.
            string pinText = magnifier.IsPinned ? ("● " + I18n.T("pin_on")) : I18n.T("pin_off");
            Color pinBg = magnifier.IsPinned ? Color.FromArgb(224, 242, 254) : Color.White;
            Color pinFg = magnifier.IsPinned ? Color.FromArgb(3, 105, 161) : (isUltra ? pal.PrimaryText : pal.SecondaryText);
            DrawThemeButton(g, rectPinWheelBtn, pinText, magnifier.IsPinned, hoveredZone == "pin", pal, pinBg, pinFg, btnFontPt);

            DrawThemeButton(g, rectZoomOutBtn, "−", false, hoveredZone == "zout", pal, pal.CardBg, pal.PrimaryText, 11.5f);
            DrawThemeButton(g, rectZoomInBtn, "+", false, hoveredZone == "zin", pal, pal.CardBg, pal.PrimaryText, 11.5f);
            DrawZoomSlider(g, rectZoomSliderTrack, magnifier.CurrentZoom, isUltra, pal, true);

            // An empty tag rectangle and "↻" make each cycle button show the ↻ icon; the Ultra
            // gates on clicks still come from the license checks in ToolbarForm_MouseDown.
            DrawCycleFeatureButton(g, rectEngineCycleBtn, GetEngineCycleLabel(magnifier.CurrentEngine, true), pal,
                pal.AccentColor, hoveredZone == "eng_cycle", false, Color.Empty,
                Rectangle.Empty, false, "↻", btnFontPt);

            DrawCycleFeatureButton(g, rectFrameCycleBtn, GetFrameCycleLabel(magnifier.CurrentSizeIndex, magnifier.IsCustomStretchedSize, magnifier.CurrentLensSize, true), pal,
                Color.FromArgb(100, 116, 139), hoveredZone == "frame_cycle", false, Color.Empty,
                Rectangle.Empty, false, "↻", btnFontPt);

            DrawCycleFeatureButton(g, rectSkinCycleBtn, GetSkinCycleLabel(magnifier.CurrentSkin, true), pal,
                magnifier.CurrentBorderColor, hoveredZone == "skin_cycle", true, pal.SwatchColor,
                Rectangle.Empty, false, "↻", btnFontPt);


            bool guideOn = magnifier.CurrentGuide != GuideStyle.None;
            // Unlike the vertical toggle row, this button shows "guide_off" text when there is no
            // guide, and a green fill when a guide is on.
            string guideLabel = (magnifier.CurrentGuide == GuideStyle.None) ? I18n.T("guide_off") : (magnifier.CurrentGuide == GuideStyle.AmberBar ? I18n.T("guide_amber") : I18n.T("guide_spot"));
            DrawThemeButton(g, rectGuideBtn, guideLabel, guideOn, hoveredZone == "guide", pal, guideOn ? Color.FromArgb(209, 250, 229) : pal.CardBg, guideOn ? Color.FromArgb(6, 95, 70) : pal.PrimaryText, btnFontPt);

            bool anchorCenter = magnifier.CursorAnchorMode == CursorAnchor.Center;
            string anchorLabel = anchorCenter ? I18n.T("anchor_center") : I18n.T("anchor_br");
            DrawThemeButton(g, rectAnchorBtn, anchorLabel, anchorCenter, hoveredZone == "anchor", pal, anchorCenter ? Color.FromArgb(224, 242, 254) : pal.CardBg, anchorCenter ? Color.FromArgb(3, 105, 161) : pal.PrimaryText, btnFontPt);

            DrawBottomLanguageComboBox(g, rectLangBtn, pal, langPopupForm != null && langPopupForm.Visible, hoveredZone == "lang");

            // Ultra shows a fixed "✦ Ultra" label; other modes use the short localised activate
            // word from GetLocalizedShort.
            string actText = mode == EntitlementMode.Ultra ? ("✦ Ultra") : GetLocalizedShort("activate");
            Color actBg = hoveredZone == "activate" ? Color.FromArgb(191, 219, 254) : Color.FromArgb(219, 234, 254);
            DrawOutlinedLightButton(g, rectActivateBtn, actText, actBg, Color.FromArgb(147, 197, 253), Color.FromArgb(30, 64, 175), btnFontPt);
            DrawOutlinedLightButton(g, rectReferFriendBtn, I18n.T("btn_refer_friend"), hoveredZone == "refer" ? Color.FromArgb(241, 245, 249) : Color.White, Color.FromArgb(203, 213, 225), Color.FromArgb(30, 41, 59), compactW ? 8.2f : 8.8f);
            DrawThemeButton(g, rectLegalBtn, GetLocalizedShort("legal"), false, hoveredZone == "legal", pal, pal.CardBg, pal.PrimaryText, btnFontPt);
            DrawThemeButton(g, rectManualBtn, I18n.T("btn_manual"), false, hoveredZone == "manual", pal, pal.CardBg, pal.AccentColor, btnFontPt);
            DrawCollapseDashButton(g, rectCollapseBtn, hoveredZone == "collapse", pal);

            Color softBg = hoveredZone == "exit" ? Color.FromArgb(203, 213, 225) : Color.FromArgb(226, 232, 240);
            DrawExitSoftButton(g, rectExitBtn, I18n.T("btn_exit_system"), softBg, Color.FromArgb(71, 85, 105), Color.FromArgb(203, 213, 225), compactW ? 8.8f : 9.6f);
        }

        /// <summary>
        /// Short labels for the tight horizontal slots. "activate" gets the activate word; any
        /// other kind gets the legal word. Unknown languages fall back to English.
        /// </summary>
        private string GetLocalizedShort(string kind)
        {
            if (kind == "activate") { string l = I18n.CurrentLang; if (l == "zh_CN") return "激活/升级"; if (l == "zh_TW") return "啟用/升級"; if (l == "ja") return "認証/Ultra"; if (l == "ko") return "인증/Ultra"; if (l == "es") return "Activar"; if (l == "de") return "Aktivieren"; if (l == "fr") return "Activer"; return "Upgrade"; }
            else { string l = I18n.CurrentLang; if (l == "zh_CN") return "隐私"; if (l == "zh_TW") return "隱私"; if (l == "ja") return "規約"; if (l == "ko") return "약관"; if (l == "es") return "Legal"; if (l == "de") return "Recht"; if (l == "fr") return "Légal"; return "Legal"; }
        }

        /// <summary>
        /// Only the vertical layout shows the dock hint; a false argument returns an empty string.
        /// </summary>
        private string GetDockHintText(bool vertical)
        {
            if (!vertical) return "";
            switch (I18n.CurrentLang)
            {
                case "zh_CN": return "拖顶栏可停四边";
                case "zh_TW": return "拖頂欄可停四邊";
                case "ja": return "上端ドラッグで移動";
                case "ko": return "상단 드래그 도킹";
                case "es": return "Arrastrar borde";
                case "de": return "Rand andocken";
                case "fr": return "Glisser pour ancrer";
                default: return "Drag top to dock";
            }
        }

        /// <summary>
        /// Short language tag for the compact selector; any unlisted code shows "EN".
        /// </summary>
        private string GetShortLangDisplay(string code)
        {
            switch (code)
            {
                case "zh_CN": return "简中";
                case "zh_TW": return "繁中";
                case "ja": return "日本語";
                case "ko": return "한국어";
                case "es": return "ES";
                case "de": return "DE";
                case "fr": return "FR";
                default: return "EN";
            }
        }

        /// <summary>
        /// Builds the engine label. The vertical form adds a localised prefix (empty for unlisted
        /// languages), the pixel engine's "(10x)" and the ink depth in brackets. The horizontal
        /// form drops the prefix, e.g. InkBold at depth 3 gives ink text + " 3/5".
        /// </summary>
        private string GetEngineCycleLabel(RenderEngine engine, bool horizontal)
        {
            string prefix;
            switch (I18n.CurrentLang)
            {
                case "zh_CN": prefix = "画质："; break;
                case "zh_TW": prefix = "畫質："; break;
                case "ja": prefix = "画質: "; break;
                case "ko": prefix = "화질: "; break;
                case "es": prefix = "Motor: "; break;
                case "de": prefix = "Optik: "; break;
                case "fr": prefix = "Optique: "; break;
                default: prefix = ""; break;
            }

            // Depth falls back to 2 only when there is no magnifier.
            int depth = magnifier != null ? magnifier.InkBoldDepth : 2;
            switch (engine)
            {
                case RenderEngine.OpticalPixel:
                    if (horizontal) return I18n.T("engine_pixel");
                    return prefix + I18n.T("engine_pixel") + " (10x)";
                case RenderEngine.InkBold:
                    if (horizontal) return I18n.T("engine_ink") + " " + depth + "/5";
                    return prefix + I18n.T("engine_ink") + " (" + depth + "/5)";
                default:
                    if (horizontal) return I18n.T("engine_crisp");
                    return prefix + I18n.T("engine_crisp");
            }
        }

        /// <summary>
        /// Indexes 0–2 name small, medium and large square frames, with hard-coded Chinese for
        /// zh_CN and zh_TW. Any other index names the circle frame.
        /// </summary>
        private string GetFrameCycleLabel(int sizeIndex, bool customStretched, Size curSize, bool horizontal)
        {
            string shape;
            switch (sizeIndex)
            {
                case 0:
                    shape = I18n.CurrentLang == "zh_CN" ? "小方框" : (I18n.CurrentLang == "zh_TW" ? "小方框" : I18n.T("frame_square") + " S");
                    break;
                case 1:
                    shape = I18n.CurrentLang == "zh_CN" ? "中方框" : (I18n.CurrentLang == "zh_TW" ? "中方框" : I18n.T("frame_square") + " M");
                    break;
                case 2:
                    shape = I18n.CurrentLang == "zh_CN" ? "大方框" : (I18n.CurrentLang == "zh_TW" ? "大方框" : I18n.T("frame_square") + " L");
                    break;
                default:
                    shape = I18n.T("frame_circle");
                    break;
            }
            // The horizontal bar shows only the shape name. The vertical form adds a localised
            // prefix and the live lens size, e.g. a 300x200 lens appends " 300×200".
            if (horizontal) return shape;

            string prefix;
            switch (I18n.CurrentLang)
            {
                case "zh_CN": prefix = "尺寸："; break;
                case "zh_TW": prefix = "尺寸："; break;
                case "ja": prefix = "枠: "; break;
                case "ko": prefix = "크기: "; break;
                case "es": prefix = "Marco: "; break;
                case "de": prefix = "Größe: "; break;
                case "fr": prefix = "Taille: "; break;
                default: prefix = "Size: "; break;
            }
            return prefix + shape + string.Format(" {0}×{1}", curSize.Width, curSize.Height);
        }

        /// <summary>
        /// Localised skin name, with AmberGold and any unlisted skin taking the default branch. The
        /// vertical form adds a localised prefix.
        /// </summary>
        private string GetSkinCycleLabel(LensSkin skin, bool horizontal)
        {
            string lang = I18n.CurrentLang;
            string name;
            switch (skin)
            {
                case LensSkin.ObsidianGray:
                    switch (lang)
                    {
                        case "zh_CN": name = "深空灰"; break;
                        case "zh_TW": name = "深空灰"; break;
                        case "ja": name = "スレート"; break;
                        case "ko": name = "슬레이트"; break;
                        case "es": name = "Obsidiana"; break;
                        case "de": name = "Schiefer"; break;
                        case "fr": name = "Ardoise"; break;
                        default: name = "Obsidian"; break;
                    }
                    break;
                case LensSkin.PureWhite:
                    switch (lang)
                    {
                        case "zh_CN": name = "纯净白"; break;
                        case "zh_TW": name = "純淨白"; break;
                        case "ja": name = "ピュア白"; break;
                        case "ko": name = "퓨어 화이트"; break;
                        case "es": name = "Blanco"; break;
                        case "de": name = "Reinweiß"; break;
                        case "fr": name = "Blanc Pur"; break;
                        default: name = "Pure White"; break;
                    }
                    break;
                case LensSkin.CyberPurple:
                    switch (lang)
                    {
                        case "zh_CN": name = "淡浅粉"; break;
                        case "zh_TW": name = "淡淺粉"; break;
                        case "ja": name = "パステル桃"; break;
                        case "ko": name = "파스텔 핑크"; break;
                        case "es": name = "Rosa Suave"; break;
                        case "de": name = "Zartrosa"; break;
                        case "fr": name = "Rose Doux"; break;
                        default: name = "Pastel Pink"; break;
                    }
                    break;
                case LensSkin.WarmCoral:
                    switch (lang)
                    {
                        case "zh_CN": name = "浅珊瑚红"; break;
                        case "zh_TW": name = "淺珊瑚紅"; break;
                        case "ja": name = "コーラル"; break;
                        case "ko": name = "블러쉬"; break;
                        case "es": name = "Coral"; break;
                        case "de": name = "Koralle"; break;
                        case "fr": name = "Corail"; break;
                        default: name = "Blush Red"; break;
                    }
                    break;
                case LensSkin.ElectricBlue:
                    switch (lang)
                    {
                        case "zh_CN": name = "浅雾霾蓝"; break;
                        case "zh_TW": name = "淺霧霾藍"; break;
                        case "ja": name = "ミスト青"; break;
                        case "ko": name = "미스트 블루"; break;
                        case "es": name = "Azul Niebla"; break;
                        case "de": name = "Nebelblau"; break;
                        case "fr": name = "Bleu Brume"; break;
                        default: name = "Mist Blue"; break;
                    }
                    break;
                case LensSkin.ForestGreen:
                    switch (lang)
                    {
                        case "zh_CN": name = "淡薄荷绿"; break;
                        case "zh_TW": name = "淡薄荷綠"; break;
                        case "ja": name = "ミント緑"; break;
                        case "ko": name = "민트 그린"; break;
                        case "es": name = "Menta"; break;
                        case "de": name = "Minzgrün"; break;
                        case "fr": name = "Menthe"; break;
                        default: name = "Mint Green"; break;
                    }
                    break;
                default:
                    switch (lang)
                    {
                        case "zh_CN": name = "柔香槟黄"; break;
                        case "zh_TW": name = "柔香檳黃"; break;
                        case "ja": name = "シャンパン"; break;
                        case "ko": name = "샴페인"; break;
                        case "es": name = "Champán"; break;
                        case "de": name = "Champagner"; break;
                        default: name = "Champagne"; break;
                    }
                    break;
            }
            // The horizontal bar shows only the skin name.
            if (horizontal) return name;

            string prefix;
            switch (I18n.CurrentLang)
            {
                case "zh_CN": prefix = "皮肤："; break;
                case "zh_TW": prefix = "皮膚："; break;
                case "ja": prefix = "テーマ: "; break;
                case "ko": prefix = "테마: "; break;
                case "es": prefix = "Tema: "; break;
                case "de": prefix = "Design: "; break;
                case "fr": prefix = "Thème: "; break;
                default: prefix = "Skin: "; break;
            }
            return prefix + name;
        }

        // 轮换式功能按钮：左侧色点或强调条 + 标签 + 右侧 Ultra 标签或 ↻ 图标
        private void DrawCycleFeatureButton(Graphics g, Rectangle rect, string labelText, SkinThemePalette pal, Color accentColor, bool hovered, bool showLeftColorDot, Color dotColor, Rectangle ultraTagRect, bool ultraTagHovered, string rightBadgeText, float fontSizePt)
        {
            // Shell in the card colours with an accent border on hover. On the left goes a colour
            // dot (skin button), an accent bar (wide buttons) or nothing (compact ones). The label
            // is fitted in the middle. On the right goes an Ultra tag when its rectangle is
            // non-empty, otherwise a ↻ icon.
            Color bg = hovered ? pal.CardHoverBg : pal.CardBg;
            Color border = hovered ? accentColor : pal.CardBorder;

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 8))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(border, hovered ? 1.8f : 1.2f))
            {
                g.FillPath(br, gp); g.DrawPath(pen, gp);
            }

            // Compact mode, for widths under 160 px, shrinks the dot, its insets and the reserved
            // right area.
            bool compact = rect.Width < 160;
            int textX;
            if (showLeftColorDot)
            {
                int dotD = compact ? 15 : 19;
                int dotX = rect.X + (compact ? 7 : 11);
                int dotY = rect.Y + (rect.Height - dotD) / 2;
                using (SolidBrush dotBr = new SolidBrush(dotColor))
                using (Pen dotPen = new Pen(pal.IsDarkTheme ? Color.White : pal.PrimaryText, 1.5f))
                using (Pen dotInnerPen = new Pen(Color.FromArgb(140, Color.White), 1f))
                {
                    g.FillEllipse(dotBr, dotX, dotY, dotD, dotD);
                    g.DrawEllipse(dotPen, dotX, dotY, dotD, dotD);
                    g.DrawEllipse(dotInnerPen, dotX + 1.5f, dotY + 1.5f, dotD - 3f, dotD - 3f);
                }
                textX = dotX + dotD + (compact ? 5 : 9);
            }
            else if (!compact)
            {
                using (SolidBrush barBr = new SolidBrush(accentColor))
                {
                    g.FillRectangle(barBr, rect.X + 8, rect.Y + 10, 4, rect.Height - 20);
                }
                textX = rect.X + 18;
            }
            else
            {
                textX = rect.X + 7;
            }

            // With a tag, the label stops 4 px left of it. Without one it reserves 18 or 26 px for
            // the ↻ icon. The label keeps at least 30 px.
            int rightReserve = !ultraTagRect.IsEmpty ? rect.Right - ultraTagRect.Left + 4 : (compact ? 18 : 26);
            Rectangle textRect = new Rectangle(textX, rect.Y, Math.Max(30, rect.Right - rightReserve - textX), rect.Height);

            float fontSize = fontSizePt;
            // fontSizePt steps down 0.4pt while above 7.8pt.
            for (; fontSize > 7.8f; fontSize -= 0.4f)
            {
                using (Font testFont = new Font("Microsoft YaHei UI", fontSize, FontStyle.Bold, GraphicsUnit.Point))
                {
                    if (g.MeasureString(labelText, testFont).Width <= textRect.Width - 4) break;
                }
            }

            using (Font font = new Font("Microsoft YaHei UI", fontSize, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush textBr = new SolidBrush(pal.PrimaryText))
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap)
                {
                    Alignment = StringAlignment.Near,
                    LineAlignment = StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisCharacter
                };
                g.DrawString(labelText, font, textBr, textRect, sf);
            }

            // Tag colours follow hover and theme, not the accent. The tag text is drawn centred
            // without any shrink-to-fit.
            if (!ultraTagRect.IsEmpty)
            {
                Color tagBg = ultraTagHovered ? Color.FromArgb(51, 65, 85) : (pal.IsDarkTheme ? Color.FromArgb(30, 41, 59) : Color.FromArgb(241, 245, 249));
                Color tagFg = ultraTagHovered ? Color.White : (pal.IsDarkTheme ? Color.FromArgb(226, 232, 240) : Color.FromArgb(51, 65, 85));
                Color tagBorder = pal.IsDarkTheme ? Color.FromArgb(71, 85, 105) : Color.FromArgb(203, 213, 225);

                using (GraphicsPath tagPath = ImageEnhancer.CreateRoundedRectangle(ultraTagRect, 6))
                using (SolidBrush tagBr = new SolidBrush(tagBg))
                using (Pen tagPen = new Pen(tagBorder, 1f))
                {
                    g.FillPath(tagBr, tagPath);
                    g.DrawPath(tagPen, tagPath);
                }
                using (Font tagFont = new Font("Segoe UI", 8.2f, FontStyle.Bold, GraphicsUnit.Point))
                using (SolidBrush tagTextBr = new SolidBrush(tagFg))
                {
                    StringFormat sfTag = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                    g.DrawString(rightBadgeText, tagFont, tagTextBr, ultraTagRect, sfTag);
                }
            }
            else
            {
                int iconW = compact ? 16 : 22;
                Rectangle iconRect = new Rectangle(rect.Right - iconW - 3, rect.Y + (rect.Height - 24) / 2, iconW, 24);
                // On a light theme, a very light accent (brightness over 0.72) would fade into the
                // card, so the icon uses primary text instead. A dark theme uses the button's own
                // accent, and a light one the palette accent.
                Color iconCol = (accentColor.GetBrightness() > 0.72f && !pal.IsDarkTheme) ? pal.PrimaryText : (pal.IsDarkTheme ? accentColor : pal.AccentColor);
                using (Font iconFont = new Font("Segoe UI Symbol", compact ? 9.6f : 11f, FontStyle.Bold, GraphicsUnit.Point))
                using (SolidBrush iconBr = new SolidBrush(iconCol))
                {
                    StringFormat sfIcon = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                    g.DrawString("↻", iconFont, iconBr, iconRect, sfIcon);
                }
            }
        }

        // 收起按钮（横线图标）
        private void DrawCollapseDashButton(Graphics g, Rectangle rect, bool hovered, SkinThemePalette pal)
        {
            // Collapse button: rounded shell plus a thick horizontal dash with round caps, inset
            // by a quarter of the width and at least 7 px.
            Color bg = hovered ? pal.CardHoverBg : pal.CardBg;
            Color border = hovered ? pal.AccentColor : pal.CardBorder;

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 8))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(border, 1.4f))
            {
                g.FillPath(br, gp); g.DrawPath(pen, gp);
            }

            using (Pen dashPen = new Pen(pal.PrimaryText, 2.8f))
            {
                dashPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                dashPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                int midY = rect.Y + rect.Height / 2;
                // For the 30 px vertical button the inset is 7, so the dash is 16 px long.
                int inset = Math.Max(7, rect.Width / 4);
                g.DrawLine(dashPen, rect.X + inset, midY, rect.Right - inset, midY);
            }
        }

        private void DrawExitSoftButton(Graphics g, Rectangle rect, string text, Color bg, Color fg, Color borderCol, float fontSizePt)
        {
            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 7))
            using (SolidBrush br = new SolidBrush(bg))
            using (Pen pen = new Pen(borderCol, 1.1f))
            {
                g.FillPath(br, gp);
                g.DrawPath(pen, gp);
            }

            // Starts at fontSizePt and steps 0.45 pt down while above 7.6 pt, fitting within the
            // width minus 10 px.
            float fontSize = fontSizePt;
            for (; fontSize > 7.6f; fontSize -= 0.45f)
            {
                using (Font testFont = new Font("Microsoft YaHei UI", fontSize, FontStyle.Bold, GraphicsUnit.Point))
                {
                    if (g.MeasureString(text, testFont).Width <= rect.Width - 10) break;
                }
            }

            using (Font font = new Font("Microsoft YaHei UI", fontSize, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush textBrush = new SolidBrush(fg))
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap)
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisCharacter
                };
                g.DrawString(text, font, textBrush, rect, sf);
            }
        }

        // 缩放滑条：上方倍率文字，下方轨道与滑块；非 Ultra 时标出 3x 上限
        private void DrawZoomSlider(Graphics g, Rectangle rect, float currentZoom, bool isUltra, SkinThemePalette pal, bool compact)
        {
            // Label on top and a 4 px track near the bottom. The filled part and the knob show
            // where currentZoom falls on the 1.2x–10x range. Without Ultra a tick marks the 3x
            // point. UpdateZoomFromSliderMouse uses the same padding and range, so the knob and
            // the click mapping agree.
            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 7))
            using (SolidBrush br = new SolidBrush(pal.CardBg))
            using (Pen pen = new Pen(pal.CardBorder, 1f))
            {
                g.FillPath(br, gp);
                g.DrawPath(pen, gp);
            }

            // The compact label is just the value, e.g. "2.5x". The full label adds the localised
            // title and "(10x)" for Ultra or "(Max 3x)" otherwise.
            string label = compact
                ? string.Format("{0:0.0}x", currentZoom)
                : string.Format("{0}: {1:0.0}x  {2}", I18n.T("zoom_label"), currentZoom, isUltra ? "(10x)" : "(Max 3x)");

            using (Font font = new Font("Microsoft YaHei UI", compact ? 9.0f : 9.4f, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush textBr = new SolidBrush(pal.PrimaryText))
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center };
                g.DrawString(label, font, textBr, new RectangleF(rect.X + 2, rect.Y + 2, rect.Width - 4, 17), sf);
            }

            // The padding is a tenth of the width, clamped to 8–12 px; for a 188 px track that is
            // 12, leaving a 164 px usable track.
            int leftPad = Math.Max(8, Math.Min(12, rect.Width / 10));
            int trackX = rect.X + leftPad;
            int trackW = Math.Max(16, rect.Width - leftPad * 2);
            int trackY = compact ? rect.Y + rect.Height - 13 : rect.Y + rect.Height - 9;

            using (Pen trackPen = new Pen(pal.TrackBg, 4f))
            {
                trackPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                trackPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                g.DrawLine(trackPen, trackX, trackY, trackX + trackW, trackY);
            }

            // Maps 1.2x to 10x onto 0–1 and clamps it. Example: 5.6x gives (5.6 - 1.2) / 8.8 =
            // 0.5, so the knob is at the track's midpoint.
            float rel = (currentZoom - 1.2f) / 8.8f;
            rel = Math.Max(0f, Math.Min(1f, rel));
            int knobX = trackX + (int)Math.Round(rel * trackW);

            using (Pen fillPen = new Pen(pal.AccentColor, 4f))
            {
                fillPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                fillPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                g.DrawLine(fillPen, trackX, trackY, knobX, trackY);
            }

            if (!isUltra)
            {
                float limitRel = 0.20454545f; // 3x 在 1.2x~10x 区间中的位置
                // 0.20454545 is (3 - 1.2) / 8.8, so the tick sits exactly where the knob would be
                // at 3x.
                int limitX = trackX + (int)Math.Round(limitRel * trackW);
                using (Pen limitPen = new Pen(Color.FromArgb(190, 100, 116, 139), 2f))
                {
                    g.DrawLine(limitPen, limitX, trackY - 5, limitX, trackY + 5);
                }
            }

            g.FillEllipse(Brushes.White, knobX - 6, trackY - 6, 12, 12);
            using (Pen knobPen = new Pen(pal.AccentColor, 2.2f))
            {
                g.DrawEllipse(knobPen, knobX - 6, trackY - 6, 12, 12);
            }
        }

        private void DrawThemeButton(Graphics g, Rectangle rect, string text, bool active, bool hovered, SkinThemePalette pal, Color bg, Color fg, float fontSizePt)
        {
            // The hover fill depends on bg. When bg is exactly the palette's CardBg it uses
            // CardHoverBg. A light bg (brightness over 0.72) is darkened 5%, and anything else is
            // lightened 12%.
            Color fill;
            if (hovered)
            {
                if (bg == pal.CardBg) fill = pal.CardHoverBg;
                else if (bg.GetBrightness() > 0.72f) fill = ControlPaint.Dark(bg, 0.05f);
                else fill = ControlPaint.Light(bg, 0.12f);
            }
            else
            {
                fill = bg;
            }

            using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(rect, 7))
            using (SolidBrush br = new SolidBrush(fill))
            {
                g.FillPath(br, gp);
                // The active border matches specific fills: on a light theme the pale green fill
                // gets a green border, the pale blue fill a blue border, and any other fill the
                // accent. Dark themes always use the accent.
                Color activeBorder = pal.IsDarkTheme
                    ? pal.AccentColor
                    : (bg == Color.FromArgb(209, 250, 229) ? Color.FromArgb(110, 231, 183)
                    : (bg == Color.FromArgb(224, 242, 254) ? Color.FromArgb(125, 211, 252) : pal.AccentColor));
                Color border = active ? activeBorder : (hovered ? pal.AccentColor : pal.CardBorder);
                using (Pen pen = new Pen(border, active ? 1.5f : 1f))
                {
                    g.DrawPath(pen, gp);
                }
            }

            // Same shrink loop as the other buttons: 0.45 pt steps while above 7.4 pt, fitting
            // within the width minus 10 px.
            float fontSize = fontSizePt;
            for (; fontSize > 7.4f; fontSize -= 0.45f)
            {
                using (Font testFont = new Font("Microsoft YaHei UI", fontSize, FontStyle.Bold, GraphicsUnit.Point))
                {
                    if (g.MeasureString(text, testFont).Width <= rect.Width - 10) break;
                }
            }

            using (Font font = new Font("Microsoft YaHei UI", fontSize, FontStyle.Bold, GraphicsUnit.Point))
            using (SolidBrush textBrush = new SolidBrush(fg))
            {
                StringFormat sf = new StringFormat(StringFormatFlags.NoWrap)
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisCharacter
                };
                g.DrawString(text, font, textBrush, rect, sf);
            }
        }

        // 小锁图标
        private void DrawSmallLockBadge(Graphics g, int x, int y, Color col)
        {
            // Padlock about 11 by 11 px: a half-circle shackle on top of a filled 9 by 7 body.
            using (SolidBrush br = new SolidBrush(col))
            using (Pen pen = new Pen(col, 1.5f))
            {
                g.DrawArc(pen, x + 2, y, 7, 7, 180, 180);
                g.FillRectangle(br, x + 1, y + 4, 9, 7);
            }
        }

        // =======================================================
        // 将放大镜窗口置于最上层
        // =======================================================
        internal void EnsureMagnifierTopMost()
        {
            // Re-raises the magnifier to the top of the topmost windows without moving, sizing or
            // activating it. The panel, orb and popup call this after each layered update so they
            // never cover the lens. Nothing happens while the magnifier is hidden or has no
            // handle.
            if (magnifier != null && magnifier.IsMagnifierVisible && magnifier.IsHandleCreated)
            {
                NativeMethods.SetWindowPos(magnifier.Handle, NativeMethods.HWND_TOPMOST, 0, 0, 0, 0,
                    NativeMethods.SWP_NOACTIVATE | NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOMOVE);
            }
        }

        /// <summary>
        /// The order in which CycleLensSkin steps through skins; without Ultra only the first two
        /// are reachable.
        /// </summary>
        private static readonly LensSkin[] SwatchOrder = new LensSkin[] {
            LensSkin.ObsidianGray, LensSkin.PureWhite, LensSkin.CyberPurple, LensSkin.WarmCoral, LensSkin.ElectricBlue, LensSkin.ForestGreen, LensSkin.AmberGold
        };
        private static readonly RenderEngine[] EngineOrder = new RenderEngine[] {
            RenderEngine.OpticalPixel, RenderEngine.CrispSharp, RenderEngine.InkBold
        };

        // =======================================================
        // 立即刷新放大镜与面板
        // =======================================================
        private void RefreshMagnifierImmediately()
        {
            // Applies a magnifier change at once: the magnifier relayouts and redraws, the panel
            // repaints and its layered bitmap is pushed again, and the magnifier is raised above
            // this window last.
            if (magnifier != null && !magnifier.IsDisposed)
            {
                magnifier.SyncLayoutAndForceRedraw(showGuideThisFrame: true);
            }
            this.Invalidate();
            this.Update();
            RedrawSurface();
            EnsureMagnifierTopMost();
        }

        private void CycleRenderEngine()
        {
            magnifier.CycleRenderEngine();
            RefreshMagnifierImmediately();
        }

        /// <summary>
        /// Steps the lens size index, wrapping at 4 with Ultra and at 3 without, so index 3 is only
        /// reached with Ultra. Example: from 2, Ultra goes to 3 and non-Ultra wraps to 0.
        /// </summary>
        private void CycleFrameSize()
        {
            bool isUltra = LicenseSecurityManager.IsUltraActive();
            int idx = magnifier.CurrentSizeIndex;
            int limit = isUltra ? 4 : 3;
            int next = (idx + 1) % limit;
            magnifier.SetLensSize(next);
            RefreshMagnifierImmediately();
        }

        /// <summary>
        /// Finds the current skin in SwatchOrder, falling back to index 0 when it is not found, and
        /// moves to the next one within the allowed count. Example without Ultra: from ElectricBlue
        /// (index 4) the next index is 5 % 2 = 1, which is PureWhite.
        /// </summary>
        private void CycleLensSkin()
        {
            bool isUltra = LicenseSecurityManager.IsUltraActive();
            int curIdx = 0;
            for (int idx = 0; idx < SwatchOrder.Length; idx++)
            {
                if (SwatchOrder[idx] == magnifier.CurrentSkin) { curIdx = idx; break; }
            }
            int limit = isUltra ? SwatchOrder.Length : 2;
            int next = (curIdx + 1) % limit;
            LensSkin nextSkin = SwatchOrder[next];
            magnifier.SetLensSkin(nextSkin);
            RefreshMagnifierImmediately();
        }

        private void ToggleLanguageMenu()
        {
                // A disposed popup is replaced, so the toggle always has a live window. A visible
                // popup is hidden and the panel redrawn so the combo arrow flips back.
                if (langPopupForm == null || langPopupForm.IsDisposed)
                {
                    langPopupForm = new ToolbarForm.LangMenuPopupForm(this);
                }

                if (langPopupForm.Visible)
                {
                    langPopupForm.Hide();
                    RedrawSurface();
                    return;
                }

            // The button rectangle is in panel coordinates; adding the panel's screen position
            // gives the anchor that ShowNearAnchor places the popup against.
            Rectangle langBtnScreen = new Rectangle(
                this.Left + rectLangBtn.Left,
                this.Top + rectLangBtn.Top,
                rectLangBtn.Width,
                rectLangBtn.Height);

                langPopupForm.ShowNearAnchor(langBtnScreen, currentDockSide, magnifier.CurrentSkin);
                RedrawSurface();
                EnsureMagnifierTopMost();
        }

        private void ToolbarForm_MouseDown(object sender, MouseEventArgs e)
        {
            // Any press counts as activity. A right press anywhere toggles the magnifier, even
            // when it lands on a control.
            lastPanelActivityTime = DateTime.UtcNow;
            if (e.Button == MouseButtons.Right)
            {
                controller.RequestToggleMagnifier();
                EnsureMagnifierTopMost();
                return;
            }
            // Hit tests run in a fixed order and the first match returns. A press that matches no
            // control falls through to the end and starts a dock drag.
            if (e.Button != MouseButtons.Left || !isExpanded) return;
            Point pt = e.Location;

            // A press anywhere but the language button closes an open popup. A press on the
            // language button is left to ToggleLanguageMenu, so it can close the popup instead of
            // reopening it.
            if (langPopupForm != null && !langPopupForm.IsDisposed && langPopupForm.Visible && !rectLangBtn.Contains(pt))
            {
                langPopupForm.Hide();
            }

            if (rectCollapseBtn.Contains(pt)) { SetExpanded(false); return; }
            if (rectLangBtn.Contains(pt)) { ToggleLanguageMenu(); return; }

            if (rectTogglePowerBtn.Contains(pt)) { controller.RequestToggleMagnifier(); RefreshMagnifierImmediately(); return; }
            if (rectPinWheelBtn.Contains(pt)) 
            { 
                // Without Ultra, pinning opens the activation modal with the locked message
                // instead of toggling.
                if (!LicenseSecurityManager.IsUltraActive()) { controller.ShowActivationModal(I18n.T("locked_ultra_msg")); return; }
                magnifier.TogglePinned(); RefreshMagnifierImmediately(); return; 
            }

            if (rectZoomOutBtn.Contains(pt)) { magnifier.ZoomOut(); RefreshMagnifierImmediately(); return; }
            if (rectZoomInBtn.Contains(pt)) 
            {
                // Without Ultra, zooming in stops within 0.05 of the coupled maximum and shows the
                // activation modal. With Ultra, ZoomIn is always called.
                float maxZoomLimit = LicenseSecurityManager.GetCoupledMaxZoom();
                if (magnifier.CurrentZoom >= maxZoomLimit - 0.05f && !LicenseSecurityManager.IsUltraActive())
                {
                    controller.ShowActivationModal(I18n.T("locked_ultra_msg"));
                    return;
                }
                magnifier.ZoomIn(); RefreshMagnifierImmediately(); return; 
            }
            // A press on the track sets zoom at once and starts slider dragging, which
            // ToolbarForm_MouseMove continues.
            if (rectZoomSliderTrack.Contains(pt)) { isDraggingSlider = true; UpdateZoomFromSliderMouse(pt.X); return; }

            if (rectEngineCycleBtn.Contains(pt)) 
            { 
                // The Ultra tag lies inside its cycle button, so it is checked first. A press on
                // the tag without Ultra opens the modal; a press anywhere else on the button
                // cycles the engine. Frame and skin follow the same pattern.
                if (!LicenseSecurityManager.IsUltraActive() && !rectEngineUltraTag.IsEmpty && rectEngineUltraTag.Contains(pt)) { controller.ShowActivationModal(I18n.T("locked_ultra_msg")); return; }
                CycleRenderEngine(); return;
            }

            if (rectFrameCycleBtn.Contains(pt)) { if (!LicenseSecurityManager.IsUltraActive() && !rectFrameUltraTag.IsEmpty && rectFrameUltraTag.Contains(pt)) { controller.ShowActivationModal(I18n.T("locked_ultra_msg")); return; } CycleFrameSize(); return; }
            if (rectSkinCycleBtn.Contains(pt)) { if (!LicenseSecurityManager.IsUltraActive() && !rectSkinUltraTag.IsEmpty && rectSkinUltraTag.Contains(pt)) { controller.ShowActivationModal(I18n.T("locked_ultra_msg")); return; } CycleLensSkin(); return; }

            // The ink −/+ buttons exist only while the stepper row is laid out; each changes the
            // depth by one and repaints.
            if (!rectInkMinusBtn.IsEmpty && rectInkMinusBtn.Contains(pt)) { magnifier.AdjustInkBoldDepth(-1); RefreshMagnifierImmediately(); RedrawSurface(); return; }
            if (!rectInkPlusBtn.IsEmpty && rectInkPlusBtn.Contains(pt)) { magnifier.AdjustInkBoldDepth(1); RefreshMagnifierImmediately(); RedrawSurface(); return; }

            if (rectGuideBtn.Contains(pt)) { magnifier.CycleGuideStyle(); RefreshMagnifierImmediately(); return; }
            if (rectAnchorBtn.Contains(pt)) { magnifier.CycleCursorAnchor(); RefreshMagnifierImmediately(); return; }

            // The status badge and the activate button both open the activation modal with no
            // preset message.
            if (rectActivateBtn.Contains(pt) || rectStatusBadge.Contains(pt)) { controller.ShowActivationModal(null); return; }
            if (rectReferFriendBtn.Contains(pt)) { controller.ShowReferralModal(); return; }

            // 邮箱按钮只复制地址；下载按钮或卡片其他区域打开下载页
            if (!rectPromoEmailBtn.IsEmpty && rectPromoEmailBtn.Contains(pt))
            {
                try
                {
                    System.Windows.Forms.Clipboard.SetText("support@reader-vendor.example");
                    // 复制后 2.4 秒内显示“已复制”提示
                    promoEmailCopiedUntilMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 2400;
                    RedrawSurface();
                }
                catch { }
                return;
            }
            // The download button and any other part of the promo card open a fixed web page
            // through the shell; a failed start is swallowed. The email check above runs first, so
            // it wins over the card.
            if ((!rectPromoDownloadBtn.IsEmpty && rectPromoDownloadBtn.Contains(pt)) || (!rectPromoCard.IsEmpty && rectPromoCard.Contains(pt)))
            {
                try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("https://reader-vendor.example/#install") { UseShellExecute = true }); }
                catch { }
                return;
            }
            if (rectLegalBtn.Contains(pt)) { controller.ShowLegalModal(); return; }
            if (rectManualBtn.Contains(pt)) { controller.ShowManual(); return; }

            // 退出：先停止计时器并隐藏所有窗口，再结束程序
            if (rectExitBtn.Contains(pt))
            {
                try
                {
                    // Hiding everything first means no window lingers on screen while
                    // Application.Exit unwinds. The try keeps a failure in any hide from stopping
                    // the exit call.
                    if (edgeCheckTimer != null) edgeCheckTimer.Stop();
                    if (langPopupForm != null && !langPopupForm.IsDisposed) langPopupForm.Hide();
                    if (miniOrbForm != null && !miniOrbForm.IsDisposed) miniOrbForm.Hide();
                    this.Hide();
                    if (magnifier != null && !magnifier.IsDisposed) magnifier.SetMagnifierVisible(false);
                }
                catch { }
                System.Windows.Forms.Application.Exit();
                return;
            }

            // A press outside every control, on the header or on card padding, starts a possible
            // dock drag from the current cursor position.
            isDragging = true; dragMoved = false; dragStartScreenPt = Cursor.Position;
        }

        /// <summary>
        /// Picks the edge to dock to for a cursor point. First, hysteresis keeps the current side
        /// while the cursor is within its dock thickness plus 15 px. Example on 0–1920 with the
        /// Right dock: the cursor at x = 1620 is at least 1595, so the panel stays right.
        /// </summary>
        private DockSide ComputeClosestDockSide(Point cur, Rectangle work)
        {
            // 迟滞：光标仍靠近当前停靠边时保持不变
            switch (currentDockSide)
            {
                case DockSide.Right:
                    if (cur.X >= work.Right - VerticalBarWidth - 15) return DockSide.Right;
                    break;
                case DockSide.Left:
                    if (cur.X <= work.Left + VerticalBarWidth + 15) return DockSide.Left;
                    break;
                case DockSide.Top:
                    if (cur.Y <= work.Top + HorizontalBarHeight + 15) return DockSide.Top;
                    break;
                case DockSide.Bottom:
                    if (cur.Y >= work.Bottom - HorizontalBarHeight - 15) return DockSide.Bottom;
                    break;
            }

            // 否则按到各边的归一化距离选择最近的边
            double dLeft = Math.Max(0, cur.X - work.Left);
            double dRight = Math.Max(0, work.Right - cur.X);
            double dTop = Math.Max(0, cur.Y - work.Top);
            double dBottom = Math.Max(0, work.Bottom - cur.Y);

            // 靠近顶部/底部时优先停靠上下
            if (dTop < 115 && dTop < Math.Min(dLeft, dRight)) return DockSide.Top;
            // Top and bottom win when the cursor is within 115 px of them and closer to them than
            // to either side. Example: (900, 80) has dTop 80 against min(900, 1020), so the result
            // is Top.
            if (dBottom < 115 && dBottom < Math.Min(dLeft, dRight)) return DockSide.Bottom;

            // Distances are divided by the work-area size so wide screens do not favour top and
            // bottom. Example at (300, 500) on 1920x1040: left 0.156, right 0.84, top 0.48, bottom
            // 0.52, so the result is Left.
            double relLeft = dLeft / Math.Max(1, work.Width);
            double relRight = dRight / Math.Max(1, work.Width);
            double relTop = dTop / Math.Max(1, work.Height);
            double relBottom = dBottom / Math.Max(1, work.Height);

            // Right is the starting candidate, so an exact tie keeps Right, and later sides win
            // only when strictly closer.
            DockSide candidate = DockSide.Right;
            double minRel = relRight;
            if (relLeft < minRel) { minRel = relLeft; candidate = DockSide.Left; }
            if (relTop < minRel) { minRel = relTop; candidate = DockSide.Top; }
            if (relBottom < minRel) { minRel = relBottom; candidate = DockSide.Bottom; }

            return candidate;
        }

        private void UpdateZoomFromSliderMouse(int mouseX)
        {
            // Inverse of the knob position in DrawZoomSlider: the same padding clamp and the 1.2x
            // + rel × 8.8 range. On a 188 px track the usable width is 164, and a press 82 px into
            // it gives rel 0.5, which is 5.6x.
            int leftPad = Math.Max(8, Math.Min(12, rectZoomSliderTrack.Width / 10));
            int usableX = rectZoomSliderTrack.X + leftPad;
            int usableW = Math.Max(16, rectZoomSliderTrack.Width - leftPad * 2);
            float rel = (float)(mouseX - usableX) / usableW;
            rel = Math.Max(0f, Math.Min(1f, rel));
            float val = 1.2f + rel * 8.8f;

            float maxZoomLimit = LicenseSecurityManager.GetCoupledMaxZoom();
            bool isUltra = LicenseSecurityManager.IsUltraActive();
            // Without Ultra, a value above the coupled maximum is clamped to it. Dragging stops
            // and the activation modal opens, so one drag past the limit shows the modal only
            // once.
            if (val > maxZoomLimit && !isUltra)
            {
                magnifier.SetZoomValue(maxZoomLimit);
                isDraggingSlider = false;
                RefreshMagnifierImmediately();
                controller.ShowActivationModal(I18n.T("locked_ultra_msg"));
                return;
            }
            magnifier.SetZoomValue(val); RefreshMagnifierImmediately();
        }

        private void ToolbarForm_MouseMove(object sender, MouseEventArgs e)
        {
            // During a dock drag the panel follows the cursor live. It only re-applies geometry
            // when the side or bounds change, because ApplyDockGeometry reallocates and repaints.
            lastPanelActivityTime = DateTime.UtcNow;
            if (isDragging)
            {
                Point cur = Cursor.Position;
                // 12 px of travel on either axis turns the press into a drag; below that the press
                // does not re-dock.
                if (Math.Abs(cur.X - dragStartScreenPt.X) > 12 || Math.Abs(cur.Y - dragStartScreenPt.Y) > 12) dragMoved = true;
                if (dragMoved)
                {
                    Screen targetScreen = Screen.FromPoint(cur);
                    Rectangle work = targetScreen.WorkingArea;

                    // 计算最近的停靠边
                    DockSide newDock = ComputeClosestDockSide(cur, work);

                    // The target monitor comes from the cursor, so dragging across monitors moves
                    // the dock to the monitor under the cursor.
                    Rectangle newBounds = GetDockBounds(newDock, work);
                    if (newDock != currentDockSide || this.Bounds != newBounds)
                    {
                        // The popup is anchored to the old button position, so it is hidden before
                        // the panel moves.
                        if (langPopupForm != null && !langPopupForm.IsDisposed && langPopupForm.Visible) langPopupForm.Hide();
                        ApplyDockGeometry(newDock, work);
                    }
                }
                return;
            }

            // Slider dragging uses the client x; the mouse capture that WinForms holds from the
            // press keeps moves arriving outside the track.
            if (isDraggingSlider) { UpdateZoomFromSliderMouse(e.X); return; }
            if (!isExpanded) return;

            Point p = e.Location;
            bool isUltra = LicenseSecurityManager.IsUltraActive();
            string zone = "";

            // The order mirrors ToolbarForm_MouseDown, with Ultra tags before their cycle buttons
            // because they overlap. Each string here is the key that the draw methods compare with
            // hoveredZone, so a renamed key must change in both places.
            if (rectCollapseBtn.Contains(p)) zone = "collapse";
            else if (rectLangBtn.Contains(p)) zone = "lang";
            else if (rectTogglePowerBtn.Contains(p)) zone = "power";
            else if (rectPinWheelBtn.Contains(p)) zone = "pin";
            else if (rectZoomOutBtn.Contains(p)) zone = "zout";
            else if (rectZoomInBtn.Contains(p)) zone = "zin";
            else if (rectZoomSliderTrack.Contains(p)) zone = "slider";
            else if (!isUltra && !rectEngineUltraTag.IsEmpty && rectEngineUltraTag.Contains(p)) zone = "eng_ultra";
            else if (rectEngineCycleBtn.Contains(p)) zone = "eng_cycle";
            else if (!rectInkMinusBtn.IsEmpty && rectInkMinusBtn.Contains(p)) zone = "ink_minus";
            else if (!rectInkPlusBtn.IsEmpty && rectInkPlusBtn.Contains(p)) zone = "ink_plus";
            else if (!isUltra && !rectFrameUltraTag.IsEmpty && rectFrameUltraTag.Contains(p)) zone = "frame_ultra";
            else if (rectFrameCycleBtn.Contains(p)) zone = "frame_cycle";
            else if (!isUltra && !rectSkinUltraTag.IsEmpty && rectSkinUltraTag.Contains(p)) zone = "skin_ultra";
            else if (rectSkinCycleBtn.Contains(p)) zone = "skin_cycle";
            else if (rectGuideBtn.Contains(p)) zone = "guide";
            else if (rectAnchorBtn.Contains(p)) zone = "anchor";
            else if (rectActivateBtn.Contains(p) || rectStatusBadge.Contains(p)) zone = "activate";
            else if (rectReferFriendBtn.Contains(p)) zone = "refer";
            else if (!rectPromoEmailBtn.IsEmpty && rectPromoEmailBtn.Contains(p)) zone = "promo_email";
            else if (!rectPromoDownloadBtn.IsEmpty && rectPromoDownloadBtn.Contains(p)) zone = "promo_download";
            else if (!rectPromoCard.IsEmpty && rectPromoCard.Contains(p)) zone = "promo_card";
            else if (rectLegalBtn.Contains(p)) zone = "legal";
            else if (rectManualBtn.Contains(p)) zone = "manual";
            else if (rectExitBtn.Contains(p)) zone = "exit";

            // Empty areas show the move cursor since a press there starts a dock drag. The panel
            // repaints only when the hovered zone changes.
            this.Cursor = string.IsNullOrEmpty(zone) ? Cursors.SizeAll : Cursors.Hand;
            if (zone != hoveredZone) { hoveredZone = zone; RedrawSurface(); }
        }

        private void ToolbarForm_MouseUp(object sender, MouseEventArgs e)
        {
            // Settles a real drag on the dock side for the release point. In every case it clears
            // the drag and slider state and re-raises the magnifier.
            lastPanelActivityTime = DateTime.UtcNow;
            if (isDragging && dragMoved)
            {
                Point cur = Cursor.Position;
                Screen targetScreen = Screen.FromPoint(cur);
                Rectangle work = targetScreen.WorkingArea;

                DockSide newDock = ComputeClosestDockSide(cur, work);
                // ApplyDockGeometry runs even when the side matches the last live update, so the
                // final bounds always fit the release monitor.
                ApplyDockGeometry(newDock, work);
            }
            isDragging = false; dragMoved = false; isDraggingSlider = false;
            EnsureMagnifierTopMost();
        }

        private void UpdateLayeredSurface()
        {
            // Pushes surfaceBitmap to the screen as the whole look of the window, at the panel's
            // current position. It is skipped until a handle exists.
            if (!IsHandleCreated || IsDisposed || surfaceBitmap == null) return;

            IntPtr screenDC = NativeMethods.GetDC(IntPtr.Zero);
            IntPtr memDC = NativeMethods.CreateCompatibleDC(screenDC);
            // GetHbitmap makes a new GDI bitmap on every call; the finally block frees it each
            // time.
            IntPtr hBitmap = surfaceBitmap.GetHbitmap(Color.FromArgb(0));
            IntPtr oldBitmap = NativeMethods.SelectObject(memDC, hBitmap);

            try
            {
                NativeMethods.POINT ptDst = new NativeMethods.POINT(this.Left, this.Top);
                NativeMethods.SIZE ptSize = new NativeMethods.SIZE(surfaceBitmap.Width, surfaceBitmap.Height);
                NativeMethods.POINT ptSrc = new NativeMethods.POINT(0, 0);
                NativeMethods.BLENDFUNCTION blend = new NativeMethods.BLENDFUNCTION();
                blend.BlendOp = 0x00; blend.BlendFlags = 0x00;
                // A constant alpha of 255 leaves the bitmap's own alpha values to decide
                // transparency.
                blend.SourceConstantAlpha = 255; blend.AlphaFormat = 0x01;

                NativeMethods.UpdateLayeredWindow(this.Handle, screenDC, ref ptDst, ref ptSize, memDC, ref ptSrc, 0, ref blend, NativeMethods.ULW_ALPHA);
                EnsureMagnifierTopMost();
            }
            finally
            {
                // The old bitmap is selected back before the new one is deleted, because GDI does
                // not delete a bitmap that is still selected into a DC.
                NativeMethods.SelectObject(memDC, oldBitmap);
                NativeMethods.DeleteObject(hBitmap);
                NativeMethods.DeleteDC(memDC);
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDC);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The timer stops first, so no tick touches the overlays or bitmaps while they are
            // being disposed. The static language event would still reach this form; it is
            // unhooked as the dialogs do.
            if (disposing)
            {
                if (edgeCheckTimer != null) { edgeCheckTimer.Stop(); edgeCheckTimer.Dispose(); }
                I18n.OnLanguageChanged -= OnSharedStateUpdated;
                if (langPopupForm != null && !langPopupForm.IsDisposed) langPopupForm.Dispose();
                if (miniOrbForm != null && !miniOrbForm.IsDisposed) miniOrbForm.Dispose();
                if (this.surfaceGraphics != null) surfaceGraphics.Dispose();
                if (this.surfaceBitmap != null) surfaceBitmap.Dispose();
            }
            base.Dispose(disposing);
        }

        // =======================================================
        // 语言选择悬浮菜单
        // =======================================================
        private sealed class LangMenuPopupForm : Form
        {
            /// <summary>
            /// The popup is 204 px wide with 32 px rows. Its height is 5 + 9 × 32 + 5 = 298 px, so
            /// nine rows fit; with a different number of languages the popup keeps this height.
            /// </summary>
            private const int PopupW = 204;
            private const int ItemH = 32;
            private const int PopupH = 5 + 9 * ItemH + 5; // 上下各 5px 边距 + 9 行

            private readonly ToolbarForm owner;
            private Bitmap? bmp;
            private Graphics? gfx;
            /// <summary>
            /// Row under the cursor, or -1 for none; only the hovered row gets the hover fill.
            /// </summary>
            private int hoverIndex = -1;

            public LangMenuPopupForm(ToolbarForm owner)
            {
                this.owner = owner;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                Size = new Size(PopupW, PopupH);
                Cursor = Cursors.Hand;

                bmp = new Bitmap(PopupW, PopupH, PixelFormat.Format32bppArgb);
                gfx = Graphics.FromImage(bmp);
                gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                // Hovering the popup counts as panel activity so the timer does not collapse the
                // panel meanwhile. The row is (y - 5) / 32, e.g. y = 70 gives row 2, and integer
                // division truncates toward zero, so y of 0–4 in the top margin maps to row 0.
                this.MouseMove += (s, e) => {
                    owner.lastPanelActivityTime = DateTime.UtcNow;
                    int idx = (e.Y - 5) / ItemH;
                    if (idx < 0 || idx >= I18n.SupportedLanguages.Length) idx = -1;
                    if (idx != hoverIndex) { hoverIndex = idx; RedrawSurface(); }
                };
                this.MouseLeave += (s, e) => { hoverIndex = -1; RedrawSurface(); };
                // Choosing a row hides the popup, then switches the language and saves the vault.
                // The language event repaints the panel via OnSharedStateUpdated, and the explicit
                // owner redraw runs on top of it.
                this.MouseDown += (s, e) => {
                    owner.lastPanelActivityTime = DateTime.UtcNow;
                    if (e.Button != MouseButtons.Left) return;
                    int idx = (e.Y - 5) / ItemH;
                    if (idx >= 0 && idx < I18n.SupportedLanguages.Length)
                    {
                        string code = I18n.SupportedLanguages[idx];
                        this.Hide();
                        I18n.SetLanguage(code);
                        LicenseSecurityManager.SaveEncryptedVault();
                        owner.RedrawSurface();
                    }
                };
            }

            protected override bool ShowWithoutActivation => true;
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.ExStyle |= 0x00080000;
                    cp.ExStyle |= 0x00000080;
                    cp.ExStyle |= 0x00000008;
                    return cp;
                }
            }

            /// <summary>
            /// Same non-activating click handling as the panel, so picking a language keeps focus
            /// where it was.
            /// </summary>
            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_MOUSEACTIVATE) { m.Result = (IntPtr)MA_NOACTIVATE; return; }
                base.WndProc(ref m);
            }

            /// <summary>
            /// Places the popup next to the language button on the button's monitor, shows it, and
            /// draws it with the given skin.
            /// </summary>
            public void ShowNearAnchor(Rectangle anchorScreen, DockSide side, LensSkin skin)
            {
                Screen screen = Screen.FromRectangle(anchorScreen);
                Rectangle wa = screen.WorkingArea;

                // The popup's left edge is aligned with the button. If that would pass the right
                // edge less 6 px, the popup is right-aligned to the button instead, and it never
                // starts left of the work area plus 6.
                int x = anchorScreen.Left;
                if (x + PopupW > wa.Right - 6) x = anchorScreen.Right - PopupW;
                if (x < wa.Left + 6) x = wa.Left + 6;

                // By default the popup opens above the button, since the vertical and bottom
                // layouts have room there, and below it on a top dock. Opening above past the top
                // edge flips it below.
                int y = (side == DockSide.Top) ? anchorScreen.Bottom + 4 : anchorScreen.Top - PopupH - 4;
                if (y < wa.Top + 4) y = anchorScreen.Bottom + 4;
                // If below runs past the bottom, it goes back above, clamped 4 px under the top of
                // the work area.
                if (y + PopupH > wa.Bottom - 4) y = Math.Max(wa.Top + 4, anchorScreen.Top - PopupH - 4);

                Location = new Point(x, y);
                hoverIndex = -1;
                // Show creates the handle that RedrawSurface(skin) requires, so the popup is drawn
                // after showing it.
                Show();
                RedrawSurface(skin);
            }

            /// <summary>
            /// Redraws with the magnifier's current skin; used from OnSharedStateUpdated.
            /// </summary>
            public void RedrawSurface()
            {
                if (owner != null && owner.magnifier != null) RedrawSurface(owner.magnifier.CurrentSkin);
            }

            public void RedrawSurface(LensSkin skin)
            {
                // Repaints the whole popup and pushes it with UpdateLayeredWindow, the same way
                // the panel does. It returns early without a handle or once disposed.
                if (gfx == null || bmp == null || IsDisposed || !IsHandleCreated) return;
                SkinThemePalette pal = ToolbarForm.GetEffectivePalette(skin);
                gfx.Clear(Color.Transparent);

                Rectangle outer = new Rectangle(1, 1, PopupW - 2, PopupH - 2);
                using (GraphicsPath gp = ImageEnhancer.CreateRoundedRectangle(outer, 10))
                using (SolidBrush br = new SolidBrush(pal.PanelBg))
                using (Pen pen = new Pen(pal.AccentColor, 1.8f))
                {
                    gfx.FillPath(br, gp);
                    gfx.DrawPath(pen, gp);
                }

                // The selected row is matched on the current selection code, ignoring case.
                string curCode = I18n.CurrentSelectionCode;
                for (int i = 0; i < I18n.SupportedLanguages.Length; i++)
                {
                    string code = I18n.SupportedLanguages[i];
                    string name = I18n.GetLanguageDisplayName(code);
                    Rectangle itemRect = new Rectangle(5, 5 + i * ItemH, PopupW - 10, ItemH);
                    bool isSelected = string.Equals(curCode, code, StringComparison.OrdinalIgnoreCase);
                    bool isHover = (i == hoverIndex);

                    if (isSelected || isHover)
                    {
                        // The selected row is tinted with the accent at alpha 48 and wins over
                        // hover.
                        Color bgHighlight = isSelected ? Color.FromArgb(48, pal.AccentColor) : pal.CardHoverBg;
                        using (GraphicsPath gpItem = ImageEnhancer.CreateRoundedRectangle(itemRect, 6))
                        using (SolidBrush brItem = new SolidBrush(bgHighlight))
                        {
                            gfx.FillPath(brItem, gpItem);
                        }
                    }

                    Color txtCol = isSelected ? pal.AccentColor : pal.PrimaryText;
                    using (Font font = new Font("Microsoft YaHei UI", 14.5f, isSelected ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel))
                    using (SolidBrush txtBr = new SolidBrush(txtCol))
                    {
                        StringFormat sfItem = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
                        // Unselected rows are indented by three spaces so their names line up with
                        // the text after "✓ ".
                        string prefix = isSelected ? "✓ " : "   ";
                        gfx.DrawString(prefix + name, font, txtBr, new RectangleF(itemRect.X + 8, itemRect.Y, itemRect.Width - 10, itemRect.Height), sfItem);
                    }
                }

                // Same GDI pattern as UpdateLayeredSurface: a fresh HBITMAP per frame, selected
                // into a memory DC and released in finally.
                IntPtr screenDC = NativeMethods.GetDC(IntPtr.Zero);
                IntPtr memDC = NativeMethods.CreateCompatibleDC(screenDC);
                IntPtr hBitmap = bmp.GetHbitmap(Color.FromArgb(0));
                IntPtr oldBitmap = NativeMethods.SelectObject(memDC, hBitmap);

                try
                {
                    NativeMethods.POINT ptDst = new NativeMethods.POINT(Left, Top);
                    NativeMethods.SIZE ptSize = new NativeMethods.SIZE(PopupW, PopupH);
                    NativeMethods.POINT ptSrc = new NativeMethods.POINT(0, 0);
                    NativeMethods.BLENDFUNCTION blend = new NativeMethods.BLENDFUNCTION();
                    blend.BlendOp = 0x00;
                    blend.BlendFlags = 0x00;
                    blend.SourceConstantAlpha = 255;
                    blend.AlphaFormat = 0x01;

                    NativeMethods.UpdateLayeredWindow(Handle, screenDC, ref ptDst, ref ptSize, memDC, ref ptSrc, 0, ref blend, NativeMethods.ULW_ALPHA);
                    owner.EnsureMagnifierTopMost();
                }
                finally
                {
                    NativeMethods.SelectObject(memDC, oldBitmap);
                    NativeMethods.DeleteObject(hBitmap);
                    NativeMethods.DeleteDC(memDC);
                    NativeMethods.ReleaseDC(IntPtr.Zero, screenDC);
                }
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (gfx != null) gfx.Dispose();
                    if (bmp != null) bmp.Dispose();
                }
                base.Dispose(disposing);
            }
        }

        // =======================================================
        // 收起状态的悬浮小球
        // =======================================================
        private sealed class MiniOrbOverlayForm : Form
        {
            /// <summary>
            /// The collapsed orb: a fixed 110 px layered window that is dragged by hand, opens the
            /// panel on a plain click and fades its opacity near screen edges.
            /// </summary>
            private readonly ToolbarForm owner;
            private readonly AppController controller;
            private readonly MagnifierForm magnifier;

            private Bitmap? orbBitmap;
            private Graphics? orbGraphics;
            /// <summary>
            /// Passed as the constant alpha when the orb is pushed to screen: 255 while hovered or
            /// dragged, 205 near an edge, 246 otherwise.
            /// </summary>
            private byte alpha = 246;
            private bool mouseInside = false;

            /// <summary>
            /// pressedOnSelf, dragging and moved follow one left press. moved turns true after 6 px
            /// of travel, which separates a drag from a click.
            /// </summary>
            private bool pressedOnSelf = false;
            private bool dragging = false;
            private bool moved = false;
            private Point startCursor;
            private Point startPos;

            public MiniOrbOverlayForm(ToolbarForm owner, AppController controller, MagnifierForm magnifier, Point initLocation)
            {
                this.owner = owner;
                this.controller = controller;
                this.magnifier = magnifier;

                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                Size = new Size(OrbSize, OrbSize);
                Location = initLocation;
                Cursor = Cursors.Hand;

                orbBitmap = new Bitmap(OrbSize, OrbSize, PixelFormat.Format32bppArgb);
                orbGraphics = Graphics.FromImage(orbBitmap);
                orbGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                orbGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                // A right press toggles the magnifier; a left press records the cursor and window
                // start points for the drag.
                this.MouseDown += (s, e) => {
                    if (e.Button == MouseButtons.Right) { this.controller.RequestToggleMagnifier(); this.owner.EnsureMagnifierTopMost(); return; }
                    if (e.Button != MouseButtons.Left) return;
                    pressedOnSelf = true; dragging = true; moved = false;
                    startCursor = Cursor.Position; startPos = Location;
                };
                // While dragged the window follows the cursor offset from the press, and its
                // bitmap is re-pushed at each new location.
                this.MouseMove += (s, e) => {
                    mouseInside = true;
                    if (!dragging || !pressedOnSelf) return;
                    Point cur = Cursor.Position;
                    int dx = cur.X - startCursor.X, dy = cur.Y - startCursor.Y;
                    if (Math.Abs(dx) > 6 || Math.Abs(dy) > 6) moved = true;
                    if (moved) { Location = new Point(startPos.X + dx, startPos.Y + dy); UpdateOrbSurface(); }
                };
                // The state is cleared before acting, so a later release cannot repeat the action.
                // A click without movement expands the panel. A drag is clamped into the work area
                // and saved through LockCustomOrbPosition so the orb returns there after each
                // collapse.
                this.MouseUp += (s, e) => {
                    if (e.Button != MouseButtons.Left) return;
                    bool wasPressedSelf = pressedOnSelf; bool wasMoved = moved;
                    pressedOnSelf = dragging = moved = false;
                    if (!wasPressedSelf) return;
                    if (!wasMoved) { this.owner.SetExpanded(true); }
                    else { Point clamped = this.owner.ClampOrbPositionToWorkArea(Location); Location = clamped; this.owner.LockCustomOrbPosition(clamped); UpdateOrbSurface(); }
                };
                this.MouseLeave += (s, e) => { mouseInside = false; RedrawSurface(); };
            }

            /// <summary>
            /// The bounce lasts 880 ms and is driven by a 16 ms timer; bounceScale is applied in
            /// DrawMiniLoupeOrb.
            /// </summary>
            private const int BounceDurationMs = 880;
            private long bounceStartMs = 0;
            private System.Windows.Forms.Timer bounceTimer = null;
            private float bounceScale = 1.0f;

            /// <summary>
            /// Restarts the animation from scale 1. The timer is created once and reused, and
            /// stopping then starting it resets its interval when a bounce is already running.
            /// </summary>
            public void StartBounceAnimation()
            {
                if (this.IsDisposed) return;
                bounceStartMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                bounceScale = 1.0f;
                if (bounceTimer == null)
                {
                    bounceTimer = new System.Windows.Forms.Timer();
                    bounceTimer.Interval = 16;
                    bounceTimer.Tick += (s, e) => {
                        if (this.IsDisposed) { bounceTimer.Stop(); return; }
                        long elapsed = Math.Max(0, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - bounceStartMs);
                        float t = Math.Min(1f, elapsed / (float)BounceDurationMs);
                        if (t >= 1f) { bounceTimer.Stop(); bounceScale = 1.0f; RedrawSurface(); return; }
                        // scale = 1 - 0.16 × (1 - t)^1.25 × |sin(3πt)|, which gives three shrinks
                        // of falling depth. Example at t = 1/6: the sine is 1 and the decay is
                        // about 0.796, so the scale is about 0.873.
                        float decay = (float)Math.Pow(1.0 - t, 1.25);
                        float sine = (float)Math.Abs(Math.Sin(t * Math.PI * 3.0));
                        bounceScale = 1.0f - (0.16f * decay * sine);
                        RedrawSurface();
                    };
                }
                bounceTimer.Stop();
                bounceTimer.Start();
            }

            /// <summary>
            /// Called by SetExpanded before the orb is shown again, so a press that was cut off by
            /// the expand does not drag the orb later.
            /// </summary>
            public void ResetInteractionState()
            {
                pressedOnSelf = dragging = moved = false;
            }

            protected override bool ShowWithoutActivation => true;
            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.ExStyle |= 0x00080000; cp.ExStyle |= 0x00000080; cp.ExStyle |= 0x00000008;
                    return cp;
                }
            }

            protected override void WndProc(ref Message m)
            {
                if (m.Msg == WM_MOUSEACTIVATE) { m.Result = (IntPtr)MA_NOACTIVATE; return; }
                base.WndProc(ref m);
            }

            protected override void OnHandleCreated(EventArgs e)
            {
                base.OnHandleCreated(e);
                RedrawSurface();
            }

            /// <summary>
            /// Called on every timer tick while collapsed. It repaints only when the target alpha
            /// or the hover state changes, so an idle orb costs one comparison per tick.
            /// </summary>
            public void UpdateHoverOpacity(Point screenCursor)
            {
                bool inside = Bounds.Contains(screenCursor);
                Screen containerScreen = Screen.FromControl(this);
                Rectangle wa = containerScreen.WorkingArea;
                // Any edge of the orb within 24 px of its monitor's work-area edge counts as near
                // the edge.
                bool nearEdge = (Left <= wa.Left + 24 || Right >= wa.Right - 24 || Top <= wa.Top + 24 || Bottom >= wa.Bottom - 24);

                byte targetAlpha = (inside || dragging) ? (byte)255 : (nearEdge ? (byte)205 : (byte)246);
                if (alpha != targetAlpha || inside != mouseInside)
                {
                    mouseInside = inside; alpha = targetAlpha; RedrawSurface();
                }
            }

            /// <summary>
            /// Clears and redraws the orb bitmap with the current hover, bounce and magnifier
            /// state, then pushes it to screen.
            /// </summary>
            public void RedrawSurface()
            {
                if (orbGraphics == null || orbBitmap == null || IsDisposed) return;
                orbGraphics.Clear(Color.Transparent);
                DrawMiniLoupeOrb(orbGraphics);
                UpdateOrbSurface();
            }

            // 绘制放大镜形悬浮球及 ClearRead 字样
            private void DrawMiniLoupeOrb(Graphics g)
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                // The graphics state is saved so the bounce transform is undone by Restore at the
                // end of the drawing.
                var state = g.Save();
                if (Math.Abs(bounceScale - 1.0f) > 0.002f)
                {
                    // Scale the orb around its geometric centre (55,55) for the leaping bounce
                    g.TranslateTransform(55f, 55f);
                    g.ScaleTransform(bounceScale, bounceScale);
                    g.TranslateTransform(-55f, -55f);
                }

                // 放大镜开启时显示绿色指示点
                bool isMagnifierOn = magnifier != null && magnifier.IsMagnifierVisible;

                // 1. 阴影
                using (SolidBrush shadowBr = new SolidBrush(Color.FromArgb(65, 15, 23, 42)))
                {
                    g.FillEllipse(shadowBr, 6.5f, 8f, 72f, 72f);
                }

                // 2. 放大镜手柄
                using (Pen handleShadowPen = new Pen(Color.FromArgb(75, 15, 23, 42), 16f) { StartCap = System.Drawing.Drawing2D.LineCap.Round, EndCap = System.Drawing.Drawing2D.LineCap.Round }) g.DrawLine(handleShadowPen, 66.5f, 68.5f, 99f, 101f);
                using (Pen neckPen = new Pen(Color.FromArgb(255, 30, 41, 59), 13f)) g.DrawLine(neckPen, 63f, 63f, 70f, 70f);
                using (Pen neckHighlightPen = new Pen(Color.FromArgb(255, 226, 232, 240), 6.5f)) g.DrawLine(neckHighlightPen, 64f, 64f, 69.5f, 69.5f);
                using (Pen handleOutlinePen = new Pen(Color.FromArgb(255, 30, 41, 59), 15.8f) { StartCap = System.Drawing.Drawing2D.LineCap.Round, EndCap = System.Drawing.Drawing2D.LineCap.Round }) g.DrawLine(handleOutlinePen, 68.5f, 68.5f, 99f, 99f);
                using (LinearGradientBrush handleGradient = new LinearGradientBrush(new PointF(76, 60), new PointF(60, 76),
                       Color.FromArgb(255, 226, 232, 240), Color.FromArgb(255, 71, 85, 105)))
                using (Pen handleFillPen = new Pen(handleGradient, 10.6f) { StartCap = System.Drawing.Drawing2D.LineCap.Round, EndCap = System.Drawing.Drawing2D.LineCap.Round })
                {
                    g.DrawLine(handleFillPen, 68.5f, 68.5f, 99f, 99f);
                }
                using (Pen handleHighlightPen = new Pen(Color.FromArgb(195, 255, 255, 255), 2.5f) { StartCap = System.Drawing.Drawing2D.LineCap.Round, EndCap = System.Drawing.Drawing2D.LineCap.Round })
                {
                    g.DrawLine(handleHighlightPen, 70f, 66.8f, 96.5f, 93.3f);
                }

                // The lens circle is 72 px wide at (5, 5). The handle runs from the lower right of
                // the lens to about (99, 99), which stays inside the 110 px bitmap.
                RectangleF lensRect = new RectangleF(5f, 5f, 72f, 72f);
                RectangleF innerRingRect = new RectangleF(9f, 9f, 64f, 64f);

                // 3. 镜面渐变与高光
                Color glassStartColor = mouseInside ? Color.FromArgb(242, 255, 255, 255) : Color.FromArgb(230, 248, 250, 252);
                // The glass is brighter and more opaque while the cursor is inside, giving hover
                // feedback alongside the alpha change.
                Color glassEndColor = mouseInside ? Color.FromArgb(220, 226, 232, 240) : Color.FromArgb(204, 203, 213, 225);
                using (LinearGradientBrush glassBrush = new LinearGradientBrush(lensRect, glassStartColor, glassEndColor, LinearGradientMode.ForwardDiagonal))
                {
                    g.FillEllipse(glassBrush, lensRect);
                }
                using (Pen glintPen = new Pen(Color.FromArgb(190, 255, 255, 255), 3f) { StartCap = System.Drawing.Drawing2D.LineCap.Round, EndCap = System.Drawing.Drawing2D.LineCap.Round })
                {
                    g.DrawArc(glintPen, 15f, 13f, 50f, 32f, 200f, 105f);
                }

                // 4. 镜框外环与内环
                using (Pen rimPen = new Pen(Color.FromArgb(255, 30, 41, 59), 5.8f)) g.DrawEllipse(rimPen, lensRect);
                using (Pen innerRingPen = new Pen(Color.FromArgb(255, 226, 232, 240), 2.6f)) g.DrawEllipse(innerRingPen, innerRingRect);

                // 开启状态指示点
                if (isMagnifierOn)
                {
                    using (SolidBrush greenInd = new SolidBrush(Color.FromArgb(255, 16, 185, 129)))
                    using (Pen greenIndStroke = new Pen(Color.White, 2f))
                    {
                        g.FillEllipse(greenInd, 62.5f, 10.5f, 12, 12);
                        g.DrawEllipse(greenIndStroke, 62.5f, 10.5f, 12, 12);
                    }
                }

                // 5. 黄色标签与 Clear / Read 字样
                {
                    RectangleF clearTagRect = new RectangleF(14f, 18, 54, 22);
                    RectangleF readTextRect = new RectangleF(12f, 41.5f, 58, 21);

                    using (GraphicsPath tagPath = ImageEnhancer.CreateRoundedRectangle(Rectangle.Round(clearTagRect), 6))
                    using (SolidBrush tagBrush = new SolidBrush(Color.FromArgb(255, 245, 158, 11)))
                    using (Pen tagBorderPen = new Pen(Color.FromArgb(255, 15, 23, 42), 1.5f))
                    {
                        g.FillPath(tagBrush, tagPath); g.DrawPath(tagBorderPen, tagPath);
                    }
                    using (FontFamily fontFamily = new FontFamily("Segoe UI"))
                    using (StringFormat sfOrb = new StringFormat(StringFormatFlags.NoWrap) { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    using (GraphicsPath clearTextPath = new GraphicsPath())
                    using (GraphicsPath readTextPath = new GraphicsPath())
                    using (Pen clearOutlinePen = new Pen(Color.FromArgb(255, 15, 23, 42), 2.8f))
                    using (SolidBrush clearFillBrush = new SolidBrush(Color.White))
                    using (Pen readHaloPen = new Pen(Color.FromArgb(145, 255, 255, 255), 1.1f))
                    using (SolidBrush readFillBrush = new SolidBrush(Color.FromArgb(255, 15, 23, 42)))
                    {
                        clearOutlinePen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
                        readHaloPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;

                        // The text is turned into paths so "Clear" gets a dark outline behind a
                        // white fill and "Read" a faint white halo behind a dark fill.
                        clearTextPath.AddString("Clear", fontFamily, (int)FontStyle.Bold, 16.5f, clearTagRect, sfOrb);
                        readTextPath.AddString("Read", fontFamily, (int)FontStyle.Bold, 16f, readTextRect, sfOrb);

                        g.DrawPath(clearOutlinePen, clearTextPath); g.FillPath(clearFillBrush, clearTextPath);
                        g.DrawPath(readHaloPen, readTextPath); g.FillPath(readFillBrush, readTextPath);
                    }

                    // Undoes the bounce transform saved at the start so the next redraw begins
                    // unscaled.
                    g.Restore(state);
                }
            }

            /// <summary>
            /// Pushes the orb bitmap at the window's current location using alpha as the constant
            /// alpha, which is how hover and edge fading take effect. It then re-raises the
            /// magnifier.
            /// </summary>
            private void UpdateOrbSurface()
            {
                if (!IsHandleCreated || IsDisposed || orbBitmap == null) return;
                IntPtr screenDC = NativeMethods.GetDC(IntPtr.Zero);
                IntPtr memDC = NativeMethods.CreateCompatibleDC(screenDC);
                IntPtr hBitmap = orbBitmap.GetHbitmap(Color.FromArgb(0));
                IntPtr oldBitmap = NativeMethods.SelectObject(memDC, hBitmap);
                try
                {
                    NativeMethods.POINT ptDst = new NativeMethods.POINT(Left, Top);
                    NativeMethods.SIZE ptSize = new NativeMethods.SIZE(orbBitmap.Width, orbBitmap.Height);
                    NativeMethods.POINT ptSrc = new NativeMethods.POINT(0, 0);
                    NativeMethods.BLENDFUNCTION blend = new NativeMethods.BLENDFUNCTION();
                    // alpha is the field set by UpdateHoverOpacity; the bitmap itself keeps its
                    // own per-pixel transparency.
                    blend.BlendOp = 0x00; blend.BlendFlags = 0x00; blend.SourceConstantAlpha = alpha; blend.AlphaFormat = 0x01;

                    NativeMethods.UpdateLayeredWindow(Handle, screenDC, ref ptDst, ref ptSize, memDC, ref ptSrc, 0, ref blend, NativeMethods.ULW_ALPHA);
                    owner.EnsureMagnifierTopMost();
                }
                finally
                {
                    NativeMethods.SelectObject(memDC, oldBitmap);
                    NativeMethods.DeleteObject(hBitmap);
                    NativeMethods.DeleteDC(memDC);
                    NativeMethods.ReleaseDC(IntPtr.Zero, screenDC);
                }
            }

            /// <summary>
            /// The bounce timer is stopped and disposed first, so no tick redraws into a bitmap
            /// that is being disposed.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (bounceTimer != null)
                    {
                        bounceTimer.Stop(); bounceTimer.Dispose(); bounceTimer = null;
                    }
                    if (orbGraphics != null) orbGraphics.Dispose();
                    if (orbBitmap != null) orbBitmap.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
