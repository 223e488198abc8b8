/*
 * Stand-in for Windows' shell32, a host program that is not here: the three functions that
 * tvShell32Access calls, for Mono, which loads this library for "shell32.dll". It gives a file's
 * display name but no icon, answers ShellExecute without opening anything, and names this
 * machine's folders for common application data and programs.
 */
#include <stdint.h>
#include <string.h>
#include <unistd.h>

typedef struct
{
    void *hIcon;
    int iIcon;
    uint32_t dwAttributes;
    char szDisplayName[260];
    char szTypeName[80];
} SHFILEINFO;

intptr_t SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO *info, uint32_t size, uint32_t flags)
{
    const char *name = path;
    const char *p;

    for (p = path; *p; p++)
        if (*p == '/' || *p == '\\')
            name = p + 1;
    info->hIcon = NULL;
    strncpy(info->szDisplayName, name, sizeof(info->szDisplayName) - 1);
    info->szDisplayName[sizeof(info->szDisplayName) - 1] = 0;
    return 1;
}

intptr_t ShellExecute(void *handle, const char *operation, const char *file, const char *parameters,
                      const char *directory, int cmdShow)
{
    /* Above 32 is success; 2 is ERROR_FILE_NOT_FOUND. */
    return access(file, F_OK) == 0 ? 42 : 2;
}

int SHGetSpecialFolderPath(void *owner, char *path, int folder, int create)
{
    const char *found = folder == 0x23 ? "/usr/share" : folder == 0x26 ? "/opt" : NULL;

    if (!found)
        return 0;
    strcpy(path, found);
    return 1;
}
