/*
 * Stand-in for the native Windows library BelriMex360WrapperLib.dll (the
 * dewarping renderer for 360-degree GrandEye cameras), for running DaldeLix
 * under Mono on Linux.
 *
 * Imported and called only in src/UI/GrandEyeVideoObject.cs (constructor,
 * Disconnect, mouse handlers, Update360Image).
 *
 * It dewarps and draws nothing. InitDrawing returns a pointer to a small
 * malloc'ed struct so the caller's non-zero checks pass and its whole path
 * runs; Destroy frees it. All other functions accept any handle, including
 * NULL (the mouse move/leave/wheel handlers do not check it), and do nothing;
 * UpdateFrame returns 0 (false: nothing drawn).
 *
 * Marshalling: C# bool is a 4-byte int, int[] and byte[] arrive as pointers,
 * float as float. StdCall = Cdecl on x86_64 Linux.
 */
#include <stdlib.h>

#define EXPORT __attribute__((visibility("default")))

typedef struct {
    int magic;        /* 0x33363057 while the handle is live */
    int viewports;    /* number of attached viewports (recorded, unused) */
} Client;

EXPORT void *BelriMex360WrapperLib_InitDrawing(void)
{
    Client *c = calloc(1, sizeof *c);
    if (c) c->magic = 0x33363057;
    return c;
}

EXPORT void BelriMex360WrapperLib_Destroy(void *h)
{
    Client *c = h;
    if (c) { c->magic = 0; free(c); }
}

EXPORT void BelriMex360WrapperLib_DetachViewPorts(void *h)
{
    Client *c = h;
    if (c) c->viewports = 0;
}

EXPORT void BelriMex360WrapperLib_AttachViewPorts(void *h, const int *windowHandles, int nViewports)
{
    Client *c = h;
    if (c) c->viewports = nViewports;
}

EXPORT void BelriMex360WrapperLib_LMBChanged(void *h, int viewport, int state, int x, int y) { }
EXPORT void BelriMex360WrapperLib_RMBChanged(void *h, int viewport, int state, int x, int y) { }
EXPORT void BelriMex360WrapperLib_MouseMove(void *h, int viewport, int x, int y) { }
EXPORT void BelriMex360WrapperLib_MouseFocusChanged(void *h, int viewport, int state) { }
EXPORT void BelriMex360WrapperLib_MouseWheelScroll(void *h, int viewport, int change) { }
EXPORT void BelriMex360WrapperLib_AbsolutePTZ(void *h, int viewport, int pan, int tilt, int zoom) { }
EXPORT void BelriMex360WrapperLib_SetViewType(void *h, int viewType) { }
EXPORT void BelriMex360WrapperLib_SetBrightness(void *h, float brightness) { }
EXPORT void BelriMex360WrapperLib_SetContrast(void *h, float contrast) { }
EXPORT void BelriMex360WrapperLib_SetSaturation(void *h, float saturation) { }

EXPORT int BelriMex360WrapperLib_UpdateFrame(void *h, const unsigned char *data, int frameSize,
                                             int frameType, int width, int height)
{ return 0; }
