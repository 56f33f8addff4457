/*
 * Stand-in for the calls into Windows' user32 that Clitch makes and Mono lacks, for X11: Mono's
 * window handles are X windows, so window trees and names come from the X server. X has no
 * threads that own windows, so a window's "thread id" is the window itself, and a WH_MOUSE hook
 * on that thread sees the left and right button presses that land inside that window (read as
 * raw XInput 2.2 events, which leave the window's own event handling alone and come even while
 * another client, such as a window manager, grabs the pointer). The hook procedure is called on a
 * thread that ends with the call: Mono attaches each foreign thread that calls into it, and waits
 * for the attached ones when it ends.
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/extensions/XInput2.h>
#include <errno.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define WH_MOUSE 7
#define HC_ACTION 0
#define HTCLIENT 1
#define WM_LBUTTONDOWN 0x0201
#define WM_RBUTTONDOWN 0x0204

typedef int (*WNDENUMPROC)(void *hwnd, intptr_t lParam);
typedef intptr_t (*HOOKPROC)(int nCode, intptr_t wParam, intptr_t lParam);

typedef struct { int32_t x, y; } POINT;
typedef struct { POINT pt; void *hwnd; uint32_t wHitTestCode; uintptr_t dwExtraInfo; } MOUSEHOOKSTRUCT;

typedef struct {
    Window window;
    HOOKPROC proc;
    int stop[2];
    pthread_t thread;
} Hook;

static int IgnoreErrors(Display *display, XErrorEvent *error) { return 0; }

static Display *OpenDisplay(void)
{
    XSetErrorHandler(IgnoreErrors);
    return XOpenDisplay(NULL);
}

static int EnumChildren(Display *display, Window parent, WNDENUMPROC proc, intptr_t lParam)
{
    Window root, up, *children = NULL;
    unsigned int count, i;
    int go_on = 1;
    if (!XQueryTree(display, parent, &root, &up, &children, &count))
        return 1;
    for (i = 0; i < count && go_on; i++)
        go_on = proc((void *)children[i], lParam) && EnumChildren(display, children[i], proc, lParam);
    if (children)
        XFree(children);
    return go_on;
}

int EnumChildWindows(void *hWndParent, WNDENUMPROC lpEnumFunc, intptr_t lParam)
{
    Display *display = OpenDisplay();
    if (!display)
        return 0;
    EnumChildren(display, (Window)hWndParent, lpEnumFunc, lParam);
    XCloseDisplay(display);
    return 1;
}

/* The window's name as UTF-8, or NULL; free with XFree. */
static char *WindowName(Display *display, Window window)
{
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *name = NULL;
    Atom utf8 = XInternAtom(display, "UTF8_STRING", False);
    if (XGetWindowProperty(display, window, XInternAtom(display, "_NET_WM_NAME", False), 0, 1024, False, utf8,
                           &type, &format, &count, &after, &name) == Success && name)
        return (char *)name;
    char *plain = NULL;
    return XFetchName(display, window, &plain) ? plain : NULL;
}

/* Copies the name as UTF-16 into buffer (at most size - 1 units and a terminator) and gives its length. */
static int CopyWindowText(void *hWnd, uint16_t *buffer, int size)
{
    Display *display = OpenDisplay();
    int length = 0;
    if (!display)
        return 0;
    char *name = WindowName(display, (Window)hWnd);
    if (name) {
        const unsigned char *p = (const unsigned char *)name;
        while (*p) {
            uint32_t c = *p++;
            if (c >= 0xC0) {
                int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : 1;
                c &= 0x3F >> more;
                while (more-- && (*p & 0xC0) == 0x80)
                    c = (c << 6) | (*p++ & 0x3F);
            }
            if (c > 0xFFFF)
                c = 0xFFFD;
            if (buffer && length < size - 1)
                buffer[length] = (uint16_t)c;
            length++;
        }
        XFree(name);
    }
    XCloseDisplay(display);
    if (buffer && size > 0) {
        if (length > size - 1)
            length = size - 1;
        buffer[length] = 0;
    }
    return length;
}

int GetWindowTextW(void *hWnd, uint16_t *lpString, int nMaxCount)
{
    return CopyWindowText(hWnd, lpString, nMaxCount);
}

int GetWindowTextLengthW(void *hWnd)
{
    return CopyWindowText(hWnd, NULL, 0);
}

