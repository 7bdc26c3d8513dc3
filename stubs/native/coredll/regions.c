/* Stand-in for the coredll.dll region and frame-control calls of the PROLINK controls.
 * Regions are rectangles kept in memory (a combined region keeps the bounding box of its parts);
 * SetWindowRgn accepts the region and the window keeps its rectangular shape; DrawFrameControl
 * draws nothing. PostKeybdMessage is in keybd.c. */
#include <stdint.h>
#include <stdlib.h>

typedef struct { int left, top, right, bottom; } RGNRECT;

void *CreateRectRgn(int left, int top, int right, int bottom)
{
    RGNRECT *r = malloc(sizeof(RGNRECT));
    if (r) { r->left = left; r->top = top; r->right = right; r->bottom = bottom; }
    return r;
}

/* Returns NULLREGION (1) or SIMPLEREGION (2), ERROR (0) on bad handles. Every mode keeps the
 * bounding box; RGN_COPY (5) copies the first source. */
int CombineRgn(void *dest, void *src1, void *src2, int mode)
{
    RGNRECT *d = dest, *a = src1, *b = src2;
    if (!d || !a || (mode != 5 && !b))
        return 0;
    RGNRECT r = *a;
    if (mode != 5) {
        int ae = a->right <= a->left || a->bottom <= a->top;
        int be = b->right <= b->left || b->bottom <= b->top;
        if (ae) r = *b;
        else if (!be) {
            if (b->left < r.left) r.left = b->left;
            if (b->top < r.top) r.top = b->top;
            if (b->right > r.right) r.right = b->right;
            if (b->bottom > r.bottom) r.bottom = b->bottom;
        }
    }
    *d = r;
    return (r.right <= r.left || r.bottom <= r.top) ? 1 : 2;
}

int SetWindowRgn(void *hWnd, void *hRgn, int bRedraw) { return hWnd != 0; }

int DrawFrameControl(void *hdc, void *lprc, unsigned uType, unsigned uState) { return hdc != 0 && lprc != 0; }
