/*
 * STAND-IN for Windows' shell32.dll SHGetFileInfo and user32.dll DestroyIcon, as GalreNor's
 * IconReader calls them (the icons of mail attachments). Built by the build into libshellstub.so
 * (see shellstub.targets); Mono reaches it through the <dllmap> entries of GalreNor.exe.config
 * for "Shell32.dll" and "User32.dll".
 *
 * On Mono, System.Drawing runs over libgdiplus, where an HICON is a GpBitmap*: Icon.FromHandle
 * clones it with GdipCreateBitmapFromHICON. So SHGetFileInfo hands back in hIcon a new blank
 * 32bpp ARGB libgdiplus bitmap, 16x16 for SHGFI_SMALLICON, else 32x32, and DestroyIcon disposes
 * it. Every file gets the same blank icon. GDI+ must already be started (System.Drawing starts it).
 * libgdiplus ships no headers: the flat-API functions used are declared here.
 */
#include <stdint.h>
#include <string.h>

typedef void GpImage;
typedef int GpStatus; /* 0 = Ok */

extern GpStatus GdipCreateBitmapFromScan0(int width, int height, int stride, int format,
                                          unsigned char *scan0, GpImage **bitmap);
extern GpStatus GdipDisposeImage(GpImage *image);

#define PixelFormat32bppARGB 0x0026200A
#define SHGFI_SMALLICON 0x1
#define SHGFI_ICON      0x100

/* The start of SHFILEINFO; szDisplayName and szTypeName follow and are left zeroed. */
typedef struct {
    void *hIcon;
    int iIcon;
    uint32_t dwAttributes;
} SHFILEINFO_HEAD;

__attribute__((visibility("default")))
uintptr_t SHGetFileInfo(const void *pszPath, uint32_t dwFileAttributes, void *psfi,
                        uint32_t cbFileInfo, uint32_t uFlags)
{
    GpImage *bitmap = NULL;
    int size = (uFlags & SHGFI_SMALLICON) ? 16 : 32;
    (void)pszPath;
    (void)dwFileAttributes;

    if (psfi == NULL || cbFileInfo < sizeof(SHFILEINFO_HEAD))
        return 0;
    memset(psfi, 0, cbFileInfo);
    if (!(uFlags & SHGFI_ICON))
        return 1;
    if (GdipCreateBitmapFromScan0(size, size, 0, PixelFormat32bppARGB, NULL, &bitmap) != 0 || bitmap == NULL)
        return 0;
    ((SHFILEINFO_HEAD *)psfi)->hIcon = bitmap;
    return 1;
}

__attribute__((visibility("default")))
int DestroyIcon(void *hIcon)
{
    if (hIcon == NULL)
        return 0;
    return GdipDisposeImage((GpImage *)hIcon) == 0 ? 1 : 0;
}
