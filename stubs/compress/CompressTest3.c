/* Stand-in for CompressTest3.dll, the native DVD shrink library of the DVD shrink add-on (Compress.cs).
 * Built with cc as a shared library named CompressTest3.dll into the program's output folder.
 * Shrink copies the source DVD folder into the destination folder (no re-encoding) and reports progress. */
#include <dirent.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

static volatile int progress;
static volatile int cancelled;
static char workdir[4096];
static int vts_size, keep_size;

static void unix_path(char *dst, const char *src, size_t n)
{
    size_t i;
    for (i = 0; src[i] && i + 1 < n; i++) dst[i] = src[i] == '\\' ? '/' : src[i];
    dst[i] = 0;
}

static void make_dirs(const char *path)
{
    char tmp[4096];
    char *p;
    snprintf(tmp, sizeof tmp, "%s", path);
    for (p = tmp + 1; *p; p++)
        if (*p == '/') { *p = 0; mkdir(tmp, 0777); *p = '/'; }
    mkdir(tmp, 0777);
}

static int count_files(const char *dir)
{
    DIR *d = opendir(dir);
    struct dirent *e;
    int n = 0;
    if (!d) return 0;
    while ((e = readdir(d)) != NULL)
    {
        char path[4096];
        struct stat st;
        if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        if (stat(path, &st) == 0) n += S_ISDIR(st.st_mode) ? count_files(path) : 1;
    }
    closedir(d);
    return n;
}

static void copy_dir(const char *src, const char *dest, int total, int *done)
{
    DIR *d = opendir(src);
    struct dirent *e;
    if (!d) return;
    make_dirs(dest);
    while (!cancelled && (e = readdir(d)) != NULL)
    {
        char from[4096], to[4096];
        struct stat st;
        if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
        snprintf(from, sizeof from, "%s/%s", src, e->d_name);
        snprintf(to, sizeof to, "%s/%s", dest, e->d_name);
        if (stat(from, &st) != 0) continue;
        if (S_ISDIR(st.st_mode)) { copy_dir(from, to, total, done); continue; }
        FILE *in = fopen(from, "rb"), *out = fopen(to, "wb");
        char buf[65536];
        size_t r;
        while (in && out && (r = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, r, out);
        if (in) fclose(in);
        if (out) fclose(out);
        (*done)++;
        progress = total ? *done * 100 / total : 100;
    }
    closedir(d);
}

void Setup(int keyframes, const char *dir)
{
    unix_path(workdir, dir ? dir : "", sizeof workdir);
    progress = 0;
    cancelled = 0;
}

void SetVtsSize(int size, int keepsize)
{
    vts_size = size;
    keep_size = keepsize;
}

void Shrink(const char *src, const char *dest)
{
    char s[4096], d[4096];
    int done = 0;
    unix_path(s, src, sizeof s);
    unix_path(d, dest, sizeof d);
    progress = 0;
    copy_dir(s, d, count_files(s), &done);
    progress = 100;
}

int GetProgress(void)
{
    return progress;
}

void CancelShrink(void)
{
    cancelled = 1;
}
