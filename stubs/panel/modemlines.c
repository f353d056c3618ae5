/* Stand-in part for the EX3001 panel's USB virtual COM port: an LD_PRELOAD shim that answers the
 * modem-line ioctls on a pseudo-terminal as a USB virtual COM port does (the pseudo-terminal
 * driver refuses them with ENOTTY, which stops Mono's SerialPort from opening it).
 * Build: gcc -shared -fPIC -o modemlines.so modemlines.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

static int modem_lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;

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
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) && isatty(fd)) {
        switch (request) {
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
    }
    return result;
}
