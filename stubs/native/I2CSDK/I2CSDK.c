/* Stand-in for I2CSDK.dll, the Windows CE I2C bus driver behind BatteryMonitor's I2CSDKAPI. The bus
 * holds one device: a smart-battery fuel gauge at address 0x0B. Its word registers, unseal keys and
 * data-flash pages come from I2CSDK.txt (beside this library, or the file named by I2CSDK_DATA),
 * read at each open; the open fails when the file is missing (no gauge). Registers read back what
 * was written; data flash is written only while the gauge is unsealed (bit 0x2000 of register
 * 0x54 clear), which the two keys written in turn to register 0x00 do. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define IOCTL_SET_MASTER_MODE 0x002A2EE4
#define IOCTL_SET_FREQUENCY 0x002A2EF8
#define IOCTL_TRANSFER 0x002A2F04
#define GAUGE_ADDR 0x0B
#define RW_WRITE 1
#define RW_READ 2
#define SEALED 0x2000
#define MAX_PAGES 32

typedef struct { uint8_t byAddr; uint8_t byRW; uint8_t *pbyBuf; uint16_t wLen; int32_t *lpiResult; } I2C_PACKET;
typedef struct { I2C_PACKET *pI2CPackets; int32_t iNumPackets; } I2C_TRANSFER_BLOCK;
typedef struct { int subclass, page; uint8_t data[32]; } FLASH_PAGE;

typedef struct {
    int master, frequency;
    uint16_t words[256];
    uint16_t key1, key2, lastAccess;
    uint8_t reg;
    FLASH_PAGE pages[MAX_PAGES];
    int npages;
} GAUGE;

static void data_path(char *path, size_t size)
{
    const char *env = getenv("I2CSDK_DATA");
    Dl_info info;
    if (env && *env) {
        snprintf(path, size, "%s", env);
    } else if (dladdr((void *)data_path, &info) && info.dli_fname) {
        snprintf(path, size, "%s", info.dli_fname);
        char *slash = strrchr(path, '/');
        snprintf(slash ? slash + 1 : path, size - (slash ? (size_t)(slash + 1 - path) : 0), "I2CSDK.txt");
    } else {
        snprintf(path, size, "I2CSDK.txt");
    }
}

static FLASH_PAGE *find_page(GAUGE *g, int subclass, int page, int create)
{
    for (int i = 0; i < g->npages; i++)
        if (g->pages[i].subclass == subclass && g->pages[i].page == page)
            return &g->pages[i];
    if (!create || g->npages == MAX_PAGES)
        return NULL;
    FLASH_PAGE *p = &g->pages[g->npages++];
    memset(p, 0, sizeof *p);
    p->subclass = subclass;
    p->page = page;
    return p;
}

void *I2COpen(void)
{
    char path[4096], line[512], kind[16];
    data_path(path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f)
        return NULL;
    GAUGE *g = calloc(1, sizeof *g);
    while (fgets(line, sizeof line, f)) {
        char *p = line;
        int n = 0;
        unsigned a = 0, b = 0;
        if (sscanf(p, "%15s %i %i%n", kind, &a, &b, &n) < 3)
            continue;
        if (!strcmp(kind, "word") && a < 256) {
            g->words[a] = (uint16_t)b;
        } else if (!strcmp(kind, "key")) {
            g->key1 = (uint16_t)a;
            g->key2 = (uint16_t)b;
        } else if (!strcmp(kind, "flash")) {
            FLASH_PAGE *fp = find_page(g, a, b, 1);
            unsigned v;
            int used;
            p += n;
            for (int i = 0; fp && i < 32 && sscanf(p, "%x%n", &v, &used) == 1; i++, p += used)
                fp->data[i] = (uint8_t)v;
        }
    }
    fclose(f);
    return g;
}

void I2CClose(void *h)
{
    free(h);
}

/* A write packet starts with the register; the bytes after it are that register's data. */
static int gauge_write(GAUGE *g, const uint8_t *buf, int len)
{
    if (len < 1)
        return 1;
    g->reg = buf[0];
    if (len == 1)
        return 0;
    uint16_t word = (uint16_t)(buf[1] | (len > 2 ? buf[2] << 8 : 0));
    if (g->reg >= 0x78 && g->reg <= 0x7F) {
        if (g->words[0x54] & SEALED)
            return 1;
        FLASH_PAGE *fp = find_page(g, g->words[0x77], g->reg - 0x78 + 1, 1);
        int count = len - 2 < buf[1] ? len - 2 : buf[1];
        if (!fp)
            return 1;
        memcpy(fp->data, buf + 2, count > 32 ? 32 : count);
        return 0;
    }
    if (g->reg == 0x77 && (g->words[0x54] & SEALED))
        return 1;
    if (g->reg == 0x00 && g->lastAccess == g->key1 && word == g->key2)
        g->words[0x54] &= (uint16_t)~SEALED;
    if (g->reg == 0x00)
        g->lastAccess = word;
    g->words[g->reg] = word;
    return 0;
}

/* Word registers read low byte first; a flash page reads as its length (32) and its 32 bytes. */
static int gauge_read(GAUGE *g, uint8_t *buf, int len)
{
    memset(buf, 0, len);
    if (g->reg >= 0x78 && g->reg <= 0x7F) {
        if (g->words[0x54] & SEALED)
            return 1;
        FLASH_PAGE *fp = find_page(g, g->words[0x77], g->reg - 0x78 + 1, 0);
        if (len > 0)
            buf[0] = 32;
        if (fp && len > 1)
            memcpy(buf + 1, fp->data, len - 1 > 32 ? 32 : len - 1);
        return 0;
    }
    if (len > 0)
        buf[0] = (uint8_t)(g->words[g->reg] & 0xFF);
    if (len > 1)
        buf[1] = (uint8_t)(g->words[g->reg] >> 8);
    return 0;
}

int I2CIoControl(void *h, uint32_t code, void *in, int size)
{
    GAUGE *g = h;
    if (!g)
        return 0;
    switch (code) {
    case IOCTL_SET_MASTER_MODE:
        g->master = 1;
        return 1;
    case IOCTL_SET_FREQUENCY:
        if (!g->master || size < 4 || *(int32_t *)in <= 0)
            return 0;
        g->frequency = *(int32_t *)in;
        return 1;
    case IOCTL_TRANSFER: {
        I2C_TRANSFER_BLOCK *block = in;
        if (!g->master || !g->frequency || !block || size < (int)sizeof *block)
            return 0;
        for (int i = 0; i < block->iNumPackets; i++) {
            I2C_PACKET *p = &block->pI2CPackets[i];
            int result = 1;
            if (p->byAddr == GAUGE_ADDR)
                result = p->byRW == RW_WRITE ? gauge_write(g, p->pbyBuf, p->wLen)
                                             : gauge_read(g, p->pbyBuf, p->wLen);
            if (p->lpiResult)
                *p->lpiResult = result;
            if (result)
                break;
        }
        return 1;
    }
    }
    return 0;
}
