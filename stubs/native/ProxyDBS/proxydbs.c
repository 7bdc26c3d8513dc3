/* Stand-in for ProxyDBS.dll, the Windows CE connection-manager proxy database: proxy entries per
 * connection name and proxy type, kept in memory. Connection names arrive as char* (Mono's default
 * marshalling), proxy strings are UTF-16. Lists are allocated below 2 GB, as the caller walks them
 * with 32-bit pointer arithmetic as on the device. Returns 0 on success, a Win32 error otherwise. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include <sys/mman.h>

typedef uint32_t DWORD;
typedef uint16_t WCHAR;

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define ERROR_NOT_READY 21
#define PS_CONNNAME_LEN 128 /* bytes per name slot */

typedef struct {
    DWORD dwVersion;
    WCHAR *pszFriendlyName;
    DWORD dwFlags;
    int InfoSwitch;
    union {
        struct {
            WCHAR *pszServer, *pszUsername, *pszPassword, *pszException, *pszExtraInfo;
            short wPort;
        } Config;
        WCHAR *pszScript;
    };
} PROXY_INFO;

typedef struct { int Type; PROXY_INFO Info; } PROXY_ELEMENT;
typedef struct { int Size; void *Names; } PS_CONNNAME_LIST;
typedef struct { int Size; PROXY_ELEMENT *Proxies; } PS_PROXY_LIST;

typedef struct entry {
    char conn[PS_CONNNAME_LEN];
    PROXY_ELEMENT e;
    struct entry *next;
} entry;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static entry *entries;
static int clients;

static WCHAR *wdup(const WCHAR *s)
{
    if (!s)
        return 0;
    size_t n = 0;
    while (s[n])
        n++;
    WCHAR *d = malloc((n + 1) * sizeof(WCHAR));
    if (d)
        memcpy(d, s, (n + 1) * sizeof(WCHAR));
    return d;
}

static void copy_info(PROXY_INFO *d, const PROXY_INFO *s)
{
    *d = *s;
    d->pszFriendlyName = wdup(s->pszFriendlyName);
    d->Config.pszServer = wdup(s->Config.pszServer);
    d->Config.pszUsername = wdup(s->Config.pszUsername);
    d->Config.pszPassword = wdup(s->Config.pszPassword);
    d->Config.pszException = wdup(s->Config.pszException);
    d->Config.pszExtraInfo = wdup(s->Config.pszExtraInfo);
}

static void free_info(PROXY_INFO *i)
{
    free(i->pszFriendlyName);
    free(i->Config.pszServer);
    free(i->Config.pszUsername);
    free(i->Config.pszPassword);
    free(i->Config.pszException);
    free(i->Config.pszExtraInfo);
    memset(i, 0, sizeof(*i));
}

