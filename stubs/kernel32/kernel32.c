/*
 * Stand-in for the Windows kernel32 calls the Claymore plug-in makes, so that its
 * [DllImport("kernel32.dll")] resolves on Linux. Built with gcc by the test project
 * into its output folder as kernel32.dll (tests/Claymore.Tests/Claymore.Tests.csproj).
 *
 * LoadLibrary / GetProcAddress / FreeLibrary load a library as Windows does (dlopen): a bare
 * name is looked up beside the application (this library's folder) first. OutputDebugString
 * writes to stderr.
 *
 * GetPrivateProfileString / WritePrivateProfileString do what Windows does: they read
 * and write INI files ("[section]" lines, "key=value" lines, names matched without regard
 * to case); a '\' in a path is a folder separator; the default comes back when the file,
 * the section or the key is missing. The strings come as UTF-16 (CharSet.Unicode); the
 * file is kept as UTF-8.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef uint16_t WCHAR;

/* UTF-16 to a new UTF-8 string; NULL stays NULL. */
static char *to_utf8(const WCHAR *w)
{
    if (w == NULL)
        return NULL;
    size_t n = 0;
    while (w[n])
        n++;
    char *s = malloc(n * 3 + 1), *p = s;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | (c >> 6));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | (c >> 12));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | (c >> 18));
            *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return s;
}

/* UTF-8 into a UTF-16 buffer of size units, always ended; returns the units written. */
static int to_utf16(const char *s, WCHAR *out, int size)
{
    int n = 0;
    const unsigned char *p = (const unsigned char *)s;
    if (size <= 0)
        return 0;
    while (*p) {
        uint32_t c = *p++;
        if (c >= 0xF0) {
            c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        } else if (c >= 0xE0) {
            c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
            p += 2;
        } else if (c >= 0xC0) {
            c = ((c & 0x1F) << 6) | (p[0] & 0x3F);
            p += 1;
        }
        int units = c >= 0x10000 ? 2 : 1;
        if (n + units > size - 1)
            break;
        if (units == 2) {
            c -= 0x10000;
            out[n++] = (WCHAR)(0xD800 + (c >> 10));
            out[n++] = (WCHAR)(0xDC00 + (c & 0x3FF));
        } else {
            out[n++] = (WCHAR)c;
        }
    }
    out[n] = 0;
    return n;
}

/* A path with '\' as folder separator made one with '/', in place. */
static char *slashes(char *s)
{
    for (char *p = s; p && *p; p++)
        if (*p == '\\')
            *p = '/';
    return s;
}

static char *to_path(const WCHAR *w)
{
    return slashes(to_utf8(w));
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* The file's lines, without their line ends; NULL when the file cannot be read. */
static char **read_lines(const char *path, int *count)
{
    FILE *f = fopen(path, "rb");
    if (f == NULL)
        return NULL;
    char **lines = NULL, buf[4096];
    int n = 0;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        lines = realloc(lines, sizeof(char *) * (n + 1));
        lines[n++] = strdup(buf);
    }
    fclose(f);
    *count = n;
    return lines ? lines : calloc(1, sizeof(char *));
}

static void free_lines(char **lines, int n)
{
    for (int i = 0; i < n; i++)
        free(lines[i]);
    free(lines);
}

/* Is this line "[section]"? */
static int is_section(const char *line, const char *section)
{
    char *copy = strdup(line), *t = trim(copy);
    int result = 0;
    if (*t == '[') {
        char *end = strchr(t, ']');
        if (end) {
            *end = 0;
            result = section == NULL || strcasecmp(trim(t + 1), section) == 0;
        }
    }
    free(copy);
    return result;
}

/* Is this line "key=..."? Then *value points to its value in the line. */
static int is_key(char *line, const char *key, char **value)
{
    char *eq = strchr(line, '=');
    if (eq == NULL || *trim(line) == '[' || *trim(line) == ';')
        return 0;
    char *name = strndup(line, (size_t)(eq - line));
    int result = strcasecmp(trim(name), key) == 0;
    free(name);
    if (result && value)
        *value = eq + 1;
    return result;
}

