/* Stand-in for Windows' user32 (window geometry and visibility, window and screen DCs, SendMessage, PostMessage, the
   foreground window, DPI awareness; and gdi32's GetClipBox, GetDeviceCaps, CreateDC and BitBlt) under Mono's X11
   driver, where a Control's Handle is its X11 client window. */
#include <X11/Xlib.h>
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <string.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

static Display *dpy;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int failed;

/* A window that is gone or was never one makes the call fail, as a bad HWND does, instead of ending the process. */
static int on_error(Display *d, XErrorEvent *e) { (void)d; (void)e; failed = 1; return 0; }

/* Mono's Windows Forms driver, reached through Mono's embedding API: its classes hold the
   messages and the X connection that a Win32 call acts on. */
static void *(*root)(void), *(*klass)(void *, const char *, const char *), *(*invoke)(void *, void *, void **, void **);
static void *swf(const char *name)
{
    void *(*image)(const char *) = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *img;
    root = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_get_root_domain");
    klass = (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
    invoke = (void *(*)(void *, void *, void **, void **))dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    if (!image || !root || !klass || !invoke || !(img = image("System.Windows.Forms"))) return NULL;
    return klass(img, "System.Windows.Forms", name);
}

/* Mono's own X connection (XplatUIX11.DisplayHandle). Its moves and resizes wait in its buffer;
   syncing it makes them seen here, as Win32 calls are. */
static Display *mono_display(void)
{
    static Display *md;
    void *(*field)(void *, const char *) = (void *(*)(void *, const char *))dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void *(*vtable)(void *, void *) = (void *(*)(void *, void *))dlsym(RTLD_DEFAULT, "mono_class_vtable");
    void (*get)(void *, void *, void *) = (void (*)(void *, void *, void *))dlsym(RTLD_DEFAULT, "mono_field_static_get_value");
    void *k, *f;
    if (md) return md;
    if (!field || !vtable || !get || !(k = swf("XplatUIX11")) || !(f = field(k, "DisplayHandle"))) return NULL;
    get(vtable(root(), k), f, &md);
    return md;
}

static Display *begin(int (**old)(Display *, XErrorEvent *))
{
    Display *md = mono_display();
    if (md) XSync(md, False);
    pthread_mutex_lock(&lock);
    if (!dpy) dpy = XOpenDisplay(NULL);
    if (!dpy) { pthread_mutex_unlock(&lock); return NULL; }
    failed = 0;
    *old = XSetErrorHandler(on_error);
    return dpy;
}

static int end(int ok, int (*old)(Display *, XErrorEvent *))
{
    XSync(dpy, False);
    XSetErrorHandler(old);
    ok = ok && !failed;
    pthread_mutex_unlock(&lock);
    return ok;
}

/* Client coordinates of hWnd to screen coordinates. */
int ClientToScreen(void *hWnd, POINT *lpPoint)
{
    int (*old)(Display *, XErrorEvent *);
    Display *d = begin(&old);
    int x, y, ok;
    Window child;
    if (!d || !hWnd || !lpPoint) return d ? end(0, old) : 0;
    ok = XTranslateCoordinates(d, (Window)hWnd, DefaultRootWindow(d), lpPoint->x, lpPoint->y, &x, &y, &child);
    if (end(ok, old)) { lpPoint->x = x; lpPoint->y = y; return 1; }
    return 0;
}

/* Screen coordinates of a window. */
static int screen_rect(Display *d, Window w, RECT *r)
{
    XWindowAttributes a;
    Window child;
    int x, y;
    if (!XGetWindowAttributes(d, w, &a)) return 0;
    if (!XTranslateCoordinates(d, w, a.root, -a.border_width, -a.border_width, &x, &y, &child)) return 0;
    r->left = x;
    r->top = y;
    r->right = x + a.width + 2 * a.border_width;
    r->bottom = y + a.height + 2 * a.border_width;
    return 1;
}

/* The window's outer rectangle in screen coordinates, border included: Mono keeps a control's
   border and caption in the parent X window of the client window that Handle names. */
int GetWindowRect(void *hWnd, RECT *lpRect)
{
    int (*old)(Display *, XErrorEvent *);
    Display *d = begin(&old);
    Window root, parent, *children = NULL, w = (Window)hWnd;
    unsigned int n;
    RECT r;
    int ok;
    if (!d || !hWnd || !lpRect) return d ? end(0, old) : 0;
    ok = XQueryTree(d, w, &root, &parent, &children, &n);
    if (children) XFree(children);
    if (ok && parent != root) w = parent;
    ok = ok && screen_rect(d, w, &r);
    if (end(ok, old)) { *lpRect = r; return 1; }
    return 0;
}

/* Calls the static method name (n arguments) of Mono's XplatUI, the driver's entry point; its boxed result, NULL on failure. */
static void *xplatui(void **method, const char *name, int n, void **args)
{
    void *(*find)(void *, const char *, int) = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *k, *exc = NULL, *ret;
    if (!*method && find && (k = swf("XplatUI"))) *method = find(k, name, n);
    if (!*method) return NULL;
    ret = invoke(*method, NULL, args, &exc);
    return exc ? NULL : ret;
}

static void *unboxed(void *boxed)
{
    void *(*unbox)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_unbox");
    return boxed && unbox ? unbox(boxed) : NULL;
}

/* Sends a message to the window procedure of hWnd and returns its result (Mono's XplatUI.SendMessage). */
intptr_t SendMessage(void *hWnd, unsigned int Msg, uintptr_t wParam, intptr_t lParam)
{
    static void *method;
    void *args[4] = { &hWnd, &Msg, &wParam, &lParam }, *ret = unboxed(xplatui(&method, "SendMessage", 4, args));
    return ret ? *(intptr_t *)ret : 0;
}

/* Puts a message in the queue of hWnd's thread and returns at once (Mono's XplatUI.PostMessage); lParam is handed on as given. */
int PostMessage(void *hWnd, unsigned int Msg, int wParam, intptr_t lParam)
{
    static void *method;
    intptr_t w = wParam;
    void *args[4] = { &hWnd, &Msg, &w, &lParam }, *ret = unboxed(xplatui(&method, "PostMessage", 4, args));
    return ret ? *(unsigned char *)ret : 0;
}

/* The window the user works in: the driver's active window (Mono's XplatUI.GetActive). */
void *GetForegroundWindow(void)
{
    static void *method;
    void *ret = unboxed(xplatui(&method, "GetActive", 0, NULL));
    return ret ? *(void **)ret : NULL;
}

/* Whether the window and all its parents are shown. */
int IsWindowVisible(void *hWnd)
{
    int (*old)(Display *, XErrorEvent *);
    Display *d = begin(&old);
    XWindowAttributes a;
    int ok;
    if (!d || !hWnd) return d ? end(0, old) : 0;
    ok = XGetWindowAttributes(d, (Window)hWnd, &a) && a.map_state == IsViewable;
    return end(ok, old);
}

/* A window's device context stands for the window itself here, the screen's (hWnd NULL) for the root window;
   releasing it frees nothing. */
void *GetWindowDC(void *hWnd) { return hWnd; }
void *GetDC(void *hWnd)
{
    int (*old)(Display *, XErrorEvent *);
    Display *d = hWnd ? NULL : begin(&old);
    Window root = d ? DefaultRootWindow(d) : 0;
    if (d) end(1, old);
    return hWnd ? hWnd : (void *)root;
}
int ReleaseDC(void *hWnd, void *hDC) { (void)hWnd; return hDC != NULL; }

/* The process is DPI aware: X11 scales no window to a virtual DPI, so there is nothing to change. */
int SetProcessDPIAware(void) { return 1; }

/* gdi32's GetDeviceCaps (mapped by Veltetec.exe.config) of the screen: its size in pixels (HORZRES 8, VERTRES 10, and
   the same as DESKTOPHORZRES 118 / DESKTOPVERTRES 117, as X11 scales nothing) and its pixels per inch (LOGPIXELSX 88,
   LOGPIXELSY 90); 0 for what it is not asked here. */
int GetDeviceCaps(void *hdc, int index)
{
    int (*old)(Display *, XErrorEvent *);
    Display *d = begin(&old);
    int s, v = 0;
    (void)hdc;
    if (!d) return 0;
    s = DefaultScreen(d);
    if (index == 8 || index == 118) v = DisplayWidth(d, s);
    if (index == 10 || index == 117) v = DisplayHeight(d, s);
    if (index == 88) v = (int)(DisplayWidth(d, s) * 25.4 / DisplayWidthMM(d, s) + 0.5);
    if (index == 90) v = (int)(DisplayHeight(d, s) * 25.4 / DisplayHeightMM(d, s) + 0.5);
    end(1, old);
    return v;
}

/* Under Mono a device context (what Graphics.GetHdc hands out, and Graphics.FromHdc takes) is a GDI+ Graphics of
   libgdiplus, which draws through a cairo context, its second member. */
typedef struct { int backend; void *ct; } GpGraphics;
static void *lib(const char *name, const char *symbol)
{
    void *h = dlopen(name, RTLD_LAZY | RTLD_NOLOAD);
    return h ? dlsym(h, symbol) : NULL;
}
#define CAIRO(ret, name, args) ret (*name) args = (ret (*) args)lib("libcairo.so.2", "cairo_" #name)

/* gdi32's CreateDC (mapped by Veltetec.exe.config): the "DISPLAY" driver's DC, a Graphics of the whole screen (the
   root window, on a connection of its own). */
void *CreateDC(const char *driver, const char *device, const char *output, const void *init)
{
    static Display *screen;
    int (*create)(Window, Display *, void **) = (int (*)(Window, Display *, void **))lib("libgdiplus.so.0", "GdipCreateFromXDrawable_linux");
    void *g = NULL;
    (void)device; (void)output; (void)init;
    if (!driver || strcmp(driver, "DISPLAY") || !create) return NULL;
    pthread_mutex_lock(&lock);
    if (!screen) screen = XOpenDisplay(NULL);
    if (screen && create(DefaultRootWindow(screen), screen, &g) != 0) g = NULL;
    pthread_mutex_unlock(&lock);
    return g;
}

/* gdi32's BitBlt (mapped by Veltetec.exe.config): copies a rectangle of the source DC's pixels (a window, the screen
   or a picture) onto the destination's, at device coordinates; the program asks only for plain copies (SRCCOPY,
   with CAPTUREBLT: X11 has no layered windows to leave out). */
int BitBlt(void *hdcDest, int x, int y, int width, int height, void *hdcSrc, int xSrc, int ySrc, unsigned int rop)
{
    CAIRO(void *, get_target, (void *));
    CAIRO(void, save, (void *));
    CAIRO(void, identity_matrix, (void *));
    CAIRO(void, reset_clip, (void *));
    CAIRO(void, set_operator, (void *, int));
    CAIRO(void, set_source_surface, (void *, void *, double, double));
    CAIRO(void, rectangle, (void *, double, double, double, double));
    CAIRO(void, fill, (void *));
    CAIRO(void, restore, (void *));
    void *dst = hdcDest ? ((GpGraphics *)hdcDest)->ct : NULL, *src = hdcSrc ? ((GpGraphics *)hdcSrc)->ct : NULL;
    if ((rop & 0xFFFFFF) != 0xCC0020 || !dst || !src || !get_target || !save || !identity_matrix || !reset_clip || !set_operator
        || !set_source_surface || !rectangle || !fill || !restore) return 0;
    save(dst);
    identity_matrix(dst);
    reset_clip(dst);
    set_operator(dst, 1 /* CAIRO_OPERATOR_SOURCE */);
    set_source_surface(dst, get_target(src), x - xSrc, y - ySrc);
    rectangle(dst, x, y, width, height);
    fill(dst);
    restore(dst);
    return 1;
}

/* gdi32's GetClipBox for a window's DC (mapped here by Veltetec.exe.config): the window's own
   area while it is shown (SIMPLEREGION), none while it is not (NULLREGION). */
int GetClipBox(void *hdc, RECT *lpRect)
{
    int (*old)(Display *, XErrorEvent *);
    Display *d = begin(&old);
    XWindowAttributes a;
    int ok;
    if (!d || !hdc || !lpRect) return d ? end(0, old) : 0;
    ok = XGetWindowAttributes(d, (Window)hdc, &a);
    if (!end(ok, old)) return 0;
    lpRect->left = lpRect->top = 0;
    lpRect->right = a.map_state == IsViewable ? a.width : 0;
    lpRect->bottom = a.map_state == IsViewable ? a.height : 0;
    return a.map_state == IsViewable ? 2 : 1;
}
