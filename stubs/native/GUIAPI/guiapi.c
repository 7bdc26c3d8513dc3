/* Stand-in for GUIAPI.dll, the vehicle data server (adapter and vehicle) behind Dorvodor.IQ.Xvds.
 * It serves one simulated vehicle read from GUIAPI.vehicle.txt (next to this library, else the path in
 * GUIAPI_DATA): auto-id items, modules, fault codes, categories and datapoints whose values change over
 * time and are pushed through the registered callbacks by a background thread while subscribed.
 * Strings in the imports are UTF-16 (CharSet.Unicode); strings handed to the callbacks are UTF-8, the
 * default delegate marshalling under Mono. Modules are reported as the file says (no licences; an unregistered
 * one is in Evaluation, 0: it runs for its family's trial uses). */
#define _GNU_SOURCE
#include <dirent.h>
#include <errno.h>
#include <dlfcn.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t u16;
typedef int16_t i16;
typedef int BOOL;

enum {
    OK = 0, FAIL = 1, E_DATAPOINT = 4, E_VEHICLE = 6, E_COMPONENT = 7, E_GROUP = 8, E_ATTRIBUTE_ID = 9,
    E_NOVALUE = 10, E_BIN = 11, E_NOTFOUND = 20, E_BUFSIZE = 21, E_CATEGORY = 30, E_ATTRIBUTE = 40,
    E_UNINIT = 43, E_MODULEID = 44, E_FILE = 46, E_INDEX = 49, E_PARAM = 51, E_FAULTIDX = 68,
    E_HANDLE = 76, E_TIMELINE = 81, E_OPENREC = 85
};

#define PUSH(a, n) ((a) = realloc((a), sizeof(*(a)) * ((n) + 1)), memset(&(a)[n], 0, sizeof(*(a))), &(a)[(n)++])
#define CPY(d, s) snprintf(d, sizeof(d), "%s", s)
#define SECT "\xc2\xa7" /* the message separator, U+00A7 */
#define AUTOID_MODULE 1049
#define EVALUATION 0 /* registration status: not registered, running for its family's trial uses */

/* ---- data model, filled from the data file ---- */
typedef struct { char name[48], val[128], orig[128]; } Attr;
typedef struct { char name[48], desc[96]; } AttrDef;
typedef struct {
    long long bin; int key, ffcat, nrel, ndata, nat, nat0, cleared; uint32_t ts;
    char sym[64], desc[192], tips[512]; uint32_t *rel; unsigned char data[32]; Attr *at;
} Fault;
typedef struct { uint32_t id; char sym[64], desc[128]; int nf; Fault *f; } Group;
typedef struct { char sym[64], desc[128]; int vis, ndp, ng; uint32_t *dp; Group *g; } Comp;
typedef struct { int id, type, vis, ndp; char sym[64], desc[128]; uint32_t *dp; } Cat;
typedef struct { int val, res; char text[64]; } EnumItem;
typedef struct {
    uint32_t id, pid; int text, dec, ne, rw, haspend, hasprev; char sym[64], sdesc[64], ldesc[128], ue[24], um[24], txt[128];
    char pend[128], prev[128]; double f, o, mn, mx, st, sp; EnumItem *e;
} Dp;
typedef struct { int cmd, res, status; char text[512]; } App;
/* A scripted step: trigger (command number, or ms after registering when at), input match, label, routes, kind, fields. */
typedef struct { int cmd, at; char match[64], label[32], routes[256], kind[16], f[9][512]; } Step;
typedef struct { int udi; uint32_t id; } UdiMap;
typedef struct {
    int id, ecu, proto, fam, parent, crit, vis, autoid, regst, regres, chan, maxuse, appid; unsigned bus;
    char app[64], lname[64], sname[32], make[16], model[64], serial[64], vsym[64], vdesc[128];
    int nc, ncat, ndp, napp, nudi, nstep;
    Comp *c; Cat *cat; Dp *dp; App *ap; UdiMap *u; Step *step;
} Mod;

static char vin[32], device[256];
static int tickms, psrc, pbat, ppct;
static int nmod, nad, nres; static Mod *mods; static AttrDef *ad;
static int loaded;

/* ---- server state ---- */
typedef struct { uint32_t id; int notif, oneshot, pending, cookie; char last[64]; } Sub;
typedef struct { int cookie, c, g, pending; } FSub;
typedef struct { int c, g, f; uint32_t ts; } Recv;
typedef struct { int h, mod, unit, ns, nfs, nrv; char lang[16]; Sub *s; FSub *fs; Recv *rv; } Reg;
typedef struct { uint32_t t; int mod; uint32_t id; char en[64], me[64], raw[64]; } Sample;
typedef struct { uint32_t t; int type; } Mark;
#define MAXPLAY 16
typedef struct {
    int h, rec, play, loop, ns, nm, pos, total, nmods, mid[MAXPLAY], mh[MAXPLAY]; uint32_t t0, *ids[MAXPLAY];
    i16 nid[MAXPLAY]; Sample *s; Mark *m;
} Sess;

static pthread_mutex_t mu = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static pthread_cond_t stopcv = PTHREAD_COND_INITIALIZER; /* a registration ended: timed scripts stop waiting */
static int initcount, nextid = 1, nreg, nsess, nlist, *alist, thread_on;
static Reg *regs; static Sess *sess;
static struct { char k[128], v[256]; } *dict; static int ndict;
static int authors[64], nauthors; static FILE *logf; static char logname[512];
static int usage[64][2], nusage;
static struct timespec t0;

typedef void (*DpCb)(int, uint32_t, uint32_t, const char *, const char *, const char *, const char *);
typedef void (*DpReasonCb)(int, uint32_t, uint32_t, int, const char *, const char *, const char *, const char *);
typedef void (*FaultCb)(int, int, uint32_t, long long, const void *, uint32_t, int);
typedef void (*PowerCb)(void *, int, i16, int);
typedef void (*PlayCb)(int, int);
typedef void (*RecCb)(int);
static DpCb cb_dp; static DpReasonCb cb_dpr; static FaultCb cb_fault; static PlayCb cb_play; static RecCb cb_rec;
static void *cb_other[12];
static PowerCb cb_power; static void *power_param; static int power_cookie = -1;

/* ---- strings ---- */
static int w2u(char *d, int cap, const u16 *s)
{
    int n = 0;
    if (!d || cap <= 0) return 0;
    for (; s && *s && n < cap - 4; s++) {
        unsigned c = *s;
        if (c < 0x80) d[n++] = (char)c;
        else if (c < 0x800) { d[n++] = (char)(0xc0 | c >> 6); d[n++] = (char)(0x80 | (c & 0x3f)); }
        else { d[n++] = (char)(0xe0 | c >> 12); d[n++] = (char)(0x80 | (c >> 6 & 0x3f)); d[n++] = (char)(0x80 | (c & 0x3f)); }
    }
    d[n] = 0;
    return n;
}

/* Writes UTF-8 text as UTF-16 into a buffer of cap chars (terminator included); returns the full length. */
static int u2w(u16 *d, int cap, const char *s)
{
    int n = 0;
    const unsigned char *p = (const unsigned char *)(s ? s : "");
    while (*p) {
        unsigned c = *p++;
        if (c >= 0xe0 && p[0] && p[1]) { c = (c & 0x0f) << 12 | (p[0] & 0x3f) << 6 | (p[1] & 0x3f); p += 2; }
        else if (c >= 0xc0 && p[0]) { c = (c & 0x1f) << 6 | (p[0] & 0x3f); p++; }
        if (d && n < cap - 1) d[n] = (u16)c;
        n++;
    }
    if (d && cap > 0) d[n < cap - 1 ? n : cap - 1] = 0;
    return n;
}

static void put_ascii(unsigned char *d, int cap, const char *s)
{
    int n = 0;
    if (!d) return;
    for (; s && s[n] && n < cap - 1; n++) d[n] = (unsigned char)s[n];
    if (cap > 0) d[n] = 0;
}

static uint32_t now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (uint32_t)((t.tv_sec - t0.tv_sec) * 1000 + (t.tv_nsec - t0.tv_nsec) / 1000000);
}

/* ---- data file ---- */
static int split(char *s, char **f, int max)
{
    int n = 0;
    f[n++] = s;
    for (; *s && n < max; s++)
        if (*s == '|') { *s = 0; f[n++] = s + 1; }
    return n;
}

static int idlist(const char *s, uint32_t **out)
{
    int n = 0;
    char *e;
    *out = NULL;
    while (s && *s) {
        unsigned long v = strtoul(s, &e, 10);
        if (e == s) break;
        *PUSH(*out, n) = (uint32_t)v;
        s = *e == ',' ? e + 1 : e;
    }
    return n;
}

static int parse_hex(const char *s, unsigned char *d, int cap)
{
    int n = 0;
    char *e;
    while (s && *s && n < cap) {
        unsigned long v = strtoul(s, &e, 16);
        if (e == s) break;
        d[n++] = (unsigned char)v;
        s = e;
    }
    return n;
}

/* GUIAPI_VEHICLE chooses another vehicle: a file name beside the library, or a path. */
static void data_path(char *p, int cap)
{
    Dl_info di;
    const char *env = getenv("GUIAPI_DATA"), *veh = getenv("GUIAPI_VEHICLE");
    p[0] = 0;
    if (!veh || !*veh) veh = "GUIAPI.vehicle.txt";
    if (strchr(veh, '/')) { snprintf(p, cap, "%s", veh); return; }
    if (dladdr((void *)data_path, &di) && di.dli_fname) {
        const char *sl = strrchr(di.dli_fname, '/');
        snprintf(p, cap, "%.*s%s", sl ? (int)(sl - di.dli_fname + 1) : 0, di.dli_fname, veh);
        if (access(p, R_OK) == 0) return;
    }
    snprintf(p, cap, "%s", env ? env : "");
}

static int load(void)
{
    char path[1024], line[2048], *f[40];
    FILE *fp;
    Mod *m = NULL; Comp *c = NULL; Group *g = NULL; Dp *d = NULL;
    if (loaded) return OK;
    data_path(path, sizeof(path));
    if (!(fp = fopen(path, "r"))) return E_FILE;
    clock_gettime(CLOCK_MONOTONIC, &t0);
    while (fgets(line, sizeof(line), fp)) {
        int n;
        line[strcspn(line, "\r\n")] = 0;
        if (!line[0] || line[0] == '#') continue;
        n = split(line, f, 40);
        for (int i = n; i < 40; i++) f[i] = "";
        if (!strcmp(f[0], "vin")) CPY(vin, f[1]);
        else if (!strcmp(f[0], "device")) CPY(device, f[1]);
        else if (!strcmp(f[0], "tick")) tickms = atoi(f[1]);
        else if (!strcmp(f[0], "power")) { psrc = atoi(f[1]); pbat = atoi(f[2]); ppct = atoi(f[3]); }
        else if (!strcmp(f[0], "attrdef")) { AttrDef *a = PUSH(ad, nad); CPY(a->name, f[1]); CPY(a->desc, f[2]); }
        else if (!strcmp(f[0], "module")) {
            m = PUSH(mods, nmod); c = NULL; g = NULL; d = NULL;
            m->id = atoi(f[1]); m->ecu = atoi(f[2]); m->proto = atoi(f[3]); m->fam = atoi(f[4]);
            m->parent = atoi(f[5]); m->crit = atoi(f[6]); m->vis = atoi(f[7]); m->autoid = atoi(f[8]);
            m->regst = atoi(f[9]); m->regres = atoi(f[10]);
            CPY(m->app, f[11]); CPY(m->lname, f[12]); CPY(m->sname, f[13]); m->maxuse = atoi(f[14]); m->appid = atoi(f[15]);
        } else if (!m) continue;
        else if (!strcmp(f[0], "ident")) {
            CPY(m->make, f[1]); CPY(m->model, f[2]); CPY(m->serial, f[3]);
            m->bus = (unsigned)strtoul(f[4], NULL, 10); m->chan = atoi(f[5]);
        } else if (!strcmp(f[0], "vehicle")) { CPY(m->vsym, f[1]); CPY(m->vdesc, f[2]); }
        else if (!strcmp(f[0], "app")) {
            App *a = PUSH(m->ap, m->napp);
            a->cmd = atoi(f[1]); a->res = atoi(f[2]); CPY(a->text, f[3]); a->status = atoi(f[4]);
        } else if (!strcmp(f[0], "msg")) {
            Step *x = PUSH(m->step, m->nstep);
            x->at = f[1][0] == '@'; x->cmd = atoi(f[1] + x->at);
            CPY(x->match, f[2]); CPY(x->label, f[3]); CPY(x->routes, f[4]); CPY(x->kind, f[5]);
            for (int i = 0; i < 9; i++) CPY(x->f[i], f[6 + i]);
        } else if (!strcmp(f[0], "udi")) {
            UdiMap *u = PUSH(m->u, m->nudi);
            u->udi = atoi(f[1]); u->id = (uint32_t)strtoul(f[2], NULL, 10);
        } else if (!strcmp(f[0], "comp")) {
            c = PUSH(m->c, m->nc); g = NULL;
            CPY(c->sym, f[1]); CPY(c->desc, f[2]); c->vis = atoi(f[3]); c->ndp = idlist(f[4], &c->dp);
        } else if (!strcmp(f[0], "group") && c) {
            g = PUSH(c->g, c->ng);
            g->id = (uint32_t)strtoul(f[1], NULL, 10); CPY(g->sym, f[2]); CPY(g->desc, f[3]);
        } else if (!strcmp(f[0], "fault") && g) {
            Fault *x = PUSH(g->f, g->nf);
            char *p = f[10], *q;
            x->bin = strtoll(f[1], NULL, 10); x->key = atoi(f[2]); x->ffcat = atoi(f[3]);
            CPY(x->sym, f[4]); CPY(x->desc, f[5]); x->nrel = idlist(f[6], &x->rel);
            x->ndata = parse_hex(f[7], x->data, sizeof(x->data)); CPY(x->tips, f[8]);
            x->ts = (uint32_t)strtoul(f[9], NULL, 10);
            while (p && *p) {
                Attr *a = PUSH(x->at, x->nat);
                char *eq;
                q = strchr(p, ';');
                if (q) *q = 0;
                eq = strchr(p, '=');
                if (eq) { *eq = 0; CPY(a->val, eq + 1); CPY(a->orig, a->val); }
                CPY(a->name, p);
                p = q ? q + 1 : NULL;
            }
            x->nat0 = x->nat;
        } else if (!strcmp(f[0], "cat")) {
            Cat *k = PUSH(m->cat, m->ncat);
            k->id = atoi(f[1]); k->type = atoi(f[2]); k->vis = atoi(f[3]);
            CPY(k->sym, f[4]); CPY(k->desc, f[5]); k->ndp = idlist(f[6], &k->dp);
        } else if (!strcmp(f[0], "dp") || !strcmp(f[0], "dpt")) {
            d = PUSH(m->dp, m->ndp);
            d->id = (uint32_t)strtoul(f[1], NULL, 10); d->pid = (uint32_t)strtoul(f[2], NULL, 10);
            CPY(d->sym, f[3]); CPY(d->sdesc, f[4]); CPY(d->ldesc, f[5]);
            if (f[0][2]) { d->text = 1; CPY(d->txt, f[6]); }
            else {
                CPY(d->ue, f[6]); CPY(d->um, f[7]); d->f = atof(f[8]); d->o = atof(f[9]); d->dec = atoi(f[10]);
                d->mn = atof(f[11]); d->mx = atof(f[12]); d->st = atof(f[13]); d->sp = atof(f[14]);
            }
            d->rw = atoi(f[d->text ? 7 : 15]);
        } else if (!strcmp(f[0], "enum") && d) {
            EnumItem *e = PUSH(d->e, d->ne);
            e->val = atoi(f[1]); e->res = ++nres; CPY(e->text, f[2]);
        }
    }
    fclose(fp);
    if (tickms <= 0) tickms = 1000;
    loaded = 1;
    return OK;
}

