using System;
using System.Collections.Generic;
using System.Linq;

namespace Dorvodor.IQ.BusDiagnostics
{
    /// <summary>
    /// Tracks message timings of modules
    /// </summary>
    public class MessageTiming
    {
        #region Private fields

        /// <summary>
        /// Number of bytes holding the time stamp of a message.
        /// </summary>
        private readonly int timeStampByteCount;

        /// <summary>
        /// List of MessageTiming objects accessed by module name strings.
        /// </summary>
        private readonly SortedList<string, ModuleMessageTiming> moduleMessageTimings;

        /// <summary>
        /// Index into a message where the module description (MID or SA) is located.
        /// </summary>
        private byte moduleDescriptionIndex;

        /// <summary>
        /// Ensures this object is accessed by one thread at a time.
        /// </summary>
        private object threadLock = new object();

        #endregion

        #region Private properties

        #region Nested type(s)

        /// <summary>
        /// Holds the message timings for a single module.
        /// </summary>
        private class ModuleMessageTiming
        {
            /// <summary>
            /// Number of message timings to track. The message count and timings will be based on this number of messages.
            /// </summary>
            private const int QueueLength = 10;

            /// <summary>
            /// The queue holding timeStamps for messages received for a module.
            /// </summary>
            private Queue<int> timingQueue;

            /// <summary>
            /// The timeStamp for the last message received in the queue.
            /// </summary>
            private int lastTimeStamp;

            /// <summary>
            /// Constructs an instance of a ModuleMessageTiming.
            /// </summary>
            public ModuleMessageTiming()
            {
                // QueueLength is only an initial capacity here. The limit on queue size is
                // enforced in CountMessage.
                timingQueue = new Queue<int>(QueueLength);
            }

            /// <summary>
            /// Enqueues a timeStamp.
            /// </summary>
            /// <param name="timeStamp">The timeStamp to enqueue.</param>
            public void CountMessage(int timeStamp)
            {
                // Each module keeps a sliding window of at most QueueLength time stamps. The
                // newest time stamp is also stored separately so the rate calculation can use the
                // window's end without walking the queue.
                timingQueue.Enqueue(timeStamp);
                lastTimeStamp = timeStamp;
                // The count is checked after adding, so the queue never holds more than 10 entries
                // between calls. The 11th entry pushes out the oldest one.
                if (timingQueue.Count() > QueueLength)
                {
                    timingQueue.Dequeue();
                }
            }

            /// <summary>
            /// Calculates the average messages per second based on the timings for the messages.
            /// </summary>
            /// <returns>Returns the calculated average messages per second.</returns>
            public double GetMessagesPerSecond()
            {
                // An empty queue means no message has been counted since creation, so the rate is
                // zero.
                int count = timingQueue.Count();
                if (count == 0)
                {
                    return 0;
                }

                // Peek reads the oldest time stamp without removing it from the window. For
                // example, 10 stamps spanning 900 ms give 1000*9/900 = 10 messages per second.
                double messagesPerSecond = CalculateRate(count, timingQueue.Peek(), lastTimeStamp);
                return messagesPerSecond;
            }
        }
        #endregion

        #endregion

        #region Explicit constructor(s)

        /// <summary>
        /// Constructs a MessageTiming object with a maximum capacity of modules being tracked.
        /// </summary>
        /// <param name="capacity">Indicates the maximum number of modules this object can track.</param>
        /// <param name="timeStampByteCount">Indicates the number of bytes holding the time stamp of a message.</param>
        public MessageTiming(int capacity, int timeStampByteCount)
        {
            // SortedList capacity is only an initial allocation. More modules than this can still
            // be added.
            moduleMessageTimings = new SortedList<string, ModuleMessageTiming>(capacity);
            this.timeStampByteCount = timeStampByteCount;
        }
        #endregion

        #region Public method(s)

        /// <summary>
        /// Clears out all the module names and message timings.
        /// </summary>
        public void Clear()
        {
            // Lock out any other thread
            lock (threadLock)
            {
                moduleMessageTimings.Clear();
            }
        }

        /// <summary>
        /// Gets the module name from the input message.  The name will be a description that is located in the message at a provided offset.
        /// </summary>
        /// <param name="message">The message from which to get the module name.</param>
        /// <param name="byteCount">The byte count of the message.</param>
        /// <returns>Returns the module name as a string.</returns>
        private string GetModuleName(byte[] message, short byteCount)
        {
            // The index must lie inside the message's byte count before it is read. Shorter
            // messages, and protocols without a configured index, get an empty name.
            if (byteCount > moduleDescriptionIndex)
            {
                switch (moduleDescriptionIndex)
                {
                    // Index 5 is set only for J1708 in SetProtocolParameters.
                    case 5:
                        // Get the J1708 MID description
                        return MIDs.GetDescription(message[moduleDescriptionIndex]);

                    // Index 9 is set only for the J1939 channels in SetProtocolParameters.
                    case 9:
                        // Get the J1939 SA description
                        return SAs.GetDescription(message[moduleDescriptionIndex]);
                }
            }

            // Messages that are too short are all counted together under the empty-string key.
            return string.Empty;
        }

