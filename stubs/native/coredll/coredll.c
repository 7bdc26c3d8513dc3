/* Stand-in for coredll.dll, the Windows CE core OS library: the window, GDI, shell, SIP, power and
 * waveOut calls the managed code imports. Answers as a CE device would, keeping what is set (window
 * longs, SIP auto-deploy state, device power states, wave-out volume) in memory; a reset request
 * ends the process, as the device's reboot would. Strings arrive as Mono marshals them: char*
 * (UTF-8) by default, UTF-16 where the import says CharSet.Unicode. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <pthread.h>

typedef uint32_t DWORD;
typedef struct { int left, top, right, bottom; } RECT;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* ---- window longs ---- */
#define MAX_LONGS 256
static struct { void *hwnd; int index; int value; } longs[MAX_LONGS];
static int nlongs;

static int find_long(void *hwnd, int index)
{
    for (int i = 0; i < nlongs; i++)
        if (longs[i].hwnd == hwnd && longs[i].index == index)
            return i;
    return -1;
}

int GetWindowLong(void *hWnd, int nIndex)
{
    pthread_mutex_lock(&lock);
    int i = find_long(hWnd, nIndex);
    int v = i < 0 ? 0 : longs[i].value;
    pthread_mutex_unlock(&lock);
    return v;
}

int SetWindowLong(void *hWnd, int nIndex, int dwNewLong)
{
    pthread_mutex_lock(&lock);
    int i = find_long(hWnd, nIndex), old = 0;
    if (i < 0 && nlongs < MAX_LONGS) {
        i = nlongs++;
        longs[i].hwnd = hWnd;
        longs[i].index = nIndex;
    }
    if (i >= 0) {
        old = longs[i].value;
        longs[i].value = dwNewLong;
    }
    pthread_mutex_unlock(&lock);
    return old;
}

/* Windows here are not kept in a tree: no window has a related window. */
void *GetWindow(void *hWnd, int uCmd) { return 0; }

void *SetWindowPos(void *hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags)
{
    return (void *)1;
}

/* ---- soft input panel ---- */
static int sip_auto_deploy; /* SIP_AUTODEPLOY_STATE: INHERIT */

int SHSipGetAutoDeploy(void *hWnd, int *st)
{
    if (st)
        *st = sip_auto_deploy;
    return 0;
}

int SHSipSetAutoDeploy(void *hWnd, int st)
{
    sip_auto_deploy = st;
    return 0;
}

/* ---- GDI: handles are tokens, the last value set is returned as the previous one ---- */
static intptr_t next_gdi_handle = 0x1000;
static void *selected;
static int text_color, bk_color = 0xFFFFFF, bk_mode = 2;

void *CreateFontIndirect(const void *lplf)
{
    if (!lplf)
        return 0;
    pthread_mutex_lock(&lock);
    void *h = (void *)(next_gdi_handle += 4);
    pthread_mutex_unlock(&lock);
    return h;
}

void *DeleteObject(void *hObject) { return (void *)(intptr_t)(hObject != 0); }

void *SelectObject(void *hDC, void *hObject)
{
    void *old = selected;
    selected = hObject;
    return old;
}

int SetTextColor(void *hDC, int c) { int o = text_color; text_color = c; return o; }
int SetBkColor(void *hDC, int c) { int o = bk_color; bk_color = c; return o; }
int SetBkMode(void *hDC, int m) { int o = bk_mode; bk_mode = m; return o; }

#define DT_CENTER 0x1
#define DT_RIGHT 0x2
#define DT_VCENTER 0x4
#define DT_BOTTOM 0x8
#define DT_SINGLELINE 0x20
#define DT_CALCRECT 0x400
#define CHAR_W 7
#define LINE_H 16

/* No glyphs are rendered; the text is measured with a fixed cell (the system font's average size)
 * and, with DT_CALCRECT, the rectangle is set to the measured size. Returns the text height. */
int DrawText(void *hDC, const char *text, int nLen, RECT *rect, int uFormat)
{
    if (!text || !rect)
        return 0;
    int len = nLen < 0 ? (int)strlen(text) : nLen, lines = 1, col = 0, widest = 0;
    for (int i = 0; i < len; i++) {
        if ((text[i] & 0xC0) == 0x80)
            continue;
        if (text[i] == '\n' && !(uFormat & DT_SINGLELINE)) {
            lines++;
            col = 0;
            continue;
        }
        if (++col > widest)
            widest = col;
    }
    int h = lines * LINE_H;
    if (uFormat & DT_CALCRECT) {
        rect->right = rect->left + widest * CHAR_W;
        rect->bottom = rect->top + h;
    }
    return h;
}

/* ---- shell ---- */
#define SHGFI_ICON 0x100
#define SHGFI_DISPLAYNAME 0x200
#define SHGFI_TYPENAME 0x400
#define FILE_ATTRIBUTE_DIRECTORY 0x10