/* ---- look-ups ---- */
static Reg *reg(int h)
{
    for (int i = 0; i < nreg; i++)
        if (regs[i].h == h && h > 0) return &regs[i];
    return NULL;
}

static Mod *regmod(int h)
{
    Reg *r = reg(h);
    return r && r->mod >= 0 ? &mods[r->mod] : NULL;
}

static Mod *modid(int id)
{
    for (int i = 0; i < nmod; i++)
        if (mods[i].id == id) return &mods[i];
    return NULL;
}

static Dp *dpid(Mod *m, uint32_t id)
{
    for (int i = 0; m && i < m->ndp; i++)
        if (m->dp[i].id == id) return &m->dp[i];
    return NULL;
}

static Cat *catidx(Mod *m, int v, int i) { return m && v == 0 && i >= 0 && i < m->ncat ? &m->cat[i] : NULL; }
static Comp *compidx(Mod *m, int v, int i) { return m && v == 0 && i >= 0 && i < m->nc ? &m->c[i] : NULL; }
static Group *grpidx(Mod *m, int v, int c, int g)
{
    Comp *k = compidx(m, v, c);
    return k && g >= 0 && g < k->ng ? &k->g[g] : NULL;
}
static Fault *fltidx(Mod *m, int v, int c, int g, int f)
{
    Group *x = grpidx(m, v, c, g);
    return x && f >= 0 && f < x->nf ? &x->f[f] : NULL;
}

static Fault *fault_by(Mod *m, uint32_t gid, long long bin)
{
    for (int c = 0; m && c < m->nc; c++)
        for (int g = 0; g < m->c[c].ng; g++)
            for (int f = 0; f < m->c[c].g[g].nf; f++)
                if ((!gid || m->c[c].g[g].id == gid) && m->c[c].g[g].f[f].bin == bin) return &m->c[c].g[g].f[f];
    return NULL;
}

static const char *attr_desc(const char *name)
{
    for (int i = 0; i < nad; i++)
        if (!strcasecmp(ad[i].name, name)) return ad[i].desc;
    return name;
}

static int fault_active(Fault *x)
{
    for (int i = 0; i < x->nat; i++)
        if ((!strcasecmp(x->at[i].name, "STATUS") && !strcasecmp(x->at[i].val, "Active")) ||
            (!strcasecmp(x->at[i].name, "STATUS_FLAG") && atoi(x->at[i].val)))
            return 1;
    return 0;
}

/* ---- datapoint values ---- */
static double dp_value(Dp *d)
{
    long t = (long)(now_ms() / (uint32_t)tickms);
    double span = d->mx - d->mn, p;
    long long k;
    if (d->sp == 0 || span <= 0) return d->st;
    p = (d->st - d->mn) + d->sp * t;
    k = (long long)(p / (2 * span));
    p -= k * 2 * span;
    if (p < 0) p += 2 * span;
    return d->mn + (p <= span ? p : 2 * span - p);
}

static void fmt_num(char *o, int cap, Dp *d, double v)
{
    for (int i = 0; i < d->ne; i++)
        if (d->e[i].val == (int)v) { snprintf(o, cap, "%s", d->e[i].text); return; }
    snprintf(o, cap, "%.*f", d->dec, v);
}

/* unit: 0 metric, 1 English, 2 alternate (English units), 3 raw */
/* A value given as text (English units, or an enumeration item's text) as a number. */
static double num_of(Dp *d, const char *v)
{
    for (int i = 0; i < d->ne; i++)
        if (!strcasecmp(d->e[i].text, v)) return d->e[i].val;
    return atof(v);
}

/* A previewed file value, else a staged (not yet programmed) value, else the module's own. */
static void dp_text(Dp *d, int unit, char *o, int cap)
{
    double v;
    const char *over = d->hasprev ? d->prev : d->haspend ? d->pend : NULL;
    if (d->text) { snprintf(o, cap, "%s", over ? over : d->txt); return; }
    v = over ? num_of(d, over) : dp_value(d);
    if (unit == 3) snprintf(o, cap, "%g", v);
    else fmt_num(o, cap, d, unit == 0 ? v * d->f + d->o : v);
}

static const char *dp_unit(Dp *d, int unit) { return unit == 0 ? d->um : unit == 3 ? "" : d->ue; }

/* ---- pusher thread ---- */
typedef struct {
    int kind, h, reason, key, ndata; uint32_t id, ts; long long bin;
    char raw[64], en[64], me[64]; unsigned char data[32];
} Ev;

static void emit(Ev *ev, int n)
{
    for (int i = 0; i < n; i++) {
        Ev *e = &ev[i];
        pthread_mutex_lock(&mu);
        DpReasonCb r = cb_dpr; DpCb p = cb_dp; FaultCb fc = cb_fault; PlayCb pc = cb_play;
        pthread_mutex_unlock(&mu);
        if (e->kind == 0 && r) r(e->h, e->id, e->ts, e->reason, e->raw, e->en, e->me, e->en);
        else if (e->kind == 0 && p) p(e->h, e->id, e->ts, e->raw, e->en, e->me, e->en);
        else if (e->kind == 1 && fc) fc(e->h, (int)e->id, e->ts, e->bin, e->data, (uint32_t)e->ndata, e->key);
        else if (e->kind == 2 && pc) pc(e->h, (int)e->ts);
    }
}

static void collect(Ev **ev, int *n)
{
    uint32_t ts = now_ms();
    for (int i = 0; i < nreg; i++) {
        Reg *r = &regs[i];
        Mod *m = r->mod >= 0 ? &mods[r->mod] : NULL;
        for (int j = 0; m && j < r->ns; j++) {
            Sub *s = &r->s[j];
            Dp *d = dpid(m, s->id);
            char en[64];
            if (!d) continue;
            dp_text(d, 1, en, sizeof(en));
            if (!s->pending && !strcmp(en, s->last)) continue;
            Ev *e = PUSH(*ev, *n);
            e->kind = 0; e->h = r->h; e->id = s->id; e->ts = ts; e->reason = s->pending ? 0 : 1;
            CPY(e->en, en); dp_text(d, 0, e->me, sizeof(e->me)); dp_text(d, 3, e->raw, sizeof(e->raw));
            CPY(s->last, en); s->pending = 0;
            for (int k = 0; k < nsess; k++)
                if (sess[k].rec) {
                    Sample *x = PUSH(sess[k].s, sess[k].ns);
                    x->t = ts - sess[k].t0; x->mod = m->id; x->id = s->id;
                    CPY(x->en, e->en); CPY(x->me, e->me); CPY(x->raw, e->raw);
                }
            if (s->oneshot) { r->s[j--] = r->s[--r->ns]; }
        }
        for (int j = 0; m && j < r->nfs; j++) {
            FSub *s = &r->fs[j];
            Group *g = &m->c[s->c].g[s->g];
            if (!s->pending) continue;
            s->pending = 0;
            for (int k = 0; k < g->nf; k++) {
                Fault *x = &g->f[k];
                if (x->cleared) continue;
                Ev *e = PUSH(*ev, *n);
                e->kind = 1; e->h = r->h; e->id = g->id; e->ts = x->ts; e->bin = x->bin; e->key = x->key;
                e->ndata = x->ndata; memcpy(e->data, x->data, sizeof(e->data));
                Recv *rv = PUSH(r->rv, r->nrv);
                rv->c = s->c; rv->g = s->g; rv->f = k; rv->ts = x->ts;
            }
        }
    }
    for (int k = 0; k < nsess; k++) {
        Sess *s = &sess[k];
        int end = s->pos + tickms;
        if (!s->play) continue;
        for (int j = 0; j < s->ns; j++)
            for (int q = 0; q < s->nmods; q++)
                if (s->mid[q] == s->s[j].mod && (int)s->s[j].t >= s->pos && (int)s->s[j].t < end) {
                    Ev *e = PUSH(*ev, *n);
                    e->kind = 0; e->h = s->mh[q]; e->id = s->s[j].id; e->ts = s->s[j].t; e->reason = 1;
                    CPY(e->en, s->s[j].en); CPY(e->me, s->s[j].me); CPY(e->raw, s->s[j].raw);
                }
        s->pos = end;
        Ev *e = PUSH(*ev, *n);
        e->kind = 2; e->h = s->h; e->ts = (uint32_t)s->pos;
        if (s->pos > s->total) { s->pos = 0; s->play = s->loop; }
    }
}

/* Runs while the program has a client: it ends once the last client is destroyed (WI_Destroy), so that no thread
 * that has called into the program is left running when the program exits (Mono waits for such threads). */
static void *pusher(void *arg)
{
    (void)arg;
    for (;;) {
        Ev *ev = NULL;
        int n = 0;
        usleep((useconds_t)tickms * 1000);
        pthread_mutex_lock(&mu);
        if (initcount <= 0) { thread_on = 0; pthread_mutex_unlock(&mu); break; }
        collect(&ev, &n);
        pthread_mutex_unlock(&mu);
        emit(ev, n);
        free(ev);
    }
    return NULL;
}

/* ---- entry guards ---- */
/* The body runs once under the lock; a break in it leaves with the status in _r. */
#define LOCKED(...) short _r; pthread_mutex_lock(&mu); _r = load(); if (_r == OK) do __VA_ARGS__ while (0); \
    pthread_mutex_unlock(&mu); return _r
#define MOD(h) Mod *m = regmod(h); if (!m) { _r = E_HANDLE; break; }

/* ---- session ---- */
short WI_Initialize(const u16 *transport, const u16 *language)
{
    (void)transport; (void)language;
    LOCKED({
        initcount++;
        if (!thread_on) {
            pthread_t t;
            pthread_attr_t a;
            pthread_attr_init(&a);
            pthread_attr_setdetachstate(&a, PTHREAD_CREATE_DETACHED);
            thread_on = pthread_create(&t, &a, pusher, NULL) == 0;
        }
    });
}

short WI_Destroy(void)
{
    LOCKED({
        if (initcount > 0 && --initcount == 0) {
            for (int i = 0; i < nreg; i++) { free(regs[i].s); free(regs[i].fs); free(regs[i].rv); }
            nreg = 0;
            pthread_cond_broadcast(&stopcv);
        }
    });
}

short WI_ShutdownServer(int code) { (void)code; return WI_Destroy(); }

static int new_reg(int mod)
{
    Reg *r = PUSH(regs, nreg);
    r->h = nextid++; r->mod = mod; r->unit = 1;
    return r->h;
}

static void start_timers(Mod *m, int h);
static int usage_of(int id);
static int usage_id(int id);
#define E_TRIAL 17 /* the application refuses to start: its trial uses are spent */

static short do_register(int *h, int id, int ecu, int useecu, const u16 *lang)
{
    Mod *m = NULL;
    *h = 0;
    if (initcount <= 0 && id != AUTOID_MODULE) return E_UNINIT;
    if (id == AUTOID_MODULE) { *h = new_reg(-1); return OK; }
    for (int i = 0; i < nmod && !m; i++)
        if (mods[i].id == id && (!useecu || mods[i].ecu == ecu)) m = &mods[i];
    if (!m) m = modid(id);
    if (!m) return E_MODULEID;
    if (m->regres) return (short)m->regres;
    if (m->regst == EVALUATION && usage_of(m->id) >= m->maxuse) return E_TRIAL;
    *h = new_reg((int)(m - mods));
    w2u(reg(*h)->lang, sizeof(reg(*h)->lang), lang);
    start_timers(m, *h);
    return OK;
}

short WI_RegisterModule(int *h, int index, const u16 *lang, const u16 *file)
{
    char s[64];
    w2u(s, sizeof(s), file);
    LOCKED({ _r = do_register(h, index, atoi(s), s[0] >= '0' && s[0] <= '9', lang); });
}

short WI_RegisterModuleEx(int *h, int id, const u16 *lang, const u16 *bin, const u16 *rp)
{
    (void)bin; (void)rp;
    LOCKED({ _r = do_register(h, id, 0, 0, lang); });
}

