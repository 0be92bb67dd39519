#region Using Statements
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BelriMex.IPCameraStream.Common;
using BelriMex.BusinessObjects;
using Microsoft.Win32;
#endregion

namespace BelriMex.Utilities
{
    /// <summary>
    /// Utilities is the class that contains different types of all purpose functions.
    /// </summary>
    public static class Utilities
    {
        #region Utilities external functions

        //
        //Function MP4WrapperLib_InitDrawing()
        //Description                                           
        //   Initialzie the video frame drawing layer. It needs to be called once before
        //   drawing a video frame. The return client handle is required for all other 
        //   MP4WrapperLib_xxx functions.
        //
        //Parameters                                            
        //   method                   [in]  It specifies drawing method (DRAW_FRAME_GDI=1 or DRAW_FRAME_DIRECTX=2)     
        //   hwndParent	            [in]  The parent window handle              
        //   StreamType               [in]  Specify the stream type    
        //                                        0x00000001 (CC_SAMPLETYPE_MJPEG) for jpeg frame
        //                                        0x00000002 (CC_SAMPLETYPE_MPEG4) for mpeg4 key frame
        //                                        0x00000004 (CC_SAMPLETYPE_MPEG4P) for mpeg4 p frame
        //   prcVideo                 [in]  The video frame drawing position in parent window.      
        //   szData                    [in]  Pointer to the frame buffer (decompress data)                    
        //   FrameSize                 [in]  The returned frame size      
        //   frameWidth                [in]  The frame width. It usually 320.
        //   frameHeight               [in]  The frame height. It usually is 240.
        //
        // Return Values
        //   A new client handle or NULL
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_InitDrawing", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_InitDrawing(int method, IntPtr hwndParent, int StreamType, RECT prcVideo, IntPtr szData, int FrameSize, int frameWidth, int frameHeight);

        //
        //Function MP4WrapperLib_InitDrawingEx()
        //Description                                           
        //   Initialzie the video frame drawing layer. It needs to be called once before
        //   drawing a video frame. The return client handle is required for all other 
        //   MP4WrapperLib_xxx functions.
        //
        //Parameters                                            
        //   method                   [in]  It specifies drawing method (DRAW_FRAME_GDI=1 or DRAW_FRAME_DIRECTX=2)     
        //   hwndParent	            [in]  The parent window handle              
        //   StreamType               [in]  Specify the stream type    
        //                                        0x00000001 (CC_SAMPLETYPE_MJPEG) for jpeg frame
        //                                        0x00000002 (CC_SAMPLETYPE_MPEG4) for mpeg4 key frame
        //                                        0x00000004 (CC_SAMPLETYPE_MPEG4P) for mpeg4 p frame
        //   prcVideo                 [in]  The video frame drawing position in parent window.      
        //   szData                    [in]  Pointer to the frame buffer (decompress data)                    
        //   FrameSize                 [in]  The returned frame size      
        //   frameWidth                [in]  The frame width. It usually 320.
        //   frameHeight               [in]  The frame height. It usually 240.
        //   bKeepAspectRatio          [in]  Whether to keep aspect ratio or not.
        //   iRotateType               [in]  Rotate type when draw - RotateNoneFlipNone or RotateNoneFlipX 
        //
        // Return Values
        //   A new client handle or NULL
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_InitDrawingEx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_InitDrawingEx(int method, IntPtr hwndParent, int StreamType, RECT prcVideo, IntPtr szData, int FrameSize, int frameWidth, int frameHeight, bool bKeepAspectRatio, int iRotateType);

        //
        //Function MP4WrapperLib_UpdateFrame()
        //Description                                           
        //   Update a new video frame and draw it on screen. It needs to be called everytime when it gets
        //   a new video frame                                      
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   szData                       [in]  Pointer to the frame buffer              
        //   FrameSize                    [in]  The frame size    
        //   FrameType                    [in]  The frame type
        //                                     -1 (CC_SAMPLETYPE_MJPEG) for jpeg frame
        //                                     0  (CC_SAMPLETYPE_MPEG4) for mpeg4 key frame
        //                                     1  (CC_SAMPLETYPE_MPEG4P) for mpeg4 p frame
        //
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_UpdateFrame", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_UpdateFrame(IntPtr hClient, byte[] szData, int FrameSize, int FrameType);

        /// <summary>
        /// Overload for a frame held in unmanaged memory. It calls the same entry point as the
        /// byte-array version above.
        /// </summary>
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_UpdateFrame", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_UpdateFrame(IntPtr hClient, IntPtr szData, int FrameSize, int FrameType);

        /// <summary>
        /// Takes a frame pointer as delivered by the local server, without a separate size or type.
        /// </summary>
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_UpdateVideoFrame", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_UpdateVideoFrame(IntPtr hClient, IntPtr pData);

        //
        //Function MP4WrapperLib_UpdateFrameEx()
        //Description                                           
        //   Update a new video frame along with Timestamp and draw it on screen.
        //   It needs to be called everytime when it gets a new video frame                                      
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   szData                       	   [in]  Pointer to the frame buffer              
        //   FrameSize                    	   [in]  The frame size    
        //   FrameType                    	   [in]  The frame type
        //                                    	 	-1 (CC_SAMPLETYPE_MJPEG) for jpeg frame
        //                                     	0  (CC_SAMPLETYPE_MPEG4) for mpeg4 key frame
        //                                     	1  (CC_SAMPLETYPE_MPEG4P) for mpeg4 p frame
        //	 datetime                        [in]  Formatted string to draw on top of the video. 
        //                                            Format is  "yyyy-MM-dd HH:mm:ss.fff (3 digit millisec)
        //
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_UpdateFrameEx", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_UpdateFrameEx(IntPtr hClient, byte[] szData, int FrameSize, int FrameType, string datetime);

        //
        //Function MP4WrapperLib_UpdateFrameAndMotion()
        //Description                                           
        //   Update a new video frame with corresponding motion and draw it on screen. 
        //   It needs to be called everytime when it gets a new video frame                                      
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   szData                       [in]  Pointer to the frame buffer              
        //   FrameSize                    [in]  The frame size    
        //   FrameType                    [in]  The frame type
        //                                     -1 (CC_SAMPLETYPE_MJPEG) for jpeg frame
        //                                     0  (CC_SAMPLETYPE_MPEG4) for mpeg4 key frame
        //                                     1  (CC_SAMPLETYPE_MPEG4P) for mpeg4 p frame      
        //   szMotionData             [in]  Pointer to the motion data buffer
        //   MotionSize               [in]  Number of motion data
        //
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_UpdateFrameAndMotion", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_UpdateFrameAndMotion(IntPtr hClient, byte[] szData, int FrameSize, int FrameType, byte[] szMotionData, int MotionSize, int iRecord);

        //
        //Function MP4WrapperLib_UpdateFrameAndMotionEx()
        //Description                                           
        //   Update a new video frame with corresponding motion along with Timestamp and draw it on screen. 
        //   It needs to be called everytime when it gets a new video frame                                      
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   szData                       [in]  Pointer to the frame buffer              
        //   FrameSize                    [in]  The frame size    
        //   FrameType                    [in]  The frame type
        //                                     -1 (CC_SAMPLETYPE_MJPEG) for jpeg frame
        //                                     0  (CC_SAMPLETYPE_MPEG4) for mpeg4 key frame
        //                                     1  (CC_SAMPLETYPE_MPEG4P) for mpeg4 p frame      
        //   szMotionData              [in]  Pointer to the motion data buffer
        //   MotionSize                [in]  Number of motion data
        //	 datetime                  [in]  Formatted string to draw on top of the video. 
        //                                     Format is  "yyyy-MM-dd HH:mm:ss.fff (3 digit millisec)
        //
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_UpdateFrameAndMotionEx", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_UpdateFrameAndMotionEx(IntPtr hClient, byte[] szData, int FrameSize, int FrameType, byte[] szMotionData, int MotionSize, int iRecord, string datetime);

        //
        //Function MP4WrapperLib_RefreshWindow()
        //Description                                           
        //   Refresh the video drawing (usually this call is needed at the capture thread WM_PAINT message for total 
        //   refresh ) It needs to be called at the render drawing windows hwndParent 's WM_PAINT message 
        //                                      
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   hwndParent                      [in]  The parent window handle              
        //   prcVideo                        [in]  The video frame drawing position in parent window.      
        //
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_RefreshWindow", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_RefreshWindow(IntPtr hClient, IntPtr hwndParent, RECT prcVideo);

