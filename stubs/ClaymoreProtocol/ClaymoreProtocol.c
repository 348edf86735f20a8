/*
 * Stand-in for the ROG Claymore keyboard and its HID driver library ClaymoreProtocol.dll,
 * built with gcc by the test project (not on Windows). It exports what Protocol loads:
 * GetHidHandle, InterruptTransfer_Write, InterruptTransfer_Read, CloseHidHandle and
 * SetInterruptTransferReadEvent. Each report written is answered as the keyboard would,
 * through the registered callback on a thread of this library's own: the answer starts
 * with the report's two bytes, and reads give back the state that writes left.
 *
 * The keyboard is set by environment variables, read when a handle is asked for; when
 * they change, a new keyboard is plugged in:
 *   CLAYMORE_STUB_UNPLUGGED=1   no keyboard
 *   CLAYMORE_STUB_BOOTLOADER=1  only the IAP (bootloader) device answers
 *   CLAYMORE_STUB_LAYOUT=N      the layout the keyboard reports (1 US, 2 EU, 3 JP, 4 US_NS)
 *   CLAYMORE_STUB_VERSION=a.b.c the firmware version (default 1.6.4)
 *   CLAYMORE_STUB_SERIAL=N      another N is another keyboard of the same kind
 * A flashed image's first four bytes are its version (major, minor, patch, build).
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define REPORT 64
#define PID_AP 0x184D
#define PID_IAP 0x1821
#define FLASH_SIZE 0x10000

typedef void (*ReadCallback)(unsigned char *pByteIn, int nLength);

static struct {
    int bPlugged, bIap, iOpenPid;
    unsigned char byteVersion[4], byteLayout;
    unsigned char byteProfile, byteEffect, byteKeyEvent, byteLight20P, byteRecord;
    unsigned char byteModeData[256][12];      /* per effect code, as report bytes 4..15 */
    unsigned char byteGroupMap[16][8];
    unsigned char byteColor[128][3];
    unsigned char byteQuicksandRows[18], byteFrame[2], byteOtherInfo[REPORT];
    unsigned char byteTarget[4];
    unsigned char byteFlash[FLASH_SIZE];
    uint32_t iWritePoint;
} kb;

static char strScenario[256] = "";
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t ready = PTHREAD_COND_INITIALIZER;
static unsigned char byteQueue[256][REPORT], byteLast[REPORT];
static int iHead, iTail, bThread;
static ReadCallback callback;

static uint32_t read32(const unsigned char *p)
{
    return (uint32_t)p[0] | (uint32_t)p[1] << 8 | (uint32_t)p[2] << 16 | (uint32_t)p[3] << 24;
}

static void write32(unsigned char *p, uint32_t v)
{
    p[0] = v & 0xFF;
    p[1] = (v >> 8) & 0xFF;
    p[2] = (v >> 16) & 0xFF;
    p[3] = (v >> 24) & 0xFF;
}

/* A new keyboard when the environment names another one. */
static void plug_in(void)
{
    const char *unplugged = getenv("CLAYMORE_STUB_UNPLUGGED"), *boot = getenv("CLAYMORE_STUB_BOOTLOADER");
    const char *layout = getenv("CLAYMORE_STUB_LAYOUT"), *version = getenv("CLAYMORE_STUB_VERSION");
    const char *serial = getenv("CLAYMORE_STUB_SERIAL");
    char strNow[256];
    snprintf(strNow, sizeof strNow, "%s|%s|%s|%s|%s", unplugged ? unplugged : "", boot ? boot : "",
             layout ? layout : "", version ? version : "", serial ? serial : "");
    if (strcmp(strNow, strScenario) == 0)
        return;
    strcpy(strScenario, strNow);
    memset(&kb, 0, sizeof kb);
    memset(kb.byteGroupMap, 0xFE, sizeof kb.byteGroupMap);
    memset(kb.byteFlash, 0xFF, sizeof kb.byteFlash);
    kb.bPlugged = !(unplugged && strcmp(unplugged, "1") == 0);
    kb.bIap = boot && strcmp(boot, "1") == 0;
    kb.byteLayout = layout ? (unsigned char)atoi(layout) : 1;
    int a = 1, b = 6, c = 4;
    if (version)
        sscanf(version, "%d.%d.%d", &a, &b, &c);
    if (!kb.bIap) {
        kb.byteVersion[0] = (unsigned char)a;
        kb.byteVersion[1] = (unsigned char)b;
        kb.byteVersion[2] = (unsigned char)c;
    }
    kb.byteProfile = 1;
    kb.byteEffect = 1;
}

