/* Stand-in for Revit's native core, MFC, Win32 and the C runtime: the functions that UIFrameworkInterop's DllImports name and its calls reach, with real behaviour.
 * Build: gcc -shared -fPIC -O2 -Wall -o libRevitNative.so RevitNative.c */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <unistd.h>

/* One lock guards all library state (arena, string table, queue, names). */
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
#define LOCK() pthread_mutex_lock(&lock)
#define UNLOCK() pthread_mutex_unlock(&lock)

/* ---- Memory: one arena below 4 GiB, 16-byte headers, first-fit free list ---- */
#define ARENA_SIZE ((size_t)64 << 20)
#define HDR 16
typedef struct Block { uint64_t size; struct Block *next; } Block; /* lives in the header */

static uint8_t *arena;
static size_t arena_used;
static Block *free_list;

static int below_4g(void *p) { return (uint64_t)(uintptr_t)p + ARENA_SIZE <= 0x100000000ull; }

static int arena_init(void)
{
    static const uintptr_t hints[] = { 0x10000000, 0x20000000, 0x40000000, 0x80000000 };
    for (size_t i = 0; i < sizeof hints / sizeof hints[0]; i++) {
        void *p = mmap((void *)hints[i], ARENA_SIZE, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (p == MAP_FAILED) continue;
        if (below_4g(p)) { arena = p; return 1; }
        munmap(p, ARENA_SIZE);
    }
#ifdef MAP_32BIT
    void *p = mmap(NULL, ARENA_SIZE, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
    if (p != MAP_FAILED && below_4g(p)) { arena = p; return 1; }
    if (p != MAP_FAILED) munmap(p, ARENA_SIZE);
#endif
    return 0;
}

void *AllocateMemory(uint32_t size)
{
    uint64_t n = size ? ((uint64_t)size + 15) & ~(uint64_t)15 : 16;
    Block *b = NULL;
    LOCK();
    if (arena || arena_init()) {
        for (Block **pp = &free_list; *pp; pp = &(*pp)->next)
            if ((*pp)->size >= n) { b = *pp; *pp = b->next; break; }
        if (!b && arena_used + HDR + n <= ARENA_SIZE) {
            b = (Block *)(arena + arena_used);
            b->size = n;
            arena_used += HDR + n;
        }
    }
    UNLOCK();
    if (!b) return NULL;
    memset((uint8_t *)b + HDR, 0, b->size);
    return (uint8_t *)b + HDR;
}

void delete(void *p)
{
    uint8_t *q = p;
    LOCK();
    if (q && arena && q >= arena + HDR && q < arena + arena_used) { /* ignore foreign pointers */
        Block *b = (Block *)(q - HDR);
        b->next = free_list;
        free_list = b;
    }
    UNLOCK();
}

void ReleaseCommandHandler(void *handler) { delete(handler); }

/* ---- Strings: a 4-byte AString/CStringW holds a handle into this table ---- */
static uint16_t empty_text[1];
static uint16_t **strs; /* slot 0 is never used: handle 0 = empty */
static uint32_t nstrs;

static size_t u16len(const uint16_t *s) { size_t n = 0; if (s) while (s[n]) n++; return n; }

static int u16cmp(const uint16_t *a, const uint16_t *b) { while (*a && *a == *b) a++, b++; return (int)*a - (int)*b; }

static uint16_t *u16dup(const uint16_t *s)
{
    size_t n = (u16len(s) + 1) * sizeof(uint16_t);
    uint16_t *d = malloc(n);
    if (d) memcpy(d, s, n);
    return d;
}

/* Caller holds the lock. Returns a new handle to a copy of text, 0 if empty. */
static uint32_t str_new(const uint16_t *text)
{
    uint32_t h = 1;
    if (!u16len(text)) return 0;
    while (h < nstrs && strs[h]) h++;
    if (h >= nstrs) {
        uint32_t cap = nstrs ? nstrs * 2 : 64;
        uint16_t **t = realloc(strs, cap * sizeof *t);
        if (!t) return 0;
        memset(t + nstrs, 0, (cap - nstrs) * sizeof *t);
        strs = t;
        nstrs = cap;
    }
    return (strs[h] = u16dup(text)) ? h : 0;
}

static void str_free(uint32_t h) { if (h && h < nstrs) { free(strs[h]); strs[h] = NULL; } }
static uint16_t *str_chars(uint32_t h) { return h && h < nstrs && strs[h] ? strs[h] : empty_text; }

#define HANDLE(s) ((s) ? *(s) : 0u)
uint32_t *InitializeString(uint32_t *s) { if (s) *s = 0; return s; }

uint32_t *AssignString(uint32_t *s, const uint16_t *text)
{
    if (!s) return s;
    LOCK();
    uint32_t h = str_new(text); /* copy first: text may lie in the old buffer */
    str_free(*s);
    *s = h;
    UNLOCK();
    return s;
}

uint32_t *ConcatStrings(uint32_t *target, const uint32_t *source) /* copy constructor: target is raw memory */
{
    LOCK();
    if (target) *target = str_new(str_chars(HANDLE(source)));
    UNLOCK();
    return target;
}

void ClearString(uint32_t *s) { if (s) { LOCK(); str_free(*s); *s = 0; UNLOCK(); } }

uint16_t *GetStringBuffer(uint32_t *s) { LOCK(); uint16_t *p = str_chars(HANDLE(s)); UNLOCK(); return p; }

const uint16_t *GetStringChars(const uint32_t *s) { return GetStringBuffer((uint32_t *)s); }
uint8_t IsStringEmpty(const uint32_t *s) { return GetStringChars(s)[0] == 0; }
int CompareAtlString(const uint32_t *s, const uint16_t *text) { return u16cmp(GetStringChars(s), text ? text : empty_text); }
const uint16_t *GetAtlStringChars(const uint32_t *s) { return GetStringChars(s); }

/* A ResourceId is { string handle of the module name, number }. */
void ReleaseResourceId(uint32_t *id) { if (id) { ClearString(&id[0]); id[1] = 0; } }

/* ---- MFC runtime classes and the edit-mode managers ---- */
struct CRuntimeClass { const char *name; const struct CRuntimeClass *base; };
struct ARuntimeClass { const struct CRuntimeClass *mfc; };
struct CObject { const struct CRuntimeClass *cls; int32_t active; };

static const struct CRuntimeClass c_object = { "CObject", NULL };
static const struct CRuntimeClass c_edit_mode = { "EditModeMgr", &c_object };
static const struct CRuntimeClass c_sketch = { "SketchEditMgr", &c_edit_mode };
static const struct CRuntimeClass c_multi = { "MultiSketchElemEditMgr", &c_edit_mode };
enum { A_OBJECT, A_EDIT_MODE, A_SKETCH, A_MULTI };
static const struct ARuntimeClass a_classes[] = { { &c_object }, { &c_edit_mode }, { &c_sketch }, { &c_multi } };

const void *GetSketchEditRuntimeClass(void) { return &a_classes[A_SKETCH]; }
const void *GetMultiSketchRuntimeClass(void) { return &a_classes[A_MULTI]; }
const void *GetEditModeRuntimeClass(void) { return &a_classes[A_EDIT_MODE]; }
const struct CRuntimeClass *ToCRuntimeClass(const struct ARuntimeClass *c) { return c ? c->mfc : NULL; }

int IsKindOfClass(const struct CObject *obj, const struct CRuntimeClass *cls)
{
    for (const struct CRuntimeClass *c = obj ? obj->cls : NULL; c; c = c->base)
        if (c == cls) return 1;
    return 0;
}

uint8_t IsSketchEditActive(const struct CObject *mgr) { return IsKindOfClass(mgr, &c_sketch) && mgr->active; }
uint8_t IsMultiSketchEditActive(const struct CObject *mgr) { return IsKindOfClass(mgr, &c_multi) && mgr->active; }

/* ---- Win32: a posted-message FIFO and registered window messages ---- */
typedef struct { void *hwnd; uint32_t msg, wParam; int32_t lParam; } Msg;
static Msg *queue;
static size_t qlen, qcap;
static uint16_t **msg_names; /* registered names; index i has number 0xC000 + i */
static uint32_t nnames;

int PostMessageW(void *hwnd, uint32_t msg, uint32_t wParam, int32_t lParam)
{
    int ok = 1;
    LOCK();
    if (qlen == qcap) {
        size_t cap = qcap ? qcap * 2 : 32;
        Msg *q = realloc(queue, cap * sizeof *q);
        if (q) { queue = q; qcap = cap; } else ok = 0;
    }
    if (ok) queue[qlen++] = (Msg){ hwnd, msg, wParam, lParam };
    UNLOCK();
    return ok;
}

int PeekMessageW(int32_t *msgOut, void *hwnd, uint32_t filterMin, uint32_t filterMax, uint32_t removeFlag)
{
    int found = 0;
    LOCK();
    for (size_t i = 0; i < qlen && !found; i++) {
        Msg m = queue[i];
        if (hwnd && m.hwnd != hwnd) continue;
        if ((filterMin || filterMax) && (m.msg < filterMin || m.msg > filterMax)) continue;
        found = 1;
        if (msgOut) { /* { hwnd, msg, wParam, lParam } as 32-bit ints */
            msgOut[0] = (int32_t)(intptr_t)m.hwnd, msgOut[1] = (int32_t)m.msg;
            msgOut[2] = (int32_t)m.wParam, msgOut[3] = m.lParam;
        }
        if (removeFlag & 1) memmove(&queue[i], &queue[i + 1], (--qlen - i) * sizeof *queue);
    }
    UNLOCK();
    return found;
}

uint32_t RegisterWindowMessageW(const uint16_t *name)
{
    uint32_t i, id = 0;
    if (!u16len(name)) return 0;
    LOCK();
    for (i = 0; i < nnames && u16cmp(msg_names[i], name); i++) {}
    if (i < nnames) id = 0xC000 + i;
    else {
        uint16_t **t = realloc(msg_names, (nnames + 1) * sizeof *t);
        if (t) msg_names = t;
        if (t && (t[nnames] = u16dup(name))) id = 0xC000 + nnames++;
    }
    UNLOCK();
    return id;
}

/* ---- C runtime ---- */
static uintptr_t secret(void) /* made once per process, never 0 */
{
    static uintptr_t key;
    LOCK();
    if (!key) key = (((uintptr_t)&key * (uintptr_t)0x9E3779B97F4A7C15ull) ^ (uintptr_t)getpid()) | 1;
    uintptr_t k = key;
    UNLOCK();
    return k;
}

void *_encode_pointer(void *p) { return (void *)((uintptr_t)p ^ secret()); }
void *_decode_pointer(void *p) { return (void *)((uintptr_t)p ^ secret()); }
void *_encoded_null(void) { return _encode_pointer(NULL); }
void _cexit(void) { fflush(NULL); }
