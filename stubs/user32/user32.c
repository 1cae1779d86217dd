/* Stand-in for Windows' user32 (window geometry and visibility, window DCs, SendMessage and PostMessage; and gdi32's GetClipBox) under Mono's X11 driver, where a Control's Handle is its X11 client window. */
#include <X11/Xlib.h>
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>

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

/* Sends a message to the window procedure of hWnd and returns its result (Mono's XplatUI.SendMessage). */
intptr_t SendMessage(void *hWnd, unsigned int Msg, uintptr_t wParam, intptr_t lParam)
{
    static void *method;
    void *(*find)(void *, const char *, int) = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*unbox)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_unbox");
    void *k, *exc = NULL, *ret, *args[4] = { &hWnd, &Msg, &wParam, &lParam };
    if (!method && find && (k = swf("XplatUI"))) method = find(k, "SendMessage", 4);
    if (!method || !unbox) return 0;
    ret = invoke(method, NULL, args, &exc);
    return ret && !exc ? *(intptr_t *)unbox(ret) : 0;
}

/* Queues a message for the window procedure of hWnd and returns at once (Mono's XplatUI.PostMessage). */
int PostMessage(void *hWnd, unsigned int Msg, int wParam, intptr_t lParam)
{
    static void *method;
    void *(*find)(void *, const char *, int) = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*unbox)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_unbox");
    intptr_t w = wParam;
    void *k, *exc = NULL, *ret, *args[4] = { &hWnd, &Msg, &w, &lParam };
    if (!method && find && (k = swf("XplatUI"))) method = find(k, "PostMessage", 4);
    if (!method || !unbox) return 0;
    ret = invoke(method, NULL, args, &exc);
    return ret && !exc ? *(unsigned char *)unbox(ret) : 0;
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

/* A window's device context stands for the window itself here; releasing it frees nothing. */
void *GetWindowDC(void *hWnd) { return hWnd; }
int ReleaseDC(void *hWnd, void *hDC) { (void)hWnd; return hDC != NULL; }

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
