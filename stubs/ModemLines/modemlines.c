/* Stand-in for a serial line's modem lines, loaded with LD_PRELOAD into the mono process that opens
 * the port: Mono's SerialPort sets DTR and RTS with the ioctls TIOCMGET, TIOCMSET, TIOCMBIS and
 * TIOCMBIC, which a pseudo-terminal rejects. When the real ioctl fails with ENOTTY or EINVAL, those
 * four succeed (TIOCMGET with no lines set), so a pty made by socat can stand in for the line.
 * Build: gcc -shared -fPIC -o modemlines.so modemlines.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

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
    if (result == -1 && (errno == ENOTTY || errno == EINVAL)) {
        if (request == TIOCMGET) {
            *(int *)arg = 0;
            return 0;
        }
        if (request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
            return 0;
    }
    return result;
}
