/*
 * Stand-in for the two functions of Windows' user32.dll that 001_Update (Update.exe) calls,
 * for running it under Mono on Linux. Update.exe.config (001_Update/app.config) maps user32.dll
 * to this library with <dllmap>; stubs/user32/user32.targets builds it with the machine's C
 * compiler next to Update.exe.
 *
 * There are no Win32 windows here, and this stand-in does not search the X11 windows that Mono's
 * WinForms programs open: FindWindow always reports that no window has the title (NULL), so
 * Update.exe asks no window to close and goes on to wait for the programs' processes to end (and
 * kill them after 5 s), as it does on Windows when the window is not open. SendMessage, which is
 * called only with a window that FindWindow found, delivers nothing and returns 0.
 */
#include <stddef.h>

void *FindWindow(const char *lpClassName, const char *lpWindowName)
{
	return NULL;
}

void *SendMessage(void *hWnd, int msg, int wParam, void *lParam)
{
	return NULL;
}