        //
        //Function MP4WrapperLib_RefreshWindowEx()
        //Description                                           
        //   Refresh the video drawing (usually this call is needed at the capture thread WM_PAINT message for total 
        //   refresh ) It needs to be called at the render drawing windows hwndParent 's WM_PAINT message 
        //                                      
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   hwndParent                      [in]  The parent window handle              
        //   prcVideo                        [in]  The video frame drawing position in parent window.      
	    //   bErase                          [in]  Whether to erase the background color or not
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_RefreshWindowEx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_RefreshWindowEx(IntPtr hClient, IntPtr hwndParent, RECT prcVideo, bool bErase);

        // =============================================
        //Function MP4WrapperLib_UpdateUncompressFrame()
        //Description                                           
        //   Update a new uncompress video frame and draw it on screen. It needs to be called everytime when it gets
        //   a new video frame                                      
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   pData                           [in]  Pointer to the uncompress video frame buffer 
        //
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_UpdateUncompressFrame", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_UpdateUncompressFrame(IntPtr hClient, IntPtr pData);

        /// MP4WrapperLib_DisplayDateTime()
        /// @brief Display/Hide the date timestamp on video
        /// @param hClient  client instance.
        /// @param bEnable  true to show, false to hide.
        /// @returns pointer of the frame buffer
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayDateTime", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplayDateTime(IntPtr hClient, bool bEnable);

        /// MP4WrapperLib_DisplayDateTimeEx()
        /// @brief Display/Hide the date timestamp on video with font color and background mode.
        /// @param hClient  client instance.
        /// @param bEnable  true to show, false to hide.
        /// @param FontColor As ARGB value.
        /// @returns pointer of the frame buffer
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayDateTimeEx", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplayDateTimeEx(IntPtr hClient, bool bEnable, string FontColor);

        /// MP4WrapperLib_DisplayCaption()
        /// @brief Display/Hide the custom caption on video
        /// @param hClient  client instance.
        /// @param bEnable  true to show, false to hide.
        /// @param Caption  Custom text for caption
        /// @returns pointer of the frame buffer
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayCaption", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplayCaption(IntPtr hClient, bool bEnable, string Caption);

        /// MP4WrapperLib_DisplayCaptionEx()
        /// @brief Display/Hide the custom caption on video
        /// @param hClient  client instance.
        /// @param bEnable  true to show, false to hide.
        /// @param Caption  Custom text for caption
        /// @param FontColor  Custom color for the caption
        /// @returns pointer of the frame buffer
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayCaptionEx", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplayCaptionEx(IntPtr hClient, bool bEnable, string Caption, string FontColor);

        /// MP4WrapperLib_DisplayFrameSize()
        /// @brief Display/Hide the frame width and height information on video
        /// @param hClient  client instance.
        /// @param bEnable  true to show, false to hide.
        /// @returns pointer of the frame buffer
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayFrameSize", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplayFrameSize(IntPtr hClient, bool bEnable);

        /// <summary>
        /// Same as MP4WrapperLib_DisplayFrameSize, with a font colour string passed as ANSI.
        /// </summary>
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayFrameSizeEx", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplayFrameSizeEx(IntPtr hClient, bool bEnable, string FontColor);

        /// MP4WrapperLib_SaveJpeg()
        /// @brief Save the decompress jpeg video frame into a jpeg file
        /// @param hClient  client instance.
        /// @param ImageFileName  A string that represents the absolute file name of the video frame
        /// @param szData pointer to the decompressed video frame buffer
        /// @param FrameSize frame size in byte unit
        /// @param FrameType frame type
        ///         -1 (CC_SAMPLETYPE_MJPEG) : jpeg format
        ///          0 (CC_SAMPLETYPE_MPEG4) : mpeg4 key frame
        ///          1 (CC_SAMPLETYPE_MPEG4P): mpeg4 p frame
        /// @returns true if the operation succeeded
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_SaveJpeg", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_SaveJpeg(IntPtr hClient, string ImageFileName, byte[] szData, int FrameSize, int FrameType);

        /// MP4WrapperLib_SaveJpegNoResize()
        /// @brief Save the decompress jpeg video frame into a jpeg file
        /// @param hClient  client instance.
        /// @param ImageFileName  A string that represents the absolute file name of the video frame
        /// @param szData pointer to the decompressed video frame buffer
        /// @param FrameSize frame size in byte unit
        /// @param FrameType frame type
        ///         -1 (CC_SAMPLETYPE_MJPEG) : jpeg format
        ///          0 (CC_SAMPLETYPE_MPEG4) : mpeg4 key frame
        ///          1 (CC_SAMPLETYPE_MPEG4P): mpeg4 p frame
        /// @returns true if the operation succeeded
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_SaveJpegNoResize", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_SaveJpegNoResize(IntPtr hClient, string ImageFileName, byte[] szData, int FrameSize, int FrameType);

        //
        //Function MP4WrapperLib_SaveJpegEx()
        //Description                                           
        //   Save the decompress jpeg video frame into the jpeg file. 
        //                                      
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   ImageFileName                [in]  the abosolute path + filename for saving the image, 
        //                                      if ImageFileName is NULL, then the default name is used!   
        //   pData                       [in]  the array of pointers to the compressed jpeg data             
        //   pSize                       [in]  the array of buffer size of pData
        //   size                        [in]  the number of the buffers pointed by pData
        //
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_SaveJpegEx", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_SaveJpegEx(IntPtr hClient, string ImageFileName, IntPtr[] pData, int[] pSize, int size);

        /// MP4WrapperLib_SaveJpegTimeStamp()
        /// @brief Save the decompress jpeg video frame into a jpeg file
        /// @param hClient  client instance.
        /// @param ImageFileName  A string that represents the absolute file name of the video frame
        /// @param szData pointer to the decompressed video frame buffer
        /// @param FrameSize frame size in byte unit
        /// @param FrameType frame type
        ///         -1 (CC_SAMPLETYPE_MJPEG) : jpeg format
        ///          0 (CC_SAMPLETYPE_MPEG4) : mpeg4 key frame
        ///          1 (CC_SAMPLETYPE_MPEG4P): mpeg4 p frame
        /// @returns true if the operation succeeded
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_SaveJpegTimeStamp", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_SaveJpegTimeStamp(IntPtr hClient, string ImageFileName, byte[] szData, int FrameSize, int FrameType, bool bTimeStamp);

