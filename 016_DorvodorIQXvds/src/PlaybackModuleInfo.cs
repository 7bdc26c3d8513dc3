/*
 * Internal playback module record: ids, plus a count and raw pointer for recorded ids.
 */
using System;

namespace Dorvodor.IQ.Xvds
{
    internal struct PlaybackModuleInfo
    {
        public int ModuleID;
        public int ModHandle;
        public short RecordedVDSIDCount;
        public IntPtr RecordedVDSIDsPointer;
    }
}
