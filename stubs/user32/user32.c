/*
 * Stand-in for user32.dll under Mono on Linux, where Windows' own library does not exist.
 * ElbeRix.ScriptStudio.Core calls one function of it, GetKeyState, to learn whether the space bar
 * is held while a task or the surface is clicked. This answers from the X server's keyboard state.
 * Mono finds it as libuser32.dll.so beside the program; Core's project builds it there.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>

#define VK_SPACE 0x20

/* Returns a value with the high bit set while the key is down, as the Windows call does.
   Only the space bar, the one key that Core asks for, is known; any other key reads as up. */
short GetKeyState(int virtualKey)
{
    static Display *display;
    char keys[32];
    KeyCode keyCode;

    if (virtualKey != VK_SPACE)
        return 0;
    if (display == NULL && (display = XOpenDisplay(NULL)) == NULL)
        return 0;

    keyCode = XKeysymToKeycode(display, XK_space);
    XQueryKeymap(display, keys);
    return (keyCode != 0 && (keys[keyCode / 8] & (1 << (keyCode % 8)))) ? (short)0x8000 : 0;
}
