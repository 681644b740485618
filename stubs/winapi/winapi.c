/* Stand-in for the Windows DLLs the client and the upgrade UI call (shell32, user32, gdi32,
 * kernel32, netapi32, advapi32, mpr, wintrust, WebView2Loader), for mono on Linux: the dllmap
 * lines of each program's App.config send those DLLs here. Each function answers from this
 * machine: a Linux host joined to no Windows domain, with no desktop shell, no Windows trust
 * store and no WebView2 runtime. Strings: LPWStr/Unicode arguments arrive as UTF-16, CharSet.Auto
 * and Ansi ones as UTF-8 (mono on Unix). */
#include <errno.h>
#include <iconv.h>
#include <mono/jit/jit.h>
#include <mono/metadata/debug-helpers.h>
#include <pwd.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

typedef uint16_t WCHAR;

static __thread uint32_t last_error;

static uint32_t win_error(int e)
{
    /* ERROR_FILE_NOT_FOUND, ERROR_PATH_NOT_FOUND, ERROR_ACCESS_DENIED, ERROR_GEN_FAILURE */
    return e == ENOENT ? 2 : e == ENOTDIR ? 3 : e == EACCES ? 5 : 31;
}

/* UTF-8 to UTF-16 into out (room for n units with the terminator); returns the units written. */
static size_t utf16(const char *s, WCHAR *out, size_t n)
{
    iconv_t cd = iconv_open("UTF-16LE", "UTF-8");
    char *in = (char *)s, *o = (char *)out;
    size_t inlen = strlen(s), outlen = (n - 1) * 2;
    size_t r = iconv(cd, &in, &inlen, &o, &outlen);
    iconv_close(cd);
    n = r == (size_t)-1 ? 0 : (size_t)(o - (char *)out) / 2;
    out[n] = 0;
    return n;
}

/* UTF-16 to a new UTF-8 string. */
static char *utf8(const WCHAR *s)
{
    size_t n = 0;
    while (s[n]) n++;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    char *r = calloc(n * 3 + 1, 1), *in = (char *)s, *o = r;
    size_t inlen = n * 2, outlen = n * 3;
    iconv(cd, &in, &inlen, &o, &outlen);
    iconv_close(cd);
    return r;
}

/* Copies s as UTF-16 at *p, moves *p past it and returns the copy (netapi32 buffers). */
static WCHAR *put(char **p, const char *s)
{
    WCHAR *w = (WCHAR *)*p;
    *p += (utf16(s, w, strlen(s) + 1) + 1) * 2;
    return w;
}

/* kernel32 */
uint32_t GetLastError(void)
{
    return last_error;
}

/* CharSet.Auto: the path arrives as UTF-8. Windows separators are read as '/'. */
uint32_t GetFileAttributes(const char *name)
{
    char *path = strdup(name), *c;
    struct stat st, lst;
    for (c = path; *c; c++)
        if (*c == '\\') *c = '/';
    int r = lstat(path, &lst) == 0 ? 0 : errno, link = r == 0 && S_ISLNK(lst.st_mode);
    if (link) r = stat(path, &st); else st = lst;
    int ro = r == 0 && access(path, W_OK) != 0;
    free(path);
    if (r != 0 && !link) {
        last_error = win_error(r);
        return 0xFFFFFFFF; /* INVALID_FILE_ATTRIBUTES */
    }
    /* READONLY 0x1, DIRECTORY 0x10, NORMAL 0x80, REPARSE_POINT 0x400 */
    uint32_t a = (ro ? 0x1 : 0) | (r == 0 && S_ISDIR(st.st_mode) ? 0x10 : 0) | (link ? 0x400 : 0);
    return a ? a : 0x80;
}