        /// MP4WrapperLib_SaveJpegExTimeStamp()
        /// @brief Save the decompress jpeg video frame into the jpeg file. 
        /// @param hClient  client instance.
        /// @param ImageFileName  A string that represents the absolute file name of the video frame                                 
        /// @param pData the array of pointers to the compressed jpeg data             
        /// @param pSize the array of buffer size of pData
        /// @param size  the number of the buffers pointed by pData
        /// @param bTimeStamp bool true add timestamp , false not
        /// @returns true if the operation succeeded
       [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_SaveJpegExTimeStamp", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
       public static extern bool MP4WrapperLib_SaveJpegExTimeStamp(IntPtr hClient, string ImageFileName, IntPtr[] pData, int[] pSize, int size, bool bTimeStamp);

        /// MP4WrapperLib_SaveJpegNoResizeTimeStamp()
        /// @brief Save the decompress jpeg video frame into a jpeg file
        /// @param hClient  client instance.
        /// @param ImageFileName  A string that represents the absolute file name of the video frame
        /// @param szData pointer to the decompressed video frame buffer
        /// @param FrameSize frame size in byte unit
        /// @param FrameType frame type
        ///         -1 (CC_SAMPLETYPE_MJPEG) : jpeg format
        ///          0 (CC_SAMPLETYPE_MPEG4) : mpeg4 key frame
        ///          1 (CC_SAMPLETYPE_MPEG4P): mpeg4 p frame
        /// @returns true if the operation succeeded
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_SaveJpegNoResizeTimeStamp", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool MP4WrapperLib_SaveJpegNoResizeTimeStamp(IntPtr hClient, string ImageFileName, byte[] szData, int FrameSize, int FrameType, bool bTimeStamp);

        //
        //Function MP4WrapperLib_DisplaySmartSearchBoxes()
        //Description                                           
        //   Display/Hide the smart search motion boxes on the video                                       
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   bEnable                         [in]  enable/disable the smart search boxes  
        //   pSmartSearchMotionData          [in]  pointer to the smart search motion data          
        //   iSmartSearchMotionDataSize      [in]  the size of smart search motion array 
        //
        // Function Return Values
        //     not NULL : the buffer pointer of decompress frame.
        //     NULL     : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplaySmartSearchBoxes", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplaySmartSearchBoxes(IntPtr hClient, bool bEnable, byte[] pSmartSearchMotionData, int SmartSearchSize);

        //
        //Function MP4WrapperLib_DisplayMotionActivity()
        //Description                                           
        //   Display/Hide the motion activity display on the video frame                                       
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   bEnable                         [in]  enable/disable the motion display
        // Function Return Values
        //     not NULL : the buffer pointer of decompress frame.
        //     NULL     : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayMotionActivity", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplayMotionActivity(IntPtr hClient, bool bEnable);

        //
        //Function MP4WrapperLib_DisplayRecordingActivity()
        //Description                                           
        //   Display/Hide the recording display on the video frame                                       
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   bEnable                         [in]  true to show, false to hide.
        // Function Return Values
        //     not NULL : the buffer pointer of decompress frame.
        //     NULL     : if the operation fails            
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayRecordingActivity", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr MP4WrapperLib_DisplayRecordingActivity(IntPtr hClient, bool bEnable);

        //
        //Function MP4WrapperLib_Destroy()
        //Description                                           
        //   Destroy all render drawing resource before exit the application. It must be called once before application exit!
        //                                    
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_Destroy", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void MP4WrapperLib_Destroy(IntPtr hClient);

        // Function MP4WrapperLib_GetFrameResolution()
        // Description                                           
        //   Returns the frame resolution.
        // Parameters                                            
        //   hClient                         [in]  The client instance          
        //   width                           [ref]  The width. 
        //   height                          [ref]  The height. 
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_GetFrameResolution", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void MP4WrapperLib_GetFrameResolution(IntPtr hClient, ref int width, ref int height);

        // Function MP4WrapperLib_ReadFrameSize()
        // Description                                           
        //   Returns the video frame resolution from a video frame buffer.
        // Parameters
        //   szData                         [in]  Pointer to the video frame buffer          
        //   FrameSize                        [in]  The size of buffer pointed by pData
        //   nStreamType                  [in]  The format stream type of buffer pointed by pData
        //   width                           [ref]  The width. 
        //   height                          [ref]  The height. 
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_ReadFrameSize", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void MP4WrapperLib_ReadFrameSize(byte[] szData, int FrameSize, int nStreamType, ref UInt64 width, ref UInt64 height);

        //
        // Function MP4WrapperLib_EnablePTZCircle()
        // Description                                           
        //   Enable the PTZ circle or disable it.   
        //
        // Parameters                                            
        //   hClient                         [in]  The client instance          
        //   option                          [in]  the option, 0 = disable     
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_EnablePTZCircle", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void MP4WrapperLib_EnablePTZCircle(IntPtr hClient, int option);

        //
        // Function MP4WrapperLib_KeepAspectRatio()
        // Description                                           
        //   Keeps the video's aspect ratio when watching the stream so those using decompress will not lose it.
        //
        // Parameters                                            
        //   hClient                         [in]  The client instance          
        //   bEnable                         [in]  Yes = Keep Aspect ratio         
        //
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_KeepAspectRatio", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void MP4WrapperLib_KeepAspectRatio(IntPtr hClient, bool bEnable);

        /// MP4WrapperLib_RotateImage()
        /// @brief rotate the image by 90 deg or 180 deg or 270 deg or None
        /// @param hClient  client instance.
        /// @param iRotateType rotate type (e.g. RotateNoneFlipNone ,Rotate90FlipNone , Rotate180FlipNone, Rotate270FlipNone)       
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_RotateImage", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void MP4WrapperLib_RotateImage(IntPtr hClient, int iRotateType);


        /// MP4WrapperLib_DisplayPOSOverlay()
        /// @brief Display/Hide the POS overlay on the video frame (custom caption).
        /// @param hClient  client instance.
        /// @param bEnable  true to show, false to hide.
        /// @param Caption  Custom string to show.
        [DllImport("MP4WrapperLib.dll", EntryPoint = "MP4WrapperLib_DisplayPOSOverlay", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void MP4WrapperLib_DisplayPOSOverlay(IntPtr hClient, bool bEnable, string Caption);


        #region local server mapped memory functions
        /// 
        /// DS_CreateClientHandle()
        /// <summary>
        /// @brief Create and initialize a new client instance
        /// </summary>
        /// <param name="szMemoryName"> The memory mapped file name matches the NVMS's local-server memory mapped file name. it is usually "HOME_SERVER_MEMORY"</param>
        /// <param name="szMutexName">The mutext file name matches the NVMS's local-server mutex name. it is usually "HOME_SERVER_MUTEX"</param>
        /// <param name="szEventName">The event file name matches the NVMS's local-server mutex name. it is usually "HOME_SERVER_EVENT"</param>
        /// <returns>A new client instance</returns>
        [DllImport("DataServerLib.dll", EntryPoint = "DS_CreateClientHandle", CharSet = CharSet.Unicode)]
        public static extern System.IntPtr DS_CreateClientHandle(String szMemoryName, String szMutexName, String szEventName);

        // DS_CloseClientHandle()
        // @brief Delete the client instance and clean up the resources it occupies. the pClient would be a NULL pointer if the operation succeeded.
        [DllImport("DataServerLib.dll", EntryPoint = "DS_CloseClientHandle", CharSet = CharSet.Unicode)]
        public static extern void DS_CloseClientHandle(System.IntPtr hClient);

        /// DS_GetVideoConfiguration()
        /// @brief Retrieve the decoder configuration from the local server and the attached decoder configuration at camera's source will be a NULL. This call is usually used after the the decoder is initialized. It is at first call from the camera. Since many decoders need the decoder configuration before stratup. This function retreieves the configuration from the local server and then deliver the configuration to the decoder.
        /// @param hClient client instance.
        /// @param ppData [out] the retrieved 
        /// @param nTimeout retrieme timeout in milliseconds
        /// @returns if the operation succeeded
        [DllImport("DataServerLib.dll", EntryPoint = "DS_GetVideoConfiguration", CharSet = CharSet.Unicode)]
        public static extern bool DS_GetVideoConfiguration(IntPtr hClient, out IntPtr ppData, ///< [out] return retrieved video frame.  ! Important - this will be set to a NULL pointer if the operation fails outside of timeout.
                                          int nTimeout ///< [in] the timeout in milliseconds
                                         );

        // DS_GetVideoFrame()
        // @brief Retrieve a video the video encoder
        // @param hClient client instance.
        // @param ppData [out] return retrieved video frame
        // @param nTimeout retrieme timeout in milliseconds
        // @returns if the operation succeeded
        [DllImport("DataServerLib.dll", EntryPoint = "DS_GetVideoFrame", CharSet = CharSet.Unicode)]
        public static extern bool DS_GetVideoFrame(IntPtr hClient, out IntPtr ppData, ///< [out] return retrieved video frame.  ! Important - this will be set to a NULL pointer if the operation  fails outside of timeout.
                                          int nTimeout ///< [in] the timeout in milliseconds
                                         );

        // DS_ReleaseVideoFrame()
        // @brief Release a video the video encoder, This function MUST be called after DS_GetVideoFrame one after the frame is consumed
        // @param hClient client instance.
        // @param pData Video frame to be released
        [DllImport("DataServerLib.dll", EntryPoint = "DS_ReleaseVideoFrame", CharSet = CharSet.Unicode)]
        public static extern void DS_ReleaseVideoFrame(IntPtr hClient, IntPtr pData); ///< [in] Video frame to release

        // DS_GetVideoFramePointerAndSize()
        // @brief Extract pointer to frame information and frame size from the frame return by DS_GetVideoFrame
        // @param hClient client instance.
        // @param pData the video frame returned by DS_GetVideoFrame
        // @param ppData [out][return] extracted data pointer
        // @param pnDataSize [out] extracted data size
        // @param nType [out] data stream type
        // @returns if the operation succeeded
        [DllImport("DataServerLib.dll", EntryPoint = "DS_GetVideoFramePointerAndSize", CharSet = CharSet.Unicode)]
        public static extern bool DS_GetVideoFramePointerAndSize(IntPtr hClient, IntPtr pData, ///< [in] the video sample
                                                        out IntPtr ppData, ///< [out] pointer to the data
                                                        out int pnDataSize, ///< [out] size of the data
                                                        out int nType ///< [out] format/stream type
                                                       );

        /// <summary>
        /// Reads the time stamp of a frame obtained from DS_GetVideoFrame into a 64-bit value.
        /// </summary>
        [DllImport("DataServerLib.dll", EntryPoint = "DS_GetVideoFrameTime", CharSet = CharSet.Unicode)]
        public static extern bool DS_GetVideoFrameTime(IntPtr hClient, IntPtr pVideoFrame, out long pTime);

        // DS_GetVideoFrameMotionPointerAndSize()
        // @brief Extract pointer to frame information  and related motion record for the past 10 seconds  from the frame return by DS_GetVideoFrame
        // @param hClient client instance
        // @param pData the video frame returned by DS_GetVideoFrame
        // @param ppData [out][return] extracted data pointer
        // @param pnDataSize [out] extracted data size
        // @param nRecord [out] data stream type
        // @returns if the operation succeeded
        [DllImport("DataServerLib.dll", EntryPoint = "DS_GetVideoFrameMotionPointerAndSize", CharSet = CharSet.Unicode)]
        public static extern bool DS_GetVideoFrameMotionPointerAndSize(IntPtr hClient, IntPtr pData, ///< [in] the video sample
                                                              out IntPtr ppData, ///< [out] pointer to the data
                                                              out int pnDataSize, ///< [out] size of the data
                                                              out int nRecord ///< [out] format/stream type
                                                             );
        #endregion

        // 
        //@brief Initialize uncompress state variables
        //@param CameraID id of the camera
        //@returns the client instance
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_InitUncompressEx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern System.IntPtr VideoDecompressionWrapperLib_InitUncompressEx(int CameraID, int nWidth, int nHeight, bool b24bit);


        /// VideoDecompressionWrapperLib_UpdateFrame()
        /// @brief Update a new video frame.
        /// @param hClient   The client instance
        /// @param pData []  Pointer to the frame buffer
        /// @param FrameSize [] The frame size
        /// @param FrameType [] The frame type -0  (CC_SAMPLETYPE_MPEG4) for mpeg4 key frame, or 1  (CC_SAMPLETYPE_MPEG4P) for mpeg4 p frame
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_UpdateFrame", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VideoDecompressionWrapperLib_UpdateFrame(System.IntPtr hClient, System.IntPtr szData, int FrameSize, int FrameType, bool bIsMMF);

        /// <summary>
        /// Byte-array overload of the same entry point. It declares an int return instead of bool.
        /// </summary>
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_UpdateFrame", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int VideoDecompressionWrapperLib_UpdateFrame(System.IntPtr hClient, byte[] szData, int FrameSize, int FrameType, bool bIsMMF);

        //
        //Function VideoDecompressionWrapperLib_UpdateUncompressFrame()
        //Description                                           
        //   Update a new uncompress video frame and draw it on screen. It needs to be called everytime when it gets
        //   a new video frame                                      
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   pData                           [in]  Pointer to the uncompress video frame buffer 
        //
        // Return Values
        //  The returned uncompressed frame is one x86-format Microsoft Device-Dependent RGB Bitmap. The returned length must be freed by caller
        //     buffer else return 0
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_UpdateUncompressFrame", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr VideoDecompressionWrapperLib_UpdateUncompressFrame(IntPtr hClient, IntPtr szData, int FrameSize);

        

        /// VideoDecompressionWrapperLib_InitDrawing()
        /// @brief Init drawing
        /// @param CameraID  id of the camera
        /// @param szData    Pointer to the frame buffer
        /// @param FrameSize The frame size
        /// @param FrameWidth The frame width
        /// @param FrameHeight The frame height
        /// @param StreamType The stream type
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_InitDrawing", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr VideoDecompressionWrapperLib_InitDrawing(int CameraID, byte[] szData, int FrameSize, int FrameWidth, int FrameHeight, int StreamType, bool b24Bit);

        /// <summary>
        /// Pointer overload of VideoDecompressionWrapperLib_InitDrawing, calling a separate entry
        /// point.
        /// </summary>
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_InitDrawingPtr", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr VideoDecompressionWrapperLib_InitDrawingPtr(int CameraID, IntPtr szData, int FrameSize, int FrameWidth, int FrameHeight, int StreamType, bool b24bit);


        /// <summary>
        /// Copies the decoded frame into the caller's buffer, scaled to the requested width and
        /// height. nBufferLength tells the library how large that buffer is.
        /// </summary>
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_GetBitmap", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern uint VideoDecompressionWrapperLib_GetBitmap(IntPtr hClient, byte[] pBitmap, uint nBufferLength, int nDesiredWidth, int nDesiredHeight);

        //
        //Function VideoDecompressionWrapperLib_GetBitmapBGR()
        //Description                                           
        //   Resulting frame is in BGR and not the standard RGB returned by VideoDecompressionWrapperLib_GetBitmap
        //                                      
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   pData                           [in]  Pointer to the bitmap buffer 
        //
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_GetBitmapBGR", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern uint VideoDecompressionWrapperLib_GetBitmapBGR(IntPtr hClient, byte[] pBitmap, uint nBufferLength, int nDesiredWidth, int nDesiredHeight);

        /// <summary>
        /// Reports the decoded frame's original width and height.
        /// </summary>
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_GetWidthHeight", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VideoDecompressionWrapperLib_GetWidthHeight(IntPtr hClient, out int nOrigWidth, out int nOrigHeight);

        /// <summary>
        /// Releases a decoder handle. The handle must not be used afterwards.
        /// </summary>
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_Destroy", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern void VideoDecompressionWrapperLib_Destroy(IntPtr hClient);

        //
        //Function VideoDecompressionWrapperLib_UpdateUncompressFrameMMF()
        //Description                                           
        //   Update a new uncompress video frame in sharerd memeory. It needs to be called everytime when it gets
        //   a new video frame                                      
        //
        //Parameters                                            
        //   hClient                         [in]  The client instance          
        //   pData                           [in]  Pointer to the uncompress video frame buffer 
        //   FrameSize                       [in]  The video frame sizze
        // Return Values
        //     true    : if the operation was sucessful.
        //     false   : if the operation fails  
        //          
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_UpdateUncompressFrameMMF", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VideoDecompressionWrapperLib_UpdateUncompressFrameMMF(IntPtr hClient, IntPtr szData, int FrameSize);

        /// VideoDecompressionWrapperLib_SaveJpeg()
        /// @brief  Save the decompress jpeg video frame into a jpeg file
        /// @param hClient The client instance
        /// @param  ImageFileName A string that represents the absolute file name of the video frame
        /// @param szData  pointer to the decompressed jpeg frame buffer.
        /// @param FrameSize The frame size.
        /// @param FrameType The frame type. It is -1 (CC_SAMPLETYPE_MJPEG) for jpeg frame
        [DllImport("VideoDecompressionWrapperLib.dll", EntryPoint = "VideoDecompressionWrapperLib_SaveJpeg", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern bool VideoDecompressionWrapperLib_SaveJpeg(IntPtr hClient, string ImageFileName, byte[] szData, int FrameSize, int FrameType);

        #endregion

        #region Private Class Variables
        /// <summary>
        /// Drawing method value for MP4WrapperLib_InitDrawing, matching DRAW_FRAME_GDI in its
        /// description.
        /// </summary>
        public static int DRAW_FRAME_GDI = 1;
        /// <summary>
        /// Held only while a cleanup run is being started, and also probed by
        /// CanRemoveOldestVideos.
        /// </summary>
        private static object m_lockRemoveOldestVideos = new object();
        private static bool m_bCanRemoveOldestVideos = true;

        #endregion

        #region Couple of Properties
        /// <summary>
        /// True only while no cleanup is marked as running and the cleanup lock is free at this
        /// instant. The lock is released again right away, so the answer can be stale by the time a
        /// caller acts on it.
        /// </summary>
        public static bool CanRemoveOldestVideos
        {
            get
            {
                bool bIsLocked = false;
                if (m_bCanRemoveOldestVideos)
                {
                    // TryEnter probes the lock without blocking. It is released immediately
                    // because this property only reports availability and never reserves it.
                    if (Monitor.TryEnter(m_lockRemoveOldestVideos))
                    {
                        bIsLocked = true;
                        Monitor.Exit(m_lockRemoveOldestVideos);
                    }
                }
                return bIsLocked;
            }
        }

        #endregion

        #region Main Utilities Task Functions
        
        /// <summary>
        /// [static] Remove the oldest videos (older than the specified number of days)
        /// </summary>
        /// <param name="nDays">Delete folders before nDays</param>
        /// <param name="bSynchronous">Whether this function will be called synchronously or asynchronously</param>
        public static void RemoveOldestVideos(uint nDays, bool bSynchronous, bool RunInProcess)
        {
            // In-process cleanup runs here, either on the caller's thread or on a worker thread.
            // Otherwise the separate VideoCleanUp.exe does the work.
            if (RunInProcess)
            {
                // The flag, not the lock, is what blocks a second run. The lock is held only while
                // a run is being started, but the flag stays false until RemoveOldestVideos_DoWork
                // finishes and sets it back to true.
                if (m_bCanRemoveOldestVideos)
                {
                    if (Monitor.TryEnter(m_lockRemoveOldestVideos))
                    {
                        try
                        {

                            // A day count of zero starts nothing and leaves the flag untouched.
                            if (nDays > 0)
                            {
                                // Cleared before the work starts so that CanRemoveOldestVideos and
                                // later calls see a run in progress. It is reset only at the end
                                // of RemoveOldestVideos_DoWork.
                                m_bCanRemoveOldestVideos = false;

                                if (bSynchronous)
                                {
                                    RemoveOldestVideos_ThreadProc((object)nDays);
                                }
                                else
                                {
                                    // The asynchronous path returns as soon as the thread starts.
                                    // The lock is released in the finally below while the worker
                                    // is still running.
                                    Thread worker = new Thread(RemoveOldestVideos_ThreadProc);
                                    worker.Name = "RemoveOldVideos";
                                    worker.Start((object)nDays);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CLogFile.Log(ex.Message);
                        }
                        finally
                        {
                            // Runs on every path out of the try, so a failure to start the worker
                            // cannot leave the lock held.
                            Monitor.Exit(m_lockRemoveOldestVideos);
                        }
                    }
                }
            }
            else
            {
                CLogFile.Log("Process VideoCleanUp");

                #region Windows 8 Process run
                // Run VideoCleanUp.exe

                try
                {
                    Process pro = new Process();

                    // The external tool gets the fixed word "belrimex" followed by the day count,
                    // e.g. "belrimex 7".
                    pro.StartInfo.Arguments = "belrimex " + nDays.ToString();
                    pro.StartInfo.FileName = Application.StartupPath + "\\" + "VideoCleanUp.exe";

                    // The process is not waited on. Its outcome is not seen here, and disposing
                    // the Process object does not stop it.
                    pro.Start();

                    pro.Dispose();
                    pro = null;

                }
                catch (Exception ex)
                {
                    CLogFile.Log(ex.Message);
                }

                #endregion Windows 8 Process Run
            }
        }


        /// <summary>
        /// [static] RemoveOldestVideos thread prcedure
        /// </summary>
        /// <param name="oParam"> Param contains the number of days that specify before which older videos will be deleted</param>
        private static void RemoveOldestVideos_ThreadProc(object oParam)
        {
            // Falls back to one pass if the parameter cannot be parsed as an integer.
            Int32 nDays = 1;

            try
            {
                nDays = Int32.Parse(oParam.ToString());
            }
            catch
            {

            }

            // The thread path always deletes whole day folders recursively, with no pause between
            // files.
            RemoveOldestVideos_DoWork(nDays, true, 0);
        }

        /// <summary>
        /// Remove Oldest videos directories
        /// </summary>
        /// <param name="n_NumOfDaysToDelete">Number of video files older than n_NumOfDaysToDelete to be deleted</param>
        /// <param name="bDeleteEntireFolder">If true Delete all files recursively from the directory and then delete the directory done only on Windows Vista or later</param>
        /// <param name="iSleepBetweenFile">If bDeleteEntireFolder is false, the amount of time to sleep between deleting each file in the directory.</param>
        public static void RemoveOldestVideos_DoWork(int n_NumOfDaysToDelete, bool bDeleteEntireFolder, int iSleepBetweenFile)
        {
            CLogFile.Log(Preferences.AppName + " Start - Days to delete " + n_NumOfDaysToDelete.ToString());

            try
            {
                using (DBConn dbConn = new DBConn(true))
                {
                    List<string> DriveLetters = new List<string>();
                    try
                    {
                        DriveLetters = dbConn.getDriveLetters();
                    }
                    catch (Exception ex)
                    {
                        CLogFile.Log("Error getting list of drive letters");
                        CLogFile.Log(ex);
                    }
                    // sort the directories by length.  Sort them longest to shortest.
                    SortedDictionary<string, bool> mySortedDir = new SortedDictionary<string, bool>(new DirectoryLengthComparer());
                    DateTime minDate = DateTime.Now;

                    // Delete OldestVideos

                    IDataReader rdr = null;
                    FileAttributes fa = FileAttributes.Normal;

                    // Each pass handles one date: the oldest one still present in FileData. Its
                    // records are deleted at the end of the pass, so the next pass finds the next
                    // oldest date. The count therefore means "oldest N recorded dates", not N
                    // calendar days back from today. For example, 3 with recordings on the 1st,
                    // 5th and 9th removes all three.
                    for (uint i = 0; i < n_NumOfDaysToDelete; i++)
                    {
                        mySortedDir.Clear();

                        // MinValue marks "no date found". Every step below that touches disk or
                        // database is skipped for it.
                        minDate = DateTime.MinValue;
                        try
                        {
                            minDate = dbConn.getMinDateFromFileData(false, DriveLetters);
                        }
                        catch (Exception ex) { CLogFile.Log("Error getting oldest DateTime from FileData"); CLogFile.Log(ex); }

                        try
                        {
                            if (minDate != DateTime.MinValue)
                            {
                                rdr = dbConn.getFileDataRecords(minDate, DriveLetters);
                                if (rdr != null)
                                {
                                    while (rdr.Read())
                                    {
                                        // This is needed to make sure that Files with Read only flag set can be deleted.
                                        // Make sure the mp4 isn't locked
                                        Utilities.SetAttributesOfFile((string)rdr["FileName"], fa);
                                        // Only the last three characters are replaced, which
                                        // assumes a three-letter extension, e.g. "cam1\0101.mp4"
                                        // becomes "cam1\0101.ctf".
                                        string motionfile = (string)rdr["FileName"];
                                        // Change the extension of the video file from mp4 to ctf
                                        motionfile = motionfile.Substring(0, motionfile.Length - 3) + "ctf";
                                        // Make sure the ctf isn't locked
                                        Utilities.SetAttributesOfFile(motionfile, fa);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CLogFile.Log(ex);
                        }
                        finally
                        {
                            if (rdr != null)
                            {
                                rdr.Close();
                                rdr = null;
                            }
                        }

                        // The records for the date are still deleted below even when the folder
                        // deletion reports failure. Any directory left behind then has no database
                        // entry.
                        if ((minDate != DateTime.MinValue) && (!DeleteVideoFolder(minDate, bDeleteEntireFolder, iSleepBetweenFile)))
                        {
                            CLogFile.Log("Video Cleanup Date: " + minDate.ToString() + " DeleteVideoFolder failed, FileData will be removed from the database and if the dir exists it will be orphaned.");

                            AddCentralLogEntry(BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2.Unknown,
                                BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2.Informational,
                                BelriMex.API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2.SystemLog,
                                "System cleanup unable to delete video on date: " + minDate.ToShortDateString(),
                                false, Preferences.AppName);
                        }
                        // We don't really need to do this individually but it provides for finer grain recovery.
                        const short MAX_ATTEMPTS = 2;
                        bool bDBError = false;

                        short nNumAttempts = 0;
                        // The delete is tried at most MAX_ATTEMPTS (2) times. Only the last
                        // failure is logged in full and raised as a critical central log entry.
                        while (nNumAttempts < MAX_ATTEMPTS)
                        {
                            try
                            {
                                if (minDate != DateTime.MinValue)
                                {
                                    dbConn.DeleteFileDataRecords(minDate, DriveLetters);
                                }
                                // Leaving the loop here also covers the MinValue case, where
                                // nothing was attempted.
                                break; // if we've made it here with no exception, we've completed successfuly
                            }
                            catch (Exception ex)
                            {
                                nNumAttempts++;
                                if (nNumAttempts < MAX_ATTEMPTS)
                                {
                                    CLogFile.Log("Error deleting FileData records after video cleanup; trying again.");
                                }
                                else
                                {
                                    bDBError = true;
                                    CLogFile.Log(ex);
                                    try
                                    {
                                        AddCentralLogEntry(BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2.Unknown,
                                            BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2.CriticalError,
                                            BelriMex.API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2.SystemLog,
                                            "System cleanup error " + ex.Message,
                                            false, Preferences.AppName);
                                    }
                                    catch (Exception Ex)
                                    {
                                        CLogFile.Log(Ex);
                                    }
                                }
                            }
                        }

                        // Reached whenever the record delete did not fail on every attempt.
                        if (!bDBError)
                        {
                            CLogFile.Log("System cleanup done for - " + minDate.ToShortDateString());
                            AddCentralLogEntry(BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2.Unknown,
                                    BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2.Informational,
                                    BelriMex.API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2.SystemLog,
                                    "System cleanup done for " + minDate.ToShortDateString(),
                                    false, Preferences.AppName);


                        }
                    } // End For loop
                }

                // Runs once after all passes, and only if opening the database connection and the
                // loop did not throw.
                Preferences.RefreshVideoStorageFolders();

            }
            catch (Exception ex)
            {
                CLogFile.Log(ex);
            }

            // Set outside the try, so even a failed run makes cleanup available again.
            m_bCanRemoveOldestVideos = true;
        }


        /// <summary>
        /// [static] Delete the video folders based on its date. Delete all subfolders matching that date. Subfolder example: 20050119 for Jan. 19, 2005
        /// </summary>
        /// <param name="dtRemove">DateTime type - The function will delete all video files matching the date specified in dtRemove</param>
        /// <returns>True if the database records for the date can be removed</returns>
        private static bool DeleteVideoFolder(DateTime dtRemove, bool bDeleteEntireFolder, int iSleepBetweenFile)
        {
            // The pause between single-file deletes is capped at 100 ms. Smaller values, including
            // zero, pass through unchanged.
            if (iSleepBetweenFile > 100)
            {
                iSleepBetweenFile = 100;
            }
            bool result = false;
            bool foundDate = false;
            Preferences.VideoStorageFolder[] StoragePaths;

            // Every configured storage root is scanned. A matching day folder can therefore be
            // deleted under more than one root.
            Preferences.GetAllVideoStorageFolders(out StoragePaths);

            for (int i = 0; i < StoragePaths.Length; i++)
            {
                // An unreadable storage root is logged and skipped, and the remaining roots are
                // still searched.
                string[] directories;
                try
                {
                    directories = Directory.GetDirectories(StoragePaths[i].Folder);
                }
                catch (Exception ex)
                {
                    CLogFile.Log(ex);
                    continue;
                }
                for (int j = 0; j < directories.Length; j++)
                {
                    try
                    {

                        DirectoryInfo source = new DirectoryInfo(directories[j]);
                        // Folder names must start with yyyyMMdd, e.g. "20050119". Any other name
                        // throws here, is logged by the catch below, and is skipped.
                        int nYear = int.Parse(source.Name.Substring(0, 4));
                        int nMonth = int.Parse(source.Name.Substring(4, 2));
                        int nDay = int.Parse(source.Name.Substring(6, 2));
                        DateTime dt = new DateTime(nYear, nMonth, nDay);
                        // The time of day is dropped so that only the calendar date is compared
                        // with the folder date.
                        DateTime dtCurrent = new DateTime(dtRemove.Year, dtRemove.Month, dtRemove.Day);

                        // Delete videos of the day
                        if (dt == dtCurrent)
                        {
                            foundDate = true;
                            result = false;
                            string[] nsubDirectories = Directory.GetDirectories(directories[j]);
                            for (int k = 0; k < nsubDirectories.Length; k++)
                            {
                                try
                                {
                                    // Recursive delete removes the subfolder and everything in it
                                    // in one call.
                                    if (bDeleteEntireFolder)
                                    {
                                        // Delete all files recursively from the directory and then delete the directory done only on Windows Vista or later
                                        Directory.Delete(nsubDirectories[k], true);
                                    }
                                    else
                                    {
                                        // Try to delete all the files one by one.  This should mean that we get a list of the files we need to delete from the DB.
                                        string[] files = Directory.GetFiles(nsubDirectories[k]);

                                        // A file that cannot be deleted is skipped silently. The
                                        // recursive Directory.Delete that follows then fails for
                                        // that subfolder, and only that failure is logged.
                                        foreach (string file in files)
                                        {
                                            try
                                            {
                                                File.Delete(file);
                                                Thread.Sleep(iSleepBetweenFile);
                                            }
                                            catch { }
                                        }
                                        Directory.Delete(nsubDirectories[k], true);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    CLogFile.Log(ex);
                                }

                            }
                            // Change results to true to tell RemeveOldestVideos to remove from the DB.
                            result = true;
                            // Break leaves only the scan of the current storage root. The
                            // remaining roots are still searched.
                            break;
                        }
                        else if (dtCurrent < dt)
                        {
                            result = true;
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogFile.Log("Error in DeleteVideoFolder during the get directories/delete process: ");
                        CLogFile.Log(ex);
                    }
                }
            }
            // When no folder for the date exists under any root, true is returned so that the
            // date's database records are still removed.
            if (foundDate)
            {
                return result;
            }
            else
            //if no folder exists, lets remove from DB.
            {
                return true;
            }

        }

        /// <summary>
        /// [static] Delete a specific file from the disk
        /// </summary>
        /// <param name="strFileName">The name of the file to be deleted.</param>
        private static void DeleteDiskFiles(string strFileName, ref SortedDictionary<string, bool> dictFolders)
        {
            string path = Path.GetDirectoryName(strFileName);

            // Both the file's folder and that folder's parent are recorded. Because the dictionary
            // uses DirectoryLengthComparer, deeper paths sort first.
            dictFolders[path] = true;

            int n = path.LastIndexOf(Path.DirectorySeparatorChar);
            if (n >= 0)
            {
                dictFolders[path.Substring(0, n)] = true;
            }

            // Check for the existence of MP4 video and Delete it.
            try
            {
                if (File.Exists(strFileName))
                {
                    File.Delete(strFileName);
                }
            }
            catch (Exception)
            {
                AddCentralLogEntry(BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2.Unknown,
                    BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2.Warning,
                    BelriMex.API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2.SystemLog,
                    strFileName + " could not be deleted during System Cleanup.",
                    false);
            }

            // Check for the existence of CTF video and Delete it.
            try
            {
                // The companion .ctf file is deleted as well, and its failure is reported
                // separately from the video's.
                strFileName = Path.ChangeExtension(strFileName, ".ctf");
                if (File.Exists(strFileName))
                {
                    File.Delete(strFileName);
                }
            }
            catch (Exception)
            {
                AddCentralLogEntry(BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2.Unknown,
                    BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2.Warning,
                    BelriMex.API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2.SystemLog,
                    strFileName + " could not be deleted during System Cleanup.",
                    false);
            }
        }

        /// <summary>
        /// Any error, including a missing or locked file, is ignored. Callers use this only to
        /// clear attributes such as read-only before deleting.
        /// </summary>
        public static void SetAttributesOfFile(string fileName, FileAttributes fa)
        {
            try
            {
                FileInfo fi = new FileInfo(fileName);
                if (fi.Exists)
                    fi.Attributes = fa;
            }
            catch
            { }
        }

        public static void DeleteAllFilesInDirectory(DirectoryInfo source)
        {
            if (source.Exists)
            {
                FileInfo[] files = source.GetFiles();
                foreach (FileInfo fi in files)
                {
                    try
                    {
                        // The read-only flag is cleared first so that Delete does not fail on
                        // read-only files. A failure affects only that file and is written to
                        // Trace.
                        SetAttributesOfFile(Path.Combine(source.FullName, fi.Name), FileAttributes.Normal);
                        fi.Delete();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Error deleting " + fi.FullName + " " + ex.ToString());
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// [static] Convert version number to integer by removing dots and dashes.
        /// </summary>
        /// <param name="VersionNum">Version number string</param>
        /// <returns>Version number as integer</returns>
        public static int ConvertVersionToInt(string VersionNum)
        {
            // A blank string gives 0. A null string throws here.
            if (VersionNum.Trim() == "")
                return 0;

            string validch = "0123456789";
            string numeric = "";

            int n = 0;
            // Every character that is not a digit is dropped, e.g. "2.1.0-15" becomes 21015. The
            // digit count decides the size, so "1.10" (110) ranks above "2.0" (20).
            for (n = 0; n < VersionNum.Length; n++)
            {
                if (validch.Contains(VersionNum.Substring(n, 1)))
                    numeric += VersionNum.Substring(n, 1);
            }

            int Version = 0;

            // A digit run too long for an int makes TryParse fail, and the result is 0.
            if (numeric != "" && !int.TryParse(numeric, out Version))
                Version = 0;

            return Version;
        }


        /// <summary>
        /// [static] VersionCheck to make sure the desired version of the object is set.
        /// </summary>
        /// <param name="CurrentVersion">The object that requires a version check.</param>
        /// <param name="AtLeastVersion">Desired version</param>
        /// <returns>Result of the test</returns>
        public static bool VersionCheck(string CurrentVersion, string AtLeastVersion)
        {
            // True when the current version is greater than or equal to the required one,
            // compared part by part.
            return BelriMex.Utility.VersionHelper.VersionCheck(CurrentVersion, AtLeastVersion);
        }

        /// <summary>
        /// [static] This function checks the DB connection by querying the Cameras table.
        /// </summary>
        /// <returns>True if the connection is valid else false.</returns>
        public static bool CheckDBConnection()
        {
            bool bDBConnectionValid = true;
            string sql = string.Format("SELECT COUNT(*) FROM Cameras");
            try
            {
                // Any failure to connect or run the query yields false. The count itself is not
                // used.
                using (DBConn dbConn = new DBConn())
                {
                    dbConn.ExecuteStatement(sql);
                }

            }
            catch { bDBConnectionValid = false; }
            return bDBConnectionValid;
        }

        /// <summary>
        /// [static] Log the string.
        /// </summary>
        public static bool AddCentralLogEntry(CentralLogCategoryEnum nCategory, CentralLogTypeEnum nType,
            HVRLogEntryEnum nLogType, string strDescription, bool bEmail, string source)
        {
            try
            {
                // Errors go only to Trace, and the method returns true whether or not the entry
                // was logged.
                EventInfo oEventInfo = new EventInfo();

                CentralLog log = new CentralLog(nCategory, nType, strDescription,
                    source, DateTime.UtcNow, nLogType);

                oEventInfo.AddEventInfoRow(log);

                BelriMex.CentralMonitor.Interface.ProcessCMEvents.LogCM(oEventInfo, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error ProcessCMEvents.LogCM: " + ex.ToString());
            }
            return true;
        }

        public static bool AddCentralLogEntry(BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2 nCategory, BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2 nType,
            BelriMex.API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2 nLogType, string strDescription, bool bEmail, string source)
        {
            try
            {
                EventInfo oEventInfo = new EventInfo();

                // Entries are time-stamped in UTC.
                CentralLog log = new CentralLog(nCategory, nType, strDescription,
                    source, DateTime.UtcNow, nLogType);
                
                oEventInfo.AddEventInfoRow(log);

                BelriMex.CentralMonitor.Interface.ProcessCMEvents.LogCM(oEventInfo, DateTime.MinValue);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Error ProcessCMEvents.LogCM: " + ex.ToString());
            }
            return true;
        }

        public static bool AddCentralLogEntry(BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2 nCategory, BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2 nType,
            BelriMex.API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2 nLogType, string strDescription, bool bEmail)
        {
            // Entries logged through this overload always use "SYSTEM" as their source.
            return AddCentralLogEntry(nCategory, nType, nLogType, strDescription, bEmail, "SYSTEM");
        }


        /// <summary>
        /// Convert the Camera's Quality Level (e.g 0 - 10,000), to Application Quality Enum (i.e., Poor, ...Excellent)
        /// </summary>
        /// <param name="nMin"></param>
        /// <param name="nMax"></param>
        /// <param name="nCameraQuality"></param>
        /// <returns></returns>
        public static int CameraQualityToAppQuality(int nMin, int nMax, int nCameraQuality)
        {
            // Maps the camera value to a fraction of its range. For example, min 0, max 10000 and
            // quality 5000 give 0.5, which is Fair. When nMax equals nMin the division gives
            // infinity or NaN, and NaN fails every test below, giving Excellent.
            double dPercentage = (double)(nCameraQuality - nMin) / (double)(nMax - nMin);
            int nOut;

            // Each band includes its upper bound: up to 0.25 is Poor, up to 0.50 Fair, up to 0.75
            // Good, and anything above that is Excellent.
            if (dPercentage <= 0.25)
                nOut = (int)VideoQuality.Poor;
            else if (dPercentage <= 0.50)
                nOut = (int)VideoQuality.Fair;
            else if (dPercentage <= 0.75)
                nOut = (int)VideoQuality.Good;
            else
                nOut = (int)VideoQuality.Excellent;

            return nOut;
        }

        /// <summary>
        /// Convert app quality  to camera quality
        /// </summary>
        /// <param name="nMin">int camera min value</param>
        /// <param name="nMax">int camera max value</param>
        /// <param name="nAppQuality">int 0 - 3 converted from app quality - 0=poor,1=fair,2=good,3=Excellent</param>
        /// <returns>int camera quality</returns>
        public static int AppQualityToCameraQuality(int nMin, int nMax, int nAppQuality)
        {
            int nCameraQual;
            // Scales nMax alone, and nMin does not enter the result. For example, max 10000 and
            // Good give 7500, even if the camera minimum is 2000.
            switch (nAppQuality)
            {
                case (int)VideoQuality.Poor:
                    nCameraQual = (int)(nMax * 0.25);
                    break;
                case (int)VideoQuality.Fair:
                    nCameraQual = (int)(nMax * .50);
                    break;
                case (int)VideoQuality.Good:
                    nCameraQual = (int)(nMax * .75);
                    break;
                case (int)VideoQuality.Excellent:
                // Any unrecognised app quality is treated as Excellent, which maps to the full
                // maximum.
                default:
                    nCameraQual = (int)(nMax * 1.0);
                    break;
            }

            return nCameraQual;
        }

        /// <summary>
        /// [static] Convert the frame rate string to its index.
        /// </summary>
        /// <param name="sFrameRate">The string to be converted.</param>
        /// <returns>The index after conversion.</returns>
        /// <remarks>
        /// The following table shows the mapping between index and the corresponding string:
        /// <list type="table">
        ///     <listheader>
        ///         <term>Index</term>
        ///         <description>String</description>
        ///     </listheader>
        ///     <item>
        ///         <term>30</term>
        ///         <description>Unlimited</description>
        ///     </item>
        ///     <item>
        ///         <term>30</term>
        ///         <description>30</description>
        ///     </item>
        ///
        /// </list>
        /// </remarks>
        public static ushort ConvertFrameRateToIndex(string sFrameRate)
        {
            // Default = Full Frame Rate
            ushort nFrameRate = 30;

            try
            {
                // A null string, a non-numeric string or a value above 65535 makes this block
                // throw, and the result stays at 30.
                if (sFrameRate.CompareTo("Unlimited") == 0)
                    nFrameRate = 30;
                else
                    nFrameRate = UInt16.Parse(sFrameRate);
            }
            catch { }

            return nFrameRate;
        }

        /// <summary>
        /// [static] Convert the frame size string to its index.
        /// </summary>
        /// <param name="sFrameSize">The string to be converted.</param>
        /// <returns>The index after conversion.</returns>
        /// <remarks>
        /// The following table shows the mapping between index and the corresponding string:
        /// <list type="table">
        ///     <listheader>
        ///         <term>Index</term>
        ///         <description>String</description>
        ///     </listheader>
        ///     <item>
        ///         <term>0</term>
        ///         <description>176x112</description>
        ///     </item>
        ///     <item>
        ///         <term>1</term>
        ///         <description>352x240</description>
        ///     </item>
        ///     <item>
        ///         <term>2</term>
        ///         <description>704x240</description>
        ///     </item>
        ///     <item>
        ///         <term>3</term>
        ///         <description>704x480</description>
        ///     </item>
        /// </list>
        /// </remarks>
        public static UInt16 ConvertFrameSizeToIndex(string sFrameSize)
        {
            // Matching is exact and case-sensitive. Any other string gives index 0, the same value
            // as "176x112".
            UInt16 nFrameSize = 0;

            if (sFrameSize.CompareTo("176x112") == 0)
                nFrameSize = (UInt16)Frame_size.FRAME_SIZE_176x112;
            else if (sFrameSize.CompareTo("352x240") == 0)
                nFrameSize = (UInt16)Frame_size.FRAME_SIZE_352x240;
            else if (sFrameSize.CompareTo("704x240") == 0)
                nFrameSize = (UInt16)Frame_size.FRAME_SIZE_704x240;            
            else if (sFrameSize.CompareTo("704x480") == 0)
                nFrameSize =(UInt16)Frame_size.FRAME_SIZE_704x480;

            return nFrameSize;
        }

        /// <summary>
        /// [static] ConvertFrameSizeToSize - convert a frame size string to a Size structure.
        /// </summary>
        /// <param name="sFrameSize">The string to be converted.</param>
        /// <returns>The size after conversion.</returns>
        public static Size ConvertFrameSizeToSize(string sFrameSize)
        {
            Size szFrameSize = new Size(0, 0);

            // Named sizes are matched case-insensitively. "FULL" and "HALF" both map to the same
            // 2592x1944.
            if (0 == String.Compare(sFrameSize, "MAX DEFAULT", true) ||
                0 == String.Compare(sFrameSize, "DEFAULT", true))
            {
                szFrameSize.Width = 1600;
                szFrameSize.Height = 1200;
            }
            else if (0 == String.Compare(sFrameSize, "FULL", true) ||
                       0 == String.Compare(sFrameSize, "HALF", true))
            {
                // NVRDEVICES supports up to 2592x1944 (this is assumed to be 5MP due to older hardware)
                szFrameSize.Width = 2592;
                szFrameSize.Height = 1944;
            }
            else if (0 == String.Compare(sFrameSize, "D1", true))
            {
                szFrameSize.Width = 720;
                szFrameSize.Height = 480;
            }
            else if (0 == String.Compare(sFrameSize, "VGA", true))
            {
                szFrameSize.Width = 640;
                szFrameSize.Height = 480;
            }
            else if (0 == String.Compare(sFrameSize, "QVGA", true))
            {
                szFrameSize.Width = 320;
                szFrameSize.Height = 240;
            }
            else if (0 == String.Compare(sFrameSize, "4CIF", true))
            {
                szFrameSize.Width = 704;
                szFrameSize.Height = 576;
            }
            else if (0 == String.Compare(sFrameSize, "CIF", true))
            {
                szFrameSize.Width = 352;
                szFrameSize.Height = 288;
            }
            else if (0 == String.Compare(sFrameSize, "QCIF", true))
            {
                szFrameSize.Width = 176;
                szFrameSize.Height = 144;
            }
            else if (0 == String.Compare(sFrameSize, "NTSC 1280x1024", true))
            {
                szFrameSize.Width = 1280;
                szFrameSize.Height = 1024;
            }
            else if (0 == String.Compare(sFrameSize, "NTSC 1280x720", true))
            {
                szFrameSize.Width = 1280;
                szFrameSize.Height = 720;
            }
            else if (0 == String.Compare(sFrameSize, "NTSC 640x480", true))
            {
                szFrameSize.Width = 640;
                szFrameSize.Height = 480;
            }
            else if (0 == String.Compare(sFrameSize, "NTSC 320x240", true))
            {
                szFrameSize.Width = 320;
                szFrameSize.Height = 240;
            }
            else if (0 == String.Compare(sFrameSize, "NTSC 160x120", true))
            {
                szFrameSize.Width = 160;
                szFrameSize.Height = 120;
            }
            else
            {
                // Otherwise a "WxH" string with a lowercase x is expected, e.g. "1024x768" gives
                // 1024 by 768. On a parse failure, the width already set is kept and the height
                // stays 0.
                try
                {
                    char[] Delimeters = new char[1] { 'x' };
                    string[] sDimentions = sFrameSize.Split(Delimeters);
                    szFrameSize.Width = Int32.Parse(sDimentions[0]);
                    szFrameSize.Height = Int32.Parse(sDimentions[1]);
                }
                catch { }
            }

            return szFrameSize;
        }

        /// <summary>
        /// [static] convert datatype to readable string
        /// </summary>
        /// <param name="streamType">The type to be converted.</param>
        /// <returns>The name after conversion.</returns>
        public static string ConvertStreamTypeToString(eSampleType streamType)
        {
            string strType = "";
            switch (streamType)
            {
                case eSampleType.CC_SAMPLETYPE_MJPEG:
                    strType = "MJPEG";
                    break;
                case eSampleType.CC_SAMPLETYPE_MPEG4:
                    strType = "MPEG4";
                    break;
                case eSampleType.CC_SAMPLETYPE_MPEG4AVC:                   
                    strType = "H.264";
                    break;
                case eSampleType.CC_SAMPLETYPE_UNCOMPRESSEDVIDEO:
                case eSampleType.CC_SAMPLETYPE_UNCOMPRESSEDVIDEO_YUY2:
                    strType = "ANALOG";
                    break;
                default:                   
                    strType = "UNKNOWN";
                    break;
            }
            return strType;
        }


        /// <summary>
        /// [static] Convert a rotation angle in degrees to its rotate type value
        /// </summary>
        /// <param name="rotateType">The angle to be converted.</param>
        /// <returns>The value after conversion.</returns>
        public static int ConvertRotateTypeToValue(int rotateType)
        {
            int result = 0;

            // Degrees become the rotate index: 0, 90, 180 and 270 map to 0-3. Any other angle
            // counts as no rotation.
            switch (rotateType)
            {
                case 0: result = 0;
                    break;
                case 90: result = 1;
                    break;
                case 180: result = 2;
                    break;
                case 270: result = 3;
                    break;
                default: result = 0;
                    break;
            }

            return result;
        }


        /// <summary>
        /// [static] get camera resolution from 'string'
        /// </summary>
        /// <param name="size">string value</param>
        /// <returns>return Size</returns>
        public static Size GetCameraResolution(string size)       
        {
            // Starts at 360x240. Each dimension is replaced only if its own part parses, so
            // "1280x" gives 1280 by 240.
            Size camResolution = new Size(360, 240);
            try
            {
                char[] cDelimeters = new char[1] { 'x' };
                string[] sDimentions = size.Split(cDelimeters);
                
                // Input without a lowercase 'x' keeps the default. A null input throws, is logged,
                // and also returns the default.
                if (sDimentions.Length > 1)
                { 
                    //parse the string into width and height
                    if (!string.IsNullOrEmpty(sDimentions[0]) && sDimentions[0] != "MAX DEFAULT")
                    {
                        camResolution.Width = Int32.Parse(sDimentions[0]);
                    }

                    if (!string.IsNullOrEmpty(sDimentions[1]) && sDimentions[1] != "MAX DEFAULT")
                    {
                        camResolution.Height = Int32.Parse(sDimentions[1]);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogFile.Log(ex);
            }
            return camResolution;
        }

        /// <summary>
        /// Orders paths longest first so that nested folders come before their parents. Paths of
        /// equal length fall back to string order, and identical paths compare equal, so a
        /// dictionary using this comparer keeps each path once.
        /// </summary>
        class DirectoryLengthComparer : IComparer<string>
        {
            #region IComparer<string> Members

            public int Compare(string x, string y)
            {
                int Return;
                if (x.Length < y.Length)
                    Return = 1;
                else if (x.Length > y.Length)
                    Return = -1;
                else
                    Return = x.CompareTo(y);

                return Return;
            }
            #endregion
        }
    }
}