/* Memory whose address fits in 31 bits; the size is kept in front of the block. */
static void *low_alloc(size_t len)
{
    len += 16;
    for (uintptr_t hint = 0x10000000; hint < 0x7FF00000; hint += 0x01000000) {
        char *p = mmap((void *)hint, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (p == MAP_FAILED)
            continue;
        if ((uintptr_t)p + len < 0x80000000u) {
            *(size_t *)p = len;
            return p + 16;
        }
        munmap(p, len);
    }
    return 0;
}

static void low_free(void *p)
{
    if (p)
        munmap((char *)p - 16, *(size_t *)((char *)p - 16));
}

static entry **find(const char *conn, int type)
{
    entry **pp;
    for (pp = &entries; *pp; pp = &(*pp)->next)
        if ((*pp)->e.Type == type && !strcmp((*pp)->conn, conn))
            break;
    return pp;
}

DWORD PsInit(void)
{
    pthread_mutex_lock(&lock);
    clients++;
    pthread_mutex_unlock(&lock);
    return 0;
}

DWORD PsDeInit(void)
{
    pthread_mutex_lock(&lock);
    DWORD r = clients > 0 ? (clients--, 0) : ERROR_NOT_READY;
    pthread_mutex_unlock(&lock);
    return r;
}

DWORD PsSetProxy(const char *conn, int type, const PROXY_INFO *info)
{
    if (!conn || !info || strlen(conn) >= PS_CONNNAME_LEN / 2)
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    entry **pp = find(conn, type);
    if (!*pp) {
        *pp = calloc(1, sizeof(entry));
        if (*pp) {
            strcpy((*pp)->conn, conn);
            (*pp)->e.Type = type;
        }
    } else
        free_info(&(*pp)->e.Info);
    if (*pp)
        copy_info(&(*pp)->e.Info, info);
    pthread_mutex_unlock(&lock);
    return *pp ? 0 : ERROR_NOT_ENOUGH_MEMORY;
}

/* The strings handed out are malloc'd: the marshaller copies and frees them on return. */
DWORD PsGetProxy(const char *conn, int type, PROXY_INFO *info)
{
    if (!conn || !info)
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    entry *e = *find(conn, type);
    if (e)
        copy_info(info, &e->e.Info);
    pthread_mutex_unlock(&lock);
    return e ? 0 : ERROR_FILE_NOT_FOUND;
}

/* Nothing left to free: the strings of a PsGetProxy result belong to the marshaller by now. */
DWORD PsFreeGetProxy(PROXY_INFO *info) { return info ? 0 : ERROR_INVALID_PARAMETER; }

DWORD PsDelProxy(const char *conn, int type)
{
    if (!conn)
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    entry **pp = find(conn, type), *e = *pp;
    if (e) {
        *pp = e->next;
        free_info(&e->e.Info);
        free(e);
    }
    pthread_mutex_unlock(&lock);
    return e ? 0 : ERROR_FILE_NOT_FOUND;
}

DWORD PsGetProxyList(const char *conn, PS_PROXY_LIST *list)
{
    if (!conn || !list)
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    int n = 0;
    for (entry *e = entries; e; e = e->next)
        n += !strcmp(e->conn, conn);
    PROXY_ELEMENT *out = low_alloc((n ? n : 1) * sizeof(PROXY_ELEMENT));
    if (out) {
        int i = 0;
        for (entry *e = entries; e; e = e->next)
            if (!strcmp(e->conn, conn)) {
                out[i].Type = e->e.Type;
                copy_info(&out[i++].Info, &e->e.Info);
            }
        list->Size = n;
        list->Proxies = out;
    }
    pthread_mutex_unlock(&lock);
    return out ? 0 : ERROR_NOT_ENOUGH_MEMORY;
}

DWORD PsFreeGetProxyList(PS_PROXY_LIST *list)
{
    if (!list)
        return ERROR_INVALID_PARAMETER;
    for (int i = 0; list->Proxies && i < list->Size; i++)
        free_info(&list->Proxies[i].Info);
    low_free(list->Proxies);
    list->Proxies = 0;
    list->Size = 0;
    return 0;
}

/* The connections that hold proxy entries, each a UTF-16 name in a 128-byte slot. */
DWORD PsGetConnNameList(PS_CONNNAME_LIST *list)
{
    if (!list)
        return ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&lock);
    int n = 0;
    for (entry *e = entries; e; e = e->next) {
        entry *f;
        for (f = entries; f != e && strcmp(f->conn, e->conn); f = f->next)
            ;
        n += f == e;
    }
    char *names = low_alloc((n ? n : 1) * PS_CONNNAME_LEN);
    if (names) {
        int i = 0;
        for (entry *e = entries; e; e = e->next) {
            entry *f;
            for (f = entries; f != e && strcmp(f->conn, e->conn); f = f->next)
                ;
            if (f != e)
                continue;
            WCHAR *slot = (WCHAR *)(names + i++ * PS_CONNNAME_LEN);
            for (int k = 0; e->conn[k]; k++)
                slot[k] = (unsigned char)e->conn[k];
        }
        list->Size = n;
        list->Names = names;
    }
    pthread_mutex_unlock(&lock);
    return names ? 0 : ERROR_NOT_ENOUGH_MEMORY;
}

DWORD PsFreeGetConnNameList(PS_CONNNAME_LIST *list)
{
    if (!list)
        return ERROR_INVALID_PARAMETER;
    low_free(list->Names);
    list->Names = 0;
    list->Size = 0;
    return 0;
}
