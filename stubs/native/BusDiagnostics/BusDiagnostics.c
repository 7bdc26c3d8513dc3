/* Stand-in for BusDiagnostics.dll, the RP1210 vehicle adapter API. No adapter is attached: each
 * client replays the bus frames of its protocol (J1939, J1708 or CAN) from BusDiagnostics.txt
 * (beside this library, or the file named by BUSDIAGNOSTICS_DATA), read when the RP1210 DLL is
 * loaded. The file holds one cycle of frames; it is replayed over and over at the pace of its time
 * stamps, each frame handed out as RP1210 does: a 4-byte time stamp (ms, high byte first), an echo
 * byte while Tx echo is on, then the frame. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>
#include <pthread.h>

#define ERR_DLL_NOT_INITIALIZED 128
#define ERR_INVALID_CLIENT_ID 129
#define ERR_CLIENT_AREA_FULL 131
#define ERR_INVALID_DEVICE 134
#define ERR_INVALID_PROTOCOL 136
#define ERR_MESSAGE_TOO_LONG 141
#define ERR_COMMAND_NOT_SUPPORTED 143
#define ERR_CODE_NOT_FOUND 154
#define CMD_SET_ALL_FILTERS_TO_PASS 3
#define CMD_ECHO_TRANSMITTED_MESSAGES 16
#define CMD_GET_PROTOCOL_CONNECTION_SPEED 45
#define MAX_CLIENTS 16
#define MAX_FRAMES 256

typedef struct { char protocol[8]; int ms, length; uint8_t data[64]; } FRAME;
typedef struct { int used, echo; char protocol[8]; long start; long sent; } CLIENT;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int loaded, cycle = 1000, nframes;
static FRAME frames[MAX_FRAMES];
static CLIENT clients[MAX_CLIENTS];

static const struct { int code; const char *text; } messages[] = {
    {ERR_DLL_NOT_INITIALIZED, "RP1210 DLL not initialized"},
    {ERR_INVALID_CLIENT_ID, "Invalid client ID"},
    {ERR_CLIENT_AREA_FULL, "Maximum number of clients connected"},
    {ERR_INVALID_DEVICE, "Invalid device ID"},
    {ERR_INVALID_PROTOCOL, "Protocol not supported"},
    {ERR_MESSAGE_TOO_LONG, "Message too long for the buffer"},
    {ERR_COMMAND_NOT_SUPPORTED, "Command not supported"},
};

static long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000L + ts.tv_nsec / 1000000L;
}

static void data_path(char *path, size_t size)
{
    const char *env = getenv("BUSDIAGNOSTICS_DATA");
    Dl_info info;
    if (env && *env) {
        snprintf(path, size, "%s", env);
    } else if (dladdr((void *)data_path, &info) && info.dli_fname) {
        snprintf(path, size, "%s", info.dli_fname);
        char *slash = strrchr(path, '/');
        snprintf(slash ? slash + 1 : path, size - (slash ? (size_t)(slash + 1 - path) : 0), "BusDiagnostics.txt");
    } else {
        snprintf(path, size, "BusDiagnostics.txt");
    }
}

/* Lines: "cycle <ms>" and "<protocol> <ms> <frame bytes in hex>", in time order per protocol. */
short Load_RP1210_DLL(const char *dllName)
{
    char path[4096], line[512];
    if (!dllName || !*dllName)
        return ERR_DLL_NOT_INITIALIZED;
    data_path(path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f)
        return ERR_DLL_NOT_INITIALIZED;
    pthread_mutex_lock(&lock);
    nframes = 0;
    while (fgets(line, sizeof line, f) && nframes < MAX_FRAMES) {
        FRAME *fr = &frames[nframes];
        char *p = line;
        int n, ms;
        unsigned v;
        if (sscanf(p, "cycle %d", &ms) == 1 && ms > 0) {
            cycle = ms;
            continue;
        }
        if (line[0] == '#' || sscanf(p, "%7s %d%n", fr->protocol, &fr->ms, &n) < 2)
            continue;
        p += n;
        for (fr->length = 0; fr->length < 64 && sscanf(p, "%x%n", &v, &n) == 1; p += n)
            fr->data[fr->length++] = (uint8_t)v;
        nframes++;
    }
    fclose(f);
    loaded = 1;
    pthread_mutex_unlock(&lock);
    return 0;
}

short Free_RP1210_DLL(void)
{
    pthread_mutex_lock(&lock);
    loaded = 0;
    memset(clients, 0, sizeof clients);
    pthread_mutex_unlock(&lock);
    return 0;
}

