/* 替身：Windows 的关机调用（user32 的 ExitWindowsEx；advapi32 的 OpenProcessToken、
 * LookupPrivilegeValue、AdjustTokenPrivileges）。构建时编译为 libuser32.so 与 libadvapi32.so，
 * 放在程序旁边，Mono 从那里载入。这台机器不能关机：什么也不关，只把每次调用和参数打印到标准输出，并回答成功。 */
#include <stdio.h>
#include <stdint.h>

int ExitWindowsEx(int flg, int rea)
{
    printf("ExitWindowsEx(flg=%d, rea=%d)\n", flg, rea);
    fflush(stdout);
    return 1;
}

int OpenProcessToken(void *h, int acc, void **phtok)
{
    printf("OpenProcessToken(h=%p, acc=0x%x)\n", h, acc);
    fflush(stdout);
    *phtok = (void *)1;
    return 1;
}

int LookupPrivilegeValueA(const char *host, const char *name, int64_t *pluid)
{
    printf("LookupPrivilegeValue(host=%s, name=%s)\n", host ? host : "(null)", name);
    fflush(stdout);
    *pluid = 19;
    return 1;
}

int LookupPrivilegeValue(const char *host, const char *name, int64_t *pluid)
{
    return LookupPrivilegeValueA(host, name, pluid);
}

int AdjustTokenPrivileges(void *htok, int disall, void *newst, int len, void *prev, void *relen)
{
    printf("AdjustTokenPrivileges(htok=%p, disall=%d, len=%d)\n", htok, disall, len);
    fflush(stdout);
    return 1;
}
