/*
 * Stand-in for the native Windows library VideoDecompressionWrapperLib.dll
 * (MPEG-4/H.264 decoder to RGB/BGR bitmaps), for running DaldeLix under Mono
 * on Linux.
 *
 * Imported in src/Utilities/Utilities.cs; called from src/UI/PlayerControl.cs
 * (GrandEye cell set-up, PaintCurrentFrame, SaveJpeg, SaveMultipleWindowJpeg,
 * Shutdown) and src/DaldeLix/frmPlayer.cs (UpdateFrame, FormClosing).
 *
 * It decodes nothing. The init functions return NULL ("no decoder"); every
 * other function accepts any handle, including NULL, and reports failure:
 * UpdateFrame returns 0 (false), so frmPlayer builds no bitmap;
 * GetWidthHeight sets 0 x 0 and returns false; GetBitmap/GetBitmapBGR write
 * nothing and return 0 bytes written; pointer results are NULL.
 *
 * Marshalling: C# bool is a 4-byte int, byte[] arrives as a pointer,
 * out int as int*, ANSI strings as char*. StdCall = Cdecl on x86_64 Linux.
 */
#include <stddef.h>

#define EXPORT __attribute__((visibility("default")))

EXPORT void *VideoDecompressionWrapperLib_InitUncompressEx(int cameraId, int width, int height,
                                                           int b24bit)
{ return NULL; }

/* Used by both the IntPtr overload (bool result) and the byte[] overload (int result). */
EXPORT int VideoDecompressionWrapperLib_UpdateFrame(void *h, const void *data, int frameSize,
                                                    int frameType, int isMMF)
{ return 0; }

EXPORT void *VideoDecompressionWrapperLib_UpdateUncompressFrame(void *h, void *data, int frameSize)
{ return NULL; }

EXPORT void *VideoDecompressionWrapperLib_InitDrawing(int cameraId, const unsigned char *data,
                                                      int frameSize, int width, int height,
                                                      int streamType, int b24bit)
{ return NULL; }

EXPORT void *VideoDecompressionWrapperLib_InitDrawingPtr(int cameraId, const void *data,
                                                         int frameSize, int width, int height,
                                                         int streamType, int b24bit)
{ return NULL; }

EXPORT unsigned int VideoDecompressionWrapperLib_GetBitmap(void *h, unsigned char *bitmap,
                                                           unsigned int bufferLength,
                                                           int width, int height)
{ return 0; }

EXPORT unsigned int VideoDecompressionWrapperLib_GetBitmapBGR(void *h, unsigned char *bitmap,
                                                              unsigned int bufferLength,
                                                              int width, int height)
{ return 0; }

EXPORT int VideoDecompressionWrapperLib_GetWidthHeight(void *h, int *width, int *height)
{
    if (width) *width = 0;
    if (height) *height = 0;
    return 0;
}

EXPORT void VideoDecompressionWrapperLib_Destroy(void *h)
{ }

EXPORT int VideoDecompressionWrapperLib_UpdateUncompressFrameMMF(void *h, void *data, int frameSize)
{ return 0; }

EXPORT int VideoDecompressionWrapperLib_SaveJpeg(void *h, const char *fileName,
                                                 const unsigned char *data, int frameSize,
                                                 int frameType)
{ return 0; }
