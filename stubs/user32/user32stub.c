/*
 * Stand-in for the functions of Windows' user32.dll (and the one of shell32.dll) that the
 * programs call, for running them under Mono on Linux: 001_Update (Update.exe) and 019_MapSend
 * (VantagePoint.exe). Each exe's .config (001_Update/app.config, 019_MapSend/app.config) maps
 * user32.dll (and shell32.dll) to this library with <dllmap>; stubs/user32/user32.targets builds
 * it with the machine's C compiler next to the exe.
 *
 * There are no Win32 windows here, and this stand-in does not search the X11 windows that Mono's
 * WinForms programs open: FindWindow always reports that no window has the title (NULL), so
 * Update.exe asks no window to close and goes on to wait for the programs' processes to end (and
 * kill them after 5 s), as it does on Windows when the window is not open. SendMessage, which is
 * called only with a window that FindWindow found, delivers nothing and returns 0 (so a list
 * view has no native header control whose sort arrows could be set).
 *
 * Scroll positions (GetScrollPos / SetScrollPos, 019's tree view) are kept per window and bar in
 * a small table: SetScrollPos records the position and returns the previous one, GetScrollPos
 * returns the recorded one (0 for a window never set). The windows themselves are not scrolled.
 *
 * SHGetFileInfo (shell32, the icon of a file's type in 019's media utilities) finds nothing:
 * there is no Windows shell with file-type icons here, so it fails (returns 0) and leaves the
 * answer untouched.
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

#define SCROLL_SLOTS 64

/* Windows keys are the low 32 bits of the handle: 019 passes the handle of GetScrollPos as an
   int (window handles fit in 32 bits on Windows) and the one of SetScrollPos as a pointer. */
static struct { unsigned int hWnd; int bar; int pos; } scrolls[SCROLL_SLOTS];
static int scrollsUsed;

static int FindScroll(unsigned int hWnd, int nBar, int create)
{
	int i;
	for (i = 0; i < scrollsUsed; i++)
		if (scrolls[i].hWnd == hWnd && scrolls[i].bar == nBar)
			return i;
	if (!create)
		return -1;
	/* A full table reuses its oldest slot. */
	if (scrollsUsed == SCROLL_SLOTS)
	{
		for (i = 1; i < SCROLL_SLOTS; i++)
			scrolls[i - 1] = scrolls[i];
		scrollsUsed--;
	}
	scrolls[scrollsUsed].hWnd = hWnd;
	scrolls[scrollsUsed].bar = nBar;
	scrolls[scrollsUsed].pos = 0;
	return scrollsUsed++;
}

int GetScrollPos(int hWnd, int nBar)
{
	int i = FindScroll((unsigned int)hWnd, nBar, 0);
	return i < 0 ? 0 : scrolls[i].pos;
}

int SetScrollPos(void *hWnd, int nBar, int nPos, int bRedraw)
{
	int i = FindScroll((unsigned int)(size_t)hWnd, nBar, 1);
	int old = scrolls[i].pos;
	scrolls[i].pos = nPos;
	return old;
}

void *SHGetFileInfo(const void *pszPath, unsigned int dwFileAttributes, void *psfi, unsigned int cbFileInfo, unsigned int uFlags)
{
	return NULL;
}
