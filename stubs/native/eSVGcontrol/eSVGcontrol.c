/* Stand-in for "eSVG control.dll", the native SVG viewer behind Jalvirix.eSVG. It renders nothing:
 * each control keeps the document it was given, its name, zoom and display flags so that the calls
 * the managed control makes answer, and an export writes a blank (white) PNG of the asked size.
 * Calls on a null or destroyed control do nothing and answer zero. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct CONTROL CONTROL;
typedef struct { CONTROL *control; } WINDOW;
struct CONTROL {
    CONTROL *self;
    WINDOW window;
    void *parent, *eventCallback, *callbackWindow;
    int left, top, right, bottom;
    char *data, *name;
    int length, border, panMode, popup;
    float zoom;
};

static int initialized;

static CONTROL *get(void *ctrl)
{
    CONTROL *c = ctrl;
    return c && c->self == c ? c : NULL;
}

void svg_initialize(int isDebugAllowed) { initialized++; }
void svg_terminate(void) { if (initialized) initialized--; }

void *svg_createControl(void *parent, int left, int top, int right, int bottom)
{
    CONTROL *c = calloc(1, sizeof *c);
    c->self = c;
    c->window.control = c;
    c->parent = parent;
    c->left = left; c->top = top; c->right = right; c->bottom = bottom;
    c->zoom = 1.0f;
    return c;
}

void svg_destroyControl(void *ctrl)
{
    CONTROL *c = get(ctrl);
    if (!c)
        return;
    c->self = NULL;
    free(c->data);
    free(c->name);
    free(c);
}

void svg_setCallback(void *ctrl, void *callback, void *param) { CONTROL *c = get(ctrl); if (c) c->eventCallback = callback; }
void svg_setFunctionCallbackCF(void *ctrl, void *hwnd) { CONTROL *c = get(ctrl); if (c) c->callbackWindow = hwnd; }
void *svg_getWindowHandle(void *ctrl) { CONTROL *c = get(ctrl); return c ? &c->window : NULL; }
void *svg_getControlWindowHandle(void *ctrl) { CONTROL *c = get(ctrl); return c ? c->parent : NULL; }

void *svg_document(void *window)
{
    WINDOW *w = window;
    CONTROL *c = w ? get(w->control) : NULL;
    return c && c->data ? c->data : NULL;
}

static void set_document(CONTROL *c, const void *data, int length, int keepZoom)
{
    free(c->data);
    c->data = malloc(length + 1);
    memcpy(c->data, data, length);
    c->data[length] = 0;
    c->length = length;
    if (!keepZoom)
        c->zoom = 1.0f;
}

void svg_setDocumentDataBin(void *ctrl, const uint8_t *data, int length, int isStatic, int keepZoom)
{
    CONTROL *c = get(ctrl);
    if (c && data && length >= 0)
        set_document(c, data, length, keepZoom);
}

void *svg_setDocumentName(void *ctrl, const char *name, int isStatic)
{
    CONTROL *c = get(ctrl);
    if (!c || !name)
        return NULL;
    free(c->name);
    c->name = strdup(name);
    FILE *f = fopen(name, "rb");
    if (f) {
        char buf[65536];
        int n = (int)fread(buf, 1, sizeof buf, f);
        fclose(f);
        set_document(c, buf, n, 0);
    }
    return c->data;
}

void svg_zoomToViewportAndCenter(void *ctrl) { CONTROL *c = get(ctrl); if (c) c->zoom = 1.0f; }
void svg_getZoomCF10(void *ctrl, float *val) { CONTROL *c = get(ctrl); if (c && val) *val = c->zoom; }
void svg_setZoomCF10(void *ctrl, float *val) { CONTROL *c = get(ctrl); if (c && val && *val > 0) c->zoom = *val; }
void svg_setBorder(void *ctrl, int val) { CONTROL *c = get(ctrl); if (c) c->border = val; }
int svg_getBorder(void *ctrl) { CONTROL *c = get(ctrl); return c ? c->border : 0; }
void svg_setPanMode(void *ctrl, int val) { CONTROL *c = get(ctrl); if (c) c->panMode = val; }
int svg_getPanMode(void *ctrl) { CONTROL *c = get(ctrl); return c ? c->panMode : 0; }
void svg_setPopup(void *ctrl, int val) { CONTROL *c = get(ctrl); if (c) c->popup = val; }
int svg_getPopup(void *ctrl) { CONTROL *c = get(ctrl); return c ? c->popup : 0; }

static uint32_t crc(uint32_t c, const uint8_t *p, size_t n)
{
    c = ~c;
    while (n--) {
        c ^= *p++;
        for (int k = 0; k < 8; k++)
            c = (c >> 1) ^ (0xEDB88320u & -(c & 1));
    }
    return ~c;
}

static void put32(uint8_t *p, uint32_t v) { p[0] = v >> 24; p[1] = v >> 16; p[2] = v >> 8; p[3] = v; }

static void chunk(FILE *f, const char *type, const uint8_t *data, uint32_t n)
{
    uint8_t head[8];
    put32(head, n);
    memcpy(head + 4, type, 4);
    fwrite(head, 1, 8, f);
    fwrite(data, 1, n, f);
    put32(head, crc(crc(0, (const uint8_t *)type, 4), data, n));
    fwrite(head, 1, 4, f);
}

/* A white RGB PNG, its pixels held in stored (uncompressed) deflate blocks. */
int svg_exportRasterImage(void *ctrl, const char *fileName, int options, int left, int top, int right, int bottom, int zoom)
{
    CONTROL *c = get(ctrl);
    int w = right - left, h = bottom - top;
    if (!c || !c->data || !fileName || w <= 0 || h <= 0)
        return 0;
    size_t row = 1 + 3 * (size_t)w, raw = row * h, blocks = (raw + 65534) / 65535;
    uint8_t *pixels = malloc(raw), *z = malloc(2 + raw + 5 * blocks + 4), *q = z;
    for (int y = 0; y < h; y++) {
        pixels[y * row] = 0;
        memset(pixels + y * row + 1, 0xFF, row - 1);
    }
    *q++ = 0x78; *q++ = 0x01;
    uint32_t a = 1, b = 0;
    for (size_t off = 0; off < raw; off += 65535) {
        size_t n = raw - off < 65535 ? raw - off : 65535;
        *q++ = off + n == raw;
        *q++ = n & 0xFF; *q++ = n >> 8; *q++ = ~n & 0xFF; *q++ = (~n >> 8) & 0xFF;
        memcpy(q, pixels + off, n);
        q += n;
    }
    for (size_t i = 0; i < raw; i++) {
        a = (a + pixels[i]) % 65521;
        b = (b + a) % 65521;
    }
    put32(q, (b << 16) | a);
    q += 4;
    FILE *f = fopen(fileName, "wb");
    if (f) {
        uint8_t ihdr[13] = {0};
        put32(ihdr, w);
        put32(ihdr + 4, h);
        ihdr[8] = 8;
        ihdr[9] = 2;
        fwrite("\x89PNG\r\n\x1a\n", 1, 8, f);
        chunk(f, "IHDR", ihdr, 13);
        chunk(f, "IDAT", z, (uint32_t)(q - z));
        chunk(f, "IEND", NULL, 0);
        fclose(f);
    }
    free(pixels);
    free(z);
    return f != NULL;
}