        /// <summary>
        /// Adds a message to the timing tracking based on its module name and timestamp.
        /// </summary>
        /// <param name="message">The message byte array.</param>
        /// <param name="byteCount">The byte count of the message.</param>
        public void AddModuleMessage(byte[] message, short byteCount)
        {
            // An index of 0 means the protocol has no module identifier, so no timing is recorded.
            // The index is read here before the lock is taken.
            if (moduleDescriptionIndex == 0)
            {
                return;
            }

            // Lock out any other thread
            lock (threadLock)
            {
                // Get the module name
                var moduleName = GetModuleName(message, byteCount);

                ModuleMessageTiming mmt;
                // The first message from a module creates its timing entry. Entries last until
                // Clear is called.
                if (moduleMessageTimings.TryGetValue(moduleName, out mmt) == false)
                {
                    mmt = new ModuleMessageTiming();
                    moduleMessageTimings.Add(moduleName, mmt);
                }

                // The time stamp comes from the first four bytes of the message, while the module
                // name comes from the protocol offset.
                mmt.CountMessage(ReadTimeStamp(message, byteCount));
            }
        }

        /// <summary>
        /// Sets the index of the module description from the protocol name. 
        /// </summary>
        /// <param name="protocolName">The protocol name.</param>
        public void SetProtocolParameters(string protocolName)
        {
            // Lock out any other thread
            lock (threadLock)
            {
                // The protocol name must match exactly, including spaces and case. Any unknown
                // name turns timing off.
                switch (protocolName)
                {
                    case "J1708":
                        moduleDescriptionIndex = 5;
                        break;
                    case "J1939 - Ch1":
                    case "J1939 - Ch2":
                    case "J1939 - Ch3":
                        moduleDescriptionIndex = 9;
                        break;
                    case "CAN - Ch1":
                    case "CAN - Ch2":
                    default:
                        // Does not have a module description
                        moduleDescriptionIndex = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Updates the moduleList with the module name and messages per second from the moduleMessageTimings list.
        /// </summary>
        /// <param name="moduleList">The module list to update.</param>
        public void UpdateModuleList(SortedList<string, double> moduleList)
        {
            // Lock out any other thread
            lock (threadLock)
            {
                // Existing entries in moduleList are overwritten or added, but modules missing
                // from this object are never removed from it.
                foreach (var kvp in moduleMessageTimings)
                {
                    moduleList[kvp.Key] = kvp.Value.GetMessagesPerSecond();
                }
            }
        }
        #endregion

        #region Private method(s)

        /// <summary>
        /// Finds the timestamp in a message.
        /// </summary>
        /// <param name="message">The message to search for a timestamp.</param>
        /// <param name="byteCount">The length of the message.</param>
        /// <returns>Returns the timestamp if found otherwise 0.</returns>
        private int ReadTimeStamp(byte[] message, int byteCount)
        {
            // A message of four bytes or fewer does not hold a time stamp followed by data, so 0
            // is returned. CalculateRate treats 0 as "no rate".
            if (byteCount <= 4)
            {
                return 0;
            }

            int timeStamp = 0;
            // Bytes in the message are swapped
            for (int i = 0; i < 4; ++i)
            {
                // Bytes 0 to 3 are combined with the most significant byte first. For example, 00
                // 00 03 E8 gives 1000. If byte 0 is 0x80 or higher, the result is negative.
                timeStamp <<= 8;
                timeStamp |= message[i];
            }

            return timeStamp;
        }

        /// <summary>
        /// Calculates the message rate based on the number of messages counted and the start time based on the startTimeStamp of counted messages.
        /// </summary>
        /// <param name="count">The message count that represents the time duration to be used.</param>
        /// <param name="startTimeStamp">The time stamp for the first message counted.</param>
        /// <param name="lastTimeStamp">The time stamp for the last message counted.</param>
        /// <returns>Returns the calculated rate.</returns>
        private static double CalculateRate(int count, int startTimeStamp, int lastTimeStamp)
        {
            // A zero start stamp comes from a message with no time stamp, so no rate is reported.
            if (startTimeStamp == 0)
            {
                return 0;
            }

            // Time stamps are in milliseconds, so the count of intervals (count minus one) divided
            // by duration is scaled by 1000 to give messages per second.
            int duration = lastTimeStamp - startTimeStamp; // in mS
            // Equal stamps, such as a window holding a single message, would divide by zero.
            if (duration == 0)
            {
                return 0;
            }

            return ((1000.0 * (count - 1)) / duration);
        }
        #endregion
    }
}
