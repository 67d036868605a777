/*
 * Declares shared option enums and a plain color palette struct, with no behavior of their own.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LanveVan {
    public enum LensSkin { ObsidianGray, PureWhite, AmberGold, ElectricBlue, ForestGreen, CyberPurple, WarmCoral }
    public enum CursorAnchor { BottomRight, Center }
    public enum DockSide { Right, Left, Top, Bottom }
    public enum RenderEngine { CrispSharp, OpticalPixel, InkBold }
    public enum EntitlementMode { Trial, Standard, Ultra, Expired }

    /// <summary>
    /// None is declared first, so it is the value zero and the default for any unassigned
    /// GuideStyle field.
    /// </summary>
    public enum GuideStyle {
        None,
        AmberBar,
        Spotlight
    }

    /// <summary>
    /// As a struct, a palette is copied on assignment, so editing a copy's colors leaves the
    /// original unchanged.
    /// </summary>
    public struct SkinThemePalette {
        public Color OuterBorder;
        public Color InnerGlow;
        public Color SwatchColor;
        public Color PanelBg;
        public Color PanelBorder;
        public Color PrimaryText;
        public Color SecondaryText;
        public Color CardBg;
        public Color CardHoverBg;
        public Color CardBorder;
        public Color AccentColor;
        public Color TrackBg;
        /// <summary>
        /// Kept as its own flag; nothing here derives it from the colors.
        /// </summary>
        public bool  IsDarkTheme;
    }
}
