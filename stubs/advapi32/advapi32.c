/* A stand-in for the Windows service manager (advapi32.dll), on Linux only: the functions that
   ServiceControlLib calls, over the services in services.tsv, kept in memory. Errors go to errno. */
#include <ctype.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef uint16_t wchar;
typedef struct { char name[64], display[128]; unsigned type, start, controls, state, readonly; } service;
typedef struct { int service; unsigned access; } handle;
typedef struct { wchar *name, *display; unsigned status[9]; } enum_entry;
typedef struct { unsigned type, start, error_control; wchar *path, *group; unsigned tag; wchar *dependencies, *account, *display; } config;

static service table[64];
static int count = -1;

static int fail(int code)
{
    errno = code;
    return 0;
}

static void *none(int code)
{
    errno = code;
    return NULL;
}

static int same(const wchar *name, const char *text)
{
    while (*text && *name < 128 && tolower(*name) == tolower((unsigned char)*text))
    {
        name++, text++;
    }
    return 0 == *name && 0 == *text;
}

static wchar *widen(const char *text, wchar *to)
{
    do
    {
        *to++ = (unsigned char)*text;
    } while (*text++);
    return to;
}

static void fill(service *s, unsigned *status)
{
    memset(status, 0, 7 * sizeof(unsigned));
    status[0] = s->type;
    status[1] = s->state;
    status[2] = 1 == s->state ? 0 : s->controls;
}

static service *get(handle *h, unsigned access)
{
    if (NULL == h || h->service < 0)
    {
        return none(6);
    }
    if (access != (h->access & access))
    {
        return none(5);
    }
    return &table[h->service];
}

static handle *make(int service, unsigned access)
{
    handle *h = malloc(sizeof(handle));
    h->service = service;
    h->access = access;
    return h;
}

void *OpenSCManager(const wchar *machine, const wchar *database, unsigned access)
{
    char host[256] = "";
    gethostname(host, sizeof host);
    if (NULL != machine && 0 != *machine && !same(machine, "localhost") && !same(machine, host))
    {
        return none(1722);
    }
    if (count < 0)
    {
        FILE *file = fopen(SERVICES_TSV, "r");
        char line[512];
        for (count = 0; NULL != file && count < 64 && fgets(line, sizeof line, file); )
        {
            service *s = &table[count];
            if ('#' != line[0] && 7 == sscanf(line, "%63[^\t]\t%127[^\t]\t%u\t%u\t%u\t%u\t%u", s->name, s->display, &s->type, &s->start, &s->controls, &s->state, &s->readonly))
            {
                count++;
            }
        }
        if (NULL != file)
        {
            fclose(file);
        }
    }
    return make(-1, access);
}

static int listed(service *s, unsigned type, unsigned state)
{
    return 0 != (s->type & type) && 0 != (state & (1 == s->state ? 2 : 1));
}

int EnumServicesStatusEx(handle *manager, int level, unsigned type, unsigned state, unsigned char *buffer, unsigned size, unsigned *needed, unsigned *returned, unsigned *resume, const wchar *group)
{
    unsigned n = 0;
    if (NULL == manager || manager->service >= 0)
    {
        return fail(6);
    }
    *needed = 0;
    *returned = 0;
    for (int i = 0; i < count; i++)
    {
        if (listed(&table[i], type, state))
        {
            n++;
            *needed += sizeof(enum_entry) + sizeof(wchar) * (strlen(table[i].name) + strlen(table[i].display) + 2);
        }
    }
    if (*needed > size)
    {
        return fail(234);
    }
    enum_entry *e = (enum_entry *)buffer;
    wchar *text = (wchar *)(e + n);
    for (int i = 0; i < count; i++)
    {
        if (listed(&table[i], type, state))
        {
            fill(&table[i], e->status);
            e->name = text;
            e->display = widen(table[i].name, text);
            text = widen(table[i].display, e->display);
            e++;
        }
    }
    *returned = n;
    *needed = 0;
    return 1;
}

handle *OpenService(handle *manager, const wchar *name, unsigned access)
{
    if (NULL == manager || manager->service >= 0)
    {
        return none(6);
    }
    for (int i = 0; i < count; i++)
    {
        if (same(name, table[i].name))
        {
            if (table[i].readonly && 0 != (access & 0x70))
            {
                return none(5);
            }
            return make(i, access);
        }
    }
    return none(1060);
}

int StartService(handle *h, unsigned argc, const wchar **argv)
{
    service *s = get(h, 0x10);
    if (NULL == s)
    {
        return 0;
    }
    if (4 == s->start)
    {
        return fail(1058);
    }
    if (1 != s->state)
    {
        return fail(1056);
    }
    s->state = 2;
    return 1;
}

int ControlService(handle *h, unsigned control, unsigned *status)
{
    static const unsigned rights[] = { 0, 0x20, 0x40, 0x40 }, accepts[] = { 0, 1, 2, 2 }, pending[] = { 0, 3, 6, 5 };
    if (control < 1 || control > 3)
    {
        return fail(1052);
    }
    service *s = get(h, rights[control]);
    if (NULL == s)
    {
        return 0;
    }
    if (1 == s->state)
    {
        return fail(1062);
    }
    if (0 == (s->controls & accepts[control]))
    {
        return fail(1052);
    }
    s->state = pending[control];
    fill(s, status);
    return 1;
}

int QueryServiceStatus(handle *h, unsigned *status)
{
    static const unsigned end[] = { 0, 1, 4, 1, 4, 4, 7, 7 };
    service *s = get(h, 4);
    if (NULL == s)
    {
        return 0;
    }
    fill(s, status);
    s->state = end[s->state];
    return 1;
}

int QueryServiceConfig(handle *h, config *buffer, unsigned size, unsigned *needed)
{
    service *s = get(h, 1);
    if (NULL == s)
    {
        return 0;
    }
    *needed = sizeof(config);
    if (size < sizeof(config))
    {
        return fail(122);
    }
    memset(buffer, 0, sizeof(config));
    buffer->type = s->type;
    buffer->start = s->start;
    return 1;
}

int CloseServiceHandle(handle *h)
{
    if (NULL == h)
    {
        return fail(6);
    }
    free(h);
    return 1;
}
