/*
 * Holds the active lens skin as shared static state and derives header, footer and panel colors
 * from the palette that ToolbarForm.GetEffectivePalette returns on each read. SetSkin raises
 * OnThemeChanged only when the skin actually changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanveVan
{
    // ═══════════ THEME MANAGER ═══════════
    public static class ThemeManager
    {
        private static LensSkin currentSkin = LensSkin.PureWhite;

        public static event Action OnThemeChanged;

        /// <summary>Current active skin identifier.</summary>
        public static LensSkin CurrentSkin => currentSkin;

        /// <summary>Current effective skin palette.</summary>
        public static SkinThemePalette CurrentPalette => ToolbarForm.GetEffectivePalette(currentSkin);

        /// <summary>
        /// Keeps the RGB channels and forces alpha to 255.
        /// </summary>
        public static Color Opaque(Color c) { return Color.FromArgb(255, c.R, c.G, c.B); }
        /// <summary>
        /// Dark palettes ignore CardHoverBg and use a fixed dark color instead.
        /// </summary>
        public static Color HeaderBg { get { var p = CurrentPalette; return !p.IsDarkTheme ? Opaque(p.CardHoverBg) : Color.FromArgb(15, 23, 42); } }
        public static Color FooterBg { get { var p = CurrentPalette; return !p.IsDarkTheme ? Opaque(p.CardHoverBg) : Color.FromArgb(15, 23, 42); } }
        public static Color PanelBgOpaque { get { return Opaque(CurrentPalette.PanelBg); } }

        /// <summary>Switch the active skin and notify all subscribers of the change.</summary>
        public static void SetSkin(LensSkin skin)
        {
            // Setting the same skin again raises no event.
            if (currentSkin != skin)
            {
                currentSkin = skin;
                OnThemeChanged?.Invoke();
            }
        }
    }
}
