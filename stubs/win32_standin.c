/*
 * Linux stand-in for the Windows host's user32/gdi32 -- not part of the product.
 *
 * Under Mono on Linux (X11) there is no Windows window manager or GDI, so this small
 * library does their part for exactly the functions declared in src/NativeMethods.cs,
 * against Xlib (Composite and Shape extensions) and libgdiplus. Mono loads it as
 * libuser32.so for "user32.dll"; LanveVan.exe.config maps "gdi32.dll" to it as well.
 *
 * Handles: an HWND is Mono's X client window id; an HBITMAP is a libgdiplus GpBitmap*
 * (what Mono's Bitmap.GetHbitmap returns); an HDC is a DC record allocated here.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/extensions/shape.h>
#include <X11/extensions/Xcomposite.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* ---- libgdiplus (declared here; GpBitmap is opaque) ---- */
typedef struct { int X, Y, Width, Height; } GpRect;
typedef struct
{
    unsigned Width, Height;
    int Stride, PixelFormat;
    void *Scan0;
    uintptr_t Reserved;
    char libgdiplus_private[128]; /* libgdiplus's BitmapData carries more fields */
} BitmapData;
extern int GdipBitmapLockBits(void *bmp, const GpRect *rect, unsigned flags, int format, BitmapData *data);
extern int GdipBitmapUnlockBits(void *bmp, BitmapData *data);
extern int GdipCreateBitmapFromScan0(int w, int h, int stride, int format, void *scan0, void **bmp);
extern int GdipDisposeImage(void *img);
extern int GdipGetImageWidth(void *img, unsigned *w);
extern int GdipGetImageHeight(void *img, unsigned *h);
#define PixelFormat32bppARGB 0x26200A
#define ImageLockModeRead 1
#define ImageLockModeWrite 2

/* ---- Win32 types and constants used by NativeMethods.cs ---- */
typedef int BOOL;
typedef struct { int x, y; } POINT;
typedef struct { int cx, cy; } SIZE;
typedef struct { unsigned char BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat; } BLENDFUNCTION;
#define ULW_ALPHA 0x2
#define AC_SRC_ALPHA 0x1
#define HWND_TOP ((intptr_t)0)
#define HWND_TOPMOST ((intptr_t)-1)
#define SWP_NOSIZE 0x1
#define SWP_NOMOVE 0x2
#define SWP_NOZORDER 0x4
#define GWL_EXSTYLE (-20)
#define WS_EX_TRANSPARENT 0x20
#define WM_NCLBUTTONDOWN 0xA1
#define HTCAPTION 2
#define WDA_EXCLUDEFROMCAPTURE 0x11
#define SRCCOPY 0x00CC0020
#define VK_LBUTTON 1
#define VK_RBUTTON 2

/* ---- state ---- */
static Display *dpy;
static Window root;
static int have_composite, have_shape;
static Window desk; /* unmapped helper window showing the root's background (ParentRelative) */

enum { DC_SCREEN = 1, DC_WINDOW, DC_MEMORY };
typedef struct { unsigned magic; int kind; Window win; void *bitmap; } DC;
#define DC_MAGIC 0x5743444Bu

/* Per-window facts Windows keeps on the window: ex-style, capture exclusion, layered child. */
typedef struct Win { Window id; int exstyle; int excluded; Window layer; struct Win *next; } Win;
static Win *wins;

static Win *win_of(Window id, int create)
{
    for (Win *w = wins; w; w = w->next)
        if (w->id == id) return w;
    if (!create) return NULL;
    Win *w = calloc(1, sizeof *w);
    w->id = id; w->next = wins; wins = w;
    return w;
}

static DC *dc_of(void *h)
{
    DC *dc = h;
    return dc && dc->magic == DC_MAGIC ? dc : NULL;
}

/* X errors from our connection (a window gone meanwhile) make the call fail, not the process. */
static XErrorHandler prev_handler;
static int quiet_handler(Display *d, XErrorEvent *e)
{
    if (d != dpy && prev_handler) return prev_handler(d, e);
    return 0;
}
static void quiet_on(void) { prev_handler = XSetErrorHandler(quiet_handler); }
static void quiet_off(void) { XSync(dpy, False); XSetErrorHandler(prev_handler); }

