/* Stand-in for gdi32.dll, the Win32 GDI calls Dorvodor.IQ.Graph makes off Windows CE (rotated axis
 * labels). It draws nothing: fonts are kept as their LOGFONT, and each device context keeps its
 * selected font, colours and background mode so the calls answer as GDI would. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>

typedef struct { int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight; uint8_t rest[8]; char lfFaceName[32]; } LOGFONT;
typedef struct { void *hdc; void *font; int textColor, bkColor, bkMode; } DC;

#define MAX_DCS 64
static DC dcs[MAX_DCS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static DC *dc(void *hdc)
{
    DC *free_slot = NULL;
    for (int i = 0; i < MAX_DCS; i++) {
        if (dcs[i].hdc == hdc)
            return &dcs[i];
        if (!dcs[i].hdc && !free_slot)
            free_slot = &dcs[i];
    }
    if (!free_slot)
        free_slot = &dcs[0];
    memset(free_slot, 0, sizeof *free_slot);
    free_slot->hdc = hdc;
    free_slot->bkColor = 0xFFFFFF;
    free_slot->bkMode = 2;
    return free_slot;
}

/* Used by the user32 stand-in to measure text in the font selected into a DC. */
int gdi32_font_height(void *hdc)
{
    pthread_mutex_lock(&lock);
    LOGFONT *f = dc(hdc)->font;
    int h = f && f->lfHeight ? abs(f->lfHeight) : 16;
    pthread_mutex_unlock(&lock);
    return h;
}

void *CreateFontIndirect(const LOGFONT *lf)
{
    LOGFONT *f = malloc(sizeof *f);
    memcpy(f, lf, sizeof *f);
    return f;
}

void *DeleteObject(void *obj)
{
    pthread_mutex_lock(&lock);
    for (int i = 0; i < MAX_DCS; i++)
        if (dcs[i].hdc && dcs[i].font == obj) {
            pthread_mutex_unlock(&lock);
            return NULL;
        }
    pthread_mutex_unlock(&lock);
    free(obj);
    return (void *)1;
}

void *SelectObject(void *hdc, void *obj)
{
    pthread_mutex_lock(&lock);
    DC *d = dc(hdc);
    void *old = d->font;
    d->font = obj;
    pthread_mutex_unlock(&lock);
    return old;
}

#define SWAP_INT(field) \
    pthread_mutex_lock(&lock); \
    DC *d = dc(hdc); \
    int old = d->field; \
    d->field = value; \
    pthread_mutex_unlock(&lock); \
    return old;

int SetTextColor(void *hdc, int value) { SWAP_INT(textColor) }
int SetBkColor(void *hdc, int value) { SWAP_INT(bkColor) }
int SetBkMode(void *hdc, int value) { SWAP_INT(bkMode) }
