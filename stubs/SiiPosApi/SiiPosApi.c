/*
 * Stand-in for the printer driver API (SiiPosApi.dll), which is not to be had here.
 * Only the two calls the program reaches are written: GetPortNameListEx (#50) and
 * FreeArray (#51). The port list comes from ports.txt beside this library, one port a
 * line as "name<TAB>description", and is handed back as NUL-separated UTF-16 strings
 * that end with an empty one. The rest of the driver talks to printers and is not
 * stood in for.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef unsigned short char16;

/* Appends the UTF-8 text of line (up to len bytes) to out as UTF-16, returns the new count. */
static size_t append_utf16(char16 *out, size_t count, const unsigned char *line, size_t len)
{
    size_t i = 0;
    while (i < len) {
        unsigned int c = line[i];
        size_t extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (extra) {
            c &= 0x3F >> extra;
        }
        for (i++; extra > 0 && i < len; extra--, i++) {
            c = (c << 6) | (line[i] & 0x3F);
        }
        if (c >= 0x10000) {
            c -= 0x10000;
            out[count++] = (char16)(0xD800 + (c >> 10));
            c = 0xDC00 + (c & 0x3FF);
        }
        out[count++] = (char16)c;
    }
    return count;
}

/* Reads the port file that lies beside this library; NULL when there is none. */
static char *read_port_file(size_t *size)
{
    Dl_info info;
    char path[4096];
    if (!dladdr((void *)read_port_file, &info) || info.dli_fname == NULL) {
        return NULL;
    }
    const char *slash = strrchr(info.dli_fname, '/');
    size_t dir = slash ? (size_t)(slash - info.dli_fname + 1) : 0;
    snprintf(path, sizeof path, "%.*sports.txt", (int)dir, info.dli_fname);
    FILE *file = fopen(path, "rb");
    if (file == NULL) {
        return NULL;
    }
    fseek(file, 0, SEEK_END);
    long length = ftell(file);
    fseek(file, 0, SEEK_SET);
    char *text = malloc((size_t)length + 1);
    *size = fread(text, 1, (size_t)length, file);
    fclose(file);
    return text;
}

void *GetPortNameListEx(void)
{
    size_t size = 0;
    char *text = read_port_file(&size);
    /* Each byte gives at most one UTF-16 unit, plus one NUL a line and the closing one. */
    char16 *list = malloc((size + 2) * 2 * sizeof(char16));
    size_t count = 0;
    size_t start = 0;
    for (size_t i = 0; text != NULL && i <= size; i++) {
        if (i == size || text[i] == '\n') {
            size_t end = i;
            if (end > start && text[end - 1] == '\r') {
                end--;
            }
            if (end > start) {
                count = append_utf16(list, count, (const unsigned char *)text + start, end - start);
                list[count++] = 0;
            }
            start = i + 1;
        }
    }
    list[count] = 0;
    free(text);
    return list;
}

void *FreeArray(void *array)
{
    free(array);
    return NULL;
}
