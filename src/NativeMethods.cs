/*
 * Declares the user32 and gdi32 entry points, flags and structs the program uses to draw a
 * per-pixel-alpha layered window, keep it topmost, keep it out of screen capture, switch
 * click-through on and off, read the pointer and mouse buttons, and copy screen pixels into memory
 * bitmaps. The structs are passed by reference to native code, so their field order and packing
 * must match the native layouts. Handles from GetDC, CreateCompatibleDC, CreateCompatibleBitmap
 * and SelectObject are never freed here; callers must pair them with ReleaseDC, DeleteDC,
 * DeleteObject and a restoring SelectObject.
 */
using System;
using System.Runtime.InteropServices;

namespace LanveVan
{
    // ═══════════ WIN32 INTEROP ═══════════
    internal static class NativeMethods
    {
        /// <summary>
        /// Flag for UpdateLayeredWindow that blends the window using the source bitmap's per-pixel
        /// alpha rather than a colour key.
        /// </summary>
        public const int ULW_ALPHA = 0x00000002;
        /// <summary>
        /// The special insert-after handle that SetWindowPos takes to place a window above every
        /// non-topmost window.
        /// </summary>
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        /// <summary>
        /// The SWP flags combine by bitwise OR; with NOSIZE and NOMOVE together, SetWindowPos
        /// changes only the z-order, and NOACTIVATE leaves focus where it was.
        /// </summary>
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_NOACTIVATE = 0x0010;

        /// <summary>
        /// Affinity for SetWindowDisplayAffinity that leaves the window out of screen captures, so
        /// copying the screen does not pick up the window itself.
        /// </summary>
        public const uint WDA_EXCLUDEFROMCAPTURE = 0x00000011;
        public const int SRCCOPY = 0x00CC0020;
        /// <summary>
        /// ORed with SRCCOPY in BitBlt so that layered windows are included in a copy taken from a
        /// screen DC.
        /// </summary>
        public const int CAPTUREBLT = 0x40000000;
        public const int GWL_EXSTYLE = -20;
        /// <summary>
        /// Set or cleared in the GWL_EXSTYLE value through GetWindowLong and SetWindowLong; while
        /// set, mouse input passes through to the window underneath.
        /// </summary>
        public const int WS_EX_TRANSPARENT = 0x00000020;
        /// <summary>
        /// Virtual-key codes for GetAsyncKeyState, whose result has its high bit set, and so is
        /// negative, while the button is held down.
        /// </summary>
        public const int VK_LBUTTON = 0x01;
        public const int VK_RBUTTON = 0x02;

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
            public POINT(int x, int y) { this.x = x; this.y = y; }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SIZE
        {
            public int cx;
            public int cy;
            public SIZE(int cx, int cy) { this.cx = cx; this.cy = cy; }
        }

        /// <summary>
        /// Pack = 1 keeps the four bytes contiguous with no padding, matching the native
        /// BLENDFUNCTION.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BLENDFUNCTION
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a failed update failed.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref POINT pptDst, ref SIZE psize,
            IntPtr hdcSrc, ref POINT pptSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll")]
        public static extern bool GetCursorPos(out POINT lpPoint);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool SetWindowDisplayAffinity(IntPtr hWnd, uint dwAffinity);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight,
            IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);
    }
}
