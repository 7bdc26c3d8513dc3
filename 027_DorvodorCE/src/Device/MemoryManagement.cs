namespace Dorvodor.CE.Device
{
    using System;
    using System.IO;

    /// <summary>
    /// Memory figures of the device in bytes, read from the system's memory status (/proc/meminfo
    /// here); values beyond int range are clamped.
    /// </summary>
    public static class MemoryManagement
    {
        public static int TotalPhysicalMemory
        {
            get { return Read("MemTotal:"); }
        }

        public static int TotalVirtualMemory
        {
            get { return Read("CommitLimit:"); }
        }

        public static int AvailableVirtualMemory
        {
            // Floored at 0 when Committed_AS exceeds CommitLimit.
            get { return Math.Max(0, TotalVirtualMemory - Read("Committed_AS:")); }
        }

        private static int Read(string key)
        {
            try
            {
                foreach (string line in File.ReadAllLines("/proc/meminfo"))
                {
                    if (line.StartsWith(key, StringComparison.Ordinal))
                    {
                        // The number before the first space is taken as kilobytes. For example,
                        // "MemTotal:  2048 kB" gives 2048 × 1024 = 2,097,152 bytes.
                        long kilobytes = long.Parse(line.Substring(key.Length).Trim().Split(' ')[0]);
                        // Anything above int.MaxValue (just under 2 GiB) is clamped.
                        return (int)Math.Min(int.MaxValue, kilobytes * 1024);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            // 0 is returned when the file cannot be read or the key is absent.
            return 0;
        }
    }
}