short WI_RegisterWithModuleInfo(int *h, int index, const u16 *lang, const u16 *rp, const unsigned char *info)
{
    (void)rp;
    LOCKED({ _r = do_register(h, index, info ? (i16)(info[6] | info[7] << 8) : 0, info != NULL, lang); });
}

short WI_UnregisterModule(int h)
{
    LOCKED({
        Reg *r = reg(h);
        if (!r) { _r = E_HANDLE; break; }
        free(r->s); free(r->fs); free(r->rv);
        *r = regs[--nreg];
        pthread_cond_broadcast(&stopcv);
    });
}

short WI_UnregisterModules(void)
{
    LOCKED({
        for (int i = nreg - 1; i >= 0; i--)
            if (regs[i].mod >= 0) { free(regs[i].s); free(regs[i].fs); free(regs[i].rv); regs[i] = regs[--nreg]; }
        pthread_cond_broadcast(&stopcv);
    });
}

short WI_GetNumModules(int *n) { LOCKED({ *n = nmod; }); }

short WI_GetModuleName(int index, u16 *name, int size, int *id)
{
    LOCKED({
        if (index < 0 || index >= nmod) { _r = E_INDEX; break; }
        u2w(name, size, mods[index].app); *id = mods[index].id;
    });
}

short WI_GetModIndexFromDLLName(const u16 *dll, int *index)
{
    char s[128];
    w2u(s, sizeof(s), dll);
    LOCKED({
        _r = E_NOTFOUND;
        for (int i = 0; i < nmod; i++)
            if (!strcasecmp(mods[i].app, s)) { *index = i; _r = OK; }
    });
}

short WI_GetModuleNameFromHandle(int h, u16 *name, int size) { LOCKED({ MOD(h); u2w(name, size, m->lname); }); }

short WI_GetApplicationDesc(int h, u16 *d, i16 len, int type)
{
    LOCKED({ MOD(h); u2w(d, len, type == 0 ? m->app : m->lname); });
}

short WI_GetLanguage(int h, u16 *lang, i16 len) { LOCKED({ MOD(h); u2w(lang, len, reg(h)->lang); }); }

short WI_ChangeUnit(int h, int unit)
{
    LOCKED({
        Reg *r = reg(h);
        if (!r) { _r = E_HANDLE; break; }
        if (unit < 0 || unit > 3) { _r = E_PARAM; break; }
        r->unit = unit;
    });
}

short WI_SetEnumType(int h, i16 t) { (void)t; LOCKED({ MOD(h); }); }
short WI_SetAbort(int h, BOOL a) { (void)a; LOCKED({ MOD(h); }); }
short WI_CategorySelectionNotify(int h, const u16 *name) { (void)name; LOCKED({ MOD(h); }); }
short WI_GetFaultNotifySupport(int h, int s) { (void)s; LOCKED({ MOD(h); }); }
short WI_SetModNotify(int h) { LOCKED({ if (!reg(h)) _r = E_HANDLE; }); }
short WI_ClearModNotify(int h) { LOCKED({ if (!reg(h)) _r = E_HANDLE; }); }

/* ---- auto-id ---- */
#pragma pack(push, 8)
typedef struct {
    u16 applicationName[256], associatedMake[10];
    i16 ecuAddress, protocol, moduleId, parentModuleId, usageCountModuleId, fallbackModuleId;
    u16 fallbackApplicationName[256];
    i16 registrationStatus; uint8_t isVisible, isCritical; i16 familyIndex;
    u16 ecuNameLongText[256], ecuNameShortText[256];
    i16 channel; uint32_t busSpeed; i16 canHeaderType;
    u16 vin[18], receivedMake[10];
    i16 scanMode;
    u16 receivedModel[256], receivedSerialNumber[256];
} AutoIdItem;
#pragma pack(pop)
_Static_assert(sizeof(AutoIdItem) == 3176, "AutoIdItem layout");

static int scanmode;

static void fill_item(AutoIdItem *it, Mod *m)
{
    memset(it, 0, sizeof(*it));
    u2w(it->applicationName, 256, m->app); u2w(it->associatedMake, 10, m->make);
    it->ecuAddress = (i16)m->ecu; it->protocol = (i16)m->proto; it->moduleId = (i16)m->id;
    it->parentModuleId = (i16)m->parent; it->usageCountModuleId = (i16)usage_id(m->id);
    it->registrationStatus = (i16)m->regst; it->isVisible = (uint8_t)m->vis; it->isCritical = (uint8_t)m->crit;
    it->familyIndex = (i16)m->fam;
    u2w(it->ecuNameLongText, 256, m->lname); u2w(it->ecuNameShortText, 256, m->sname);
    it->channel = (i16)m->chan; it->busSpeed = m->bus;
    u2w(it->vin, 18, vin); u2w(it->receivedMake, 10, m->make); it->scanMode = (i16)scanmode;
    u2w(it->receivedModel, 256, m->model); u2w(it->receivedSerialNumber, 256, m->serial);
}

static void log_autoid(const char *fmt, ...);

short WI_RefreshAutoIDList(int mode)
{
    LOCKED({
        scanmode = mode; nlist = 0;
        log_autoid("Scan (mode %d) started, VIN %s", mode, vin);
        for (int i = 0; i < nmod; i++)
            if (mods[i].autoid && !mods[i].parent) {
                *PUSH(alist, nlist) = i;
                log_autoid("Found module %d (%s) at address %d, protocol %d, %u bit/s", mods[i].id, mods[i].lname,
                    mods[i].ecu, mods[i].proto, mods[i].bus);
            }
        log_autoid("Scan finished: %d module(s)", nlist);
    });
}

short WI_GetAutoIDListCount(i16 *n) { LOCKED({ *n = (i16)nlist; }); }

short WI_GetAutoIDListItemInfo(i16 i, AutoIdItem *it)
{
    LOCKED({
        if (i < 0 || i >= nlist) { _r = E_INDEX; break; }
        fill_item(it, &mods[alist[i]]);
    });
}

short WI_AutoIDGetAddressesForModuleID(i16 id, i16 proto, i16 *a, i16 *len)
{
    LOCKED({
        int n = 0;
        for (int i = 0; i < nmod; i++)
            if (mods[i].id == id && mods[i].proto == proto && n < *len) a[n++] = (i16)mods[i].ecu;
        *len = (i16)n;
    });
}

static short secondary(int id, AutoIdItem *it, i16 *len)
{
    int n = 0;
    for (int i = 0; i < nmod; i++)
        if (id && mods[i].parent == id && n < *len) fill_item(&it[n++], &mods[i]);
    *len = (i16)n;
    return OK;
}

short WI_AutoIDGetSecondaryModulesForModuleID(i16 id, AutoIdItem *it, i16 *len) { LOCKED({ _r = secondary(id, it, len); }); }

short WI_AutoIDGetSecondaryModulesByModuleInformation(const unsigned char *info, AutoIdItem *it, i16 *len)
{
    LOCKED({ _r = secondary(info ? (int)(info[12] | info[13] << 8 | info[14] << 16 | info[15] << 24) : 0, it, len); });
}

short WI_AutoIDGetEcuName(i16 proto, int ecu, BOOL shortname, u16 *d, long long len)
{
    LOCKED({
        _r = E_NOTFOUND;
        if (d && len > 0) d[0] = 0;
        for (int i = 0; i < nmod && _r; i++)
            if (mods[i].proto == proto && mods[i].ecu == ecu) { u2w(d, (int)len, shortname ? mods[i].sname : mods[i].lname); _r = OK; }
    });
}

short WI_AutoIDValidateCableID(void) { LOCKED({}); }
short WI_AutoIDIsApplicationValid(i16 id) { LOCKED({ if (!modid(id)) _r = E_MODULEID; }); }

short WI_AutoIDGetVehicleVinInfo(u16 *d, i16 len, BOOL *valid)
{
    LOCKED({ u2w(d, len, vin); *valid = strlen(vin) == 17; });
}

/* ---- installed modules (no licences on this device) ---- */
/* Trial uses are counted per module family (under the id of the family's first module) and kept on the device. */
#define USAGE_FILE "\\Hard Disk\\Dorvodor\\xVDS\\UsageCounts.txt"
static int usage_loaded;

static void map_path(const char *in, char *out, int cap);

static int usage_id(int id)
{
    Mod *m = modid(id);
    for (int i = 0; m && i < nmod; i++)
        if (mods[i].fam == m->fam) return mods[i].id;
    return id;
}

static void usage_load(void)
{
    char p[1024];
    FILE *fp;
    if (usage_loaded) return;
    usage_loaded = 1;
    map_path(USAGE_FILE, p, sizeof(p));
    if (!(fp = fopen(p, "r"))) return;
    while (nusage < 64 && fscanf(fp, "%d=%d\n", &usage[nusage][0], &usage[nusage][1]) == 2) nusage++;
    fclose(fp);
}

static void usage_save(void)
{
    char p[1024];
    FILE *fp;
    map_path(USAGE_FILE, p, sizeof(p));
    if (!(fp = fopen(p, "w"))) return;
    for (int i = 0; i < nusage; i++) fprintf(fp, "%d=%d\n", usage[i][0], usage[i][1]);
    fclose(fp);
}

static int usage_of(int id)
{
    usage_load();
    id = usage_id(id);
    for (int i = 0; i < nusage; i++)
        if (usage[i][0] == id) return usage[i][1];
    return 0;
}

short WI_GetInstalledModulesCount(i16 *n) { LOCKED({ *n = (i16)nmod; }); }

short WI_GetModuleDefinitionByIndex(i16 i, i16 *app, int *id, u16 *d, i16 dl, uint8_t *maj, uint8_t *min, i16 *st, i16 *uc, i16 *max)
{
    LOCKED({
        if (i < 0 || i >= nmod) { _r = E_INDEX; break; }
        *app = (i16)(mods[i].appid ? mods[i].appid : mods[i].id); *id = mods[i].id; u2w(d, dl, mods[i].lname); *maj = 0; *min = 0;
        /* The module's status as the scan reports it (an unregistered one runs for its family's trial uses), so that
         * each way into a session (scan, Manual Select, bypass) counts a use and a spent family is refused (17). */
        *st = (i16)mods[i].regst; *uc = (i16)usage_of(mods[i].id); *max = (i16)mods[i].maxuse;
    });
}

short WI_GetExtendedModuleDefinitionByIndex(i16 i, i16 *app, int *id, u16 *d, i16 dl, uint8_t *maj, uint8_t *min,
    uint8_t *rev, uint8_t *build, uint8_t *suite, i16 *st, i16 *uc, i16 *max)
{
    *rev = 0; *build = 0; *suite = 0;
    return WI_GetModuleDefinitionByIndex(i, app, id, d, dl, maj, min, st, uc, max);
}

short WI_GetSuiteSubModulesCount(i16 suite, i16 *n) { (void)suite; LOCKED({ *n = 0; }); }

short WI_GetSuiteSubModuleDefinitionByIndex(i16 i, i16 suite, int *id, u16 *d, i16 dl, uint8_t *a, uint8_t *b, uint8_t *c, uint8_t *e)
{
    (void)i; (void)suite; (void)id; (void)d; (void)dl; (void)a; (void)b; (void)c; (void)e;
    return E_INDEX;
}

short WI_IncrementUsageCount(int id)
{
    LOCKED({
        int i;
        if (!modid(id)) { _r = E_MODULEID; break; }
        usage_load();
        id = usage_id(id);
        for (i = 0; i < nusage && usage[i][0] != id; i++) ;
        if (i == nusage && nusage < 64) { usage[nusage][0] = id; usage[nusage++][1] = 0; }
        if (i < 64) usage[i][1]++;
        usage_save();
    });
}

/* ---- vehicle, components, categories ---- */
short WI_GetVehicleCount(int h, i16 *n) { LOCKED({ MOD(h); *n = 1; }); }

short WI_GetVehicleBinInfo(int h, i16 v, int type, u16 *d, i16 dl, unsigned char *a, i16 al)
{
    (void)type;
    LOCKED({ MOD(h); if (v != 0) { _r = E_VEHICLE; break; } u2w(d, dl, m->vdesc); put_ascii(a, al, m->vsym); });
}

short WI_GetComponentCount(int h, i16 v, i16 *n) { LOCKED({ MOD(h); if (v) _r = E_VEHICLE; else *n = (i16)m->nc; }); }

short WI_GetComponentBinInfo(int h, i16 v, i16 c, int type, u16 *d, i16 dl, unsigned char *a, i16 al)
{
    (void)type;
    LOCKED({ MOD(h); Comp *k = compidx(m, v, c); if (!k) { _r = E_COMPONENT; break; } u2w(d, dl, k->desc); put_ascii(a, al, k->sym); });
}

short WI_GetComponentVisibility(int h, i16 v, i16 c, BOOL *vis)
{
    LOCKED({ MOD(h); Comp *k = compidx(m, v, c); if (!k) _r = E_COMPONENT; else *vis = k->vis; });
}

short WI_GetComponentEnabledState(int h, const u16 *vname, const u16 *cname, BOOL *en)
{
    char s[64];
    (void)vname;
    w2u(s, sizeof(s), cname);
    LOCKED({
        MOD(h);
        _r = E_COMPONENT;
        for (int i = 0; i < m->nc; i++)
            if (!strcmp(m->c[i].sym, s)) { *en = m->c[i].vis; _r = OK; }
    });
}

short WI_GetComponentDatapointCount(int h, i16 v, i16 c, i16 *n)
{
    LOCKED({ MOD(h); Comp *k = compidx(m, v, c); if (!k) _r = E_COMPONENT; else *n = (i16)k->ndp; });
}

short WI_GetComponentDatapointID(int h, i16 v, i16 c, i16 i, uint32_t *id)
{
    LOCKED({
        MOD(h); Comp *k = compidx(m, v, c);
        if (!k) _r = E_COMPONENT; else if (i < 0 || i >= k->ndp) _r = E_INDEX; else *id = k->dp[i];
    });
}

short WI_GetCategoryCount(int h, i16 v, i16 *n) { LOCKED({ MOD(h); if (v) _r = E_VEHICLE; else *n = (i16)m->ncat; }); }