__attribute__((constructor)) static void standin_init(void)
{
    int ev, er, major = 0, minor = 4;
    XInitThreads();
    dpy = XOpenDisplay(NULL);
    if (!dpy) return;
    root = DefaultRootWindow(dpy);
    quiet_on();
    have_shape = XShapeQueryExtension(dpy, &ev, &er);
    if (XCompositeQueryExtension(dpy, &ev, &er) && XCompositeQueryVersion(dpy, &major, &minor)
        && (major > 0 || minor >= 2))
    {
        /* Every top-level keeps its own off-screen contents, so a capture can leave some out. */
        XCompositeRedirectSubwindows(dpy, root, CompositeRedirectAutomatic);
        have_composite = 1;
    }
    quiet_off();
}

/* Mono's form window sits inside its top-level (frame) window, a child of the root. */
static Window top_of(Window w)
{
    Window r, parent, *kids;
    unsigned n;
    while (w && XQueryTree(dpy, w, &r, &parent, &kids, &n))
    {
        if (kids) XFree(kids);
        if (parent == r || parent == None) return w;
        w = parent;
    }
    return None;
}

/* ================= user32 ================= */

void *GetDC(void *hwnd)
{
    DC *dc = calloc(1, sizeof *dc);
    dc->magic = DC_MAGIC;
    dc->kind = hwnd ? DC_WINDOW : DC_SCREEN;
    dc->win = (Window)(uintptr_t)hwnd;
    return dc;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    DC *dc = dc_of(hdc);
    if (!dc || dc->kind == DC_MEMORY) return 0;
    dc->magic = 0;
    free(dc);
    return 1;
}

BOOL GetCursorPos(POINT *pt)
{
    Window r, c;
    int rx, ry, wx, wy;
    unsigned mask;
    if (!dpy || !pt || !XQueryPointer(dpy, root, &r, &c, &rx, &ry, &wx, &wy, &mask)) return 0;
    pt->x = rx; pt->y = ry;
    return 1;
}

short GetAsyncKeyState(int vk)
{
    Window r, c;
    int rx, ry, wx, wy;
    unsigned mask = 0;
    unsigned need = vk == VK_LBUTTON ? Button1Mask : vk == VK_RBUTTON ? Button3Mask : 0;
    if (!dpy || !need || !XQueryPointer(dpy, root, &r, &c, &rx, &ry, &wx, &wy, &mask)) return 0;
    return (mask & need) ? (short)0x8000 : 0;
}

BOOL ReleaseCapture(void)
{
    if (!dpy) return 0;
    XUngrabPointer(dpy, CurrentTime);
    XFlush(dpy);
    return 1;
}

BOOL SetWindowPos(void *hwnd, intptr_t after, int x, int y, int cx, int cy, unsigned flags)
{
    if (!dpy || !hwnd) return 0;
    quiet_on();
    Window top = top_of((Window)(uintptr_t)hwnd);
    XWindowChanges ch;
    unsigned mask = 0;
    if (!(flags & SWP_NOMOVE)) { ch.x = x; ch.y = y; mask |= CWX | CWY; }
    if (!(flags & SWP_NOSIZE) && cx > 0 && cy > 0) { ch.width = cx; ch.height = cy; mask |= CWWidth | CWHeight; }
    if (!(flags & SWP_NOZORDER) && (after == HWND_TOPMOST || after == HWND_TOP)) { ch.stack_mode = Above; mask |= CWStackMode; }
    if (top && mask) XConfigureWindow(dpy, top, mask, &ch);
    quiet_off();
    return top != None;
}

int GetWindowLong(void *hwnd, int index)
{
    Win *w = win_of((Window)(uintptr_t)hwnd, 0);
    return index == GWL_EXSTYLE && w ? w->exstyle : 0;
}

int SetWindowLong(void *hwnd, int index, int value)
{
    if (!dpy || !hwnd || index != GWL_EXSTYLE) return 0;
    Win *w = win_of((Window)(uintptr_t)hwnd, 1);
    int old = w->exstyle;
    w->exstyle = value;
    if (have_shape && ((old ^ value) & WS_EX_TRANSPARENT))
    {
        /* A click-through window has an empty input shape; clearing the shape restores input. */
        quiet_on();
        Window top = top_of(w->id);
        if (top && (value & WS_EX_TRANSPARENT))
            XShapeCombineRectangles(dpy, top, ShapeInput, 0, 0, NULL, 0, ShapeSet, Unsorted);
        else if (top)
            XShapeCombineMask(dpy, top, ShapeInput, 0, 0, None, ShapeSet);
        quiet_off();
    }
    return old;
}

BOOL SetWindowDisplayAffinity(void *hwnd, unsigned affinity)
{
    if (!dpy || !hwnd) return 0;
    quiet_on();
    Window top = top_of((Window)(uintptr_t)hwnd);
    quiet_off();
    if (!top) return 0;
    win_of(top, 1)->excluded = affinity == WDA_EXCLUDEFROMCAPTURE;
    return 1;
}

intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    if (!dpy || !hwnd || msg != WM_NCLBUTTONDOWN || wparam != HTCAPTION) return 0;
    /* The caption move loop: the top-level follows the pointer until button 1 is released. */
    quiet_on();
    Window top = top_of((Window)(uintptr_t)hwnd), r, c;
    XWindowAttributes wa;
    int px0, py0, px, py, wx, wy, lastx, lasty;
    unsigned mask;
    if (top && XGetWindowAttributes(dpy, top, &wa)
        && XQueryPointer(dpy, root, &r, &c, &px0, &py0, &wx, &wy, &mask))
    {
        lastx = wa.x; lasty = wa.y;
        while ((mask & Button1Mask) && XQueryPointer(dpy, root, &r, &c, &px, &py, &wx, &wy, &mask))
        {
            int nx = wa.x + px - px0, ny = wa.y + py - py0;
            if (nx != lastx || ny != lasty)
            {
                XMoveWindow(dpy, top, nx, ny);
                XFlush(dpy);
                lastx = nx; lasty = ny;
            }
            usleep(10000);
        }
    }
    quiet_off();
    return 0;
}

BOOL UpdateLayeredWindow(void *hwnd, void *hdcDst, POINT *pptDst, SIZE *psize, void *hdcSrc,
                         POINT *pptSrc, int crKey, BLENDFUNCTION *pblend, int flags)
{
    DC *src = dc_of(hdcSrc);
    unsigned bw = 0, bh = 0;
    if (!dpy || !hwnd || !src || !src->bitmap) return 0;
    GdipGetImageWidth(src->bitmap, &bw);
    GdipGetImageHeight(src->bitmap, &bh);
    int sx = pptSrc ? pptSrc->x : 0, sy = pptSrc ? pptSrc->y : 0;
    int w = psize ? psize->cx : (int)bw, h = psize ? psize->cy : (int)bh;
    if (sx < 0 || sy < 0 || w <= 0 || h <= 0 || sx + w > (int)bw || sy + h > (int)bh) return 0;

    /* No compositor here: the image is blended over black with its alpha and the constant alpha,
       and the pixels where that alpha comes to 0 are cut out of the top-level's bounding shape, so
       what lies beneath shows there and takes the clicks. */
    GpRect rect = { sx, sy, w, h };
    BitmapData bd;
    memset(&bd, 0, sizeof bd);
    if (GdipBitmapLockBits(src->bitmap, &rect, ImageLockModeRead, PixelFormat32bppARGB, &bd) != 0) return 0;
    uint32_t *pix = malloc((size_t)w * h * 4);
    int mstride = (w + 7) / 8;
    unsigned char *mask = calloc((size_t)mstride * h, 1);
    unsigned sca = pblend ? pblend->SourceConstantAlpha : 255;
    int per_pixel = (flags & ULW_ALPHA) && pblend && (pblend->AlphaFormat & AC_SRC_ALPHA);
    if (!(flags & ULW_ALPHA)) sca = 255;
    for (int yy = 0; yy < h; yy++)
    {
        const uint32_t *row = (const uint32_t *)((const char *)bd.Scan0 + (size_t)yy * bd.Stride);
        for (int xx = 0; xx < w; xx++)
        {
            uint32_t p = row[xx];
            unsigned a = per_pixel ? (p >> 24) * sca / 255 : sca;
            unsigned r = ((p >> 16) & 0xFF) * a / 255, g = ((p >> 8) & 0xFF) * a / 255, b = (p & 0xFF) * a / 255;
            pix[(size_t)yy * w + xx] = 0xFF000000u | r << 16 | g << 8 | b;
            if (a) mask[(size_t)yy * mstride + xx / 8] |= 1 << (xx % 8);
        }
    }
    GdipBitmapUnlockBits(src->bitmap, &bd);

    quiet_on();
    Window win = (Window)(uintptr_t)hwnd, top = top_of(win);
    XWindowAttributes wa, ta;
    Win *rec = win_of(win, 1);
    int ok = top && XGetWindowAttributes(dpy, win, &wa) && XGetWindowAttributes(dpy, top, &ta);
    if (ok)
    {
        /* Windows moves and sizes the window to pptDst/psize. */
        int nx = pptDst ? pptDst->x : ta.x, ny = pptDst ? pptDst->y : ta.y;
        if (nx != ta.x || ny != ta.y || w != ta.width || h != ta.height)
            XMoveResizeWindow(dpy, top, nx, ny, w, h);

        /* The image is the background of an input-less child of the form's window, so the X
           server repaints it itself and clicks still reach Mono's window. */
        XWindowAttributes la;
        if (!rec->layer || !XGetWindowAttributes(dpy, rec->layer, &la))
            rec->layer = XCreateWindow(dpy, win, 0, 0, w, h, 0, CopyFromParent, InputOutput,
                                       CopyFromParent, 0, NULL);
        XImage *img = XCreateImage(dpy, wa.visual, wa.depth, ZPixmap, 0, (char *)pix, w, h, 32, w * 4);
        Pixmap pm = XCreatePixmap(dpy, rec->layer, w, h, wa.depth);
        GC gc = XCreateGC(dpy, pm, 0, NULL);
        XPutImage(dpy, pm, gc, img, 0, 0, 0, 0, w, h);
        XFreeGC(dpy, gc);
        XDestroyImage(img); /* frees pix */
        pix = NULL;
        XSetWindowBackgroundPixmap(dpy, rec->layer, pm);
        XFreePixmap(dpy, pm);
        XMoveResizeWindow(dpy, rec->layer, 0, 0, w, h);
        XMapRaised(dpy, rec->layer);
        XClearWindow(dpy, rec->layer);
        if (have_shape)
        {
            Pixmap bits = XCreateBitmapFromData(dpy, top, (char *)mask, w, h);
            XShapeCombineMask(dpy, top, ShapeBounding, 0, 0, bits, ShapeSet);
            XFreePixmap(dpy, bits);
        }
    }
    quiet_off();
    free(pix);
    free(mask);
    return ok;
}

