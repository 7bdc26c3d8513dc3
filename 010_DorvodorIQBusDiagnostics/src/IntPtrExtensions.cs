using System;

namespace Dorvodor.IQ.BusDiagnostics
{
    public static class IntPtrExtensions
    {
        /// <summary>
        /// Arithmetic goes through Int64, so pointers of any process width are handled.
        /// </summary>
        public static IntPtr Increment(this IntPtr pointer, int val)
        {
            return new IntPtr(pointer.ToInt64() + val);
        }
    }
}