short WI_GetCategoryType(int h, i16 v, i16 c, i16 *t)
{
    LOCKED({ MOD(h); Cat *k = catidx(m, v, c); if (!k) _r = E_CATEGORY; else *t = (i16)k->type; });
}

short WI_GetCategoryVisibility(int h, i16 v, i16 c, BOOL *vis)
{
    LOCKED({ MOD(h); Cat *k = catidx(m, v, c); if (!k) _r = E_CATEGORY; else *vis = k->vis; });
}

short WI_GetCategoryBinInfo(int h, i16 v, i16 c, int type, u16 *d, i16 dl, unsigned char *a, i16 al)
{
    (void)type;
    LOCKED({ MOD(h); Cat *k = catidx(m, v, c); if (!k) { _r = E_CATEGORY; break; } u2w(d, dl, k->desc); put_ascii(a, al, k->sym); });
}

static Cat *catid(Mod *m, int id, int *index)
{
    for (int i = 0; i < m->ncat; i++)
        if (m->cat[i].id == id) { if (index) *index = i; return &m->cat[i]; }
    return NULL;
}

short WI_GetCategoryBinInfoByID(int h, i16 v, i16 id, i16 *t, int type, u16 *d, i16 dl, unsigned char *a, i16 al)
{
    (void)type;
    LOCKED({
        MOD(h); Cat *k = v ? NULL : catid(m, id, NULL);
        if (!k) { _r = E_CATEGORY; break; }
        *t = (i16)k->type; u2w(d, dl, k->desc); put_ascii(a, al, k->sym);
    });
}

short WI_GetCategoryDatapointCount(int h, i16 v, i16 c, i16 *n)
{
    LOCKED({ MOD(h); Cat *k = catidx(m, v, c); if (!k) _r = E_CATEGORY; else *n = (i16)k->ndp; });
}

short WI_GetCategoryDatapointID(int h, i16 v, i16 c, i16 i, uint32_t *id)
{
    LOCKED({
        MOD(h); Cat *k = catidx(m, v, c);
        if (!k) _r = E_CATEGORY; else if (i < 0 || i >= k->ndp) _r = E_INDEX; else *id = k->dp[i];
    });
}

static void copy_ids(Cat *k, uint32_t *ids, i16 *n)
{
    int i;
    for (i = 0; i < k->ndp && i < *n; i++) ids[i] = k->dp[i];
    *n = (i16)i;
}

short WI_GetCategoryDPs(int h, i16 v, int id, uint32_t *ids, i16 *n, i16 *index)
{
    LOCKED({
        int ci = -1;
        MOD(h); Cat *k = v ? NULL : catid(m, id, &ci);
        if (!k) { _r = E_CATEGORY; break; }
        copy_ids(k, ids, n); *index = (i16)ci;
    });
}

short WI_GetCategoryDPIDsByIndex(int h, i16 v, i16 c, uint32_t *ids, i16 *n)
{
    LOCKED({ MOD(h); Cat *k = catidx(m, v, c); if (!k) _r = E_CATEGORY; else copy_ids(k, ids, n); });
}

short WI_GetDPContainerCategoriesID(int h, uint32_t id, int *out, i16 *n)
{
    LOCKED({
        int c = 0;
        MOD(h);
        for (int i = 0; i < m->ncat; i++)
            for (int j = 0; j < m->cat[i].ndp; j++)
                if (m->cat[i].dp[j] == id && c < *n) { out[c++] = m->cat[i].id; break; }
        *n = (i16)c;
    });
}

/* ---- datapoints ---- */
short WI_GetDatapointCount(int h, i16 *n) { LOCKED({ MOD(h); *n = (i16)m->ndp; }); }

short WI_GetDatapointID(int h, i16 i, uint32_t *id)
{
    LOCKED({ MOD(h); if (i < 0 || i >= m->ndp) _r = E_INDEX; else *id = m->dp[i].id; });
}

short WI_GetDatapointBinInfo(int h, uint32_t id, int type, u16 *d, i16 dl, unsigned char *a, i16 al)
{
    LOCKED({
        MOD(h); Dp *p = dpid(m, id);
        if (!p) { _r = E_DATAPOINT; break; }
        u2w(d, dl, type == 1 ? p->ldesc : p->sdesc); put_ascii(a, al, p->sym);
    });
}

short WI_GetPIDForVDSID(int h, uint32_t id, uint32_t *pid)
{
    LOCKED({ MOD(h); Dp *p = dpid(m, id); if (!p) _r = E_DATAPOINT; else *pid = p->pid; });
}

short WI_GetVDSIDsForPID(int h, uint32_t pid, i16 max, uint32_t *ids, i16 *n)
{
    LOCKED({
        int c = 0;
        MOD(h);
        for (int i = 0; i < m->ndp; i++)
            if (m->dp[i].pid == pid && c < max) ids[c++] = m->dp[i].id;
        *n = (i16)c;
        if (!c) _r = E_NOTFOUND;
    });
}

short WI_GetVdsIdsFromUdiList(int h, const int *udis, uint32_t n, uint32_t *ids, uint32_t *nout)
{
    LOCKED({
        uint32_t i;
        MOD(h);
        for (i = 0; i < n && i < *nout; i++) {
            ids[i] = 0;
            for (int j = 0; j < m->nudi; j++)
                if (m->u[j].udi == udis[i]) ids[i] = m->u[j].id;
        }
        *nout = i;
    });
}

short WI_GetDatapointValue(int h, uint32_t id, int unit, int *vt, u16 *d, int len, int *rl)
{
    LOCKED({
        char s[128];
        MOD(h); Dp *p = dpid(m, id);
        if (!p) { _r = E_DATAPOINT; break; }
        dp_text(p, unit, s, sizeof(s)); *vt = 0; *rl = u2w(d, len, s);
    });
}

short WI_GetDatapointVisibility(int h, uint32_t id, BOOL *vis)
{
    LOCKED({ MOD(h); if (!dpid(m, id)) _r = E_DATAPOINT; else *vis = 1; });
}

short WI_GetDPStatus(int h, uint32_t id, BOOL *vis, BOOL *en)
{
    LOCKED({ MOD(h); if (!dpid(m, id)) _r = E_DATAPOINT; else { *vis = 1; *en = 1; } });
}

short WI_GetDatapointAttribute(int h, uint32_t id, int hist, int attr, int rt, u16 *d, int len, int *rl)
{
    (void)hist; (void)rt;
    LOCKED({
        char s[160] = "";
        Reg *r = reg(h);
        MOD(h); Dp *p = dpid(m, id);
        int u = r->unit;
        if (!p) { _r = E_DATAPOINT; break; }
        switch (attr) {
        case 1: CPY(s, dp_unit(p, u)); break;
        case 2: case 4: CPY(s, p->ue); break;
        case 3: CPY(s, p->um); break;
        case 8: case 20: case 22: case 23: case 27: case 28: CPY(s, "0"); break;
        case 5: CPY(s, p->rw ? "1" : "0"); break;
        case 19: CPY(s, p->rw ? "0" : "1"); break;
        case 7: snprintf(s, sizeof(s), "%u", p->pid); break;
        case 9: dp_text(p, u, s, sizeof(s)); break;
        case 24: dp_text(p, 1, s, sizeof(s)); break;
        case 25: dp_text(p, 0, s, sizeof(s)); break;
        case 26: dp_text(p, 2, s, sizeof(s)); break;
        case 10: case 11:
            if (p->text) { _r = E_NOVALUE; break; }
            snprintf(s, sizeof(s), "%.*f", p->dec, (attr == 10 ? p->mx : p->mn) * (u == 0 ? p->f : 1) + (u == 0 ? p->o : 0));
            break;
        case 12: CPY(s, p->ldesc); break;
        case 21: CPY(s, p->ne ? "1" : "0"); break;
        case 29: case 30: case 31: break;
        default: _r = E_ATTRIBUTE;
        }
        if (_r == OK) *rl = u2w(d, len, s);
    });
}

short WI_GetDPEnumGroupCount(int h, uint32_t id, i16 *n)
{
    LOCKED({ MOD(h); Dp *p = dpid(m, id); if (!p) _r = E_DATAPOINT; else *n = p->ne ? 1 : 0; });
}

short WI_GetDPEnumGroupInfo(int h, uint32_t id, i16 g, int *gid, int *res)
{
    LOCKED({ MOD(h); Dp *p = dpid(m, id); if (!p) _r = E_DATAPOINT; else if (g || !p->ne) _r = E_INDEX; else { *gid = (int)id; *res = 0; } });
}

short WI_GetDPEnumGroupItemCount(int h, uint32_t id, i16 g, i16 *n)
{
    LOCKED({ MOD(h); Dp *p = dpid(m, id); if (!p) _r = E_DATAPOINT; else if (g || !p->ne) _r = E_INDEX; else *n = (i16)p->ne; });
}

short WI_GetDPEnumGroupItemInfo(int h, uint32_t id, i16 g, i16 i, int *iid, int *res, int *val, unsigned char *fmt)
{
    LOCKED({
        MOD(h); Dp *p = dpid(m, id);
        if (!p) { _r = E_DATAPOINT; break; }
        if (g || i < 0 || i >= p->ne) { _r = E_INDEX; break; }
        *iid = i; *res = p->e[i].res; *val = p->e[i].val; put_ascii(fmt, 256, p->e[i].text);
    });
}

/* Resource ids name the enumeration texts of the data file, numbered from 1 in file order. */
short WI_LoadResourceString(int h, int res, int type, u16 *d, i16 dl)
{
    (void)type;
    LOCKED({
        MOD(h);
        _r = E_NOTFOUND;
        for (int i = 0; i < m->ndp; i++)
            for (int j = 0; j < m->dp[i].ne; j++)
                if (m->dp[i].e[j].res == res) { u2w(d, dl, m->dp[i].e[j].text); _r = OK; }
    });
}

/* ---- datapoint subscriptions ---- */
static void subscribe(Reg *r, uint32_t id, int notif, int oneshot, int current, int cookie)
{
    Sub *s = NULL;
    for (int i = 0; i < r->ns; i++)
        if (r->s[i].id == id) s = &r->s[i];
    if (!s) s = PUSH(r->s, r->ns);
    s->id = id; s->notif = notif; s->oneshot = oneshot; s->cookie = cookie; s->pending = current;
    if (!current) dp_text(dpid(&mods[r->mod], id), 1, s->last, sizeof(s->last));
}

static void unsubscribe(Reg *r, uint32_t id, int cookie)
{
    for (int i = 0; i < r->ns; i++)
        if ((cookie && r->s[i].cookie == cookie) || (!cookie && r->s[i].id == id)) r->s[i--] = r->s[--r->ns];
}

short WI_SubscribeForDPNotifications(int h, const uint32_t *ids, i16 n, int notif, BOOL oneshot, BOOL current)
{
    LOCKED({
        MOD(h);
        for (int i = 0; i < n; i++)
            if (!dpid(m, ids[i])) { _r = E_DATAPOINT; break; }
        for (int i = 0; i < n && _r == OK; i++) subscribe(reg(h), ids[i], notif, oneshot, current || notif == 0, 0);
    });
}

short WI_SetDPNotifyEx(int h, const uint32_t *ids, i16 n, int notif, BOOL oneshot)
{
    return WI_SubscribeForDPNotifications(h, ids, n, notif, oneshot, 0);
}

short WI_SetDPNotify(int h, uint32_t id, int notif, BOOL oneshot, int *cookie)
{
    LOCKED({
        MOD(h);
        if (!dpid(m, id)) { _r = E_DATAPOINT; break; }
        *cookie = nextid++;
        subscribe(reg(h), id, notif, oneshot, notif == 0, *cookie);
    });
}

short WI_ClearDPNotify(int cookie)
{
    LOCKED({ for (int i = 0; i < nreg; i++) unsubscribe(&regs[i], 0, cookie); });
}

short WI_ClearDPNotifyEx(int h, const uint32_t *ids, i16 n)
{
    LOCKED({ Reg *r = reg(h); if (!r) { _r = E_HANDLE; break; } for (int i = 0; i < n; i++) unsubscribe(r, ids[i], 0); });
}

/* ---- fault codes ---- */
short WI_GetFaultGroupCount(int h, i16 v, i16 c, i16 *n)
{
    LOCKED({ MOD(h); Comp *k = compidx(m, v, c); if (!k) _r = E_COMPONENT; else *n = (i16)k->ng; });
}

short WI_GetFaultGroupBinInfo(int h, i16 v, i16 c, i16 g, int type, uint32_t *id, u16 *d, i16 dl, unsigned char *a, i16 al)
{
    (void)type;
    LOCKED({
        MOD(h); Group *x = grpidx(m, v, c, g);
        if (!x) { _r = E_GROUP; break; }
        *id = x->id; u2w(d, dl, x->desc); put_ascii(a, al, x->sym);
    });
}

short WI_GetFaultGroupFaultCodeCount(int h, i16 v, i16 c, i16 g, i16 *n)
{
    LOCKED({ MOD(h); Group *x = grpidx(m, v, c, g); if (!x) _r = E_GROUP; else *n = (i16)x->nf; });
}

short WI_GetIndexValuesForFaultGroupByID(int h, uint32_t gid, i16 *v, i16 *c, i16 *g)
{
    LOCKED({
        MOD(h);
        _r = E_GROUP;
        for (int i = 0; i < m->nc; i++)
            for (int j = 0; j < m->c[i].ng; j++)
                if (m->c[i].g[j].id == gid) { *v = 0; *c = (i16)i; *g = (i16)j; _r = OK; }
    });
}

short WI_GetFaultCodeIndexByBinaryNumber(int h, i16 v, i16 c, i16 g, long long bin, i16 *fi)
{
    LOCKED({
        MOD(h); Group *x = grpidx(m, v, c, g);
        if (!x) { _r = E_GROUP; break; }
        _r = E_BIN;
        for (int i = 0; i < x->nf; i++)
            if (x->f[i].bin == bin) { *fi = (i16)i; _r = OK; break; }
    });
}

