/*
 * Stand-in for the Windows shell's SHFileOperation (Shell32.dll) on machines without Windows.
 * Built by src/Quavaza.csproj into libShell32.so beside Quavaza.exe, where Mono finds it.
 * Only FO_DELETE is done: the path in pFrom (UTF-16, backslashes as separators) is moved into
 * the freedesktop trash ($XDG_DATA_HOME/Trash or ~/.local/share/Trash), as files/NAME with its
 * info/NAME.trashinfo. Returns 0 on success, non-zero on failure.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <errno.h>
#include <limits.h>
#include <fcntl.h>
#include <unistd.h>
#include <sys/stat.h>

#define FO_DELETE 3

typedef struct {
    void *hwnd;
    uint32_t wFunc;
    const uint16_t *pFrom;
    const uint16_t *pTo;
    uint16_t fFlags;
    int32_t fAnyOperationsAborted;
    void *hNameMappings;
    const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

/* UTF-16 to UTF-8, '\\' becoming '/'. */
static int to_utf8(const uint16_t *s, char *out, size_t size)
{
    size_t n = 0;
    while (*s) {
        uint32_t c = *s++;
        if (c >= 0xD800 && c < 0xDC00 && *s >= 0xDC00 && *s < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*s++ - 0xDC00);
        if (c == '\\') c = '/';
        if (n + 4 >= size) return -1;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | c >> 6; out[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[n++] = 0xE0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xF0 | c >> 18; out[n++] = 0x80 | (c >> 12 & 0x3F); out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
    return 0;
}

static int make_dir(const char *path)
{
    char buf[PATH_MAX];
    snprintf(buf, sizeof buf, "%s", path);
    for (char *p = buf + 1; *p; p++) {
        if (*p != '/') continue;
        *p = 0;
        if (mkdir(buf, 0700) != 0 && errno != EEXIST) return -1;
        *p = '/';
    }
    return mkdir(buf, 0700) != 0 && errno != EEXIST ? -1 : 0;
}

/* The trashinfo Path is a URI path: bytes other than unreserved ones and '/' are %XX. */
static void write_escaped(FILE *f, const char *s)
{
    for (; *s; s++) {
        unsigned char c = (unsigned char)*s;
        if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || strchr("/-._~", c))
            fputc(c, f);
        else
            fprintf(f, "%%%02X", c);
    }
}

static int trash(const char *path)
{
    char abs[PATH_MAX], trashdir[PATH_MAX], files[PATH_MAX], info[PATH_MAX];
    char dest[PATH_MAX + 16], infofile[PATH_MAX + 32];
    struct stat st;

    /* The folder part is made absolute; the last part is kept, so a link itself is trashed. */
    char dir[PATH_MAX];
    snprintf(dir, sizeof dir, "%s", path);
    size_t len = strlen(dir);
    while (len > 1 && dir[len - 1] == '/') dir[--len] = 0;
    char *slash = strrchr(dir, '/');
    const char *base = dir, *folder = ".";
    if (slash) {
        *slash = 0;
        base = slash + 1;
        folder = slash == dir ? "/" : dir;
    }
    if (realpath(folder, abs) == NULL) return 1;
    if (strcmp(abs, "/") == 0) abs[0] = 0;
    if (strlen(abs) + strlen(base) + 2 > sizeof abs) return 1;
    strcat(strcat(abs, "/"), base);
    if (lstat(abs, &st) != 0) return 1;
    const char *data = getenv("XDG_DATA_HOME");
    if (data && *data) snprintf(trashdir, sizeof trashdir, "%s/Trash", data);
    else if (getenv("HOME")) snprintf(trashdir, sizeof trashdir, "%s/.local/share/Trash", getenv("HOME"));
    else return 1;
    snprintf(files, sizeof files, "%s/files", trashdir);
    snprintf(info, sizeof info, "%s/info", trashdir);
    if (make_dir(files) != 0 || make_dir(info) != 0) return 1;

    const char *name = strrchr(abs, '/') + 1;
    /* The info file is created exclusively first; a name already taken gets ".2", ".3" ... */
    int fd = -1;
    for (int i = 1; fd < 0 && i < 10000; i++) {
        if (i == 1) snprintf(dest, sizeof dest, "%s/%s", files, name);
        else snprintf(dest, sizeof dest, "%s/%s.%d", files, name, i);
        snprintf(infofile, sizeof infofile, "%s/%s.trashinfo", info, strrchr(dest, '/') + 1);
        if (lstat(dest, &st) == 0) continue;
        fd = open(infofile, O_WRONLY | O_CREAT | O_EXCL, 0600);
        if (fd < 0 && errno != EEXIST) return 1;
    }
    if (fd < 0) return 1;

    FILE *f = fdopen(fd, "w");
    char date[32];
    time_t now = time(NULL);
    strftime(date, sizeof date, "%Y-%m-%dT%H:%M:%S", localtime(&now));
    fputs("[Trash Info]\nPath=", f);
    write_escaped(f, abs);
    fprintf(f, "\nDeletionDate=%s\n", date);
    fclose(f);

    if (rename(abs, dest) != 0) {
        unlink(infofile);
        return 1;
    }
    return 0;
}

int SHFileOperation(SHFILEOPSTRUCTW *op)
{
    char path[PATH_MAX];
    if (op == NULL || op->wFunc != FO_DELETE || op->pFrom == NULL) return 1;
    /* pFrom may hold several paths, each ended by a NUL; the list ends with an empty one. */
    for (const uint16_t *p = op->pFrom; *p; ) {
        if (to_utf8(p, path, sizeof path) != 0 || trash(path) != 0) {
            op->fAnyOperationsAborted = 1;
            return 1;
        }
        while (*p) p++;
        p++;
    }
    return 0;
}
