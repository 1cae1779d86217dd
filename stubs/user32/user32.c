/* Stand-in for Windows' user32 (window geometry) under Mono's X11 driver, where a Control's Handle is its X11 client window. */
#include <X11/Xlib.h>
#include <dlfcn.h>
#include <pthread.h>

typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

static Display *dpy;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int failed;

/* A window that is gone or was never one makes the call fail, as a bad HWND does, instead of ending the process. */
static int on_error(Display *d, XErrorEvent *e) { (void)d; (void)e; failed = 1; return 0; }

/* Mono's own X connection (XplatUIX11.DisplayHandle), read through Mono's embedding API. Its
   moves and resizes wait in its buffer; syncing it makes them seen here, as Win32 calls are. */
static Display *mono_display(void)
{
    static Display *md;
    void *(*root)(void), *(*image)(const char *), *(*klass)(void *, const char *, const char *);
    void *(*field)(void *, const char *), *(*vtable)(void *, void *);
    void (*get)(void *, void *, void *);
    void *img, *k, *f;
    if (md) return md;
    root = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_get_root_domain");
    image = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
    klass = (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
    field = (void *(*)(void *, const char *))dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    vtable = (void *(*)(void *, void *))dlsym(RTLD_DEFAULT, "mono_class_vtable");
    get = (void (*)(void *, void *, void *))dlsym(RTLD_DEFAULT, "mono_field_static_get_value");
    if (!root || !image || !klass || !field || !vtable || !get) return NULL;
    if (!(img = image("System.Windows.Forms")) || !(k = klass(img, "System.Windows.Forms", "XplatUIX11"))) return NULL;
    if ((f = field(k, "DisplayHandle"))) get(vtable(root(), k), f, &md);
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