short WI_GetFaultCodeBinInfo(int h, i16 v, i16 c, i16 g, i16 f, int type, u16 *d, i16 dl, unsigned char *a, i16 al, long long *bin)
{
    (void)type;
    LOCKED({
        MOD(h); Fault *x = fltidx(m, v, c, g, f);
        if (!x) { _r = E_FAULTIDX; break; }
        u2w(d, dl, x->desc); put_ascii(a, al, x->sym); *bin = x->bin;
    });
}

short WI_GetFaultCodeBinExtendedInfo(int h, i16 v, i16 c, i16 g, i16 f, int type, u16 *d, i16 dl, unsigned char *a, int al,
    long long *bin, int *ra, int *wa, unsigned char *url, i16 ul)
{
    short r = WI_GetFaultCodeBinInfo(h, v, c, g, f, type, d, dl, a, (i16)al, bin);
    if (r == OK) { *ra = 0; *wa = 0; put_ascii(url, ul, ""); }
    return r;
}

short WI_GetFaultCodeAttributeCount(int h, i16 v, i16 c, i16 g, i16 f, i16 *n)
{
    LOCKED({ MOD(h); Fault *x = fltidx(m, v, c, g, f); if (!x) _r = E_FAULTIDX; else *n = (i16)x->nat; });
}

short WI_GetFaultCodeAttributeBinInfo(int h, i16 v, i16 c, i16 g, i16 f, i16 i, int type, u16 *d, i16 dl, unsigned char *a, i16 al)
{
    (void)type;
    LOCKED({
        MOD(h); Fault *x = fltidx(m, v, c, g, f);
        if (!x) { _r = E_FAULTIDX; break; }
        if (i < 0 || i >= x->nat) { _r = E_INDEX; break; }
        u2w(d, dl, attr_desc(x->at[i].name)); put_ascii(a, al, x->at[i].name);
    });
}

short WI_GetFaultCodeAttributeNameByIndex(int h, i16 v, i16 c, i16 g, i16 f, i16 i, u16 *name)
{
    LOCKED({
        MOD(h); Fault *x = fltidx(m, v, c, g, f);
        if (!x) { _r = E_FAULTIDX; break; }
        if (i < 0 || i >= x->nat) { _r = E_INDEX; break; }
        u2w(name, 48, x->at[i].name);
    });
}

short WI_GetFaultCodeAttributeValue(int h, i16 v, i16 c, i16 g, i16 f, i16 i, u16 *val, i16 max)
{
    LOCKED({
        MOD(h); Fault *x = fltidx(m, v, c, g, f);
        if (!x) { _r = E_FAULTIDX; break; }
        if (i < 0 || i >= x->nat) { _r = E_INDEX; break; }
        u2w(val, max, x->at[i].val);
    });
}

/* Attribute ids are the attribute's index in the fault plus one. */
short WI_GetFaultCodeAttributeIDByIndex(int h, int gid, long long bin, i16 i, i16 *id)
{
    LOCKED({
        MOD(h); Fault *x = fault_by(m, (uint32_t)gid, bin);
        if (!x) { _r = E_BIN; break; }
        if (i < 0 || i >= x->nat) { _r = E_INDEX; break; }
        *id = (i16)(i + 1);
    });
}

short WI_GetScaledAttributeByID(int h, int gid, long long bin, int type, int id, u16 *val, int key)
{
    (void)type; (void)key;
    LOCKED({
        MOD(h); Fault *x = fault_by(m, (uint32_t)gid, bin);
        if (!x) { _r = E_BIN; break; }
        if (id < 1 || id > x->nat) { _r = E_ATTRIBUTE_ID; break; }
        u2w(val, 256, x->at[id - 1].val);
    });
}

short WI_GetScaledAttributeByName(int h, int gid, long long bin, int type, const u16 *name, u16 *val, int key)
{
    char s[64];
    (void)type; (void)key;
    w2u(s, sizeof(s), name);
    LOCKED({
        MOD(h); Fault *x = fault_by(m, (uint32_t)gid, bin);
        if (!x) { _r = E_BIN; break; }
        _r = E_ATTRIBUTE_ID;
        for (int i = 0; i < x->nat; i++)
            if (!strcasecmp(x->at[i].name, s)) { u2w(val, 256, x->at[i].val); _r = OK; break; }
    });
}

short WI_GetFaultCodeTips(int h, int gid, long long bin, u16 *val, i16 *size)
{
    LOCKED({
        MOD(h); Fault *x = fault_by(m, (uint32_t)gid, bin);
        int need;
        if (!x) { _r = E_BIN; break; }
        need = u2w(NULL, 0, x->tips) + 1;
        if (*size < need) { *size = (i16)need; _r = E_BUFSIZE; break; }
        u2w(val, *size, x->tips);
    });
}

static short related(Mod *m, long long bin, i16 max, uint32_t *ids, i16 *n)
{
    Fault *x = fault_by(m, 0, bin);
    int i;
    if (!x) return E_BIN;
    for (i = 0; i < x->nrel && i < max; i++) ids[i] = x->rel[i];
    *n = (i16)i;
    return OK;
}

short WI_GetFaultRelatedVDSIDs(int h, long long bin, i16 max, uint32_t *ids, i16 *n)
{
    LOCKED({ MOD(h); _r = related(m, bin, max, ids, n); });
}

/* The caller's list gets up to bufsize of the fault's related ids, as WI_GetFaultRelatedVDSIDs. */
short WI_GetExtendedFaultCodeInfo(int h, long long bin, BOOL ispid, int id, i16 fmi, i16 bufsize, int *list, i16 *n)
{
    (void)ispid; (void)id; (void)fmi;
    LOCKED({ MOD(h); _r = related(m, bin, bufsize, (uint32_t *)list, n); });
}

short WI_SetFaultNotify(int h, uint32_t gid, int notif, BOOL oneshot, int *cookie)
{
    (void)notif; (void)oneshot;
    LOCKED({
        i16 v, c, g;
        MOD(h);
        if (WI_GetIndexValuesForFaultGroupByID(h, gid, &v, &c, &g) != OK) { _r = E_GROUP; break; }
        FSub *s = PUSH(reg(h)->fs, reg(h)->nfs);
        s->cookie = *cookie = nextid++; s->c = c; s->g = g; s->pending = 1;
    });
}

short WI_ClearFaultNotify(int cookie)
{
    LOCKED({
        for (int i = 0; i < nreg; i++)
            for (int j = 0; j < regs[i].nfs; j++)
                if (regs[i].fs[j].cookie == cookie) regs[i].fs[j--] = regs[i].fs[--regs[i].nfs];
    });
}

static void clear_fault(Mod *m, Fault *x)
{
    if (fault_active(x)) return; /* an active fault stays and is reported again */
    x->cleared = 1;
    for (int i = 0; i < nreg; i++)
        for (int j = 0; j < regs[i].nrv; j++)
            if (regs[i].mod == (int)(m - mods) && &m->c[regs[i].rv[j].c].g[regs[i].rv[j].g].f[regs[i].rv[j].f] == x)
                regs[i].rv[j--] = regs[i].rv[--regs[i].nrv];
}

static void renotify(Mod *m)
{
    for (int i = 0; i < nreg; i++)
        if (regs[i].mod == (int)(m - mods)) {
            regs[i].nrv = 0;
            for (int j = 0; j < regs[i].nfs; j++) regs[i].fs[j].pending = 1;
        }
}

short WI_ClearControllerFaultCodes(int h, const u16 *comp, BOOL all)
{
    char s[64];
    (void)all;
    w2u(s, sizeof(s), comp);
    LOCKED({
        MOD(h);
        for (int c = 0; c < m->nc; c++)
            if (!s[0] || !strcmp(s, m->c[c].sym))
                for (int g = 0; g < m->c[c].ng; g++)
                    for (int f = 0; f < m->c[c].g[g].nf; f++) clear_fault(m, &m->c[c].g[g].f[f]);
        renotify(m);
    });
}

short WI_ClearControllerFaultCode(int h, uint32_t gid, long long bin, int key)
{
    (void)key;
    LOCKED({
        MOD(h); Fault *x = fault_by(m, gid, bin);
        if (!x) { _r = E_BIN; break; }
        clear_fault(m, x);
    });
}

short WI_RetrieveFaultCodes(int h) { LOCKED({ MOD(h); renotify(m); }); }

short WI_SetFaultGroupCleared(int h, uint32_t gid)
{
    LOCKED({
        i16 v, c, g;
        MOD(h);
        if (WI_GetIndexValuesForFaultGroupByID(h, gid, &v, &c, &g) != OK) { _r = E_GROUP; break; }
        for (int f = 0; f < m->c[c].g[g].nf; f++) clear_fault(m, &m->c[c].g[g].f[f]);
    });
}

short WI_SetAllFaultsCleared(int h) { return WI_ClearControllerFaultCodes(h, NULL, 1); }

static int recv_match(Mod *m, Recv *rv, int type)
{
    Fault *x = &m->c[rv->c].g[rv->g].f[rv->f];
    return type == 0 || (type == 1) == (x->cleared != 0);
}

short WI_GetReceivedFaultCodeCountEx(int h, int type, i16 *n)
{
    LOCKED({
        Reg *r = reg(h);
        int k = 0;
        MOD(h);
        for (int i = 0; i < r->nrv; i++) k += recv_match(m, &r->rv[i], type);
        *n = (i16)k;
    });
}

short WI_GetReceivedFaultCodeCount(int h, i16 *n) { return WI_GetReceivedFaultCodeCountEx(h, 0, n); }

/* The Key out-parameter exists in one overload only, so it is left untouched. */
short WI_GetReceivedFaultCodeEx(int h, int type, i16 index, uint32_t *gid, long long *bin, uint32_t *ts, BOOL *cleared)
{
    LOCKED({
        Reg *r = reg(h);
        int k = -1;
        MOD(h);
        _r = E_INDEX;
        for (int i = 0; i < r->nrv; i++)
            if (recv_match(m, &r->rv[i], type) && ++k == index) {
                Fault *x = &m->c[r->rv[i].c].g[r->rv[i].g].f[r->rv[i].f];
                *gid = m->c[r->rv[i].c].g[r->rv[i].g].id; *bin = x->bin; *ts = r->rv[i].ts; *cleared = x->cleared;
                _r = OK; break;
            }
    });
}

short WI_GetReceivedFaultCode(int h, i16 index, uint32_t *gid, long long *bin, uint32_t *ts, BOOL *cleared)
{
    return WI_GetReceivedFaultCodeEx(h, 0, index, gid, bin, ts, cleared);
}

/* Snapshots are the freeze frames of the data file; FaultNumber is the fault's binary number. */
static Fault *snapfault(Mod *m, int num) { Fault *x = fault_by(m, 0, num); return x && x->ffcat ? x : NULL; }

short WI_IsSnapshotDataAvailable(int h, int num, int type) { (void)type; LOCKED({ MOD(h); if (!snapfault(m, num)) _r = E_NOVALUE; }); }
short WI_SnapshotCreateFile(int h, int num, int type) { (void)type; LOCKED({ MOD(h); if (!snapfault(m, num)) _r = E_NOVALUE; }); }
short WI_SnapshotGetDataFromController(int h, int num) { LOCKED({ MOD(h); if (!snapfault(m, num)) _r = E_NOVALUE; }); }

short WI_SnapshotGetVDSIDs(int h, int num, int type, int **ids, i16 *n)
{
    (void)type;
    LOCKED({
        int ci = 0;
        MOD(h); Fault *x = snapfault(m, num); Cat *k = x ? catid(m, x->ffcat, &ci) : NULL;
        if (!k) { _r = E_NOVALUE; break; }
        *ids = NULL; *n = (i16)k->ndp;
    });
}

short WI_SnapshotPlayback(int h, int num, int cmd, i16 *ret)
{
    (void)cmd;
    LOCKED({ MOD(h); if (!snapfault(m, num)) _r = E_NOVALUE; else *ret = 0; });
}

/* ---- vehicle-app commands ---- */
#define E_CMDNOTFOUND 57 /* the module has no such command */
typedef void (*GeneralCb)(int, const char *, const char *, i16, const char *, int);
typedef void (*InputCb)(int, const char *, const char *, i16, const char *, const char *, const char *, int);
typedef void (*GenericCb)(const char *, int, int, int *);
typedef void (*GenericInputCb)(const char *, int, int, int *, u16 *, int, int);
typedef void (*FaultInfoCb)(int, const char *, const char *, BOOL, int, const char *);
typedef void (*ConnCb)(int, i16);

/* The user's last answer (WI_SendUIMsgResp or a generic message's result), which a waiting step takes. */
static pthread_cond_t anscv = PTHREAD_COND_INITIALIZER;
static int ansseq, anssel; static char anstext[512];

static int parse_ctx(const u16 *io, char **f, char *buf, int cap)
{
    int n = 0;
    char *p = buf;
    w2u(buf, cap, io);
    f[n++] = p;
    while ((p = strstr(p, SECT)) && n < 8) { *p = 0; p += 2; f[n++] = p; }
    return n;
}

typedef struct {
    Mod *m; int h, cmd, at, res, status, setres, sel, rawcap, seen; i16 *rawsize; unsigned char *raw;
    char input[512], ans[512], text[512];
} Run;

static void field(const char *s, int n, char *o, int cap)
{
    const char *e;
    while (n-- > 0 && s && (s = strstr(s, SECT))) s += 2;
    if (!s) { o[0] = 0; return; }
    e = strstr(s, SECT);
    snprintf(o, cap, "%.*s", e ? (int)(e - s) : (int)strlen(s), s);
}

/* Fills in {input}, {input.N}, {answer}, {answer.N}, {sel}, {vin}, {time}, {dp:ID}, {pending} (staged
 * values), {values:category id} ("id=value" lines of its datapoints) and \n. */
