namespace Dorvodor.CE.Threading
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// A named mutex: only one owner of a name at a time; createdNew tells whether this instance
    /// created the name or found it already in use, in this process or another. Where named
    /// mutexes are private to a process (Mono on Unix), the name is also held across processes
    /// by a shared lock on a file named after it in the temp folder.
    /// </summary>
    public class MutexEx : IDisposable
    {
        private const int O_RDWR = 2, O_CREAT = 0x40, LOCK_SH = 1, LOCK_EX = 2, LOCK_NB = 4;
        private readonly Mutex mutex;
        private int lockFile = -1;

        public MutexEx(bool initiallyOwned, string name)
            : this(initiallyOwned, name, out bool createdNew)
        {
        }

        public MutexEx(bool initiallyOwned, string name, out bool createdNew)
        {
            mutex = new Mutex(initiallyOwned, name, out createdNew);
            if (name != null && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                StringBuilder fileName = new StringBuilder("MutexEx.");
                foreach (char c in name)
                {
                    fileName.Append(char.IsLetterOrDigit(c) ? c : '_');
                }
                lockFile = open(Path.Combine(Path.GetTempPath(), fileName + ".lock"), O_RDWR | O_CREAT, 0x1B6);
                if (lockFile >= 0)
                {
                    // Only the first holder of the name gets the exclusive lock; every holder then
                    // keeps a shared one until it closes.
                    createdNew &= flock(lockFile, LOCK_EX | LOCK_NB) == 0;
                    flock(lockFile, LOCK_SH);
                }
            }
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
            if (lockFile >= 0)
            {
                close(lockFile);
                lockFile = -1;
            }
        }

        public void Dispose()
        {
            Close();
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int open(string path, int flags, int mode);

        [DllImport("libc")]
        private static extern int flock(int fd, int operation);

        [DllImport("libc")]
        private static extern int close(int fd);
    }
}
