/*
 * lcnative: a stand-in for the host's native libraries, the C runtime and the Windows calls that
 * SceneConvertServer reaches through DllImport (KERNEL32.dll is mapped here by App.config). It is
 * not the host: it holds only the functions that the program's jobs call. The start-up, teardown
 * and modeller calls only let the program run; the one file reader (".txt" scene files, each
 * non-empty line one object) and the scene writer do their work for real. Paths arrive as UTF-16.
 */
#define _GNU_SOURCE
#include <limits.h>
#include <stdbool.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t char16;

/* ---- Memory: the program's operator new and sized delete. ---- */

void *new(uint64_t size)
{
    return malloc(size ? size : 1);
}

void delete(void *block, uint64_t size)
{
    (void)size;
    free(block);
}

/* ---- Windows calls. ---- */

/* Pointers are encoded by a per-process value, so an encoded pointer is not a usable address. */
static uintptr_t pointer_cookie(void)
{
    static uintptr_t cookie;
    if (cookie == 0)
        cookie = ((uintptr_t)&cookie >> 4) | 1;
    return cookie;
}

void *EncodePointer(void *pointer)
{
    return (void *)((uintptr_t)pointer ^ pointer_cookie());
}

void *DecodePointer(void *pointer)
{
    return (void *)((uintptr_t)pointer ^ pointer_cookie());
}

static uint32_t error_mode;

uint32_t SetErrorMode(uint32_t mode)
{
    uint32_t previous = error_mode;
    error_mode = mode;
    return previous;
}

/* ---- C runtime: the exit clean-up that does not end the process flushes every stream. ---- */

void _cexit(void)
{
    fflush(NULL);
}

/* ---- Host libraries: start-up and teardown steps, error reporting set-up, the modeller. ---- */

#define HOST_STEP(n) \
    void NativeProc##n(void) {}
HOST_STEP(03) HOST_STEP(04) HOST_STEP(05) HOST_STEP(06) HOST_STEP(07) HOST_STEP(08)
HOST_STEP(10) HOST_STEP(11) HOST_STEP(12) HOST_STEP(13) HOST_STEP(14) HOST_STEP(15)
HOST_STEP(16) HOST_STEP(17) HOST_STEP(18) HOST_STEP(19) HOST_STEP(20) HOST_STEP(21)
HOST_STEP(22) HOST_STEP(23) HOST_STEP(26) HOST_STEP(27) HOST_STEP(28) HOST_STEP(29)

static struct
{
    void *reporter;
    int level;
    uint32_t flags;
    void *context[3];
} error_reporting;

void bwy(void *reporter, int level, uint32_t flags, void *a, void *b, void *c)
{
    error_reporting.reporter = reporter;
    error_reporting.level = level;
    error_reporting.flags = flags;
    error_reporting.context[0] = a;
    error_reporting.context[1] = b;
    error_reporting.context[2] = c;
}

/* The modeller interface is 8 bytes: a pointer to the one modeller. */
static bool modeller_running;

void *ModellerInterfaceConstruct(void *interface)
{
    modeller_running = true;
    *(bool **)interface = &modeller_running;
    return interface;
}

/* Stops the modeller; says whether it was running. */
bool ShutdownModeller(void *interface)
{
    (void)interface;
    bool was_running = modeller_running;
    modeller_running = false;
    return was_running;
}

/* ---- Text: UTF-16 in, UTF-8 out (a new string the caller frees). ---- */