static void expand(Run *r, const char *t, char *o, int cap)
{
    int n = 0;
    char v[2048], k[64];
    while (*t && n < cap - 1) {
        const char *e = *t == '{' ? strchr(t, '}') : NULL;
        if (t[0] == '\\' && t[1] == 'n') { o[n++] = '\n'; t += 2; continue; }
        if (!e || e - t >= (int)sizeof(k)) { o[n++] = *t++; continue; }
        snprintf(k, sizeof(k), "%.*s", (int)(e - t - 1), t + 1);
        v[0] = 0;
        if (!strcmp(k, "input")) CPY(v, r->input);
        else if (!strncmp(k, "input.", 6)) field(r->input, atoi(k + 6), v, sizeof(v));
        else if (!strcmp(k, "answer")) CPY(v, r->ans);
        else if (!strncmp(k, "answer.", 7)) field(r->ans, atoi(k + 7), v, sizeof(v));
        else if (!strcmp(k, "sel")) snprintf(v, sizeof(v), "%d", r->sel);
        else if (!strcmp(k, "vin")) CPY(v, vin);
        else if (!strcmp(k, "time")) { time_t now = time(NULL); strftime(v, sizeof(v), "%Y%m%d%H%M%S", localtime(&now)); }
        else if (!strncmp(k, "dp:", 3)) {
            pthread_mutex_lock(&mu);
            Dp *d = dpid(r->m, (uint32_t)strtoul(k + 3, NULL, 10));
            if (d) dp_text(d, 1, v, sizeof(v));
            pthread_mutex_unlock(&mu);
        } else if (!strcmp(k, "pending") || !strncmp(k, "values:", 7)) {
            int c = 0, w = 0;
            pthread_mutex_lock(&mu);
            Cat *g = k[0] == 'v' ? catid(r->m, atoi(k + 7), NULL) : NULL;
            for (int i = 0; i < r->m->ndp; i++) c += r->m->dp[i].haspend;
            if (!g) snprintf(v, sizeof(v), "%d", c);
            for (int i = 0; g && i < g->ndp && w < (int)sizeof(v) - 1; i++) {
                Dp *d = dpid(r->m, g->dp[i]);
                char x[128];
                if (!d) continue;
                dp_text(d, 1, x, sizeof(x));
                w += snprintf(v + w, sizeof(v) - w, "%u=%s\n", d->id, x);
            }
            pthread_mutex_unlock(&mu);
        } else { o[n++] = *t++; continue; }
        n += snprintf(o + n, cap - n, "%s", v);
        if (n > cap - 1) n = cap - 1;
        t = e + 1;
    }
    o[n] = 0;
}

/* Maps a Windows path the way MONO_IOMAP does: backslashes become slashes and each existing part is
 * matched without regard to case; "\Hard Disk\x" becomes "/Hard Disk/x". */
static void map_path(const char *in, char *out, int cap)
{
    char buf[1024], *p, *save = NULL;
    int n = 0;
    CPY(buf, in);
    for (p = buf; *p; p++) if (*p == '\\') *p = '/';
    out[0] = 0;
    if (buf[0] != '/') { snprintf(out, cap, "%.*s", cap - 1, buf); return; }
    for (p = strtok_r(buf, "/", &save); p; p = strtok_r(NULL, "/", &save)) {
        char name[256];
        DIR *d = opendir(n ? out : "/");
        struct dirent *de;
        CPY(name, p);
        while (d && (de = readdir(d)))
            if (!strcasecmp(de->d_name, p)) { CPY(name, de->d_name); if (!strcmp(de->d_name, p)) break; }
        if (d) closedir(d);
        n += snprintf(out + n, cap > n ? cap - n : 0, "/%s", name);
    }
    if (!n) snprintf(out, cap, "/");
}

static void set_value(Dp *d, const char *v)
{
    if (d->text) { snprintf(d->txt, sizeof(d->txt), "%.127s", v); return; }
    d->st = num_of(d, v); d->sp = 0;
}

/* Reads "datapoint id=value" lines of a calibration file into the module: staged, previewed or set. */
static void load_values(Mod *m, const char *path, int how)
{
    char p[1024], line[512];
    FILE *fp;
    map_path(path, p, sizeof(p));
    if (!(fp = fopen(p, "r"))) return;
    while (fgets(line, sizeof(line), fp)) {
        char *eq = strchr(line, '=');
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#' || !eq) continue;
        *eq = 0;
        Dp *d = dpid(m, (uint32_t)strtoul(line, NULL, 10));
        if (!d) continue;
        if (how == 0) { snprintf(d->pend, sizeof(d->pend), "%.127s", eq + 1); d->haspend = 1; }
        else if (how == 1) { snprintf(d->prev, sizeof(d->prev), "%.127s", eq + 1); d->hasprev = 1; }
        else set_value(d, eq + 1);
    }
    fclose(fp);
}

static int step_of(Run *r, int from, const char *label)
{
    for (int i = from; i < r->m->nstep; i++) {
        Step *x = &r->m->step[i];
        char in[64];
        field(r->input, 0, in, sizeof(in));
        if (x->cmd != r->cmd || x->at != r->at || (x->match[0] && strcmp(x->match, in))) continue;
        if (!label || !strcmp(label, x->label)) return i;
    }
    return -1;
}

static int routed(const char *routes, const char *ans)
{
    char rt[256], *p, *save = NULL;
    CPY(rt, routes);
    for (p = strtok_r(rt, ";", &save); p; p = strtok_r(NULL, ";", &save)) {
        char *eq = strchr(p, '=');
        if (eq) *eq = 0;
        if (eq && (!strcmp(p, "*") || !strncmp(ans, p, strlen(p)))) return 1;
    }
    return 0;
}

/* Takes the answer given since the script last took one, waiting up to wait seconds for one (with routes:
 * for one they route). */
static void take_answer(Run *r, int wait, const char *routes)
{
    struct timespec t;
    clock_gettime(CLOCK_REALTIME, &t);
    t.tv_sec += wait;
    pthread_mutex_lock(&mu);
    for (;;) {
        if (ansseq != r->seen) {
            CPY(r->ans, anstext); r->sel = anssel; r->seen = ansseq;
            if (!routes[0] || routed(routes, r->ans)) break;
        }
        if (wait <= 0 || pthread_cond_timedwait(&anscv, &mu, &t) != 0) break;
    }
    pthread_mutex_unlock(&mu);
}

static void answer(int id, int sel, const char *text)
{
    pthread_mutex_lock(&mu);
    ansseq++; anssel = sel; CPY(anstext, text);
    pthread_cond_broadcast(&anscv);
    pthread_mutex_unlock(&mu);
    fprintf(stderr, "GUIAPI: module %d answered %d \"%s\"\n", id, sel, text);
}

short WI_SendUIMsgResp(int h, i16 sel, const u16 *data)
{
    char s[512];
    int id;
    w2u(s, sizeof(s), data);
    pthread_mutex_lock(&mu);
    Mod *m = regmod(h);
    id = m ? m->id : 0;
    pthread_mutex_unlock(&mu);
    if (!m) return E_HANDLE;
    answer(id, sel, s);
    return OK;
}

/* A fault's change of state: its attributes "NAME=value;..." are set (a missing one added), a cleared fault comes back,
 * and the fault is sent to each registration of the module that watches its group, as the device reports a change. */
static void set_fault(Mod *m, long long bin, const char *attrs)
{
    char buf[512], *p, *q, *eq;
    int hs[16], nh = 0, gid = 0;
    Fault *x;
    FaultCb fc;
    pthread_mutex_lock(&mu);
    x = fault_by(m, 0, bin);
    CPY(buf, attrs);
    for (p = buf; x && p && *p; p = q ? q + 1 : NULL) {
        Attr *a = NULL;
        if ((q = strchr(p, ';'))) *q = 0;
        if (!(eq = strchr(p, '='))) continue;
        *eq = 0;
        for (int i = 0; i < x->nat; i++)
            if (!strcasecmp(x->at[i].name, p)) a = &x->at[i];
        if (!a) { a = PUSH(x->at, x->nat); CPY(a->name, p); }
        CPY(a->val, eq + 1);
    }
    for (int i = 0; x && i < nreg; i++)
        for (int j = 0; regs[i].mod == (int)(m - mods) && j < regs[i].nfs && nh < 16; j++) {
            FSub *s = &regs[i].fs[j];
            Group *g = &m->c[s->c].g[s->g];
            if (x < g->f || x >= g->f + g->nf) continue;
            Recv *rv = PUSH(regs[i].rv, regs[i].nrv);
            rv->c = s->c; rv->g = s->g; rv->f = (int)(x - g->f); rv->ts = x->ts;
            hs[nh++] = regs[i].h; gid = (int)g->id;
            break;
        }
    if (x) x->cleared = 0;
    fc = cb_fault;
    pthread_mutex_unlock(&mu);
    for (int i = 0; fc && i < nh; i++) fc(hs[i], gid, x->ts, x->bin, x->data, (uint32_t)x->ndata, x->key);
}

/* Waits ms, or less once the registration h no longer serves m (a timed script's thread ends with its module's
 * registration, so none is left waiting when the program exits). */
static void nap(int h, Mod *m, int ms)
{
    struct timespec t;
    clock_gettime(CLOCK_REALTIME, &t);
    t.tv_sec += ms / 1000; t.tv_nsec += (long)(ms % 1000) * 1000000L;
    if (t.tv_nsec >= 1000000000L) { t.tv_sec++; t.tv_nsec -= 1000000000L; }
    pthread_mutex_lock(&mu);
    while (regmod(h) == m && pthread_cond_timedwait(&stopcv, &mu, &t) == 0) ;
    pthread_mutex_unlock(&mu);
}

/* Waits the whole ms: a signal (Mono's garbage collector sends them) cuts a sleep short, which resumes with the rest. */
static void doze(int ms)
{
    struct timespec t = { ms / 1000, (long)(ms % 1000) * 1000000L };
    while (nanosleep(&t, &t) == -1 && errno == EINTR) ;
}

/* Runs one step of a module's script; the callbacks are called without the lock held. */
static void run_step(Run *r, Step *x)
{
    char a[512], b[512], c[512], d[512], e[512];
    int res = 0;
    void *cb;
    pthread_mutex_lock(&mu);
    cb = !strcmp(x->kind, "general") ? cb_other[1] : !strcmp(x->kind, "input") ? cb_other[2] :
        !strcmp(x->kind, "ginput") ? cb_other[5] : !strcmp(x->kind, "generic") ? cb_other[6] :
        !strcmp(x->kind, "lost") ? cb_other[0] : NULL;
    pthread_mutex_unlock(&mu);
    expand(r, x->f[0], a, sizeof(a)); expand(r, x->f[1], b, sizeof(b));
    if (!strcmp(x->kind, "general") && cb) {
        expand(r, x->f[3], c, sizeof(c));
        ((GeneralCb)cb)(r->h, a, b, (i16)atoi(x->f[2]), c, (int)strtol(x->f[4], NULL, 0));
    } else if (!strcmp(x->kind, "input") && cb) {
        expand(r, x->f[3], c, sizeof(c)); expand(r, x->f[4], d, sizeof(d)); expand(r, x->f[5], e, sizeof(e));
        ((InputCb)cb)(r->h, a, b, (i16)atoi(x->f[2]), c, d, e, (int)strtol(x->f[6], NULL, 0));
        if (atoi(x->f[7]) > 0) take_answer(r, atoi(x->f[7]), x->routes);
    } else if (!strcmp(x->kind, "generic") && cb) {
        ((GenericCb)cb)(a, atoi(x->f[1]), atoi(x->f[2]), &res);
        snprintf(c, sizeof(c), "%d", res);
        answer(r->m->id, res, c);
        take_answer(r, 0, "");
    } else if (!strcmp(x->kind, "ginput") && cb) {
        u16 buf[256];
        memset(buf, 0, sizeof(buf));
        u2w(buf, 256, x->f[4]);
        ((GenericInputCb)cb)(a, atoi(x->f[1]), atoi(x->f[2]), &res, buf, 255, x->f[3][0]);
        buf[255] = 0;
        w2u(c, sizeof(c), buf);
        answer(r->m->id, res, c);
        take_answer(r, 0, "");
    } else if (!strcmp(x->kind, "lost") && cb) {
        ((ConnCb)cb)(r->h, (i16)atoi(x->f[0]));
    } else if (!strcmp(x->kind, "sleep")) {
        if (r->at) nap(r->h, r->m, atoi(a)); else doze(atoi(a));
    } else if (!strcmp(x->kind, "wait")) {
        take_answer(r, atoi(a), x->routes);
    } else if (!strcmp(x->kind, "load") || !strcmp(x->kind, "preview")) {
        pthread_mutex_lock(&mu);
        load_values(r->m, a, x->kind[0] == 'p' ? 1 : !strcmp(b, "set") ? 2 : 0);
        pthread_mutex_unlock(&mu);
    } else if (!strcmp(x->kind, "discard") || !strcmp(x->kind, "restore")) {
        pthread_mutex_lock(&mu);
        for (int i = 0; i < r->m->ndp; i++)
            if (x->kind[0] == 'd') r->m->dp[i].haspend = 0; else r->m->dp[i].hasprev = 0;
        pthread_mutex_unlock(&mu);
    } else if (!strcmp(x->kind, "clear")) {
        pthread_mutex_lock(&mu);
        for (int c = 0; c < r->m->nc; c++)
            for (int g = 0; g < r->m->c[c].ng; g++)
                for (int f = 0; f < r->m->c[c].g[g].nf; f++) clear_fault(r->m, &r->m->c[c].g[g].f[f]);
        renotify(r->m);
        pthread_mutex_unlock(&mu);
    } else if (!strcmp(x->kind, "fault")) {
        set_fault(r->m, strtoll(a, NULL, 10), b);
    } else if (!strcmp(x->kind, "notify")) {
        /* Sends the datapoints' current values again, at the next push, to each registration that watches them. */
        uint32_t *ids = NULL;
        int n = idlist(a, &ids);
        pthread_mutex_lock(&mu);
        for (int i = 0; i < nreg; i++)
            for (int j = 0; regs[i].mod == (int)(r->m - mods) && j < regs[i].ns; j++)
                for (int k = 0; k < n; k++)
                    if (regs[i].s[j].id == ids[k]) regs[i].s[j].pending = 1;
        pthread_mutex_unlock(&mu);
        free(ids);
    } else if (!strcmp(x->kind, "has")) {
        /* The module's check of a typed value: routes on 1 when the text holds the part, else 0. */
        snprintf(r->ans, sizeof(r->ans), "%d", strstr(a, b) != NULL);
    } else if (!strcmp(x->kind, "raw")) {
        int v = atoi(a);
        if (r->raw && r->rawsize && r->rawcap >= 4) { memcpy(r->raw, &v, 4); *r->rawsize = 4; }
    } else if (!strcmp(x->kind, "stage") || !strcmp(x->kind, "set") || !strcmp(x->kind, "program")) {
        pthread_mutex_lock(&mu);
        Dp *p = x->kind[0] == 'p' ? NULL : dpid(r->m, (uint32_t)strtoul(a, NULL, 10));
        if (p && x->kind[1] == 't') { snprintf(p->pend, sizeof(p->pend), "%.127s", b); p->haspend = 1; }
        else if (p) set_value(p, b);
        for (int i = 0; x->kind[0] == 'p' && i < r->m->ndp; i++)
            if (r->m->dp[i].haspend) { set_value(&r->m->dp[i], r->m->dp[i].pend); r->m->dp[i].haspend = 0; }
        pthread_mutex_unlock(&mu);
    } else if (!strcmp(x->kind, "write")) {
        /* Written beside the folder and moved in, so a watcher of the folder sees a whole new file. */
        FILE *fp;
        char *sl;
        map_path(a, c, sizeof(c));
        CPY(d, c);
        if ((sl = strrchr(d, '/'))) *sl = 0;
        if ((sl = strrchr(d, '/'))) sl[1] = 0; else CPY(d, "./");
        snprintf(e, sizeof(e), "%.480s.guiapi-%d.tmp", d, (int)getpid());
        if ((fp = fopen(e, "w"))) { fputs(b, fp); fclose(fp); if (rename(e, c)) unlink(e); }
    } else if (!strcmp(x->kind, "result")) {
        r->res = atoi(a); r->status = atoi(b); expand(r, x->f[2], r->text, sizeof(r->text)); r->setres = 1;
    }
}

