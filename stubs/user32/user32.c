/*
 * Stand-in for the Windows host's user32 library (GetKeyState), built as libuser32.so
 * so that mono finds it for [DllImport("user32")] (see src/App.config).
 * It answers from the X display's keyboard: the key-down bit (high bit of the 16-bit
 * value) is set while the key is held. Letter keys only: their virtual-key code is
 * the upper-case ASCII code.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>

static Display *display;

int GetKeyState(int nVirtKey)
{
	char keys[32];
	KeyCode code;

	if (nVirtKey < 'A' || nVirtKey > 'Z')
		return 0;
	if (!display)
		display = XOpenDisplay(NULL);
	if (!display)
		return 0;
	code = XKeysymToKeycode(display, XK_a + (nVirtKey - 'A'));
	if (!code)
		return 0;
	XQueryKeymap(display, keys);
	return (keys[code / 8] >> (code % 8)) & 1 ? (short)0x8000 : 0;
}
