/*
 * Stand-in for a serial cable's modem-control lines (DTR, RTS, ...) on a pseudo-terminal.
 * Mono's SerialPort.Open sets DTR and RTS with ioctls that a pseudo-terminal refuses with
 * ENOTTY. Preloaded (LD_PRELOAD), this library lets TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC
 * succeed where the device refuses them, keeping the lines' state itself.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int modem_lines = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == 0 || errno != ENOTTY)
        return result;

    switch (request)
    {
    case TIOCMGET:
        *(int *)arg = modem_lines;
        return 0;
    case TIOCMSET:
        modem_lines = *(int *)arg;
        return 0;
    case TIOCMBIS:
        modem_lines |= *(int *)arg;
        return 0;
    case TIOCMBIC:
        modem_lines &= ~*(int *)arg;
        return 0;
    }
    return result;
}
