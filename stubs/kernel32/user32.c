/* Stand-in for the user32 window calls on the paths that bring the measuring host's window to the
 * front (FindWindow, SetForegroundWindow, SetWindowPos), for Mono on Linux. The host is itself a
 * stand-in with no window of its own, so FindWindow finds none (0) and the others change nothing.
 * Built into libkernel32.so with kernel32.c; kernel32.dll.config maps user32.dll to it.
 */
#include <stdint.h>

int FindWindow(const char *className, const char *windowName) { return 0; }
int FindWindowA(const char *className, const char *windowName) { return 0; }
int FindWindowW(const void *className, const void *windowName) { return 0; }
int SetForegroundWindow(intptr_t hWnd) { return 0; }
int64_t SetWindowPos(int64_t hWnd, int64_t after, int64_t x, int64_t y, int64_t cx, int64_t cy, int64_t flags) { return 0; }
