namespace Dorvodor.CE.Threading
{
    using System;
    using System.Threading;

    /// <summary>
    /// A named mutex: only one owner of a name at a time; createdNew tells whether this instance
    /// created the name or found it already taken.
    /// </summary>
    public class MutexEx : IDisposable
    {
        private readonly Mutex mutex;

        public MutexEx(bool initiallyOwned, string name)
            : this(initiallyOwned, name, out bool createdNew)
        {
        }

        public MutexEx(bool initiallyOwned, string name, out bool createdNew)
        {
            mutex = new Mutex(initiallyOwned, name, out createdNew);
        }

        public bool WaitOne()
        {
            return mutex.WaitOne();
        }

        public void ReleaseMutex()
        {
            mutex.ReleaseMutex();
        }

        public void Close()
        {
            mutex.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
