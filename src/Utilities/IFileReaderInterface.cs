/*
 * Reader contract for video files: open and close, positioning and seeking, reads into a caller
 * buffer at an offset, cache checks and cached reads, typed value reads, and a FrameState event
 * that passes a VideoFrameState.
 */
using System;

namespace BelriMex.Utilities {
    public delegate void FrameState(VideoFrameState frame_state);

    public interface IFileReaderInterface {
        /// <summary>
        /// Position is set and read as 32 bits here, while Seek and GetLength work in 64 bits.
        /// </summary>
        UInt32 SetPosition(UInt32 value);
        UInt32 GetPosition();
        bool GetCanRead();
        Int64 GetLength();
        void SetPageSize(int size);
        void EnableBackgroundCaching(bool enable);
        void SetRemoteAddress(string address);
        Int64 Seek(Int64 position, System.IO.SeekOrigin origin);
        bool Open(string fileName);
        void Close();
        bool IsOpen();
        int Read(byte[] pData, int offset, int size);
        bool IsCached(UInt32 position);
        int ReadFromCache(byte[] pData, int offset, int size);
        byte ReadByte();

        UInt16 ReadUInt16();

        UInt32 ReadUInt32();

        Int64 ReadInt64();

        String ReadString();

        Byte[] ReadBytes(int count);

        event FrameState OnUpdateFrameState;
    }
}