short RP1210_ClientConnect(void *hwnd, short deviceId, const char *protocol, int txSize, int rxSize, short packetize)
{
    char name[8] = "";
    if (!loaded)
        return ERR_DLL_NOT_INITIALIZED;
    if (deviceId <= 0)
        return ERR_INVALID_DEVICE;
    sscanf(protocol ? protocol : "", "%7[^:]", name);
    if (strcasecmp(name, "J1939") && strcasecmp(name, "J1708") && strcasecmp(name, "CAN"))
        return ERR_INVALID_PROTOCOL;
    pthread_mutex_lock(&lock);
    for (short id = 0; id < MAX_CLIENTS; id++) {
        if (clients[id].used)
            continue;
        memset(&clients[id], 0, sizeof clients[id]);
        clients[id].used = 1;
        strcpy(clients[id].protocol, name);
        clients[id].start = now_ms();
        pthread_mutex_unlock(&lock);
        return id;
    }
    pthread_mutex_unlock(&lock);
    return ERR_CLIENT_AREA_FULL;
}

static CLIENT *client(short id)
{
    return loaded && id >= 0 && id < MAX_CLIENTS && clients[id].used ? &clients[id] : NULL;
}

short RP1210_ClientDisconnect(short id)
{
    pthread_mutex_lock(&lock);
    CLIENT *c = client(id);
    if (c)
        c->used = 0;
    pthread_mutex_unlock(&lock);
    return c ? 0 : ERR_INVALID_CLIENT_ID;
}

short RP1210_SendCommand(short command, short id, uint8_t *buffer, short size)
{
    short ret = 0;
    pthread_mutex_lock(&lock);
    CLIENT *c = client(id);
    if (!c)
        ret = ERR_INVALID_CLIENT_ID;
    else if (command == CMD_ECHO_TRANSMITTED_MESSAGES)
        c->echo = size > 0 && buffer[0];
    else if (command == CMD_GET_PROTOCOL_CONNECTION_SPEED && buffer && size > 0)
        snprintf((char *)buffer, size, "%s", strcasecmp(c->protocol, "J1708") ? "250000" : "9600");
    else if (command != CMD_SET_ALL_FILTERS_TO_PASS)
        ret = ERR_COMMAND_NOT_SUPPORTED;
    pthread_mutex_unlock(&lock);
    return ret;
}

/* Hands out the client's next frame, waiting for it when blocking; 0 when none is due. */
short RP1210_ReadMessage(short id, uint8_t *buffer, short size, short block)
{
    pthread_mutex_lock(&lock);
    CLIENT *c = client(id);
    if (!c) {
        pthread_mutex_unlock(&lock);
        return -ERR_INVALID_CLIENT_ID;
    }
    int count = 0, index = 0;
    for (int i = 0; i < nframes; i++)
        if (!strcasecmp(frames[i].protocol, c->protocol))
            count++;
    if (!count) {
        pthread_mutex_unlock(&lock);
        if (block)
            usleep(10000);
        return 0;
    }
    long n = c->sent % count, loop = c->sent / count;
    for (int i = 0; i < nframes; i++)
        if (!strcasecmp(frames[i].protocol, c->protocol) && n-- == 0) {
            index = i;
            break;
        }
    FRAME *fr = &frames[index];
    long due = fr->ms + loop * cycle, wait = c->start + due - now_ms(), start = c->start;
    int echo = c->echo;
    pthread_mutex_unlock(&lock);
    if (wait > 0) {
        if (!block)
            return 0;
        usleep(wait * 1000);
    }
    int length = 4 + echo + fr->length;
    if (length > size)
        return -ERR_MESSAGE_TOO_LONG;
    uint32_t stamp = (uint32_t)(start + due);
    buffer[0] = stamp >> 24;
    buffer[1] = stamp >> 16;
    buffer[2] = stamp >> 8;
    buffer[3] = stamp;
    if (echo)
        buffer[4] = 0;
    memcpy(buffer + 4 + echo, fr->data, fr->length);
    pthread_mutex_lock(&lock);
    if (client(id) == c)
        c->sent++;
    pthread_mutex_unlock(&lock);
    return (short)length;
}

short RP1210_GetErrorMsg(short code, char *message)
{
    for (size_t i = 0; i < sizeof messages / sizeof messages[0]; i++)
        if (messages[i].code == code) {
            snprintf(message, 80, "%s", messages[i].text);
            return 0;
        }
    return ERR_CODE_NOT_FOUND;
}

short RP1210_GetLastErrorMsg(short code, int *subErrorCode, char *description, short id)
{
    if (!client(id))
        return ERR_INVALID_CLIENT_ID;
    if (subErrorCode)
        *subErrorCode = 0;
    return RP1210_GetErrorMsg(code, description);
}

void RP1210_ReadVersion(char *dllMajor, char *dllMinor, char *apiMajor, char *apiMinor)
{
    *dllMajor = '1';
    *dllMinor = '0';
    *apiMajor = '3';
    *apiMinor = '0';
}
