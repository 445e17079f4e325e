/* Stand-in for the Windows version: an LD_PRELOAD library whose uname() reports WINVER as the release. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <sys/utsname.h>

int uname(struct utsname *name)
{
    int (*real_uname)(struct utsname *) = dlsym(RTLD_NEXT, "uname");
    int result = real_uname(name);
    const char *version = getenv("WINVER");
    if (version)
        strcpy(name->release, version);
    return result;
}