/* Runs the steps of a trigger in file order; a step's routes ("answer prefix=label;...", * for any,
 * label end to stop) choose the next step by the user's answer. */
static void run_script(Run *r)
{
    int i = step_of(r, 0, NULL), guard = 0;
    pthread_mutex_lock(&mu);
    r->seen = ansseq;
    pthread_mutex_unlock(&mu);
    while (i >= 0 && guard++ < 10000) {
        Step *x = &r->m->step[i];
        pthread_mutex_lock(&mu);
        if (r->at && regmod(r->h) != r->m) x = NULL; /* a timed script ends with its module's registration */
        pthread_mutex_unlock(&mu);
        if (!x) break;
        char routes[256], *p, *save = NULL;
        int next = step_of(r, i + 1, NULL);
        run_step(r, x);
        CPY(routes, x->routes);
        for (p = strtok_r(routes, ";", &save); p; p = strtok_r(NULL, ";", &save)) {
            char *eq = strchr(p, '=');
            if (!eq) continue;
            *eq = 0;
            if (strcmp(p, "*") && strncmp(r->ans, p, strlen(p))) continue;
            next = !strcmp(eq + 1, "end") ? -1 : !strcmp(eq + 1, "next") ? step_of(r, i + 1, NULL) : step_of(r, 0, eq + 1);
            break;
        }
        i = next;
    }
}

typedef struct { int h, id; uint32_t at; } Timer;

static void *timer_thread(void *arg)
{
    Timer t = *(Timer *)arg;
    Run r;
    free(arg);
    memset(&r, 0, sizeof(r));
    pthread_mutex_lock(&mu);
    r.m = regmod(t.h);
    pthread_mutex_unlock(&mu);
    nap(t.h, r.m, (int)t.at);
    pthread_mutex_lock(&mu);
    r.m = regmod(t.h);
    pthread_mutex_unlock(&mu);
    if (!r.m || r.m->id != t.id) return NULL;
    r.h = t.h; r.cmd = (int)t.at; r.at = 1;
    run_script(&r);
    return NULL;
}

/* Starts the timed scripts (msg|@ms) of a module once it is registered; the faults they change start as the file has them. */
static void start_timers(Mod *m, int h)
{
    for (int c = 0; c < m->nc; c++)
        for (int g = 0; g < m->c[c].ng; g++)
            for (int f = 0; f < m->c[c].g[g].nf; f++) {
                Fault *x = &m->c[c].g[g].f[f];
                x->nat = x->nat0;
                for (int i = 0; i < x->nat; i++) CPY(x->at[i].val, x->at[i].orig);
            }
    for (int i = 0; i < m->nstep; i++) {
        int first = 1;
        for (int j = 0; j < i; j++)
            if (m->step[j].at && m->step[j].cmd == m->step[i].cmd) first = 0;
        if (!m->step[i].at || !first) continue;
        Timer *t = malloc(sizeof(Timer));
        pthread_t th;
        t->h = h; t->id = m->id; t->at = (uint32_t)m->step[i].cmd;
        if (pthread_create(&th, NULL, timer_thread, t) == 0) pthread_detach(th); else free(t);
    }
}

/* The fault information (command 1009) of "group§binary number§key": text, attributes, tips and freeze frame. */
static void fault_info(Run *r)
{
    static char ffname[256];
    char head[128] = "", text[4096], v[128];
    int n = 0, ff = 0;
    FaultInfoCb cb;
    Fault *x;
    pthread_mutex_lock(&mu);
    field(r->input, 0, v, sizeof(v));
    uint32_t gid = (uint32_t)strtoul(v, NULL, 10);
    field(r->input, 1, v, sizeof(v));
    x = fault_by(r->m, gid, strtoll(v, NULL, 10));
    cb = (FaultInfoCb)cb_other[7];
    if (!x || !cb) { pthread_mutex_unlock(&mu); return; }
    for (int i = 0; i < x->nat; i++)
        if (!strcasecmp(x->at[i].name, "ID_TYPE")) n += snprintf(head + n, sizeof(head) - n, "%s ", x->at[i].val);
        else if (!strcasecmp(x->at[i].name, "ID")) n += snprintf(head + n, sizeof(head) - n, "%s ", x->at[i].val);
        else if (!strcasecmp(x->at[i].name, "FMI")) n += snprintf(head + n, sizeof(head) - n, "FMI %s", x->at[i].val);
    if (!head[0]) CPY(head, x->sym);
    n = snprintf(text, sizeof(text), "%s\r\n", x->desc);
    for (int i = 0; i < x->nat && n < (int)sizeof(text); i++)
        n += snprintf(text + n, sizeof(text) - n, "%s: %s\r\n", attr_desc(x->at[i].name), x->at[i].val);
    /* the tips (a page body), as text */
    const char *tb = strstr(x->tips, "<body>") ? strstr(x->tips, "<body>") + 6 : x->tips, *te = strstr(tb, "</body>");
    if (tb[0] && n < (int)sizeof(text))
        n += snprintf(text + n, sizeof(text) - n, "\r\n%.*s\r\n", te ? (int)(te - tb) : (int)strlen(tb), tb);
    Cat *k = x->ffcat ? catid(r->m, x->ffcat, NULL) : NULL;
    memset(ffname, 0, sizeof(ffname));
    if (k) {
        ff = 1; CPY(ffname, k->sym);
        if (n < (int)sizeof(text)) n += snprintf(text + n, sizeof(text) - n, "\r\n%s\r\n", k->desc);
        for (int i = 0; i < k->ndp && n < (int)sizeof(text); i++) {
            Dp *d = dpid(r->m, k->dp[i]);
            if (!d) continue;
            dp_text(d, 1, v, sizeof(v));
            n += snprintf(text + n, sizeof(text) - n, "%s: %s %s\r\n", d->ldesc, v, d->ue);
        }
    }
    pthread_mutex_unlock(&mu);
    cb(r->h, head, text, ff, x->ffcat, ffname);
}

static short app_command(int h, i16 cmd, u16 *io, i16 *iosize, unsigned char *raw, i16 *rawsize, int *result,
    Run *run, int *script)
{
    LOCKED({
        char buf[512], *f[8], text[64];
        int n, cap = iosize ? *iosize : 0, rcap = rawsize ? *rawsize : 0;
        MOD(h);
        run->m = m;
        if (rawsize) *rawsize = 0;
        *result = 0;
        if (cmd == 1036 || cmd == 1041) {
            n = parse_ctx(io, f, buf, sizeof(buf));
            Fault *x = n >= 3 ? fault_by(m, (uint32_t)strtoul(f[0], NULL, 10), strtoll(f[1], NULL, 10)) : NULL;
            if (x && x->ffcat && rcap >= 4 && (cmd == 1036 || (n >= 4 && atoi(f[3]) == 0))) {
                memcpy(raw, &x->ffcat, 4); *rawsize = 4; *result = 1;
            }
            break;
        }
        if (cmd == 3000) {
            CPY(text, vin);
            if (io) u2w(io, cap, text);
            *result = 1;
            break;
        }
        if (cmd == 1009) { *script = 2; *result = 1; break; }
        if (io && cap > 0) io[0] = 0;
        _r = E_CMDNOTFOUND;
        for (int i = 0; i < m->napp; i++)
            if (m->ap[i].cmd == cmd) {
                *result = m->ap[i].res; _r = (short)m->ap[i].status;
                if (io && cap > 0) *iosize = (i16)u2w(io, cap, m->ap[i].text);
                *script = step_of(run, 0, NULL) >= 0;
                break;
            }
    });
}

/* A command answers as its app line says (no line: the module lacks the command), after the messages
 * its msg lines script; a result step replaces the answer. */
short WI_RunVehicleAppCommand(int h, i16 cmd, u16 *io, i16 *iosize, unsigned char *raw, i16 *rawsize, int *result)
{
    Run run;
    int script = 0, cap = iosize ? *iosize : 0;
    short r;
    memset(&run, 0, sizeof(run));
    run.h = h; run.cmd = cmd; run.raw = raw; run.rawsize = rawsize; run.rawcap = rawsize ? *rawsize : 0;
    w2u(run.input, sizeof(run.input), io);
    r = app_command(h, cmd, io, iosize, raw, rawsize, result, &run, &script);
    if (script == 2) fault_info(&run);
    else if (script) {
        run_script(&run);
        if (run.setres) {
            *result = run.res; r = (short)run.status;
            if (io && cap > 0) *iosize = (i16)u2w(io, cap, run.text);
        }
    }
    return r;
}

/* ---- callbacks ---- */
#define SETCB(name, var) short WI_Set##name(void *f) { pthread_mutex_lock(&mu); var = f; pthread_mutex_unlock(&mu); return OK; } \
    short WI_Clear##name(void) { pthread_mutex_lock(&mu); var = NULL; pthread_mutex_unlock(&mu); return OK; }
SETCB(DatapointCallBack, cb_dp)
SETCB(DPNotifyWithReasonCallBack, cb_dpr)
SETCB(FaultCodeCallBack, cb_fault)
SETCB(PlaybackStatusCallBack, cb_play)
SETCB(RecordingCompleteCallBack, cb_rec)
SETCB(ConnectionStatusCallBack, cb_other[0])
SETCB(GeneralMsgCallBack, cb_other[1])
SETCB(DataInputMsgCallBack, cb_other[2])
SETCB(GaugeMsgCallBack, cb_other[3])
SETCB(HeartBeatStatusCallBack, cb_other[4])
SETCB(GenericDataInputMsgCallBack, cb_other[5])
SETCB(GenericMsgCallBack, cb_other[6])
SETCB(FaultInfoCallBack, cb_other[7])

short WI_SetNotifyHandler(void *f, void *ctx) { (void)ctx; pthread_mutex_lock(&mu); cb_other[8] = f; pthread_mutex_unlock(&mu); return OK; }
short WI_ClearNotifyHandler(void) { return WI_SetNotifyHandler(NULL, NULL); }

short WI_ClearAllCallbacks(void)
{
    pthread_mutex_lock(&mu);
    cb_dp = NULL; cb_dpr = NULL; cb_fault = NULL; cb_play = NULL; cb_rec = NULL;
    memset(cb_other, 0, sizeof(cb_other));
    pthread_mutex_unlock(&mu);
    return OK;
}

/* ---- power ---- */
short WI_GetCurrentPowerState(int *src, i16 *bat, uint32_t *pct)
{
    LOCKED({ *src = psrc; *bat = (i16)pbat; *pct = (uint32_t)ppct; });
}

short WI_SubscribePowerNotifications(i16 *cookie, PowerCb f, void **param)
{
    short r;
    pthread_mutex_lock(&mu);
    r = load();
    if (r == OK) { cb_power = f; power_param = param ? *param : NULL; *cookie = (i16)(power_cookie = nextid++); }
    pthread_mutex_unlock(&mu);
    if (r == OK && f) f(power_param, psrc, (i16)pbat, ppct);
    return r;
}

short WI_UnsubscribePowerNotifications(i16 cookie)
{
    LOCKED({ if (cookie != power_cookie) { _r = E_PARAM; break; } cb_power = NULL; power_cookie = -1; });
}

/* ---- recording and playback (a text file of the pushed datapoint values) ---- */
static Sess *session(int h)
{
    for (int i = 0; i < nsess; i++)
        if (sess[i].h == h) return &sess[i];
    return NULL;
}

static void free_sess(Sess *s)
{
    for (int i = 0; i < s->nmods; i++) free(s->ids[i]);
    free(s->s); free(s->m);
    *s = sess[--nsess];
}

short WI_RecordStartSession(i16 trig, int len, int *h)
{
    (void)trig; (void)len;
    LOCKED({ Sess *s = PUSH(sess, nsess); s->h = *h = nextid++; });
}

