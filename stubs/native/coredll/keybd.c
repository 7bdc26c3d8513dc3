/* Stand-in for coredll.dll's PostKeybdMessage, through which the on-screen keyboard types: the keystroke
 * goes to the window that has the focus on the X display ($DISPLAY), through the XTest extension
 * (libXtst, loaded when first needed). A key down that carries characters types them (a dead key waits,
 * as on the device); a key without characters (backspace, enter, arrows, a key with Ctrl) is pressed
 * and released with the key down and up; Shift, Caps Lock and Alt are left out, since the characters
 * already carry them. A character the keyboard map lacks is put on a spare key code first. */
#include <dlfcn.h>
#include <pthread.h>

#define KEY_DOWN 0x00000080u
#define DEAD 0x00020000u
#define ANY_CTRL 0x00040000u

typedef unsigned long KeySym;
typedef void *(*open_display_fn)(const char *);
typedef unsigned char (*keysym_to_keycode_fn)(void *, KeySym);
typedef KeySym (*keycode_to_keysym_fn)(void *, unsigned char, int);
typedef int (*display_keycodes_fn)(void *, int *, int *);
typedef KeySym *(*get_mapping_fn)(void *, unsigned char, int, int *);
typedef int (*change_mapping_fn)(void *, int, int, KeySym *, int);
typedef int (*x_free_fn)(void *);
typedef int (*sync_fn)(void *, int);
typedef int (*fake_key_fn)(void *, unsigned, int, unsigned long);

static pthread_mutex_t key_lock = PTHREAD_MUTEX_INITIALIZER;
static void *dpy;
static keysym_to_keycode_fn keysym_to_keycode;
static keycode_to_keysym_fn keycode_to_keysym;
static display_keycodes_fn display_keycodes;
static get_mapping_fn get_mapping;
static change_mapping_fn change_mapping;
static x_free_fn x_free;
static sync_fn x_sync;
static fake_key_fn fake_key;

static int open_x(void)
{
    if (dpy)
        return 1;
    void *x11 = dlopen("libX11.so.6", RTLD_LAZY), *xtst = dlopen("libXtst.so.6", RTLD_LAZY);
    if (!x11 || !xtst)
        return 0;
    open_display_fn open_display = (open_display_fn)dlsym(x11, "XOpenDisplay");
    keysym_to_keycode = (keysym_to_keycode_fn)dlsym(x11, "XKeysymToKeycode");
    keycode_to_keysym = (keycode_to_keysym_fn)dlsym(x11, "XKeycodeToKeysym");
    display_keycodes = (display_keycodes_fn)dlsym(x11, "XDisplayKeycodes");
    get_mapping = (get_mapping_fn)dlsym(x11, "XGetKeyboardMapping");
    change_mapping = (change_mapping_fn)dlsym(x11, "XChangeKeyboardMapping");
    x_free = (x_free_fn)dlsym(x11, "XFree");
    x_sync = (sync_fn)dlsym(x11, "XSync");
    fake_key = (fake_key_fn)dlsym(xtst, "XTestFakeKeyEvent");
    if (open_display && keysym_to_keycode && keycode_to_keysym && display_keycodes && get_mapping &&
        change_mapping && x_free && x_sync && fake_key)
        dpy = open_display(0);
    return dpy != 0;
}

/* The X key sym of a Windows virtual key that carries no character. */
static KeySym vkey_keysym(unsigned vk)
{
    static const struct { unsigned vk; KeySym sym; } map[] = {
        {0x08, 0xff08}, {0x09, 0xff09}, {0x0D, 0xff0d}, {0x1B, 0xff1b}, {0x20, 0x20},
        {0x21, 0xff55}, {0x22, 0xff56}, {0x23, 0xff57}, {0x24, 0xff50}, {0x25, 0xff51},
        {0x26, 0xff52}, {0x27, 0xff53}, {0x28, 0xff54}, {0x2D, 0xff63}, {0x2E, 0xffff}};
    for (unsigned i = 0; i < sizeof map / sizeof map[0]; i++)
        if (map[i].vk == vk)
            return map[i].sym;
    if ((vk >= '0' && vk <= '9') || (vk >= 'A' && vk <= 'Z'))
        return vk >= 'A' ? vk + 0x20 : vk;
    return 0;
}

/* The key code for a key sym, and whether Shift gives it; a sym the map lacks goes on the last
 * key code that has none. */
static unsigned char keycode_for(KeySym sym, int *shift)
{
    unsigned char code = keysym_to_keycode(dpy, sym);
    *shift = 0;
    if (code)
    {
        *shift = keycode_to_keysym(dpy, code, 0) != sym && keycode_to_keysym(dpy, code, 1) == sym;
        return code;
    }
    int min, max, per;
    display_keycodes(dpy, &min, &max);
    KeySym *syms = get_mapping(dpy, (unsigned char)min, max - min + 1, &per);
    if (!syms)
        return 0;
    for (int c = max; c >= min && !code; c--)
    {
        int empty = 1;
        for (int i = 0; i < per; i++)
            empty &= syms[(c - min) * per + i] == 0;
        if (empty)
            code = (unsigned char)c;
    }
    x_free(syms);
    if (code)
    {
        KeySym both[2] = {sym, sym};
        change_mapping(dpy, code, 2, both, 1);
        x_sync(dpy, 0);
    }
    return code;
}

static void press(KeySym sym, int down, int up)
{
    int shift;
    unsigned char code = sym ? keycode_for(sym, &shift) : 0;
    if (!code)
        return;
    unsigned char shift_code = shift ? keysym_to_keycode(dpy, 0xffe1 /* Shift_L */) : 0;
    if (down)
    {
        if (shift_code)
            fake_key(dpy, shift_code, 1, 0);
        fake_key(dpy, code, 1, 0);
    }
    if (up)
    {
        fake_key(dpy, code, 0, 0);
        if (shift_code)
            fake_key(dpy, shift_code, 0, 0);
    }
}

static KeySym char_keysym(unsigned c)
{
    if (c == '\r' || c == '\n')
        return 0xff0d;
    if (c == '\b')
        return 0xff08;
    if (c == '\t')
        return 0xff09;
    return c < 0x100 ? c : 0x01000000 | c;
}

int PostKeybdMessage(void *hwnd, unsigned vKey, unsigned flags, unsigned cChars, const unsigned *shifts, const unsigned *chars)
{
    int down = (flags & KEY_DOWN) != 0;
    if (vKey == 0x10 || vKey == 0x12 || vKey == 0x14 || vKey == 0x11)
        return 1;
    pthread_mutex_lock(&key_lock);
    if (open_x())
    {
        if (cChars > 0 && chars)
        {
            for (unsigned i = 0; i < cChars && down; i++)
                if (!((shifts ? shifts[i] : flags) & DEAD))
                    press(char_keysym(chars[i]), 1, 1);
        }
        else
        {
            unsigned char ctrl = (flags & ANY_CTRL) ? keysym_to_keycode(dpy, 0xffe3 /* Control_L */) : 0;
            if (ctrl && down)
                fake_key(dpy, ctrl, 1, 0);
            press(vkey_keysym(vKey), down, !down);
            if (ctrl && !down)
                fake_key(dpy, ctrl, 0, 0);
        }
        x_sync(dpy, 0);
    }
    pthread_mutex_unlock(&key_lock);
    return 1;
}
