/* Stand-in for the few kernel32 calls the plot server start uses (named events), for Mono on
 * Linux, where kernel32 does not exist. Mono maps "Kernel32.dll" to this library through a
 * dllmap in the assembly's .config (see kernel32.dll.config). A named event is a named POSIX
 * semaphore "/kernel32-event-<name>"; a manual-reset event stays set after a wait. The side that
 * sets an event removes its name, so the waiter keeps its handle and a later run starts unset.
 * Build: cc -shared -fPIC -O2 -o libkernel32.so kernel32.c -lpthread
 */
#include <errno.h>
#include <fcntl.h>
#include <semaphore.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct { sem_t *sem; int manual; char name[256]; } event_t;

void *CreateEvent(void *attributes, int manualReset, int initialState, const char *name)
{
    event_t *e = calloc(1, sizeof(event_t));
    snprintf(e->name, sizeof e->name, "/kernel32-event-%s", name ? name : "");
    e->manual = manualReset;
    e->sem = sem_open(e->name, O_CREAT | O_EXCL, 0600, initialState ? 1 : 0);
    if (e->sem == SEM_FAILED && errno == EEXIST)
        e->sem = sem_open(e->name, 0);
    if (e->sem == SEM_FAILED) { free(e); return NULL; }
    return e;
}

void *CreateEventA(void *a, int m, int i, const char *name) { return CreateEvent(a, m, i, name); }

void *CreateEventW(void *a, int m, int i, const uint16_t *name)
{
    char n[200]; int k = 0;
    while (name && name[k] && k < 199) { n[k] = (char)name[k]; k++; }
    n[k] = 0;
    return CreateEvent(a, m, i, n);
}

int SetEvent(void *h)
{
    event_t *e = h; int v = 0;
    if (!e) return 0;
    if (sem_getvalue(e->sem, &v) == 0 && v <= 0) sem_post(e->sem);
    sem_unlink(e->name);
    return 1;
}

int ResetEvent(void *h)
{
    event_t *e = h;
    if (!e) return 0;
    while (sem_trywait(e->sem) == 0) ;
    return 1;
}

/* 0 when the event was set, 0x102 (WAIT_TIMEOUT) when ms passed, 0xFFFFFFFF on a bad handle. */
uint32_t WaitForSingleObject(void *h, int ms)
{
    event_t *e = h; int r;
    if (!e) return 0xFFFFFFFFu;
    if (ms < 0) r = sem_wait(e->sem);
    else {
        struct timespec t;
        clock_gettime(CLOCK_REALTIME, &t);
        t.tv_sec += ms / 1000;
        t.tv_nsec += (long)(ms % 1000) * 1000000L;
        if (t.tv_nsec >= 1000000000L) { t.tv_sec++; t.tv_nsec -= 1000000000L; }
        while ((r = sem_timedwait(e->sem, &t)) != 0 && errno == EINTR) ;
    }
    if (r != 0) return 0x102u;
    if (e->manual) sem_post(e->sem);
    return 0;
}

int CloseHandle(void *h)
{
    event_t *e = h;
    if (!e) return 0;
    sem_close(e->sem);
    free(e);
    return 1;
}