/* advapi32: the user this process runs as. */
int GetUserName(WCHAR *buf, uint32_t *size)
{
    WCHAR name[256];
    uint32_t n = utf16(getpwuid(geteuid())->pw_name, name, 256) + 1;
    if (n > *size) {
        *size = n;
        last_error = 122; /* ERROR_INSUFFICIENT_BUFFER */
        return 0;
    }
    memcpy(buf, name, n * 2);
    *size = n;
    return 1;
}

/* netapi32: a machine joined to no domain; the logon domain and server are this host. */
typedef struct { WCHAR *username, *logon_domain, *oth_domains, *logon_server; } WKSTA_USER_INFO_1;

typedef struct {
    WCHAR *name, *password;
    uint32_t password_age, priv;
    WCHAR *home_dir, *comment;
    uint32_t flags;
    WCHAR *script_path;
    uint32_t auth_flags;
    WCHAR *full_name, *usr_comment, *parms, *workstations;
    uint32_t last_logon, last_logoff, acct_expires, max_storage, units_per_week;
    uint8_t *logon_hours;
    uint32_t bad_pw_count, num_logons;
    WCHAR *logon_server;
    uint32_t country_code, code_page, user_id, primary_group_id;
    WCHAR *profile, *home_dir_drive;
    uint32_t password_expired;
} USER_INFO_3;

uint32_t NetWkstaUserGetInfo(WCHAR *reserved, uint32_t level, void **buf)
{
    char host[256] = "";
    const char *user = getpwuid(geteuid())->pw_name;
    *buf = NULL;
    if (level != 1) return 124; /* ERROR_INVALID_LEVEL */
    gethostname(host, sizeof host - 1);
    WKSTA_USER_INFO_1 *i = calloc(1, sizeof *i + 2 * (strlen(user) + 2 * strlen(host) + 4));
    char *p = (char *)(i + 1);
    i->username = put(&p, user);
    i->logon_domain = put(&p, host);
    i->oth_domains = put(&p, "");
    i->logon_server = put(&p, host);
    *buf = i;
    return 0;
}

uint32_t NetApiBufferFree(void *buf)
{
    free(buf);
    return 0;
}

uint32_t NetGetDCName(WCHAR *server, WCHAR *domain, void **buf)
{
    *buf = NULL;
    return 2453; /* NERR_DCNotFound */
}

/* Local accounts only: the server must be empty or this host. */
uint32_t NetUserGetInfo(WCHAR *server, WCHAR *user, uint32_t level, void **buf)
{
    char host[256] = "", *s = server ? utf8(server) : strdup(""), *u = utf8(user);
    gethostname(host, sizeof host - 1);
    int local = !*s || !strcasecmp(s + strspn(s, "\\"), host);
    struct passwd *pw = local ? getpwnam(u) : NULL;
    free(s);
    free(u);
    *buf = NULL;
    if (!local) return 53;           /* ERROR_BAD_NETPATH */
    if (level != 3) return 124;      /* ERROR_INVALID_LEVEL */
    if (!pw) return 2221;            /* NERR_UserNotFound */
    char *full = strndup(pw->pw_gecos, strcspn(pw->pw_gecos, ","));
    USER_INFO_3 *i = calloc(1, sizeof *i + 2 * (strlen(pw->pw_name) + strlen(pw->pw_dir) + strlen(full) + 4));
    char *p = (char *)(i + 1);
    i->name = put(&p, pw->pw_name);
    i->home_dir = put(&p, pw->pw_dir);
    i->full_name = put(&p, full);
    i->comment = i->usr_comment = i->parms = i->workstations = i->logon_server = i->profile
        = i->home_dir_drive = i->script_path = i->password = put(&p, "");
    i->priv = pw->pw_uid == 0 ? 2 : 1;   /* USER_PRIV_ADMIN : USER_PRIV_USER */
    i->flags = 0x201;                    /* UF_SCRIPT | UF_NORMAL_ACCOUNT */
    i->acct_expires = 0xFFFFFFFF;        /* TIMEQ_FOREVER */
    i->max_storage = 0xFFFFFFFF;         /* USER_MAXSTORAGE_UNLIMITED */
    i->user_id = pw->pw_uid;
    i->primary_group_id = pw->pw_gid;
    free(full);
    *buf = i;
    return 0;
}

