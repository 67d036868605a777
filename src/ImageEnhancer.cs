/*
 * Maps each LensSkin value to fixed colour sets, rewrites a bitmap's pixels in place for a chosen
 * RenderEngine, and builds capsule and rounded-rectangle outlines for GDI+ drawing. The colour
 * lookups and path builders keep no shared state, so they can be called in any order. ApplyFilter
 * is the only entry point to the pixel routines. It locks the whole bitmap as 32-bit ARGB, passes
 * a raw row pointer to one routine, and unlocks the bitmap in a finally block. The routine writes
 * straight into the locked buffer, and GDI+ writes those bytes back into the bitmap when it is
 * unlocked.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace LanveVan
{
    public static partial class ImageEnhancer
    {
        // Retrieves premium color palettes for each skin variant.
        public static SkinThemePalette GetSkinThemePalette(LensSkin skin)
        {
            // ObsidianGray shares the default branch, so any LensSkin value not listed here gets
            // the ObsidianGray palette. It is the only branch that sets IsDarkTheme to true.
            switch (skin)
            {
                case LensSkin.PureWhite:
                    // A new palette is built on every call. SwatchColor uses the three-argument
                    // FromArgb and so is fully opaque, while PanelBg has alpha 252 of 255 and is
                    // very slightly see-through.
                    return new SkinThemePalette
                    {
                        OuterBorder = Color.FromArgb(255, 248, 250, 252),
                        InnerGlow = Color.FromArgb(255, 148, 163, 184),
                        SwatchColor = Color.FromArgb(248, 250, 252),
                        PanelBg = Color.FromArgb(252, 248, 250, 252),
                        PanelBorder = Color.FromArgb(255, 148, 163, 184),
                        PrimaryText = Color.FromArgb(255, 15, 23, 42),
                        SecondaryText = Color.FromArgb(255, 71, 85, 105),
                        CardBg = Color.FromArgb(255, 255, 255, 255),
                        CardHoverBg = Color.FromArgb(255, 226, 232, 240),
                        CardBorder = Color.FromArgb(255, 203, 213, 225),
                        AccentColor = Color.FromArgb(255, 2, 132, 199),
                        TrackBg = Color.FromArgb(255, 203, 213, 225),
                        IsDarkTheme = false
                    };
                case LensSkin.CyberPurple:
                    return new SkinThemePalette
                    {
                        OuterBorder = Color.FromArgb(255, 249, 168, 212),
                        InnerGlow = Color.FromArgb(255, 253, 242, 248),
                        SwatchColor = Color.FromArgb(249, 168, 212),
                        PanelBg = Color.FromArgb(252, 252, 231, 243),
                        PanelBorder = Color.FromArgb(255, 244, 114, 182),
                        PrimaryText = Color.FromArgb(255, 131, 24, 67),
                        SecondaryText = Color.FromArgb(255, 157, 23, 77),
                        CardBg = Color.FromArgb(255, 255, 247, 251),
                        CardHoverBg = Color.FromArgb(255, 251, 207, 232),
                        CardBorder = Color.FromArgb(255, 249, 168, 212),
                        AccentColor = Color.FromArgb(255, 190, 24, 93),
                        TrackBg = Color.FromArgb(255, 244, 180, 214),
                        IsDarkTheme = false
                    };
                case LensSkin.WarmCoral:
                    return new SkinThemePalette
                    {
                        OuterBorder = Color.FromArgb(255, 253, 164, 175),
                        InnerGlow = Color.FromArgb(255, 255, 241, 242),
                        SwatchColor = Color.FromArgb(253, 164, 175),
                        PanelBg = Color.FromArgb(252, 255, 228, 230),
                        PanelBorder = Color.FromArgb(255, 251, 113, 133),
                        PrimaryText = Color.FromArgb(255, 136, 19, 55),
                        SecondaryText = Color.FromArgb(255, 159, 18, 57),
                        CardBg = Color.FromArgb(255, 255, 246, 247),
                        CardHoverBg = Color.FromArgb(255, 254, 205, 211),
                        CardBorder = Color.FromArgb(255, 253, 164, 175),
                        AccentColor = Color.FromArgb(255, 225, 29, 72),
                        TrackBg = Color.FromArgb(255, 253, 178, 188),
                        IsDarkTheme = false
                    };
                case LensSkin.ElectricBlue:
                    return new SkinThemePalette
                    {
                        OuterBorder = Color.FromArgb(255, 147, 197, 253),
                        InnerGlow = Color.FromArgb(255, 239, 246, 255),
                        SwatchColor = Color.FromArgb(147, 197, 253),
                        PanelBg = Color.FromArgb(252, 224, 242, 254),
                        PanelBorder = Color.FromArgb(255, 56, 189, 248),
                        PrimaryText = Color.FromArgb(255, 12, 74, 110),
                        SecondaryText = Color.FromArgb(255, 3, 105, 161),
                        CardBg = Color.FromArgb(255, 245, 250, 255),
                        CardHoverBg = Color.FromArgb(255, 186, 230, 253),
                        CardBorder = Color.FromArgb(255, 125, 211, 252),
                        AccentColor = Color.FromArgb(255, 2, 132, 199),
                        TrackBg = Color.FromArgb(255, 165, 216, 250),
                        IsDarkTheme = false
                    };
                case LensSkin.ForestGreen:
                    return new SkinThemePalette
                    {
                        OuterBorder = Color.FromArgb(255, 134, 239, 172),
                        InnerGlow = Color.FromArgb(255, 240, 253, 244),
                        SwatchColor = Color.FromArgb(134, 239, 172),
                        PanelBg = Color.FromArgb(252, 220, 252, 231),
                        PanelBorder = Color.FromArgb(255, 74, 222, 128),
                        PrimaryText = Color.FromArgb(255, 20, 83, 45),
                        SecondaryText = Color.FromArgb(255, 22, 101, 52),
                        CardBg = Color.FromArgb(255, 245, 255, 248),
                        CardHoverBg = Color.FromArgb(255, 187, 247, 208),
                        CardBorder = Color.FromArgb(255, 134, 239, 172),
                        AccentColor = Color.FromArgb(255, 21, 128, 61),
                        TrackBg = Color.FromArgb(255, 160, 235, 185),
                        IsDarkTheme = false
                    };
                case LensSkin.AmberGold:
                    return new SkinThemePalette
                    {
                        OuterBorder = Color.FromArgb(255, 253, 224, 71),
                        InnerGlow = Color.FromArgb(255, 254, 249, 195),
                        SwatchColor = Color.FromArgb(253, 224, 71),
                        PanelBg = Color.FromArgb(252, 254, 249, 195),
                        PanelBorder = Color.FromArgb(255, 234, 179, 8),
                        PrimaryText = Color.FromArgb(255, 113, 63, 18),
                        SecondaryText = Color.FromArgb(255, 133, 77, 14),
                        CardBg = Color.FromArgb(255, 255, 253, 235),
                        CardHoverBg = Color.FromArgb(255, 254, 240, 138),
                        CardBorder = Color.FromArgb(255, 250, 204, 21),
                        AccentColor = Color.FromArgb(255, 180, 83, 9),
                        TrackBg = Color.FromArgb(255, 245, 215, 105),
                        IsDarkTheme = false
                    };
                case LensSkin.ObsidianGray:
                default:
                    return new SkinThemePalette
                    {
                        OuterBorder = Color.FromArgb(255, 51, 65, 85),
                        InnerGlow = Color.FromArgb(255, 203, 213, 225),
                        SwatchColor = Color.FromArgb(51, 65, 85),
                        PanelBg = Color.FromArgb(252, 30, 41, 59),
                        PanelBorder = Color.FromArgb(255, 100, 116, 139),
                        PrimaryText = Color.FromArgb(255, 248, 250, 252),
                        SecondaryText = Color.FromArgb(255, 203, 213, 225),
                        CardBg = Color.FromArgb(255, 51, 65, 85),
                        CardHoverBg = Color.FromArgb(255, 71, 85, 105),
                        CardBorder = Color.FromArgb(255, 100, 116, 139),
                        AccentColor = Color.FromArgb(255, 245, 158, 11),
                        TrackBg = Color.FromArgb(255, 100, 116, 139),
                        IsDarkTheme = true
                    };
            }
        }

        /// <summary>
        /// Returns only the border and glow colours by calling the four-colour overload and
        /// dropping its last two results.
        /// </summary>
        public static void GetSkinColors(LensSkin skin, out Color outerBorder, out Color innerGlow)
        {
            Color b, s;
            GetSkinColors(skin, out outerBorder, out innerGlow, out b, out s);
        }

        /// <summary>
        /// For each skin, outerBorder, innerGlow and swatchColor hold the same values as
        /// OuterBorder, InnerGlow and SwatchColor in GetSkinThemePalette, so a colour change
        /// belongs in both methods. badgeBg has no counterpart in the palette.
        /// </summary>
        public static void GetSkinColors(LensSkin skin, out Color outerBorder, out Color innerGlow, out Color badgeBg, out Color swatchColor)
        {
            switch (skin)
            {
                case LensSkin.PureWhite:
                    outerBorder = Color.FromArgb(255, 248, 250, 252);
                    innerGlow = Color.FromArgb(255, 148, 163, 184);
                    // Every badge colour has alpha 230 of 255, so the badge stays slightly
                    // translucent whichever skin is chosen.
                    badgeBg = Color.FromArgb(230, 30, 41, 59);
                    swatchColor = Color.FromArgb(248, 250, 252);
                    break;
                case LensSkin.CyberPurple:
                    outerBorder = Color.FromArgb(255, 249, 168, 212);
                    innerGlow = Color.FromArgb(255, 253, 242, 248);
                    badgeBg = Color.FromArgb(230, 80, 34, 62);
                    swatchColor = Color.FromArgb(249, 168, 212);
                    break;
                case LensSkin.WarmCoral:
                    outerBorder = Color.FromArgb(255, 253, 164, 175);
                    innerGlow = Color.FromArgb(255, 255, 241, 242);
                    badgeBg = Color.FromArgb(230, 92, 32, 42);
                    swatchColor = Color.FromArgb(253, 164, 175);
                    break;
                case LensSkin.ElectricBlue:
                    outerBorder = Color.FromArgb(255, 147, 197, 253);
                    innerGlow = Color.FromArgb(255, 239, 246, 255);
                    badgeBg = Color.FromArgb(230, 23, 48, 84);
                    swatchColor = Color.FromArgb(147, 197, 253);
                    break;
                case LensSkin.ForestGreen:
                    outerBorder = Color.FromArgb(255, 134, 239, 172);
                    innerGlow = Color.FromArgb(255, 240, 253, 244);
                    badgeBg = Color.FromArgb(230, 20, 66, 42);
                    swatchColor = Color.FromArgb(134, 239, 172);
                    break;
                case LensSkin.AmberGold:
                    outerBorder = Color.FromArgb(255, 253, 224, 71);
                    innerGlow = Color.FromArgb(255, 254, 249, 195);
                    badgeBg = Color.FromArgb(230, 74, 58, 12);
                    swatchColor = Color.FromArgb(253, 224, 71);
                    break;
                case LensSkin.ObsidianGray:
                // An unlisted skin falls through to these values, which matches the fallback in
                // GetSkinThemePalette.
                default:
                    outerBorder = Color.FromArgb(255, 51, 65, 85);
                    innerGlow = Color.FromArgb(255, 203, 213, 225);
                    badgeBg = Color.FromArgb(230, 15, 23, 42);
                    swatchColor = Color.FromArgb(51, 65, 85);
                    break;
            }
        }

        /// <summary>
        /// Calls the full overload with an ink depth of 2.
        /// </summary>
        public static void ApplyFilter(Bitmap bmp, RenderEngine engine)
        {
            ApplyFilter(bmp, engine, 2);
        }

        // Wrapped High-Speed Pixel Processing using unsafe memory pointer pipelines
        public static unsafe void ApplyFilter(Bitmap bmp, RenderEngine engine, int inkDepth)
        {
            // A null bitmap is ignored rather than raising an error.
            if (bmp == null) return;
            // CrispSharp returns before the licence check and before any locking.
            if (engine == RenderEngine.CrispSharp) return;

            int width = bmp.Width;
            int height = bmp.Height;
            // A bitmap narrower or shorter than 4 pixels is returned unchanged and is never
            // locked.
            if (width < 4 || height < 4) return;

            // Ink Bold only runs when the licence check yields a factor of 1
            int currentInkBoldFactor = LicenseSecurityManager.GetCoupledInkBoldFactor();
            // For example, a factor of 0 makes an InkBold call return here, leaving the bitmap
            // untouched. The same factor value is later passed on to ApplyAdaptiveInkBold.
            if (engine == RenderEngine.InkBold && currentInkBoldFactor != 1) return;

            // Clamps the depth to the range 1 to 5, so an inkDepth of 9 becomes 5 and an inkDepth
            // of 0 becomes 1.
            int depth = Math.Max(1, Math.Min(5, inkDepth));

            // Requesting Format32bppArgb gives 4 bytes per pixel whatever the bitmap's own format
            // is. The pixel routines index pixels as x * 4 and rely on that layout.
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

            try
            {
                int stride = data.Stride;
                // Covers every row including stride padding, which is the amount copied for the
                // InkBold source buffer.
                int totalBytes = Math.Abs(stride) * height;
                byte* ptr = (byte*)(void*)data.Scan0;

                // Any engine other than OpticalPixel or InkBold still locks and unlocks the bitmap
                // but changes no pixels.
                if (engine == RenderEngine.OpticalPixel)
                {
                    ApplyOpticalLatticeContrast(ptr, width, height, stride);
                }
                else if (engine == RenderEngine.InkBold)
                {
                    // ApplyAdaptiveInkBold reads from this snapshot and writes into the live
                    // buffer. Reading from the copy means pixels already written in this pass are
                    // not read back as input.
                    byte[] srcArr = new byte[totalBytes];
                    System.Runtime.InteropServices.Marshal.Copy((IntPtr)ptr, srcArr, 0, totalBytes);

                    // Pins the managed copy so its address stays fixed while the raw pointer is in
                    // use.
                    fixed (byte* srcPtr = srcArr)
                    {
                        ApplyAdaptiveInkBold(srcPtr, ptr, width, height, stride, currentInkBoldFactor, depth);
                    }
                }
            }
            finally
            {
                // Runs even if a pixel routine throws, so the bitmap is never left locked.
                bmp.UnlockBits(data);
            }
        }

        // 光学高反差增益引擎 (Optical Lattice Contrast Enhancement)
        private static unsafe void ApplyOpticalLatticeContrast(byte* ptr, int width, int height, int stride)
        {
            // Each channel value is mapped through a 256-entry table built once per call. The
            // table is on the stack, so it needs no heap allocation and needs no cleanup.
            byte* lut = stackalloc byte[256];
            for (int i = 0; i < 256; i++)
            {
                // Stretches values away from 128 by a factor of 1.18 using integer arithmetic. For
                // example, 200 gives 128 + 72 * 118 / 100 = 212. An input of 10 gives 128 - 139 =
                // -11, which is clamped to 0.
                int v = 128 + (i - 128) * 118 / 100;
                if (v < 0) v = 0; else if (v > 255) v = 255;
                lut[i] = (byte)v;
            }

            for (int y = 0; y < height; y++)
            {
                byte* row = ptr + y * stride;
                for (int x = 0; x < width; x++)
                {
                    // In 32bppArgb memory the bytes are blue, green, red, alpha, so the first
                    // three offsets pass through the table.
                    int pos = x * 4;
                    row[pos]     = lut[row[pos]];
                    row[pos + 1] = lut[row[pos + 1]];
                    row[pos + 2] = lut[row[pos + 2]];
                    // Alpha is not passed through the table. Every pixel becomes fully opaque,
                    // even one that was transparent before.
                    row[pos + 3] = 255;
                }
            }
        }


        /// <summary>
        /// Clamps an int to 0 to 255, so -11 gives 0, 300 gives 255, and 212 is returned unchanged.
        /// </summary>
        private static byte ClampByte(int v)
        {
            if (v <= 0) return 0;
            if (v >= 255) return 255;
            return (byte)v;
        }

        // True Capsule Graphics Path Generator
        public static GraphicsPath CreateTrueCapsule(RectangleF rect)
        {
            // GraphicsPath is IDisposable, and the caller owns the returned path and must dispose
            // it.
            GraphicsPath path = new GraphicsPath();
            // A zero or negative width or height cannot hold an arc, so the rectangle is added as
            // given.
            if (rect.Width <= 0f || rect.Height <= 0f)
            {
                path.AddRectangle(rect);
                return path;
            }

            // The end caps use the shorter side as their diameter, so a 120x30 rectangle gets
            // 30-pixel semicircles. The path joins them along the top edge, and CloseFigure adds
            // the bottom edge. A rectangle taller than wide gets its caps at the top and bottom.
            float diameter = Math.Min(rect.Width, rect.Height);
            if (rect.Height > rect.Width)
            {
                // The top arc sweeps from 180 to 360 degrees, left through top to right. The
                // bottom arc sweeps from 0 to 180 degrees, right through bottom to left. GDI+
                // joins the two arcs with a line down the right side, and CloseFigure draws the
                // left side.
                path.AddArc(rect.X, rect.Y, diameter, diameter, 180.0f, 180.0f);
                path.AddArc(rect.X, rect.Bottom - diameter, diameter, diameter, 0.0f, 180.0f);
                path.CloseFigure();
                return path;
            }
            // Wide rounded end arcs on the left and right
            path.AddArc(rect.X, rect.Y, diameter, diameter, 90.0f, 180.0f);
            // This arc starts at the top of the right end, where the line from the left arc ends,
            // and sweeps through the right side to the bottom.
            path.AddArc(rect.Right - diameter, rect.Y, diameter, diameter, 270.0f, 180.0f);
            path.CloseFigure();
            return path;
        }

        // Standard Rounded Rectangle Graphics Path Generator
        public static GraphicsPath CreateRoundedRectangle(Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            // The diameter is limited to the shorter side. For example, a 100x20 rectangle with
            // radius 15 wants 30 but gets 20, so its ends become full semicircles instead of
            // overlapping arcs.
            int diameter = radius * 2;
            if (diameter > rect.Width) diameter = rect.Width;
            if (diameter > rect.Height) diameter = rect.Height;
            // A radius of zero or less, or an empty rectangle, gives a plain rectangle with square
            // corners.
            if (diameter <= 0)
            {
                path.AddRectangle(rect);
                return path;
            }

            // The same arcRect is moved from corner to corner: first X, then Y, then X back to the
            // left edge. The corners are visited clockwise from top-left, and each AddArc is
            // joined to the one before by a straight edge, so changing the order of these steps
            // would tangle the outline.
            Rectangle arcRect = new Rectangle(rect.X, rect.Y, diameter, diameter);
            path.AddArc(arcRect, 180, 90);
            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);
            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);
            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);
            // Adds the final straight left edge from the bottom-left arc back to the start of the
            // top-left arc.
            path.CloseFigure();
            return path;
        }
    }
}
