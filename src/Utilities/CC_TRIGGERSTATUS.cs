/*
 * Serializable record of a 64-bit start time with 16-bit sensor and 32-bit status-bit fields.
 */
using System;

namespace BelriMex.Utilities
{
    [System.Serializable]
    public struct CC_TRIGGERSTATUS
    {
        public Int64 nStartTime;
        public UInt16 nSensors;
        public UInt32 nStatusBits;
    }
}
