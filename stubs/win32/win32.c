/* Stand-in for the Windows calls the library makes (winmm.dll's mciSendString and mciGetDeviceID,
 * kernel32.dll's GetShortPathName and SetThreadExecutionState, user32.dll's RegisterHotKey and
 * UnregisterHotKey), which are not on Linux; Mono reaches it through the dllmap entries in BradaRex.dll.config and
 * BradaRex.Media.dll.config. The MCI part serves only the commands MCIPlayer sends: it reads the
 * length of a WAV file from its header and moves the position on by the clock times the speed
 * while playing, but plays no sound and sends no notify message. The hotkey part keeps the table
 * of registrations; no key press reaches it, so no hotkey message is sent. */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_INVALID_DEVICE_NAME 263
#define MCIERR_FILE_NOT_FOUND 275
#define MCIERR_DUPLICATE_ALIAS 289
#define MCIERR_INVALID_FILE 296
#define MCIERR_MISSING_PARAMETER 273
#define ERROR_HOTKEY_ALREADY_REGISTERED 0x581
#define ERROR_HOTKEY_NOT_REGISTERED 0x58B
#define MAX_DEVICES 64
#define MAX_HOTKEYS 256

typedef struct {
    char alias[128];
    int id;
    long length, position, speed;
    int playing;
    double since;
} Device;

static Device devices[MAX_DEVICES];
static int device_count, last_id;

static double now_ms(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1000.0 + t.tv_nsec / 1e6;
}

static Device *find_device(const char *alias)
{
    for (int i = 0; i < device_count; i++)
        if (strcmp(devices[i].alias, alias) == 0)
            return &devices[i];
    return NULL;
}

/* Brings the position up to the clock while playing; playback stops at the length. */
static void advance(Device *d)
{
    if (!d->playing)
        return;
    double t = now_ms();
    d->position += (long)((t - d->since) * d->speed / 1000);
    d->since = t;
    if (d->position >= d->length) {
        d->position = d->length;
        d->playing = 0;
    }
}

static uint32_t le32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

/* The length in milliseconds of a WAV file, from the byte rate of its fmt chunk and the size of
 * its data chunk; -1 for a file that is not WAV. */
static long wav_length(FILE *f)
{
    unsigned char h[12], c[8], fmt[16];
    uint32_t byte_rate = 0;
    if (fread(h, 1, 12, f) != 12 || memcmp(h, "RIFF", 4) || memcmp(h + 8, "WAVE", 4))
        return -1;
    while (fread(c, 1, 8, f) == 8) {
        uint32_t size = le32(c + 4);
        if (memcmp(c, "fmt ", 4) == 0 && size >= 16) {
            if (fread(fmt, 1, 16, f) != 16)
                return -1;
            byte_rate = le32(fmt + 8);
            size -= 16;
        } else if (memcmp(c, "data", 4) == 0) {
            return byte_rate ? (long)(size * 1000.0 / byte_rate) : -1;
        }
        if (fseek(f, size + (size & 1), SEEK_CUR))
            return -1;
    }
    return -1;
}

static int open_device(const char *path, const char *alias)
{
    if (find_device(alias))
        return MCIERR_DUPLICATE_ALIAS;
    if (device_count == MAX_DEVICES)
        return MCIERR_UNRECOGNIZED_COMMAND;
    FILE *f = fopen(path, "rb");
    if (!f)
        return MCIERR_FILE_NOT_FOUND;
    long length = wav_length(f);
    fclose(f);
    if (length < 0)
        return MCIERR_INVALID_FILE;
    Device *d = &devices[device_count++];
    memset(d, 0, sizeof *d);
    snprintf(d->alias, sizeof d->alias, "%s", alias);
    d->id = ++last_id;
    d->length = length;
    d->speed = 1000;
    return 0;
}

/* The id of an open device, as its notify messages carry it; 0 for no such device. */
int mciGetDeviceID(const char *alias)
{
    Device *d = find_device(alias);
    return d ? d->id : 0;
}

static int answer(char *buffer, int size, long value)
{
    if (buffer && size > 0)
        snprintf(buffer, size, "%ld", value);
    return 0;
}

