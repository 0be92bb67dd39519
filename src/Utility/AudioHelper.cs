/*
 * Holds the audio format constants, 8-bit mono PCM at 8000 samples per second, and wraps raw
 * samples of that format in a 44-byte RIFF/WAVE header.
 */
using System.IO;

namespace BelriMex.Utility
{
    /// <summary>
    /// contains constants for capturing audio 
    /// </summary>
    public class AudioHelper
    {
        //ports for FM audio (here for legacy purposes)
        public const int INCOMING_AUDIO_PORT = 6327;
        public const int OUTGOING_AUDIO_PORT = 6328;
        public const int CAMERA_AUDIO_PORT = 6000;

        //client app constants
        public const int CLIENT_WAVE_BUFFER_SIZE = 768;
        public const int CAMERA_HEADER_LENGTH = 64;
        public const int CAMERA_LENGTH_INDEX = 12;
        public const short BITS_PER_SAMPLE = 8;
        public const int SAMPLE_RATE = 8000;
        public const short COMPRESSION = 1;
        public const short CHANNELS = 1;
        public const int WAVE_HEADER_SIZE = 44;
        public const int CLIENT_STREAM_BUFFER_TIME = 1000;
        public const int BITS_PER_BYTE = 8;
        public const int MS_PER_S = 1000;
        /// <summary>
        /// One buffer time in bytes: 1000 ms × 8000 Hz × 8 bits / (8 × 1000) = 8000 bytes, one
        /// second of audio.
        /// </summary>
        public const int CLIENT_STREAM_BUFFER_SIZE = ((CLIENT_STREAM_BUFFER_TIME * SAMPLE_RATE * BITS_PER_SAMPLE) / (BITS_PER_BYTE * MS_PER_S));

        /// <summary>
        /// Null audio throws at audio.Length; empty audio yields just the 44-byte header.
        /// </summary>
        public static byte[] AttachWavHeader(byte[] audio)
        {
            var m = new MemoryStream();
            var wr = new BinaryWriter(m);

            wr.Write(0x46464952); // "RIFF"
            // The RIFF size excludes the first 8 bytes: 8000 bytes of audio gives 44 + 8000 − 8 =
            // 8036.
            wr.Write(WAVE_HEADER_SIZE + audio.Length - 8); // ChkSize
            wr.Write(0x45564157); // "WAVE"
            wr.Write(0x20746d66); // "fmt "
            wr.Write(16); // Subchunk1Size
            // COMPRESSION, CHANNELS and BITS_PER_SAMPLE are short, so each takes 2 bytes, which
            // the 44-byte header size depends on.
            wr.Write(COMPRESSION); // AudioFormat
            wr.Write(CHANNELS); // NumChannels
            wr.Write(SAMPLE_RATE); // SampleRate
            // Equal to the sample rate only because one channel of 8-bit samples is one byte per
            // sample; BlockAlign below relies on the same.
            wr.Write(SAMPLE_RATE); // ByteRate
            wr.Write(CHANNELS); // BlockAlign
            wr.Write(BITS_PER_SAMPLE); // BitsPerSample
            wr.Write(0x61746164); //  "data"
            wr.Write(audio.Length); // Subchunk2Size
            wr.Write(audio);

            wr.Close();

            return m.ToArray();
        }
    }
}