short WI_RecordStart(int h, int trig, BOOL fromtrig)
{
    (void)trig; (void)fromtrig;
    LOCKED({
        Sess *s = session(h);
        if (!s) { _r = E_PARAM; break; }
        s->rec = 1; s->t0 = now_ms();
        for (int i = 0; i < nreg; i++)
            for (int j = 0; j < regs[i].ns; j++) regs[i].s[j].pending = 1;
    });
}

short WI_RecordStop(int h)
{
    RecCb f;
    pthread_mutex_lock(&mu);
    Sess *s = session(h);
    if (s) s->rec = 0;
    f = cb_rec;
    pthread_mutex_unlock(&mu);
    if (!s) return E_PARAM;
    if (f) f(h);
    return OK;
}

short WI_RecordUpdateSession(int h, int len, i16 trig) { (void)len; (void)trig; LOCKED({ if (!session(h)) _r = E_PARAM; }); }

short WI_RecordBookMark(int h, i16 type)
{
    LOCKED({
        Sess *s = session(h);
        if (!s || !s->rec) { _r = E_PARAM; break; }
        Mark *k = PUSH(s->m, s->nm);
        k->t = now_ms() - s->t0; k->type = type;
    });
}

short WI_RecordEndSession(int h, const u16 *path)
{
    char p[1024];
    w2u(p, sizeof(p), path);
    LOCKED({
        Sess *s = session(h);
        FILE *fp;
        if (!s) { _r = E_PARAM; break; }
        if (!(fp = fopen(p, "w"))) { _r = E_FILE; free_sess(s); break; }
        for (int i = 0; i < s->ns; i++)
            fprintf(fp, "s|%u|%d|%u|%s|%s|%s\n", s->s[i].t, s->s[i].mod, s->s[i].id, s->s[i].raw, s->s[i].en, s->s[i].me);
        for (int i = 0; i < s->nm; i++) fprintf(fp, "b|%u|%d\n", s->m[i].t, s->m[i].type);
        fclose(fp);
        free_sess(s);
    });
}

short WI_PlaybackStartSession(const u16 *path, const u16 *lang, int *total, int *h)
{
    char p[1024], line[512], *f[8];
    (void)lang;
    w2u(p, sizeof(p), path);
    LOCKED({
        FILE *fp = fopen(p, "r");
        Sess *s;
        if (!fp) { _r = E_OPENREC; break; }
        s = PUSH(sess, nsess);
        s->h = nextid++;
        while (fgets(line, sizeof(line), fp)) {
            line[strcspn(line, "\r\n")] = 0;
            int n = split(line, f, 8), q;
            if (!strcmp(f[0], "b") && n >= 3) { Mark *k = PUSH(s->m, s->nm); k->t = (uint32_t)atol(f[1]); k->type = atoi(f[2]); }
            if (strcmp(f[0], "s") || n < 7) continue;
            Sample *x = PUSH(s->s, s->ns);
            x->t = (uint32_t)atol(f[1]); x->mod = atoi(f[2]); x->id = (uint32_t)strtoul(f[3], NULL, 10);
            CPY(x->raw, f[4]); CPY(x->en, f[5]); CPY(x->me, f[6]);
            if ((int)x->t > s->total) s->total = (int)x->t;
            for (q = 0; q < s->nmods && s->mid[q] != x->mod; q++) ;
            if (q == s->nmods) {
                Mod *m = modid(x->mod);
                if (q == MAXPLAY) { s->ns--; continue; }
                s->mid[q] = x->mod; s->mh[q] = new_reg(m ? (int)(m - mods) : -1); s->nmods++;
            }
            int k, cnt = s->nid[q];
            for (k = 0; k < cnt && s->ids[q][k] != x->id; k++) ;
            if (k == cnt) { *PUSH(s->ids[q], cnt) = x->id; s->nid[q] = (i16)cnt; }
        }
        fclose(fp);
        *total = s->total; *h = s->h;
    });
}

typedef struct { int ModuleID, ModHandle; i16 RecordedVDSIDCount; uint32_t *RecordedVDSIDsPointer; } PlaybackModuleInfo;

short WI_PlaybackGetModuleCount(int h, i16 *n) { LOCKED({ Sess *s = session(h); if (!s) _r = E_PARAM; else *n = (i16)s->nmods; }); }

short WI_PlaybackGetModuleInfo(int h, i16 i, PlaybackModuleInfo *mi)
{
    LOCKED({
        Sess *s = session(h);
        if (!s) { _r = E_PARAM; break; }
        if (i < 0 || i >= s->nmods) { _r = E_INDEX; break; }
        mi->ModuleID = s->mid[i]; mi->ModHandle = s->mh[i]; mi->RecordedVDSIDCount = s->nid[i]; mi->RecordedVDSIDsPointer = s->ids[i];
    });
}

short WI_PlaybackEndSession(int h)
{
    LOCKED({
        Sess *s = session(h);
        if (!s) { _r = E_PARAM; break; }
        for (int i = 0; i < s->nmods; i++) {
            Reg *r = reg(s->mh[i]);
            if (r) { free(r->s); free(r->fs); free(r->rv); *r = regs[--nreg]; }
        }
        free_sess(s);
    });
}

#define PLAY(name, args, ...) short WI_Playback##name args { LOCKED({ Sess *s = session(h); if (!s) { _r = E_PARAM; break; } __VA_ARGS__ }); }
PLAY(Play, (int h), s->play = 1;)
PLAY(Pause, (int h), s->play = 0;)
PLAY(Stop, (int h), s->play = 0; s->pos = 0;)
PLAY(Loop, (int h, BOOL loop), s->loop = loop;)
PLAY(Step, (int h, int t), if (t < 0 || t > s->total) _r = E_TIMELINE; else s->pos = t;)
PLAY(SetNotify, (int h, uint32_t ms), (void)ms;)
PLAY(SetDelayMultiplier, (int h, int mul), (void)mul;)
PLAY(GetBookMarkCount, (int h, i16 *n), *n = (i16)s->nm;)
PLAY(GetBookMarkInfo, (int h, i16 i, i16 *type, int *t),
    if (i < 0 || i >= s->nm) _r = E_INDEX; else { *type = (i16)s->m[i].type; *t = (int)s->m[i].t; })

short WI_ExportRecordingPkg(const u16 *pkg, const u16 *out, int fmt)
{
    char a[1024], b[1024], buf[4096];
    size_t n;
    FILE *in, *o;
    (void)fmt;
    w2u(a, sizeof(a), pkg); w2u(b, sizeof(b), out);
    if (!(in = fopen(a, "r"))) return E_OPENREC;
    if (!(o = fopen(b, "w"))) { fclose(in); return E_FILE; }
    while ((n = fread(buf, 1, sizeof(buf), in)) > 0) fwrite(buf, 1, n, o);
    fclose(in); fclose(o);
    return OK;
}

/* ---- settings, dictionary, device ---- */
static char *dict_get(const char *k)
{
    for (int i = 0; i < ndict; i++)
        if (!strcmp(dict[i].k, k)) return dict[i].v;
    return NULL;
}

static void dict_set(const char *k, const char *v)
{
    char *p = dict_get(k);
    if (!p) { p = PUSH(dict, ndict)->v; CPY(dict[ndict - 1].k, k); }
    snprintf(p, 256, "%s", v);
}

short WI_GetDictionaryValue(const u16 *key, u16 *val, i16 size)
{
    char k[128];
    w2u(k, sizeof(k), key);
    LOCKED({ char *v = dict_get(k); if (!v) _r = E_NOTFOUND; else u2w(val, size, v); });
}

short WI_SetDictionaryValue(const u16 *key, const u16 *val)
{
    char k[128], v[256];
    if (!key) return E_PARAM;
    w2u(k, sizeof(k), key); w2u(v, sizeof(v), val);
    LOCKED({ dict_set(k, v); });
}

short WI_GetProfileString(int h, const u16 *sec, const u16 *key, const u16 *def, u16 *ret, uint32_t size)
{
    char k[256], a[100], b[120], d[256];
    w2u(a, sizeof(a), sec); w2u(b, sizeof(b), key); w2u(d, sizeof(d), def);
    snprintf(k, sizeof(k), "%d/%s/%s", h, a, b);
    LOCKED({ char *v = dict_get(k); u2w(ret, (int)size, v ? v : d); });
}

short WI_SetProfileString(int h, const u16 *sec, const u16 *key, const u16 *val, int *set)
{
    char k[256], a[100], b[120], v[256];
    w2u(a, sizeof(a), sec); w2u(b, sizeof(b), key); w2u(v, sizeof(v), val);
    snprintf(k, sizeof(k), "%d/%s/%s", h, a, b);
    LOCKED({ dict_set(k, v); *set = 1; });
}

short WI_GetDeviceInfo(u16 *info, i16 size) { LOCKED({ u2w(info, size, device); }); }

short WI_SetDeviceInfo(const u16 *info)
{
    LOCKED({ w2u(device, sizeof(device), info); });
}

short WI_GetSystemBundleInfo(i16 *b, uint8_t *maj, uint8_t *min, uint8_t *rev, uint8_t *gp, void *ptr)
{
    (void)ptr;
    LOCKED({ *b = 0; *maj = 0; *min = 0; *rev = 0; *gp = 0; });
}

short WI_SetSystemBundleInfo(i16 b, uint8_t maj, uint8_t min, uint8_t rev, uint8_t gp)
{
    (void)b; (void)maj; (void)min; (void)rev; (void)gp;
    return OK;
}

/* No RP1210 adapters are installed besides the built-in link; no TLA (three-letter acronym) list. */
short WI_GetRP1210Implementations(u16 *list, i16 *len) { if (list && *len > 0) list[0] = 0; *len = 0; return OK; }
short WI_GetModuleRP1210Implementation(int h, u16 *name) { (void)name; LOCKED({ MOD(h); if (name) name[0] = 0; }); }
short WI_GetDefaultRPAppProtocol(const u16 *app, u16 *proto) { (void)app; if (proto) proto[0] = 0; return E_NOTFOUND; }
short WI_GetGlobalTLAListCount(int *n) { *n = 0; return OK; }
short WI_GetGlobalTLAListInfo(int i, u16 *a, u16 *b, u16 *c, BOOL *conn) { (void)i; (void)a; (void)b; (void)c; (void)conn; return E_INDEX; }
short WI_RefreshGlobalTLAList(int h) { LOCKED({ MOD(h); }); }

static i16 adapter, bus;
short WI_SetDefaultVehicleAdapter(i16 a) { adapter = a; return OK; }
short WI_GetDefaultVehicleAdapter(i16 *a) { *a = adapter; return OK; }
short WI_SetDefaultBus(i16 b) { bus = b; return OK; }
short WI_GetDefaultBus(i16 *b) { *b = bus; return OK; }

/* Client functions: the simulated modules export none. */
short WI_GetClientFnCount(int h, int *n) { LOCKED({ MOD(h); *n = 0; }); }
short WI_GetClientFnCmdIDs(int h, int **ids, int *max) { LOCKED({ MOD(h); *ids = NULL; *max = 0; }); }
short WI_GetClientFnDesc(int h, int id, u16 *d, int max) { (void)id; (void)d; (void)max; LOCKED({ MOD(h); _r = E_NOTFOUND; }); }
short WI_GetClientFnParamCount(int h, int id, int *n) { (void)id; LOCKED({ MOD(h); *n = 0; _r = E_NOTFOUND; }); }
short WI_GetClientFnParams(int h, int id, void *p, int *max) { (void)id; (void)p; LOCKED({ MOD(h); *max = 0; _r = E_NOTFOUND; }); }

/* ---- logging ---- */
/* The server's own entries for the AutoID author (its module id), when that author is logged. */
static void log_autoid(const char *fmt, ...)
{
    va_list ap;
    int on = 0;
    for (int i = 0; i < nauthors; i++) on |= authors[i] == AUTOID_MODULE;
    if (!logf || !on) return;
    fprintf(logf, "%u 0 0 %d ", now_ms(), AUTOID_MODULE);
    va_start(ap, fmt);
    vfprintf(logf, fmt, ap);
    va_end(ap);
    fputc('\n', logf);
    fflush(logf);
}

short WI_GetLoggedAuthors(int *a, int *n)
{
    pthread_mutex_lock(&mu);
    for (int i = 0; i < nauthors && a; i++) a[i] = authors[i];
    *n = nauthors;
    pthread_mutex_unlock(&mu);
    return OK;
}

short WI_SetLoggedAuthors(const int *a, int n)
{
    if (n < 0 || n > 64) return E_PARAM;
    pthread_mutex_lock(&mu);
    for (int i = 0; i < n; i++) authors[i] = a[i];
    nauthors = n;
    pthread_mutex_unlock(&mu);
    return OK;
}

short WI_GetCurrentFileName(u16 *name, int *len)
{
    pthread_mutex_lock(&mu);
    *len = u2w(name, *len > 0 ? *len : 0, logname);
    pthread_mutex_unlock(&mu);
    return OK;
}

short WI_StartSingleFileLogging(const u16 *name, int max, int opts)
{
    short r = OK;
    char path[1024];
    (void)max;
    pthread_mutex_lock(&mu);
    if (logf) fclose(logf);
    w2u(logname, sizeof(logname), name);
    map_path(logname, path, sizeof(path));
    if (!(logf = fopen(path, (opts & 1) ? "w" : "a"))) r = E_FILE;
    pthread_mutex_unlock(&mu);
    return r;
}

short WI_StopSingleFileLogging(void)
{
    pthread_mutex_lock(&mu);
    if (logf) fclose(logf);
    logf = NULL;
    pthread_mutex_unlock(&mu);
    return OK;
}

short WI_WriteMsgToLog(int thread, int sev, int opts, int author, const u16 *msg)
{
    char s[1024];
    w2u(s, sizeof(s), msg);
    pthread_mutex_lock(&mu);
    if (logf) {
        if (opts & 2) fprintf(logf, "%u ", now_ms());
        fprintf(logf, "%d %d %d %s\n", thread, sev, author, s);
        if (opts & 1) fflush(logf);
    }
    pthread_mutex_unlock(&mu);
    return OK;
}