static void *deliver(void *arg)
{
    (void)arg;
    for (;;) {
        unsigned char byteAnswer[REPORT];
        pthread_mutex_lock(&lock);
        while (iHead == iTail)
            pthread_cond_wait(&ready, &lock);
        memcpy(byteAnswer, byteQueue[iHead], REPORT);
        iHead = (iHead + 1) % 256;
        ReadCallback cb = callback;
        pthread_mutex_unlock(&lock);
        if (cb)
            cb(byteAnswer, REPORT);
    }
    return NULL;
}

/* Queues the answer for the callback thread; called with the lock held. */
static void answer(const unsigned char *byteAnswer)
{
    memcpy(byteLast, byteAnswer, REPORT);
    memcpy(byteQueue[iTail], byteAnswer, REPORT);
    iTail = (iTail + 1) % 256;
    pthread_cond_signal(&ready);
}

static uint32_t checksum(uint32_t iStart, uint32_t iLength)
{
    uint32_t iSum = 0;
    for (uint32_t i = iStart; i < iStart + iLength && i < FLASH_SIZE; i++)
        iSum += kb.byteFlash[i];
    return iSum;
}

/* The bootloader's reports: erase and checksum, write point, write. */
static int iap_report(const unsigned char *in, unsigned char *out)
{
    switch (in[0]) {
    case 0x1D: {
        uint32_t iStart = read32(in + 4), iLength = read32(in + 8);
        if (iStart >= FLASH_SIZE || iLength > FLASH_SIZE - iStart)
            return 0;
        if (in[1] == 0x00)
            memset(kb.byteFlash + iStart, 0xFF, iLength);
        else
            write32(out + 4, checksum(iStart, iLength));
        return 1;
    }
    case 0x1E:
        if (in[1] == 0x01)
            kb.iWritePoint = read32(in + 4);
        else
            write32(out + 4, kb.iWritePoint);
        return 1;
    case 0x1F:
        if (kb.iWritePoint + 52 > FLASH_SIZE)
            return 0;
        memcpy(kb.byteFlash + kb.iWritePoint, in + 4, 52);
        kb.iWritePoint += 52;
        return 1;
    }
    return 0;
}

/* The application firmware's reports: constants, writable data and its reads, LED, flash commands, key events. */
static int ap_report(const unsigned char *in, unsigned char *out)
{
    switch (in[0]) {
    case 0x40:
        if (in[1] == 0x00) {
            write32(out + 4, 0x00010513);
        } else if (in[1] == 0x20) {
            out[4] = 6, out[5] = 16, out[6] = 104, out[7] = 5, out[8] = 10, out[9] = 1;
        } else if (in[1] == 0x60) {
            out[4] = 1;
            out[5] = kb.byteLight20P;
        } else if (in[1] == 0x62) {
            memset(out + 4, 0xFF, 16);
        } else if (in[1] == 0x63) {
            out[8] = kb.byteProfile;
            out[9] = kb.byteEffect;
        } else if (in[1] == 0x92) {
            kb.byteLight20P = 1;
        }
        return 1;
    case 0x41: case 0x50: case 0x53: case 0xC0:
        return 1;
    case 0x43:
        if (in[1] == 0x00)
            kb.byteKeyEvent = in[4];
        return 1;
    case 0x51:
        switch (in[1]) {
        case 0x00: kb.byteProfile = in[4]; kb.byteEffect = 1; break;
        case 0x28: kb.byteEffect = in[4]; break;
        case 0x2C:
            for (int i = 0; i < 5; i++)
                if (in[4 + i * 12] != 0xFF)
                    memcpy(kb.byteModeData[in[4 + i * 12]], in + 4 + i * 12, 12);
            break;
        case 0xA0:
            for (int r = 0; r < in[5] && in[4] + r < 16; r++)
                memcpy(kb.byteGroupMap[in[4] + r], in + 8 + r * 8, 8);
            break;
        case 0x30: kb.byteRecord = in[4]; break;
        case 0xA8: {
            int iKey = (in[2] | in[3] << 8) / 2 * 16;
            for (int k = 0; k < 16 && iKey + k < 128; k++)
                memcpy(kb.byteColor[iKey + k], in + 4 + k * 3, 3);
            break;
        }
        case 0x91: memcpy(kb.byteQuicksandRows, in + 4, 18); break;
        case 0x90: memcpy(kb.byteFrame, in + 4, 2); break;
        case 0x02: memcpy(kb.byteOtherInfo + 2, in + 2, REPORT - 2); break;
        }
        return 1;
    case 0x52:
        switch (in[1]) {
        case 0x00: out[4] = kb.byteProfile; break;
        case 0x28: out[4] = kb.byteEffect; break;
        case 0x2C:
            memcpy(out + 4, kb.byteModeData[in[4]], 12);
            out[4] = in[4];
            break;
        case 0xA0:                                  /* the rows from [4], as many as the report holds */
            out[4] = in[4], out[5] = 0;
            for (int r = 0; r < 7 && in[4] + r < 16; r++, out[5]++)
                memcpy(out + 8 + r * 8, kb.byteGroupMap[in[4] + r], 8);
            break;
        case 0x30: out[4] = kb.byteRecord; break;
        case 0xA8: {
            int iKey = (in[2] | in[3] << 8) / 2 * 16;
            for (int k = 0; k < 16 && iKey + k < 128; k++)
                memcpy(out + 4 + k * 3, kb.byteColor[iKey + k], 3);
            break;
        }
        case 0x91: memcpy(out + 4, kb.byteQuicksandRows, 18); break;
        case 0x90: memcpy(out + 4, kb.byteFrame, 2); break;
        case 0x02: memcpy(out + 2, kb.byteOtherInfo + 2, REPORT - 2); break;
        }
        return 1;
    }
    return 0;
}