typedef struct {
    void *hIcon;
    int iIcon;
    DWORD dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

/* An HICON under Mono's System.Drawing is a libgdiplus image: icons are blank 32x32 bitmaps. */
typedef int (*create_scan0_fn)(int, int, int, int, void *, void **);
typedef int (*dispose_fn)(void *);

static void *gdiplus(const char *name)
{
    static void *lib;
    if (!lib)
        lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
    if (!lib)
        lib = dlopen("libgdiplus.so", RTLD_LAZY);
    return lib ? dlsym(lib, name) : 0;
}

static void *blank_icon(void)
{
    create_scan0_fn create = (create_scan0_fn)gdiplus("GdipCreateBitmapFromScan0");
    void *bmp = 0;
    if (create && create(32, 32, 0, 0x26200A /* PixelFormat32bppARGB */, 0, &bmp) != 0)
        bmp = 0;
    return bmp;
}

void *SHGetFileInfo(const char *pszPath, DWORD dwFileAttributes, SHFILEINFO *psfi, DWORD cbFileInfo, DWORD uFlags)
{
    if (!pszPath || !psfi || cbFileInfo < sizeof(SHFILEINFO))
        return 0;
    const char *name = pszPath, *p;
    for (p = pszPath; *p; p++)
        if ((*p == '\\' || *p == '/') && p[1])
            name = p + 1;
    int isdir = (dwFileAttributes & FILE_ATTRIBUTE_DIRECTORY) || (p > pszPath && (p[-1] == '\\' || p[-1] == '/'));
    memset(psfi, 0, sizeof(SHFILEINFO));
    psfi->iIcon = isdir ? 1 : 0;
    psfi->dwAttributes = isdir ? FILE_ATTRIBUTE_DIRECTORY : 0;
    if (uFlags & SHGFI_DISPLAYNAME) {
        strncpy(psfi->szDisplayName, name, sizeof(psfi->szDisplayName) - 1);
        char *slash = strpbrk(psfi->szDisplayName, "\\/");
        if (slash)
            *slash = 0;
    }
    if (uFlags & SHGFI_TYPENAME)
        strcpy(psfi->szTypeName, isdir ? "Folder" : "File");
    if (uFlags & SHGFI_ICON) {
        psfi->hIcon = blank_icon();
        if (!psfi->hIcon)
            return 0;
    }
    return (void *)1;
}

int DestroyIcon(void *hIcon)
{
    dispose_fn dispose = (dispose_fn)gdiplus("GdipDisposeImage");
    if (!hIcon)
        return 0;
    if (dispose)
        dispose(hIcon);
    return 1;
}

/* ---- power ---- */
#define MAX_DEVICES 32
static struct { char name[64]; int state; } devices[MAX_DEVICES];
static int ndevices;

void SetCleanRebootFlag(void) {}

/* A reset request ends the process as the device's reboot does, after flushing its output; a
 * suspend request is accepted and this stand-in keeps running. */
#define POWER_STATE_RESET 0x00800000
DWORD SetSystemPowerState(const uint16_t *psState, DWORD StateFlags, DWORD Options)
{
    if (StateFlags & POWER_STATE_RESET) {
        fflush(NULL);
        _exit(0);
    }
    return 0;
}

void SystemIdleTimerReset(void) {}

DWORD SetDevicePower(const char *pvDevice, DWORD dwDeviceFlags, int dwState)
{
    if (!pvDevice)
        return 87; /* ERROR_INVALID_PARAMETER */
    pthread_mutex_lock(&lock);
    int i;
    for (i = 0; i < ndevices && strcmp(devices[i].name, pvDevice); i++)
        ;
    if (i == ndevices && ndevices < MAX_DEVICES) {
        strncpy(devices[i].name, pvDevice, sizeof(devices[i].name) - 1);
        ndevices++;
    }
    if (i < MAX_DEVICES)
        devices[i].state = dwState;
    pthread_mutex_unlock(&lock);
    return 0;
}

/* Devices never set are at full power (D0). */
DWORD GetDevicePower(const char *pvDevice, DWORD dwDeviceFlags, int *pdwState)
{
    if (!pvDevice || !pdwState)
        return 87;
    pthread_mutex_lock(&lock);
    int state = 0;
    for (int i = 0; i < ndevices; i++)
        if (!strcmp(devices[i].name, pvDevice))
            state = devices[i].state;
    pthread_mutex_unlock(&lock);
    *pdwState = state;
    return 0;
}

/* ---- wave out: one device, volume kept in memory (low word left, high word right) ---- */
static uint32_t wave_volume = 0xFFFFFFFF;

int waveOutGetVolume(void *device, int32_t *volume)
{
    if (!volume)
        return 11; /* MMSYSERR_INVALPARAM */
    *volume = (int32_t)wave_volume;
    return 0;
}

int waveOutSetVolume(void *device, int32_t volume)
{
    wave_volume = (uint32_t)volume;
    return 0;
}