/* ================= gdi32 ================= */

void *CreateCompatibleDC(void *hdc)
{
    DC *dc = calloc(1, sizeof *dc);
    dc->magic = DC_MAGIC;
    dc->kind = DC_MEMORY;
    return dc;
}

BOOL DeleteDC(void *hdc)
{
    DC *dc = dc_of(hdc);
    if (!dc || dc->kind != DC_MEMORY) return 0;
    dc->magic = 0;
    free(dc);
    return 1;
}

void *SelectObject(void *hdc, void *obj)
{
    DC *dc = dc_of(hdc);
    if (!dc || dc->kind != DC_MEMORY) return NULL;
    void *old = dc->bitmap;
    dc->bitmap = obj;
    return old;
}

BOOL DeleteObject(void *obj)
{
    return obj && GdipDisposeImage(obj) == 0;
}

void *CreateCompatibleBitmap(void *hdc, int w, int h)
{
    void *bmp = NULL;
    if (w <= 0 || h <= 0 || GdipCreateBitmapFromScan0(w, h, 0, PixelFormat32bppARGB, NULL, &bmp) != 0) return NULL;
    return bmp;
}

/* Copies the part of drawable d at (dx,dy) that overlaps the screen rectangle (rx,ry,w,h) into
   out, where d's origin lies at screen (ox,oy); given rects (in d's coordinates), only what lies
   inside them. */
static void put_drawable(uint32_t *out, int rx, int ry, int w, int h, Drawable d, int ox, int oy, int dw, int dh,
                         const XRectangle *rects, int nrects)
{
    int x0 = rx > ox ? rx : ox, y0 = ry > oy ? ry : oy;
    int x1 = rx + w < ox + dw ? rx + w : ox + dw, y1 = ry + h < oy + dh ? ry + h : oy + dh;
    if (x1 <= x0 || y1 <= y0) return;
    XImage *img = XGetImage(dpy, d, x0 - ox, y0 - oy, x1 - x0, y1 - y0, AllPlanes, ZPixmap);
    if (!img) return;
    XRectangle all = { 0, 0, dw, dh };
    if (!rects) { rects = &all; nrects = 1; }
    for (int i = 0; i < nrects; i++)
    {
        int cx0 = ox + rects[i].x > x0 ? ox + rects[i].x : x0, cy0 = oy + rects[i].y > y0 ? oy + rects[i].y : y0;
        int cx1 = ox + rects[i].x + rects[i].width < x1 ? ox + rects[i].x + rects[i].width : x1;
        int cy1 = oy + rects[i].y + rects[i].height < y1 ? oy + rects[i].y + rects[i].height : y1;
        for (int y = cy0; y < cy1; y++)
            for (int x = cx0; x < cx1; x++)
                out[(size_t)(y - ry) * w + (x - rx)] = (uint32_t)XGetPixel(img, x - x0, y - y0) & 0xFFFFFF;
    }
    XDestroyImage(img);
}

