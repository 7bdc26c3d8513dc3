// Stands in for OpenNETCF.Threading.NamedMutex: a mutex visible to other processes by name, over .NET's Mutex.
using System.Threading;

namespace OpenNETCF.Threading
{
    public class NamedMutex
    {
        private readonly Mutex mutex;

        public NamedMutex(bool initiallyOwned, string name)
        {
            mutex = new Mutex(initiallyOwned, name);
        }

        public bool WaitOne(int millisecondsTimeout)
        {
            return mutex.WaitOne(millisecondsTimeout);
        }

        public void ReleaseMutex()
        {
            mutex.ReleaseMutex();
        }
    }
}
