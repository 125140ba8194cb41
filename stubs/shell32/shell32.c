/*
 * Stand-in for shell32.dll under Mono on Linux: only SHGetSpecialFolderPath, as ABox's
 * CBusInfoFile calls it. Mono loads this libshell32.so for [DllImport("shell32.dll")].
 * The declaration gives no CharSet, so the buffer arrives in Mono's Ansi form: UTF-8 char*.
 * CSIDL_COMMON_DOCUMENTS is answered with the folder named by the environment variable
 * SHELL32_COMMON_DOCUMENTS; any other folder, or no setting, returns false with an empty buffer.
 * fCreate is not acted on: the caller passes false.
 */
#include <stdlib.h>
#include <string.h>

#define CSIDL_COMMON_DOCUMENTS 0x002e
#define MAX_PATH 260

int SHGetSpecialFolderPath(void *hwndOwner, char *lpszPath, int nFolder, int fCreate)
{
    const char *folder = nFolder == CSIDL_COMMON_DOCUMENTS ? getenv("SHELL32_COMMON_DOCUMENTS") : NULL;
    lpszPath[0] = '\0';
    if (folder == NULL || strlen(folder) >= MAX_PATH)
        return 0;
    strcpy(lpszPath, folder);
    return 1;
}
