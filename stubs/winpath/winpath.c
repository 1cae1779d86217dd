/* Stand-in for Windows' path rules under Mono (LD_PRELOAD): '\' becomes '/', a drive "C:\" becomes $WINDRIVE_ROOT/C/. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <limits.h>
#include <ctype.h>
#include <dirent.h>
#include <utime.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <sys/statfs.h>
#include <sys/statvfs.h>

static char root[PATH_MAX];

__attribute__((constructor)) static void winpath_init(void)
{
    const char *r = getenv("WINDRIVE_ROOT");
    if (r && *r) snprintf(root, sizeof root, "%s", r);
    else if (!getcwd(root, sizeof root)) strcpy(root, ".");
}

static int is_drive(const char *p) { return isalpha((unsigned char)p[0]) && p[1] == ':' && (p[2] == '/' || p[2] == '\\' || p[2] == 0); }

/* Returns p itself when it needs no rewriting, else buf holding the rewritten path. */
static const char *fix(const char *p, char *buf)
{
    if (!p) return p;
    const char *d = NULL, *s;
    if (is_drive(p)) d = p;
    /* the last drive starts the path over, as Windows' Path.Combine does with a rooted part ("C:\a\/C:\a\/b" is C:\a\b) */
    for (s = p; (s = strpbrk(s, "/\\")) != NULL; s++)
        if (is_drive(s + 1)) d = s + 1;
    if (!d && !strchr(p, '\\')) return p;
    size_t n = 0;
    if (d) { n = (size_t)snprintf(buf, PATH_MAX, "%s/%c", root, toupper((unsigned char)d[0])); p = d + 2; }
    size_t seg = n;   /* start of the current name: Windows drops trailing dots and spaces of a name ("Documents." is "Documents") */
    for (;; p++) {
        if (!*p || *p == '/' || *p == '\\' || n >= PATH_MAX - 1) {
            int dots = n - seg <= 2 && strspn(buf + seg, ".") == n - seg;
            while (!dots && n > seg && (buf[n - 1] == '.' || buf[n - 1] == ' ')) n--;
            if (!*p || n >= PATH_MAX - 1) break;
            buf[n++] = '/';
            seg = n;
        } else buf[n++] = *p;
    }
    buf[n] = 0;
    return buf;
}

#define REAL(name) static __typeof__(name) *real; if (!real) real = (__typeof__(name) *)dlsym(RTLD_NEXT, #name)
#define WRAP1(ret, name, T1) ret name(const char *p, T1 a) { REAL(name); char b[PATH_MAX]; return real(fix(p, b), a); }
#define WRAP0(ret, name) ret name(const char *p) { REAL(name); char b[PATH_MAX]; return real(fix(p, b)); }
#define WRAPPP(ret, name) ret name(const char *p, const char *q) { REAL(name); char b[PATH_MAX], c[PATH_MAX]; return real(fix(p, b), fix(q, c)); }

int open(const char *p, int flags, ...)
{
    REAL(open); char b[PATH_MAX]; mode_t m = 0;
    if (flags & (O_CREAT | O_TMPFILE)) { va_list ap; va_start(ap, flags); m = va_arg(ap, mode_t); va_end(ap); }
    return real(fix(p, b), flags, m);
}
int open64(const char *p, int flags, ...)
{
    REAL(open64); char b[PATH_MAX]; mode_t m = 0;
    if (flags & (O_CREAT | O_TMPFILE)) { va_list ap; va_start(ap, flags); m = va_arg(ap, mode_t); va_end(ap); }
    return real(fix(p, b), flags, m);
}

WRAP1(FILE *, fopen, const char *)
WRAP1(FILE *, fopen64, const char *)
WRAP1(int, stat, struct stat *)
WRAP1(int, lstat, struct stat *)
WRAP1(int, stat64, struct stat64 *)
WRAP1(int, lstat64, struct stat64 *)
WRAP0(DIR *, opendir)
WRAP0(int, unlink)
WRAP0(int, rmdir)
WRAP0(int, chdir)
WRAP0(int, remove)
WRAPPP(int, link)
WRAPPP(int, rename)
WRAPPP(int, symlink)
WRAP1(int, chmod, mode_t)
WRAP1(int, access, int)
WRAP1(int, utime, const struct utimbuf *)
WRAP1(char *, realpath, char *)
WRAP1(int, statfs, struct statfs *)
WRAP1(int, statvfs, struct statvfs *)

int utimes(const char *p, const struct timeval t[2]) { REAL(utimes); char b[PATH_MAX]; return real(fix(p, b), t); }
ssize_t readlink(const char *p, char *out, size_t n) { REAL(readlink); char b[PATH_MAX]; return real(fix(p, b), out, n); }

int __xstat(int v, const char *p, struct stat *s) { REAL(__xstat); char b[PATH_MAX]; return real(v, fix(p, b), s); }
int __lxstat(int v, const char *p, struct stat *s) { REAL(__lxstat); char b[PATH_MAX]; return real(v, fix(p, b), s); }
int __xstat64(int v, const char *p, struct stat64 *s) { REAL(__xstat64); char b[PATH_MAX]; return real(v, fix(p, b), s); }
int __lxstat64(int v, const char *p, struct stat64 *s) { REAL(__lxstat64); char b[PATH_MAX]; return real(v, fix(p, b), s); }

/* mkdir of a rewritten path also creates its missing parents. */
int mkdir(const char *p, mode_t m)
{
    REAL(mkdir); char b[PATH_MAX]; const char *f = fix(p, b);
    if (f == p) return real(p, m);
    for (char *s = b + 1; (s = strchr(s, '/')) != NULL; s++) { *s = 0; real(b, 0777); *s = '/'; }
    return real(b, m);
}