/* mpr: no Windows network provider here. */
uint32_t WNetAddConnection2(void *resource, const char *password, const char *user, uint32_t flags)
{
    return 1222; /* ERROR_NO_NETWORK */
}

/* shell32: there is no taskbar to group the windows under the ID. */
int32_t SetCurrentProcessExplicitAppUserModelID(const WCHAR *id)
{
    return 0;
}

/* gdi32 and user32: mono's windows have no regions or class styles; the calls succeed without
 * effect. A region is a handle that nothing draws. */
static int regions;

int CreateRoundRectRgn(int x1, int y1, int x2, int y2, int w, int h)
{
    return ++regions;
}

int DeleteObject(int obj)
{
    return obj != 0;
}

int SetWindowRgn(void *hwnd, int rgn, int redraw)
{
    return 1;
}

int GetClassLong(void *hwnd, int index)
{
    return 0;
}

int SetClassLong(void *hwnd, int index, int value)
{
    return 0;
}

/* Microsoft.Web.WebView2.WinForms paints through these when no browser is attached. BeginPaint
 * validates the window's update region, which under mono lives in its WinForms (XplatUI): the
 * region is taken and given back with nothing drawn. There is no device context to return. */
static MonoMethod *xplatui(const char *desc)
{
    MonoMethodDesc *d = mono_method_desc_new(desc, 1);
    MonoMethod *m = mono_method_desc_search_in_image(d, mono_image_loaded("System.Windows.Forms"));
    mono_method_desc_free(d);
    return m;
}

void *BeginPaint(void *hwnd, void *paint)
{
    struct { int32_t msg; void *hwnd, *lparam, *wparam, *result; } m = { 15, hwnd }; /* WM_PAINT */
    MonoBoolean client = 1;
    void *start[] = { &m, &hwnd, &client };
    MonoObject *e = mono_runtime_invoke(xplatui("System.Windows.Forms.XplatUI:PaintEventStart("
        "System.Windows.Forms.Message&,intptr,bool)"), NULL, start, NULL);
    void *end[] = { &m, &hwnd, &client, e };
    if (e) mono_runtime_invoke(xplatui("System.Windows.Forms.XplatUI:PaintEventEnd("
        "System.Windows.Forms.Message&,intptr,bool,System.Windows.Forms.PaintEventArgs)"), NULL, end, NULL);
    return NULL;
}

int EndPaint(void *hwnd, void *paint)
{
    return 1;
}

/* wintrust: no Windows trust store here, so a file that exists is trusted; a missing one gets
 * its Windows error as an HRESULT. The path is UTF-16. */
typedef struct { uint32_t size; const WCHAR *path; void *file, *subject; } WINTRUST_FILE_INFO;

/* WINTRUST_DATA up to dwStateAction */
typedef struct {
    uint32_t size;
    void *policy, *sip;
    uint32_t ui, revocation, choice;
    WINTRUST_FILE_INFO *file;
    uint32_t action;
} WINTRUST_DATA;

int32_t WinVerifyTrust(void *hwnd, void *action, WINTRUST_DATA *data)
{
    if (data->action == 2) return 0; /* WTD_STATEACTION_CLOSE */
    struct stat st;
    char *path = utf8(data->file->path);
    int r = stat(path, &st) == 0 ? 0 : errno;
    free(path);
    return r == 0 ? 0 : (int32_t)(0x80070000 | win_error(r));
}

/* WebView2Loader: no WebView2 runtime is installed; Windows answers
 * HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND) then. */
int32_t CreateCoreWebView2EnvironmentWithOptions(const WCHAR *browser, const WCHAR *data, void *options, void *handler)
{
    return (int32_t)0x80070002;
}