static char *utf8_from_utf16(const char16 *text)
{
    size_t length = 0;
    while (text[length] != 0)
        length++;
    char *result = malloc(length * 3 + 1), *out = result;
    for (size_t i = 0; i < length; i++)
    {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80)
            *out++ = (char)c;
        else if (c < 0x800)
        {
            *out++ = (char)(0xC0 | c >> 6);
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *out++ = (char)(0xE0 | c >> 12);
            *out++ = (char)(0x80 | (c >> 6 & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *out++ = (char)(0xF0 | c >> 18);
            *out++ = (char)(0x80 | (c >> 12 & 0x3F));
            *out++ = (char)(0x80 | (c >> 6 & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = 0;
    return result;
}

/* A decimal number, with an optional minus sign; *whole says whether the whole text was one
   that fits in an int. */
int WideStringToInt(const char16 *text, int *whole)
{
    size_t i = text[0] == '-' ? 1 : 0;
    long long value = 0;
    size_t start = i;
    for (; text[i] >= '0' && text[i] <= '9' && value <= INT_MAX; i++)
        value = value * 10 + (text[i] - '0');
    *whole = i > start && text[i] == 0 && value <= INT_MAX;
    return (int)(start ? -value : value);
}

/* ---- Scenes: the one file reader, the state that owns a scene, the writer. ---- */

typedef struct
{
    size_t count;
    char **objects;
} Scene;

/* 8 bytes, as the program allocates it: the scene that the state owns. */
typedef struct
{
    Scene *scene;
} State;

/* The ".txt" reader; it remembers the file it was found for. */
typedef struct
{
    char *path;
} TextReader;

static TextReader text_reader;

TextReader *FindFilePlugin(const char16 *path, uint32_t flags)
{
    (void)flags;
    char *name = utf8_from_utf16(path);
    size_t length = strlen(name);
    if (length < 4 || strcasecmp(name + length - 4, ".txt") != 0)
    {
        free(name);
        return NULL;
    }
    free(text_reader.path);
    text_reader.path = name;
    return &text_reader;
}

State *StateConstruct(State *state)
{
    state->scene = NULL;
    return state;
}

void StateDestruct(State *state)
{
    Scene *scene = state->scene;
    if (scene == NULL)
        return;
    for (size_t i = 0; i < scene->count; i++)
        free(scene->objects[i]);
    free(scene->objects);
    free(scene);
    state->scene = NULL;
}

/* Reads the reader's file into a scene that the state owns: each non-empty line is one object.
   NULL when the file cannot be read. */
Scene *LoadSceneFromPlugin(TextReader *reader, State *state)
{
    FILE *file = fopen(reader->path, "r");
    if (file == NULL)
        return NULL;
    StateDestruct(state);
    Scene *scene = calloc(1, sizeof *scene);
    char *line = NULL;
    size_t capacity = 0;
    ssize_t length;
    while ((length = getline(&line, &capacity, file)) >= 0)
    {
        while (length > 0 && (line[length - 1] == '\n' || line[length - 1] == '\r'))
            line[--length] = 0;
        if (length == 0)
            continue;
        scene->objects = realloc(scene->objects, (scene->count + 1) * sizeof *scene->objects);
        scene->objects[scene->count++] = strdup(line);
    }
    free(line);
    fclose(file);
    state->scene = scene;
    return scene;
}

enum { SAVED, CANNOT_WRITE };

/* Writes the scene as text: the format, the source file, the object count, then the objects. */
int SaveScene(const char16 *output, const char16 *source, int mode, Scene *scene, void *navis,
              void *valid, void *progress)
{
    (void)mode, (void)navis, (void)valid, (void)progress;
    char *path = utf8_from_utf16(output);
    FILE *file = fopen(path, "w");
    free(path);
    if (file == NULL)
        return CANNOT_WRITE;
    char *name = utf8_from_utf16(source);
    fprintf(file, "format: text scene\nsource: %s\nobjects: %zu\n", name, scene->count);
    free(name);
    for (size_t i = 0; i < scene->count; i++)
        fprintf(file, "%s\n", scene->objects[i]);
    return fclose(file) == 0 ? SAVED : CANNOT_WRITE;
}

/* ---- The error log: standard error. ---- */

typedef struct
{
    char unused;
} ErrorLogStream;

ErrorLogStream GetErrorLogStream(void)
{
    ErrorLogStream stream = {0};
    return stream;
}

void ErrorLogWriteWide(const char16 *text)
{
    char *line = utf8_from_utf16(text);
    fputs(line, stderr);
    free(line);
}

void ErrorLogWriteInt(int value)
{
    fprintf(stderr, "%d", value);
}
