/*
 * Stand-in for the Windows calls of PrinoVex's NetApi32 and Impersonator classes (netapi32
 * NetShareAdd / NetShareDel, advapi32 LogonUserW, kernel32 CloseHandle), mapped onto this library
 * by <dllmap> in the program's config. Windows computer HOST is the folder /HOST, its drive C: is
 * /HOST/C and its share S is /HOST/S: adding a share makes that a link to the shared folder,
 * deleting it removes the link. LogonUserW hands back the current user's id, which Mono's
 * WindowsIdentity takes as a token. Strings come as UTF-16, as on Windows.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef uint16_t WCHAR;

typedef struct {
    WCHAR *netname;
    uint32_t type;
    WCHAR *remark;
    uint32_t permissions;
    uint32_t max_uses;
    uint32_t current_uses;
    WCHAR *path;
    WCHAR *passwd;
} SHARE_INFO_2;

#define NERR_Success 0
#define ERROR_BAD_NETPATH 53
#define ERROR_INVALID_LEVEL 124
#define NERR_UnknownDevDir 2116
#define NERR_DuplicateShare 2118
#define NERR_NetNameNotFound 2310

/* UTF-16 to UTF-8, characters of the basic plane only. */
static void to_utf8(const WCHAR *in, char *out, size_t size)
{
    size_t n = 0;
    for (; in && *in && n + 4 < size; in++) {
        WCHAR c = *in;
        if (c < 0x80) {
            out[n++] = (char)c;
        } else if (c < 0x800) {
            out[n++] = (char)(0xC0 | (c >> 6));
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[n++] = (char)(0xE0 | (c >> 12));
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
}

/* "\\HOST" or "HOST" gives "/HOST". */
static int host_folder(const WCHAR *server, char *out, size_t size)
{
    char name[256];
    struct stat st;
    to_utf8(server, name, sizeof name);
    snprintf(out, size, "/%s", name + strspn(name, "\\"));
    return stat(out, &st) == 0 && S_ISDIR(st.st_mode);
}

int NetShareAdd(const WCHAR *servername, uint32_t level, const SHARE_INFO_2 *buf, uint32_t *parm_err)
{
    char host[300], name[256], path[1024], link[1600], target[1600];
    struct stat st;
    if (parm_err)
        *parm_err = 0;
    if (level != 2)
        return ERROR_INVALID_LEVEL;
    if (!host_folder(servername, host, sizeof host))
        return ERROR_BAD_NETPATH;
    to_utf8(buf->netname, name, sizeof name);
    to_utf8(buf->path, path, sizeof path);
    /* "C:\Mail\" on the computer is /HOST/C/Mail/ here. */
    if (strlen(path) < 2 || path[1] != ':')
        return NERR_UnknownDevDir;
    for (char *p = path; *p; p++)
        if (*p == '\\')
            *p = '/';
    snprintf(target, sizeof target, "%s/%c%s", host, path[0] & ~0x20, path + 2);
    if (stat(target, &st) != 0 || !S_ISDIR(st.st_mode))
        return NERR_UnknownDevDir;
    snprintf(link, sizeof link, "%s/%s", host, name);
    if (lstat(link, &st) == 0)
        return NERR_DuplicateShare;
    return symlink(target, link) == 0 ? NERR_Success : NERR_UnknownDevDir;
}

int NetShareDel(const WCHAR *servername, const WCHAR *netname, uint32_t reserved)
{
    char host[300], name[256], link[600];
    struct stat st;
    if (!host_folder(servername, host, sizeof host))
        return ERROR_BAD_NETPATH;
    to_utf8(netname, name, sizeof name);
    snprintf(link, sizeof link, "%s/%s", host, name);
    if (lstat(link, &st) != 0 || !S_ISLNK(st.st_mode))
        return NERR_NetNameNotFound;
    return unlink(link) == 0 ? NERR_Success : NERR_NetNameNotFound;
}

int LogonUserW(const WCHAR *user, const WCHAR *domain, const WCHAR *password, uint32_t type, uint32_t provider, intptr_t *token)
{
    *token = (intptr_t)getuid();
    return 1;
}

int CloseHandle(intptr_t handle)
{
    return 1;
}
