/* Stand-in for the Performax USB library PerformaxCom.dll: reports PERFORMAX_DEVICES devices attached. */
#include <stdlib.h>

int fnPerformaxComGetNumDevices(unsigned *lpNumDevices)
{
    const char *devices = getenv("PERFORMAX_DEVICES");
    *lpNumDevices = devices ? strtoul(devices, NULL, 10) : 0;
    return 1;
}
