/*
 * Stands in for the modem-control lines of the unit's USB serial port.
 * The unit's stand-in sits behind a pseudo-terminal, and a pseudo-terminal has no
 * DTR/RTS lines: mono's SerialPort.Open sets them with TIOCMGET/TIOCMSET and fails with
 * "Inappropriate ioctl for device". Loaded with LD_PRELOAD into the program's process only,
 * this ioctl answers those requests with success (no lines set) where the real call fails
 * with ENOTTY; every other request, and every success, is passed through unchanged.
 * Build: gcc -shared -fPIC -o ptyioctl.so ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    r = real_ioctl(fd, request, arg);
    if (r == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return r;
}
