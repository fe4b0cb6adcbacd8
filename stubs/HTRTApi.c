/* Stand-in for the HiTi printer driver library (HTRTApi.dll), not the real one: only the function
 * that PrinterInfo calls. The printer is set by environment variables:
 *   HITI_PRINTER  the name of the one printer that answers (unset: no printer)
 *   HITI_REMAIN   paper remaining, given with info type 4 (HITI_DEVINFO_RIBBON_INFO) in bytes 4..7
 *   HITI_COUNT    printed count, given with info type 5 (HITI_DEVINFO_PRINT_COUNT) in bytes 0..3
 * Build: gcc -shared -fPIC -o libHTRTApi.so HTRTApi.c */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static void put_le32(uint8_t *p, uint32_t v)
{
    p[0] = v & 0xff; p[1] = (v >> 8) & 0xff; p[2] = (v >> 16) & 0xff; p[3] = (v >> 24) & 0xff;
}

/* szPrinterName comes as UTF-16 (CharSet.Unicode); only ASCII names are compared. */
static int is_printer(const uint16_t *name, const char *want)
{
    size_t i = 0;
    if (!want)
        return 0;
    for (; name && name[i] && want[i]; i++)
        if (name[i] != (unsigned char)want[i])
            return 0;
    return (!name || !name[i]) && !want[i];
}

uint32_t HITI_GetDeviceInfoW(const uint16_t *szPrinterName, uint32_t dwInfoType,
                             uint8_t *lpInfoData, uint32_t *lpdwDataLen)
{
    const char *value = NULL;
    uint32_t offset = 0;
    if (!is_printer(szPrinterName, getenv("HITI_PRINTER")))
        return 1;
    if (dwInfoType == 4) { value = getenv("HITI_REMAIN"); offset = 4; }
    if (dwInfoType == 5) value = getenv("HITI_COUNT");
    if (value && lpInfoData && lpdwDataLen && *lpdwDataLen >= offset + 4) {
        put_le32(lpInfoData + offset, (uint32_t)strtoul(value, NULL, 10));
        *lpdwDataLen = offset + 4;
    }
    return 0;
}