int GetHidHandle(int iVid, int iPid, int iUsage, int iUsagePage)
{
    (void)iUsage, (void)iUsagePage;
    pthread_mutex_lock(&lock);
    plug_in();
    int bOpen = kb.bPlugged && iVid == 0x0B05 && iPid == (kb.bIap ? PID_IAP : PID_AP);
    kb.iOpenPid = bOpen ? iPid : 0;
    pthread_mutex_unlock(&lock);
    return bOpen;
}

int CloseHidHandle(void)
{
    pthread_mutex_lock(&lock);
    kb.iOpenPid = 0;
    pthread_mutex_unlock(&lock);
    return 1;
}

int InterruptTransfer_Write(const unsigned char *byteOut, int nLength)
{
    unsigned char in[REPORT] = {0}, out[REPORT] = {0};
    memcpy(in, byteOut, nLength < REPORT ? nLength : REPORT);
    pthread_mutex_lock(&lock);
    int bResult = kb.iOpenPid != 0 && kb.iOpenPid == (kb.bIap ? PID_IAP : PID_AP);
    if (bResult) {
        out[0] = in[0];
        out[1] = in[1];
        if (in[0] == 0x12) {
            if (in[1] == 0x00) {
                out[0x18] = kb.byteLayout;
                out[0x24] = 0x00, out[0x25] = 0x04;     /* flash page 1024 bytes */
                out[0x26] = 0x30, out[0x27] = 0x00;     /* 48 application pages */
                out[0x28] = 0xFF, out[0x29] = 0x5F;
            } else if (in[1] == 0x01) {
                out[6] = 0x00, out[7] = 0x40;
            } else if (in[1] == 0x02) {
                out[4] = kb.bIap ? 0x80 : 0x00;
            } else if (in[1] == 0x20) {
                memcpy(out + 4, kb.byteVersion, 4);
            } else {
                memcpy(out + 8, kb.byteVersion, 4);
            }
            answer(out);
        } else if (in[0] == 0x11) {
            if (in[1] == 0x00 && !kb.bIap) {
                kb.bIap = 1;                            /* reset to IAP: the AP device goes */
                kb.iOpenPid = 0;
            } else if (in[1] == 0x01 && kb.bIap) {
                kb.bIap = 0;                            /* reset to AP: the flashed firmware runs */
                memcpy(kb.byteVersion, kb.byteFlash, 4);
                kb.iOpenPid = 0;
            }
        } else if (in[0] == 0x10) {                   /* the target: 0 the keyboard, 1 the 20-key pad */
            if (in[1] == 0x01)
                memcpy(kb.byteTarget, in + 4, 4);
            else if (in[1] == 0x00)
                memcpy(out + 4, kb.byteTarget, 4);
            else
                write32(out + 4, 1);
            answer(out);
        } else if (kb.bIap ? iap_report(in, out) : ap_report(in, out)) {
            answer(out);
        }
    }
    pthread_mutex_unlock(&lock);
    return bResult;
}

int InterruptTransfer_Read(unsigned char *byteIn, int nLength)
{
    pthread_mutex_lock(&lock);
    memcpy(byteIn, byteLast, nLength < REPORT ? nLength : REPORT);
    pthread_mutex_unlock(&lock);
    return 1;
}

int SetInterruptTransferReadEvent(int nLength, ReadCallback CallBackFun)
{
    (void)nLength;
    pthread_mutex_lock(&lock);
    callback = CallBackFun;
    if (!bThread) {
        pthread_t thread;
        bThread = pthread_create(&thread, NULL, deliver, NULL) == 0;
        if (bThread)
            pthread_detach(thread);
    }
    pthread_mutex_unlock(&lock);
    return 1;
}
