using System;

namespace Dorvodor.IQ.BusDiagnostics
{
    public static class IntPtrExtensions
    {
        /// <summary>
        /// Arithmetic goes through Int32, and ToInt32 throws on pointers wider than that.
        /// </summary>
        public static IntPtr Increment(this IntPtr pointer, int val)
        {
            return new IntPtr(pointer.ToInt32() + val);
        }
    }
}
