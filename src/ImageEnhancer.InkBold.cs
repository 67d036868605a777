using System;

namespace LanveVan
{
    public static partial class ImageEnhancer
    {
        // A pixel must be at least this much darker than the brightest pixel around it to count as
        // ink; smaller steps are anti-aliasing or texture, and light areas stay as they are.
        private const int InkMinContrast = 12;
        // Contrast at which a stroke gets the full darkening of its depth.
        private const int InkFullContrast = 96;

        // 浓墨加深引擎 (Adaptive Ink Bold)
        private static unsafe void ApplyAdaptiveInkBold(byte* src, byte* dst, int width, int height, int stride, int factor, int depth)
        {
            // Luminance is read once per pixel from the untouched snapshot, so pixels already
            // darkened never feed back into their neighbours.
            byte[] lum = new byte[width * height];
            for (int y = 0; y < height; y++)
            {
                byte* row = src + y * stride;
                for (int x = 0; x < width; x++)
                {
                    int pos = x * 4;
                    lum[y * width + x] = (byte)((row[pos + 2] * 299 + row[pos + 1] * 587 + row[pos] * 114) / 1000);
                }
            }

            // Depth 1 to 5 times the licence factor sets the strength. Darkening runs from 15% to
            // 75% of a full-contrast stroke; the bolding of the pixels beside a stroke starts at
            // depth 2, so the default stays light and strokes don't run together.
            int strength = depth * factor;
            int inkPercent = strength * 15;
            int boldPercent = (strength - 1) * 5;

            for (int y = 0; y < height; y++)
            {
                int y0 = y > 0 ? y - 1 : 0;
                int y1 = y < height - 1 ? y + 1 : height - 1;
                byte* srow = src + y * stride;
                byte* drow = dst + y * stride;
                for (int x = 0; x < width; x++)
                {
                    int x0 = x > 0 ? x - 1 : 0;
                    int x1 = x < width - 1 ? x + 1 : width - 1;

                    // The brightest neighbour stands for the local background and the darkest
                    // for the nearest stroke; the window is clamped at the image's edges.
                    int self = lum[y * width + x];
                    int bg = self, ink = self;
                    for (int ny = y0; ny <= y1; ny++)
                    {
                        int baseIdx = ny * width;
                        for (int nx = x0; nx <= x1; nx++)
                        {
                            int l = lum[baseIdx + nx];
                            if (l > bg) bg = l;
                            if (l < ink) ink = l;
                        }
                    }

                    int contrast = bg - self;
                    int edge = bg - ink;
                    int percent = 0;
                    if (contrast >= InkMinContrast)
                    {
                        percent = Math.Min(contrast, InkFullContrast) * inkPercent / InkFullContrast;
                    }
                    else if (edge >= InkMinContrast && boldPercent > 0)
                    {
                        percent = Math.Min(edge, InkFullContrast) * boldPercent / InkFullContrast;
                    }

                    int pos = x * 4;
                    if (percent > 0)
                    {
                        // Each channel loses the same share, so coloured text keeps its hue.
                        drow[pos]     = ClampByte(srow[pos]     - srow[pos]     * percent / 100);
                        drow[pos + 1] = ClampByte(srow[pos + 1] - srow[pos + 1] * percent / 100);
                        drow[pos + 2] = ClampByte(srow[pos + 2] - srow[pos + 2] * percent / 100);
                    }
                    drow[pos + 3] = 255;
                }
            }
        }
    }
}
