/*
 * Checks the InkBold filter of ImageEnhancer on a small generated bitmap with two grey vertical
 * strokes. Deeper levels must darken the strokes more, while the white background, including the
 * image's border, stays white. When the licence no longer grants Ultra, the filter must leave the
 * bitmap untouched. The licence state comes from TestVault, and the expired case restores a fresh
 * trial in finally.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;

namespace LanveVan.Tests
{
    public class ImageEnhancerTests
    {
        /// <summary>
        /// Opaque grey with R at 150, so any darkening shows up as a smaller R.
        /// </summary>
        private static readonly Color Stroke = Color.FromArgb(255, 150, 150, 150);

        // Grey two-pixel strokes on white, like faint web text.
        private static Bitmap TextLikeBitmap()
        {
            Bitmap bmp = new Bitmap(24, 16, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.White);
            // Strokes fill columns 6–7 and 14–15 on rows 3 to 12 of the 24x16 image, leaving
            // column 11 between them and at least three white rows or columns along every edge.
            for (int y = 3; y < 13; y++)
            {
                bmp.SetPixel(6, y, Stroke); bmp.SetPixel(7, y, Stroke);
                bmp.SetPixel(14, y, Stroke); bmp.SetPixel(15, y, Stroke);
            }
            return bmp;
        }

        private static Bitmap InkBold(int depth)
        {
            Bitmap bmp = TextLikeBitmap();
            // The filter changes the bitmap in place; the caller disposes what is returned.
            ImageEnhancer.ApplyFilter(bmp, RenderEngine.InkBold, depth);
            return bmp;
        }

        [Fact]
        public void InkBoldDarkensStrokesMoreAtDeeperLevelsAndKeepsWhiteBackground()
        {
            TestVault.StartFreshTrial();
            using (Bitmap light = InkBold(1))
            using (Bitmap deep = InkBold(5))
            {
                // (6, 8) lies inside the left stroke.
                Color l = light.GetPixel(6, 8), d = deep.GetPixel(6, 8);
                Assert.True(l.R < Stroke.R, "depth 1 darkens the stroke");
                Assert.True(d.R < l.R, "depth 5 is darker than depth 1");
                Assert.Equal(255, d.A);
                // Far from any stroke, and along the image's edges, white stays white.
                Assert.Equal(Color.White.ToArgb(), deep.GetPixel(11, 1).ToArgb());
                Assert.Equal(Color.White.ToArgb(), deep.GetPixel(23, 15).ToArgb());
                Assert.Equal(Color.White.ToArgb(), deep.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void InkBoldLeavesTheBitmapAloneWithoutUltra()
        {
            TestVault.LoadExpiredTrial();
            try
            {
                using (Bitmap bmp = InkBold(5))
                {
                    // Without Ultra the stroke pixel keeps its exact original ARGB value.
                    Assert.Equal(Stroke.ToArgb(), bmp.GetPixel(6, 8).ToArgb());
                }
            }
            finally
            {
                TestVault.StartFreshTrial();
            }
        }
    }
}
