/* Stand-in for user32.dll, which does not exist under Mono. Built into libuser32.so beside the
 * exe, so Mono finds the program's "user32.dll" imports here. It answers from the real X server:
 * GetAsyncKeyState for Shift and Control from XQueryKeymap, GetCursorPos from XQueryPointer. */
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define VK_SHIFT 0x10
#define VK_CONTROL 0x11

typedef struct { int x; int y; } POINT;

static Display *display(void)
{
    static Display *d = 0;
    if (!d) d = XOpenDisplay(0);
    return d;
}

static int keyDown(Display *d, const char keys[32], KeySym sym)
{
    KeyCode code = XKeysymToKeycode(d, sym);
    return code && (keys[code / 8] & (1 << (code % 8)));
}

/* The program asks for Keys.ShiftKey and Keys.ControlKey. */
int GetAsyncKeyState(int vKey)
{
    Display *d = display();
    char keys[32];
    int down = 0;
    if (!d) return 0;
    XQueryKeymap(d, keys);
    switch (vKey & 0xFFFF) {
    case VK_SHIFT: down = keyDown(d, keys, XK_Shift_L) || keyDown(d, keys, XK_Shift_R); break;
    case VK_CONTROL: down = keyDown(d, keys, XK_Control_L) || keyDown(d, keys, XK_Control_R); break;
    }
    /* 0x8000 is "down", the bit the program reads; bit 0 ("pressed since the last call") is set
     * too, as Windows may set it. */
    return down ? 0x8001 : 0;
}

int GetCursorPos(POINT *p)
{
    Display *d = display();
    Window root, child;
    int wx, wy;
    unsigned int mask;
    if (!d || !p) return 0;
    return XQueryPointer(d, DefaultRootWindow(d), &root, &child, &p->x, &p->y, &wx, &wy, &mask) ? 1 : 0;
}