int mciSendString(const char *command, char *buffer, int size, void *callback)
{
    char verb[16], alias[128], rest[64] = "", side[8];
    long n;
    (void)callback;
    if (buffer && size > 0)
        buffer[0] = 0;
    if (strncmp(command, "open \"", 6) == 0) {
        const char *end = strchr(command + 6, '"');
        char path[4096];
        if (!end || (size_t)(end - command - 6) >= sizeof path || sscanf(end + 1, " alias %127s", alias) != 1)
            return MCIERR_MISSING_PARAMETER;
        memcpy(path, command + 6, end - command - 6);
        path[end - command - 6] = 0;
        return open_device(path, alias);
    }
    if (sscanf(command, "%15s %127s %63[^\n]", verb, alias, rest) < 2)
        return MCIERR_UNRECOGNIZED_COMMAND;
    Device *d = find_device(alias);
    if (!d)
        return MCIERR_INVALID_DEVICE_NAME;
    advance(d);
    if (strcmp(verb, "close") == 0) {
        *d = devices[--device_count];
    } else if (strcmp(verb, "play") == 0) {
        d->playing = d->position < d->length;
        d->since = now_ms();
    } else if (strcmp(verb, "pause") == 0 || strcmp(verb, "stop") == 0) {
        d->playing = 0;
    } else if (strcmp(verb, "seek") == 0) {
        if (strcmp(rest, "to start") == 0)
            n = 0;
        else if (sscanf(rest, "to %ld", &n) != 1)
            return MCIERR_MISSING_PARAMETER;
        d->position = n < 0 ? 0 : n > d->length ? d->length : n;
        d->playing = 0;
    } else if (strcmp(verb, "set") == 0 && sscanf(rest, "speed %ld", &n) == 1) {
        d->speed = n;
    } else if (strcmp(verb, "status") == 0 && strcmp(rest, "length") == 0) {
        return answer(buffer, size, d->length);
    } else if (strcmp(verb, "status") == 0 && strcmp(rest, "position") == 0) {
        return answer(buffer, size, d->position);
    } else if (strcmp(verb, "setaudio") == 0 && sscanf(rest, "%7s volume to %ld", side, &n) == 2
               && (strcmp(side, "left") == 0 || strcmp(side, "right") == 0)) {
        /* No sound is played, so the volume goes nowhere. */
    } else {
        return MCIERR_UNRECOGNIZED_COMMAND;
    }
    return 0;
}

/* A Linux path has no short form. */
int GetShortPathName(const char *longPath, char *shortPath, int size)
{
    int length = (int)strlen(longPath);
    if (shortPath && size > length)
        memcpy(shortPath, longPath, length + 1);
    return length;
}

/* A thread's state before its first call: ES_CONTINUOUS alone. */
static uint32_t execution_state = 0x80000000u;

uint32_t SetThreadExecutionState(uint32_t flags)
{
    uint32_t previous = execution_state;
    execution_state = flags;
    return previous;
}

typedef struct {
    void *window;
    int id;
    unsigned modifiers, key;
} HotKey;

static HotKey hotkeys[MAX_HOTKEYS];
static int hotkey_count;

int RegisterHotKey(void *window, int id, unsigned modifiers, unsigned key)
{
    for (int i = 0; i < hotkey_count; i++)
        if (hotkeys[i].modifiers == modifiers && hotkeys[i].key == key) {
            errno = ERROR_HOTKEY_ALREADY_REGISTERED;
            return 0;
        }
    if (hotkey_count == MAX_HOTKEYS) {
        errno = ENOMEM;
        return 0;
    }
    hotkeys[hotkey_count++] = (HotKey){window, id, modifiers, key};
    return 1;
}

int UnregisterHotKey(void *window, int id)
{
    for (int i = 0; i < hotkey_count; i++)
        if (hotkeys[i].window == window && hotkeys[i].id == id) {
            hotkeys[i] = hotkeys[--hotkey_count];
            return 1;
        }
    errno = ERROR_HOTKEY_NOT_REGISTERED;
    return 0;
}