/* The screen rectangle as the viewer sees it, minus windows excluded from capture. */
static uint32_t *capture(int rx, int ry, int w, int h)
{
    uint32_t *out = calloc((size_t)w * h, 4);
    quiet_on();
    if (!have_composite)
    {
        put_drawable(out, rx, ry, w, h, root, 0, 0, DisplayWidth(dpy, DefaultScreen(dpy)),
                     DisplayHeight(dpy, DefaultScreen(dpy)), NULL, 0);
        quiet_off();
        return out;
    }

    /* The desktop itself: a bottom-most window whose background is the root's (ParentRelative),
       mapped just long enough to read it. */
    if (!desk)
    {
        XSetWindowAttributes a;
        a.background_pixmap = ParentRelative;
        a.override_redirect = True;
        desk = XCreateWindow(dpy, root, rx, ry, w, h, 0, CopyFromParent, InputOutput, CopyFromParent,
                             CWBackPixmap | CWOverrideRedirect, &a);
    }
    XMoveResizeWindow(dpy, desk, rx, ry, w, h);
    XLowerWindow(dpy, desk);
    XMapWindow(dpy, desk);
    Pixmap pm = XCompositeNameWindowPixmap(dpy, desk);
    put_drawable(out, rx, ry, w, h, pm, rx, ry, w, h, NULL, 0);
    XFreePixmap(dpy, pm);
    XUnmapWindow(dpy, desk);

    /* Then every shown top-level from the bottom up, from its own contents inside its bounding
       shape (relative to the window's origin, within its border). */
    Window r, parent, *kids = NULL;
    unsigned n = 0;
    XQueryTree(dpy, root, &r, &parent, &kids, &n);
    for (unsigned i = 0; i < n; i++)
    {
        XWindowAttributes a;
        XRectangle *rects = NULL;
        int nrects = 0, order;
        Win *rec = win_of(kids[i], 0);
        if (kids[i] == desk || (rec && rec->excluded) || !XGetWindowAttributes(dpy, kids[i], &a)
            || a.map_state != IsViewable || a.class != InputOutput)
            continue;
        if (have_shape && !(rects = XShapeGetRectangles(dpy, kids[i], ShapeBounding, &nrects, &order)))
            continue;
        for (int j = 0; j < nrects; j++) { rects[j].x += a.border_width; rects[j].y += a.border_width; }
        pm = XCompositeNameWindowPixmap(dpy, kids[i]);
        put_drawable(out, rx, ry, w, h, pm, a.x, a.y, a.width + 2 * a.border_width, a.height + 2 * a.border_width,
                     rects, nrects);
        XFreePixmap(dpy, pm);
        if (rects) XFree(rects);
    }
    if (kids) XFree(kids);
    quiet_off();
    return out;
}

BOOL BitBlt(void *hdcDest, int x, int y, int w, int h, void *hdcSrc, int sx, int sy, int rop)
{
    DC *dst = dc_of(hdcDest), *src = dc_of(hdcSrc);
    unsigned bw = 0, bh = 0;
    if (!dpy || !dst || !src || dst->kind != DC_MEMORY || !dst->bitmap || src->kind == DC_MEMORY
        || (rop & 0x00FFFFFF) != SRCCOPY)
        return 0;
    if (src->kind == DC_WINDOW)
    {
        Window c;
        quiet_on();
        int ok = XTranslateCoordinates(dpy, src->win, root, sx, sy, &sx, &sy, &c);
        quiet_off();
        if (!ok) return 0;
    }
    /* Only the part that lands inside the destination bitmap is copied. */
    GdipGetImageWidth(dst->bitmap, &bw);
    GdipGetImageHeight(dst->bitmap, &bh);
    if (x < 0) { sx -= x; w += x; x = 0; }
    if (y < 0) { sy -= y; h += y; y = 0; }
    if (x + w > (int)bw) w = (int)bw - x;
    if (y + h > (int)bh) h = (int)bh - y;
    if (w <= 0 || h <= 0) return 1;

    uint32_t *pix = capture(sx, sy, w, h);
    GpRect rect = { x, y, w, h };
    BitmapData bd;
    memset(&bd, 0, sizeof bd);
    int ok = GdipBitmapLockBits(dst->bitmap, &rect, ImageLockModeWrite, PixelFormat32bppARGB, &bd) == 0;
    if (ok)
    {
        for (int yy = 0; yy < h; yy++)
        {
            uint32_t *row = (uint32_t *)((char *)bd.Scan0 + (size_t)yy * bd.Stride);
            for (int xx = 0; xx < w; xx++)
                row[xx] = 0xFF000000u | pix[(size_t)yy * w + xx];
        }
        GdipBitmapUnlockBits(dst->bitmap, &bd);
    }
    free(pix);
    return ok;
}
