/*
 * Stand-in for the native Windows library MP4WrapperLib.dll (MPEG-4/H.264 frame
 * decoder and renderer), for running DaldeLix under Mono on Linux.
 *
 * Imported in src/Utilities/Utilities.cs; called from src/UI/PlayerControl.cs
 * (SetVideoFile/cell set-up, PaintCurrentFrame, RefreshVideoWindow, SaveJpeg,
 * SaveMultipleWindowJpeg, DisplayFrameSize, DisplayMotionActivity, Shutdown).
 *
 * It decodes nothing and draws nothing. Every function accepts any handle,
 * including NULL (an MJPEG recording never creates a client, yet
 * RefreshVideoWindow still calls KeepAspectRatio and RefreshWindowEx with a
 * zero handle). The init functions return NULL ("no client"), so callers skip
 * the guarded per-client calls and never call Destroy; boolean functions
 * return 0 (false), pointer functions return NULL, size outputs are set to 0.
 *
 * Marshalling: C# bool is a 4-byte int, RECT is passed by value (4 ints),
 * byte[] / IntPtr[] / int[] arrive as pointers, ANSI strings as char*.
 * StdCall and Cdecl are the same on x86_64 Linux.
 */
#include <stdint.h>
#include <stddef.h>

#define EXPORT __attribute__((visibility("default")))

typedef struct { int left, top, right, bottom; } RECT;

EXPORT void *MP4WrapperLib_InitDrawing(int method, void *hwndParent, int streamType, RECT rc,
                                       void *data, int frameSize, int width, int height)
{ return NULL; }

EXPORT void *MP4WrapperLib_InitDrawingEx(int method, void *hwndParent, int streamType, RECT rc,
                                         void *data, int frameSize, int width, int height,
                                         int keepAspectRatio, int rotateType)
{ return NULL; }

/* Used by both the byte[] and the IntPtr overload. */
EXPORT int MP4WrapperLib_UpdateFrame(void *h, const void *data, int frameSize, int frameType)
{ return 0; }

EXPORT int MP4WrapperLib_UpdateVideoFrame(void *h, const void *data)
{ return 0; }

EXPORT int MP4WrapperLib_UpdateFrameEx(void *h, const unsigned char *data, int frameSize,
                                       int frameType, const char *datetime)
{ return 0; }

EXPORT int MP4WrapperLib_UpdateFrameAndMotion(void *h, const unsigned char *data, int frameSize,
                                              int frameType, const unsigned char *motion,
                                              int motionSize, int record)
{ return 0; }

EXPORT int MP4WrapperLib_UpdateFrameAndMotionEx(void *h, const unsigned char *data, int frameSize,
                                                int frameType, const unsigned char *motion,
                                                int motionSize, int record, const char *datetime)
{ return 0; }

EXPORT int MP4WrapperLib_RefreshWindow(void *h, void *hwndParent, RECT rc)
{ return 0; }

EXPORT int MP4WrapperLib_RefreshWindowEx(void *h, void *hwndParent, RECT rc, int erase)
{ return 0; }

EXPORT int MP4WrapperLib_UpdateUncompressFrame(void *h, void *data)
{ return 0; }

EXPORT void *MP4WrapperLib_DisplayDateTime(void *h, int enable)
{ return NULL; }

EXPORT void *MP4WrapperLib_DisplayDateTimeEx(void *h, int enable, const char *fontColor)
{ return NULL; }

EXPORT void *MP4WrapperLib_DisplayCaption(void *h, int enable, const char *caption)
{ return NULL; }

EXPORT void *MP4WrapperLib_DisplayCaptionEx(void *h, int enable, const char *caption,
                                            const char *fontColor)
{ return NULL; }

EXPORT void *MP4WrapperLib_DisplayFrameSize(void *h, int enable)
{ return NULL; }

EXPORT void *MP4WrapperLib_DisplayFrameSizeEx(void *h, int enable, const char *fontColor)
{ return NULL; }

EXPORT int MP4WrapperLib_SaveJpeg(void *h, const char *fileName, const unsigned char *data,
                                  int frameSize, int frameType)
{ return 0; }

EXPORT int MP4WrapperLib_SaveJpegNoResize(void *h, const char *fileName, const unsigned char *data,
                                          int frameSize, int frameType)
{ return 0; }

EXPORT int MP4WrapperLib_SaveJpegEx(void *h, const char *fileName, void **data, int *sizes,
                                    int count)
{ return 0; }

EXPORT int MP4WrapperLib_SaveJpegTimeStamp(void *h, const char *fileName, const unsigned char *data,
                                           int frameSize, int frameType, int timeStamp)
{ return 0; }

EXPORT int MP4WrapperLib_SaveJpegExTimeStamp(void *h, const char *fileName, void **data, int *sizes,
                                             int count, int timeStamp)
{ return 0; }

EXPORT int MP4WrapperLib_SaveJpegNoResizeTimeStamp(void *h, const char *fileName,
                                                   const unsigned char *data, int frameSize,
                                                   int frameType, int timeStamp)
{ return 0; }

EXPORT void *MP4WrapperLib_DisplaySmartSearchBoxes(void *h, int enable, const unsigned char *boxes,
                                                   int size)
{ return NULL; }

EXPORT void *MP4WrapperLib_DisplayMotionActivity(void *h, int enable)
{ return NULL; }

EXPORT void *MP4WrapperLib_DisplayRecordingActivity(void *h, int enable)
{ return NULL; }

EXPORT void MP4WrapperLib_Destroy(void *h)
{ }

EXPORT void MP4WrapperLib_GetFrameResolution(void *h, int *width, int *height)
{
    if (width) *width = 0;
    if (height) *height = 0;
}

EXPORT void MP4WrapperLib_ReadFrameSize(const unsigned char *data, int frameSize, int streamType,
                                        uint64_t *width, uint64_t *height)
{
    if (width) *width = 0;
    if (height) *height = 0;
}

EXPORT void MP4WrapperLib_EnablePTZCircle(void *h, int option)
{ }

EXPORT void MP4WrapperLib_KeepAspectRatio(void *h, int enable)
{ }

EXPORT void MP4WrapperLib_RotateImage(void *h, int rotateType)
{ }

EXPORT void MP4WrapperLib_DisplayPOSOverlay(void *h, int enable, const char *caption)
{ }