uint32_t GetWindowThreadProcessId(void *hWnd, uint32_t *lpdwProcessId)
{
    Display *display = OpenDisplay();
    XWindowAttributes attributes;
    Window window = (Window)hWnd, root, parent, *children;
    unsigned int count;
    uint32_t thread = 0;
    if (lpdwProcessId)
        *lpdwProcessId = 0;
    if (!display)
        return 0;
    if (XGetWindowAttributes(display, window, &attributes)) {
        thread = (uint32_t)window;
        /* The process is named on the top-level window that holds this one. */
        while (lpdwProcessId && window) {
            Atom type;
            int format;
            unsigned long items, after;
            unsigned char *pid = NULL;
            if (XGetWindowProperty(display, window, XInternAtom(display, "_NET_WM_PID", False), 0, 1, False, XA_CARDINAL,
                                   &type, &format, &items, &after, &pid) == Success && pid && items == 1) {
                *lpdwProcessId = (uint32_t)*(unsigned long *)pid;
                XFree(pid);
                break;
            }
            if (pid)
                XFree(pid);
            if (!XQueryTree(display, window, &root, &parent, &children, &count))
                break;
            if (children)
                XFree(children);
            window = parent == root ? 0 : parent;
        }
    }
    XCloseDisplay(display);
    return thread;
}

/* Whether window is ancestor or lies inside it. */
static int IsWithin(Display *display, Window window, Window ancestor)
{
    Window root, parent, *children;
    unsigned int count;
    while (window && window != ancestor) {
        if (!XQueryTree(display, window, &root, &parent, &children, &count))
            return 0;
        if (children)
            XFree(children);
        window = window == root ? 0 : parent;
    }
    return window == ancestor;
}

typedef struct {
    HOOKPROC proc;
    intptr_t wParam;
    MOUSEHOOKSTRUCT info;
} HookCall;

static void *CallHook(void *argument)
{
    HookCall *call = argument;
    call->proc(HC_ACTION, call->wParam, (intptr_t)&call->info);
    return NULL;
}

static void *HookLoop(void *argument)
{
    Hook *hook = argument;
    Display *display = OpenDisplay();
    int opcode, event, error, major = 2, minor = 2;
    if (!display || !XQueryExtension(display, "XInputExtension", &opcode, &event, &error) || XIQueryVersion(display, &major, &minor) != Success)
        return NULL;

    unsigned char bits[XIMaskLen(XI_LASTEVENT)] = { 0 };
    XIEventMask mask = { XIAllMasterDevices, sizeof bits, bits };
    XISetMask(bits, XI_RawButtonPress);
    XISelectEvents(display, DefaultRootWindow(display), &mask, 1);
    XFlush(display);

    struct pollfd fds[2] = { { ConnectionNumber(display), POLLIN, 0 }, { hook->stop[0], POLLIN, 0 } };
    for (;;) {
        if (!XPending(display)) {
            /* A signal that interrupts the wait (Mono uses several) is no end of it. */
            int ready = poll(fds, 2, -1);
            if (ready < 0 ? errno != EINTR : fds[1].revents != 0)
                break;
            continue;
        }
        XEvent e;
        XNextEvent(display, &e);
        if (e.xcookie.type != GenericEvent || e.xcookie.extension != opcode || !XGetEventData(display, &e.xcookie))
            continue;
        int button = ((XIRawEvent *)e.xcookie.data)->detail;
        XFreeEventData(display, &e.xcookie);
        if (button != 1 && button != 3)
            continue;

        /* The deepest window under the pointer receives the press. */
        Window root, child, under = DefaultRootWindow(display);
        int x, y, wx, wy;
        unsigned int state;
        while (XQueryPointer(display, under, &root, &child, &x, &y, &wx, &wy, &state) && child)
            under = child;
        if (!IsWithin(display, under, hook->window))
            continue;

        HookCall call = { hook->proc, button == 1 ? WM_LBUTTONDOWN : WM_RBUTTONDOWN, { { x, y }, (void *)under, HTCLIENT, 0 } };
        pthread_t caller;
        if (!pthread_create(&caller, NULL, CallHook, &call))
            pthread_join(caller, NULL);
    }
    XCloseDisplay(display);
    return NULL;
}

void *SetWindowsHookEx(int idHook, HOOKPROC lpfn, void *hMod, uint32_t dwThreadId)
{
    if (idHook != WH_MOUSE || !lpfn || !dwThreadId)
        return NULL;
    Hook *hook = calloc(1, sizeof *hook);
    hook->window = (Window)dwThreadId;
    hook->proc = lpfn;
    if (pipe(hook->stop) || pthread_create(&hook->thread, NULL, HookLoop, hook)) {
        free(hook);
        return NULL;
    }
    return hook;
}

int UnhookWindowsHookEx(void *hhk)
{
    Hook *hook = hhk;
    if (!hook)
        return 0;
    if (write(hook->stop[1], "", 1) != 1)
        return 0;
    pthread_join(hook->thread, NULL);
    close(hook->stop[0]);
    close(hook->stop[1]);
    free(hook);
    return 1;
}

/* Each hook here is the only one on its window, so no hook follows it in the chain. */
intptr_t CallNextHookEx(void *hhk, int nCode, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

/* The one message sent is WM_UPDATEUISTATE, which asks to hide focus cues: the stand-in ignores it. */
intptr_t SendMessage(void *hWnd, uint32_t Msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}