int GetPrivateProfileString(const WCHAR *section, const WCHAR *key, const WCHAR *def, WCHAR *retVal, int size, const WCHAR *filePath)
{
    char *path = to_path(filePath), *sec = to_utf8(section), *k = to_utf8(key), *d = to_utf8(def);
    char *found = NULL;
    int n = 0;
    char **lines = read_lines(path, &n);
    for (int i = 0, in = 0; lines && sec && k && i < n && found == NULL; i++) {
        char *value;
        if (is_section(lines[i], NULL))
            in = is_section(lines[i], sec);
        else if (in && is_key(lines[i], k, &value))
            found = strdup(trim(value));
    }
    if (found) {
        size_t len = strlen(found);
        if (len >= 2 && (found[0] == '"' || found[0] == '\'') && found[len - 1] == found[0]) {
            found[len - 1] = 0;
            memmove(found, found + 1, len - 1);
        }
    }
    int result = to_utf16(found ? found : (d ? trim(d) : ""), retVal, size);
    free(found);
    if (lines)
        free_lines(lines, n);
    free(path);
    free(sec);
    free(k);
    free(d);
    return result;
}

int WritePrivateProfileString(const WCHAR *section, const WCHAR *key, const WCHAR *val, const WCHAR *filePath)
{
    char *path = to_path(filePath), *sec = to_utf8(section), *k = to_utf8(key), *v = to_utf8(val);
    int n = 0, result = 0;
    char **lines = read_lines(path, &n);
    if (lines == NULL)
        lines = calloc(1, sizeof(char *));
    int start = -1, end = n, at = -1;
    for (int i = 0; sec && i < n; i++) {
        if (is_section(lines[i], NULL)) {
            if (start >= 0) {
                end = i;
                break;
            }
            if (is_section(lines[i], sec))
                start = i;
        } else if (start >= 0 && k && is_key(lines[i], k, NULL)) {
            at = i;
        }
    }
    FILE *f = sec ? fopen(path, "wb") : NULL;
    if (f) {
        int last = end;     /* the section's content ends after its last line that is not blank */
        while (start >= 0 && last - 1 > start && *trim(lines[last - 1]) == 0)
            last--;
        for (int i = 0; i < n; i++) {
            int inside = start >= 0 && i >= start && i < end;
            if (inside && k == NULL)
                continue;                   /* the whole section goes */
            if (i == at) {
                if (v)
                    fprintf(f, "%s=%s\r\n", k, v);
            } else {
                fprintf(f, "%s\r\n", lines[i]);
            }
            if (i == last - 1 && at < 0 && k && v)
                fprintf(f, "%s=%s\r\n", k, v);
        }
        if (start < 0 && k && v)
            fprintf(f, "[%s]\r\n%s=%s\r\n", sec, k, v);
        fclose(f);
        result = 1;
    }
    free_lines(lines, n);
    free(path);
    free(sec);
    free(k);
    free(v);
    return result;
}

void *LoadLibrary(const char *dllToLoad)
{
    void *handle = NULL;
    Dl_info self;
    if (dllToLoad == NULL)
        return NULL;
    if (strchr(dllToLoad, '/') == NULL && strchr(dllToLoad, '\\') == NULL && dladdr((void *)LoadLibrary, &self) && self.dli_fname) {
        char path[4096];
        const char *slash = strrchr(self.dli_fname, '/');
        int dir = slash ? (int)(slash - self.dli_fname) + 1 : 0;
        snprintf(path, sizeof path, "%.*s%s", dir, self.dli_fname, dllToLoad);
        handle = dlopen(path, RTLD_NOW | RTLD_NODELETE);
    }
    if (handle == NULL) {
        char *path = slashes(strdup(dllToLoad));
        handle = dlopen(path, RTLD_NOW | RTLD_NODELETE);
        free(path);
    }
    return handle;
}

void *GetProcAddress(void *hModule, const char *procedureName)
{
    return hModule ? dlsym(hModule, procedureName) : NULL;
}

int FreeLibrary(void *hModule)
{
    return hModule ? dlclose(hModule) == 0 : 0;
}

void OutputDebugString(const char *message)
{
    fprintf(stderr, "%s\n", message ? message : "");
}
