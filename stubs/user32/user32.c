/* Stand-in for Windows' user32.dll, built as libuser32.so, which Mono loads for "user32.dll".
 * It exports only the functions src/Win32/NativeMethods.cs imports, working on the X display:
 * the focused window and its name, the root window as desktop and shell window, the CLIPBOARD
 * owner, a sequence number that counts owner changes, and the clipboard listener, which posts
 * WM_CLIPBOARDUPDATE (or WM_DRAWCLIPBOARD for a clipboard viewer) to the registered window on
 * each change, as the X client message Mono's Windows Forms turns into a window message.
 * Calls with no effect here return what Windows returns on success. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/extensions/Xfixes.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define WM_DRAWCLIPBOARD 0x0308
#define WM_CLIPBOARDUPDATE 0x031D

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *display;
static volatile unsigned int sequence;
static volatile int listening;
static pthread_t listener;
static Window listener_window;
static long listener_message;
static int listener_event_base;

static Display *open_display(void)
{
    if (!display)
        display = XOpenDisplay(NULL);
    return display;
}

static Window root_window(void)
{
    pthread_mutex_lock(&lock);
    Window root = open_display() ? DefaultRootWindow(display) : 0;
    pthread_mutex_unlock(&lock);
    return root;
}

void *GetDesktopWindow(void) { return (void *)root_window(); }
void *GetShellWindow(void) { return (void *)root_window(); }

/* The focused window; with no window focused, the root window. */
void *GetForegroundWindow(void)
{
    Window focus = 0;
    int revert;
    pthread_mutex_lock(&lock);
    if (open_display()) {
        XGetInputFocus(display, &focus, &revert);
        if (focus == None || focus == PointerRoot)
            focus = DefaultRootWindow(display);
    }
    pthread_mutex_unlock(&lock);
    return (void *)focus;
}

/* The name of the window or of the nearest ancestor that has one; the caller frees it. */
static char *window_name(Window window)
{
    char *name = NULL;
    pthread_mutex_lock(&lock);
    if (open_display() && window) {
        Window root, parent, *children;
        unsigned int count;
        while (window && window != DefaultRootWindow(display) && !XFetchName(display, window, &name)) {
            if (!XQueryTree(display, window, &root, &parent, &children, &count))
                break;
            if (children)
                XFree(children);
            window = parent;
        }
    }
    pthread_mutex_unlock(&lock);
    return name;
}

int GetWindowTextLengthW(void *hwnd)
{
    char *name = window_name((Window)hwnd);
    int length = name ? (int)strlen(name) : 0;
    if (name)
        XFree(name);
    return length;
}

int GetWindowTextW(void *hwnd, uint16_t *text, int max)
{
    char *name = window_name((Window)hwnd);
    int length = 0;
    if (name && max > 0) {
        for (; name[length] && length < max - 1; length++)
            text[length] = (unsigned char)name[length];
        text[length] = 0;
    }
    if (name)
        XFree(name);
    return length;
}

static Window clipboard_owner(void)
{
    Window owner = 0;
    pthread_mutex_lock(&lock);
    if (open_display())
        owner = XGetSelectionOwner(display, XInternAtom(display, "CLIPBOARD", False));
    pthread_mutex_unlock(&lock);
    return owner;
}

void *GetClipboardOwner(void) { return (void *)clipboard_owner(); }
void *GetOpenClipboardWindow(void) { return (void *)clipboard_owner(); }
unsigned int GetClipboardSequenceNumber(void) { return sequence; }

int BlockInput(int block) { (void)block; return 1; }
intptr_t SendMessageW(void *hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

/* Posts msg to the window the way Mono's Windows Forms expects a PostMessage. */
static void post(Display *dpy, Window window, long msg)
{
    XEvent event;
    memset(&event, 0, sizeof event);
    event.xclient.type = ClientMessage;
    event.xclient.display = dpy;
    event.xclient.window = window;
    event.xclient.message_type = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = (long)window;
    event.xclient.data.l[1] = msg;
    XSendEvent(dpy, window, False, NoEventMask, &event);
    XFlush(dpy);
}

/* The listener has its own display connection, which watches the CLIPBOARD owner from the
   moment the listener is added, as Windows does. */
static void *listen_clipboard(void *connection)
{
    Display *dpy = connection;
    while (listening) {
        while (XPending(dpy)) {
            XEvent event;
            XNextEvent(dpy, &event);
            if (event.type == listener_event_base + XFixesSelectionNotify && listening) {
                sequence++;
                post(dpy, listener_window, listener_message);
            }
        }
        usleep(10000);
    }
    XCloseDisplay(dpy);
    return NULL;
}

static int start_listener(Window window, long msg)
{
    int error_base;
    if (listening)
        return 0;
    Display *dpy = XOpenDisplay(NULL);
    if (!dpy || !XFixesQueryExtension(dpy, &listener_event_base, &error_base)) {
        if (dpy)
            XCloseDisplay(dpy);
        return 0;
    }
    XFixesSelectSelectionInput(dpy, DefaultRootWindow(dpy), XInternAtom(dpy, "CLIPBOARD", False),
                               XFixesSetSelectionOwnerNotifyMask);
    XSync(dpy, False);
    listener_window = window;
    listener_message = msg;
    listening = 1;
    if (pthread_create(&listener, NULL, listen_clipboard, dpy) != 0) {
        listening = 0;
        XCloseDisplay(dpy);
        return 0;
    }
    return 1;
}

static int stop_listener(Window window)
{
    if (!listening || window != listener_window)
        return 0;
    listening = 0;
    pthread_join(listener, NULL);
    return 1;
}

int AddClipboardFormatListener(void *hwnd) { return start_listener((Window)hwnd, WM_CLIPBOARDUPDATE); }
int RemoveClipboardFormatListener(void *hwnd) { return stop_listener((Window)hwnd); }

/* Joining the viewer chain sends one WM_DRAWCLIPBOARD at once; there is no next viewer. */
void *SetClipboardViewer(void *hwnd)
{
    if (start_listener((Window)hwnd, WM_DRAWCLIPBOARD)) {
        Display *dpy = XOpenDisplay(NULL);
        if (dpy) {
            post(dpy, (Window)hwnd, WM_DRAWCLIPBOARD);
            XCloseDisplay(dpy);
        }
    }
    return NULL;
}

int ChangeClipboardChain(void *hwnd, void *next) { (void)next; return stop_listener((Window)hwnd); }
