/* Stand-in for user32.dll, the DrawText call Dorvodor.IQ.Graph makes off Windows CE. It draws
 * nothing; with DT_CALCRECT it sizes the rectangle for one line of text in the font selected into
 * the DC (as the gdi32 stand-in keeps it), each character half the font height wide. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

typedef struct { int left, top, right, bottom; } RECT;
#define DT_CALCRECT 0x0400

static int font_height(void *hdc)
{
    static int (*height)(void *);
    Dl_info info;
    if (!height && dladdr((void *)font_height, &info) && info.dli_fname) {
        char path[4096];
        snprintf(path, sizeof path, "%s", info.dli_fname);
        char *slash = strrchr(path, '/');
        snprintf(slash ? slash + 1 : path, sizeof path - (slash ? (size_t)(slash + 1 - path) : 0), "libgdi32.so");
        void *gdi32 = dlopen(path, RTLD_LAZY);
        if (gdi32)
            height = (int (*)(void *))dlsym(gdi32, "gdi32_font_height");
    }
    return height ? height(hdc) : 16;
}

int DrawText(void *hdc, const char *text, int len, RECT *rect, int format)
{
    int h = font_height(hdc);
    if (len < 0)
        len = 0;
    if (rect && (format & DT_CALCRECT)) {
        rect->right = rect->left + len * h / 2;
        rect->bottom = rect->top + h;
    }
    return h;
}
