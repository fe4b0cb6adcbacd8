/* Stand-in for the KD305 printer's USB library (EKUSB.dll), not the real one: only the functions
 * that PrinterInfo calls. The printers are set by environment variables:
 *   EKUSB_PRINTERS  how many printers a search finds (unset: none)
 *   EKUSB_REMAIN    paper remaining, little-endian in bytes 0..1 of EKCheckPaperRemain's buffer
 * Build: gcc -shared -fPIC -o libEKUSB.so EKUSB.c */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ID_SIZE 16

static uint32_t printers(void)
{
    const char *n = getenv("EKUSB_PRINTERS");
    return n ? (uint32_t)strtoul(n, NULL, 10) : 0;
}

void EKInit(void)
{
}

/* Two-call pattern: the size needed and the number found always come back; the IDs are written
 * only into a buffer large enough, else 122 (insufficient buffer) is returned. */
uint32_t EKSearchPrinters(uint8_t *pIDInfo, uint32_t infoSize, uint32_t *pSizeNeeded, uint32_t *pinfoNum)
{
    uint32_t i, count = printers();
    *pSizeNeeded = count * ID_SIZE;
    *pinfoNum = count;
    if (count == 0)
        return 0;
    if (!pIDInfo || infoSize < count * ID_SIZE)
        return 122;
    memset(pIDInfo, 0, count * ID_SIZE);
    for (i = 0; i < count; i++)
        snprintf((char *)pIDInfo + i * ID_SIZE, ID_SIZE, "KD305-%u", i + 1);
    return 0;
}

uint32_t EKCheckPaperRemain(uint8_t *pPaperRemain, uint8_t *pIDInfo)
{
    const char *remain = getenv("EKUSB_REMAIN");
    uint32_t v = remain ? (uint32_t)strtoul(remain, NULL, 10) : 0;
    if (printers() == 0 || !pIDInfo || strncmp((const char *)pIDInfo, "KD305-", 6) != 0)
        return 1;
    pPaperRemain[0] = v & 0xff;
    pPaperRemain[1] = (v >> 8) & 0xff;
    return 0;
}
