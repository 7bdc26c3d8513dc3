/*
 * Wraps RP1210 error codes in exceptions, holds the settings for opening a client connection, and
 * buffers received bus messages in a fixed ring of 100 slots. AddMessage writes each message into
 * the next slot, overwriting the oldest, and passes it to the shared MessageTiming.
 * FetchMessageList copies out the most recent unread slots, and Clear resets both the slots and
 * the timing data. All three methods take the same lock, so a receiving thread and a reading
 * thread can use one queue.
 */
using System;
using System.Collections.Generic;

namespace Dorvodor.IQ.BusDiagnostics
{
    public class RP1210Exception : Exception
    {
        public RP1210Exception(short errorCode)
        {
            ErrorCode = errorCode;
        }

        public short ErrorCode { get; private set; }

        /// <summary>
        /// Adds the enum name after the number only when the code is defined in RP1210ErrorCode;
        /// otherwise only the number is shown.
        /// </summary>
        public override string Message
        {
            get
            {
                if (Enum.IsDefined(typeof(RP1210ErrorCode), ErrorCode))
                {
                    return string.Format("RP1210 Error Code: {0} ({1})",
                                         ErrorCode, (RP1210ErrorCode) ErrorCode);
                }
                return string.Format("RP1210 Error Code: {0}",
                                     ErrorCode);
            }
        }
    }

    public class RP1210ClientConnectException : RP1210Exception
    {
        public RP1210ClientConnectException(short errorCode) : base(errorCode)
        {
        }
    }

    public class ConnectionParameters
    {
        /// <summary>
        /// Each protocol getter builds a new null-terminated array on every call, so a caller can
        /// change the bytes it gets without affecting other callers.
        /// </summary>
        public static byte[] ProtocolJ1708
        {
            get { return new byte[] {Convert.ToByte('J'), Convert.ToByte('1'), Convert.ToByte('7'), Convert.ToByte('0'), Convert.ToByte('8'), 0}; }
        }

        public static byte[] ProtocolJ1939
        {
            get { return new byte[] {0x4A, 0x31, 0x39, 0x33, 0x39, 0x00}; }
        }

        public static byte[] CAN
        {
            get { return new byte[] { 0x43, 0x41, 0x4E, 0x00 }; }
        }

        public static byte[] NULL
        {
            get { return new byte[] { (byte)'N', (byte)'U', (byte)'L', (byte)'L', (byte)0x00 }; }
        }

        /// <summary>
        /// Sets only the device and protocol; the buffer sizes and the packetizing flag stay zero
        /// and the window handle stays IntPtr.Zero until set directly.
        /// </summary>
        public ConnectionParameters(short deviceId, byte[] protocol)
        {
            nDeviceID = deviceId;
            fpchProtocol = protocol;
        }

        public IntPtr hwndClient = IntPtr.Zero;
        public short nDeviceID;
        public byte[] fpchProtocol;
        public int lTxBufferSize;
        public int lRcvBufferSize;
        public short nIsAppPacketizingIncomingMsgs;
    }

    public class BusMessageQueue
    {
        private const int MessageQueueSize = 100;

        private readonly short messageBufferSize;
        private readonly short messageListSize;
        private readonly IList<BusMessage> busMessageList;
        /// <summary>
        /// Scratch buffer shared by every FetchMessageList call; it is only used under threadLock.
        /// </summary>
        private byte[] messageTransferBuffer;
        /// <summary>
        /// Index of the slot written last, not the next free one. It starts at 0, so the first
        /// message goes into slot 1.
        /// </summary>
        private int insertionPos;
        private readonly MessageTiming messageTiming;
        private object threadLock = new object();

        public BusMessageQueue(short messageBufferSize, short messageListSize, MessageTiming messageTiming)
        {
            this.messageBufferSize = messageBufferSize;
            this.messageListSize = messageListSize;
            messageTransferBuffer = new byte[messageBufferSize];
            this.messageTiming = messageTiming;

            var m = new List<BusMessage>(MessageQueueSize);
            for (var i = 0; i < MessageQueueSize; i++)
            {
                m.Add(new BusMessage(this.messageBufferSize));
            }
            busMessageList = m.AsReadOnly();
        }

        public void Clear()
        {
            lock (threadLock)
            {
                foreach (var m in busMessageList)
                {
                    m.Clear();
                }
                messageTiming.Clear();
            }
        }

        public void AddMessage(byte[] message, short bytesRead)
        {
            lock (threadLock)
            {
                // Advancing before writing keeps insertionPos on the newest message, which
                // FetchMessageList relies on.
                insertionPos = IncrementQueuePosition(insertionPos);
                busMessageList[insertionPos].SetMessage(message, bytesRead);
                messageTiming.AddModuleMessage(message, bytesRead);
            }
        }

        /// <summary>
        /// messageList must already hold at least messageListSize inner lists, since entries are
        /// reached by index and never added. On return, messageCount gives how many of them hold
        /// new data, oldest first.
        /// </summary>
        public void FetchMessageList(List<List<byte>> messageList, out int messageCount)
        {
            lock (threadLock)
            {
                messageCount = 0;
                // One slot past the newest message, which is where the walk stops.
                var maxMessages = IncrementQueuePosition(insertionPos);
                // Example: insertionPos 5 and messageListSize 10 give maxMessages 6 and i -4,
                // wrapped to 96, so slots 96 to 99 and 0 to 5 are read.
                var i = maxMessages - messageListSize;
                if (i < 0)
                {
                    i = MessageQueueSize + i;
                }
                for (; i != maxMessages; i = IncrementQueuePosition(i))
                {
                    short messageLen;
                    // Skips slots with nothing new. Reading marks a slot as read, so
                    // each message is returned only once.
                    if (!busMessageList[i].GetMessage(messageTransferBuffer, out messageLen))
                        continue;
                    messageList[messageCount].Clear();
                    for (var j = 0; j < messageLen; j++)
                    {
                        messageList[messageCount].Add(messageTransferBuffer[j]);
                    }
                    messageCount++;
                }
            }
        }

        /// <summary>
        /// Steps forward with wraparound, so 99 becomes 0.
        /// </summary>
        private int IncrementQueuePosition(int pos)
        {
            if (pos < (MessageQueueSize - 1))
            {
                pos++;
            }
            else
            {
                pos = 0;
            }
            return pos;
        }

        private class BusMessage
        {
            private byte[] buffer;
            /// <summary>
            /// Starts true with length zero; Clear is what marks a slot as having nothing new.
            /// </summary>
            private volatile bool modified = true;
            private short messageLength;

            public BusMessage(int messageBufferSize)
            {
                buffer = new byte[messageBufferSize];
            }

            public void Clear()
            {
                modified = false;
            }

            public bool GetMessage(byte[] returnBuffer, out short messageLength)
            {
                if (modified)
                {
                    messageLength = this.messageLength;
                    // Copies only messageLength bytes, so returnBuffer has to be at least as long
                    // as this slot's buffer.
                    Array.Copy(buffer, returnBuffer, messageLength);
                    modified = false;
                    return true;
                }
                messageLength = 0;
                return false;
            }

            public void SetMessage(byte[] message, short bytesRead)
            {
                // Truncates to the slot size; with a 256-byte slot, a 300-byte read stores 256
                // bytes.
                messageLength = Math.Min(bytesRead, (short)buffer.Length);
                Array.Copy(message, buffer, messageLength);
                // The flag is set after the copy, so a reader that sees it set finds the new data
                // already in place.
                modified = true;
            }
        }
    }

#pragma warning disable 169, 414 //The field is never used.
    public class RP1210Constants
    {
        /// <summary>
        /// Blocking and mode flags are 1 for on and 0 for off.
        /// </summary>
        private const short BLOCKING_IO = 1;
        private const short NON_BLOCKING_IO = 0;
        private const byte CONVERTED_MODE = 1;
        private const byte RAW_MODE = 0;

        /// <summary>
        /// The four filter kinds are single bits (1, 2, 4, 8), so they can be combined with OR into
        /// one mask.
        /// </summary>
        private const byte FILTER_PGN = 1;
        private const byte FILTER_PRIORITY = 2;
        private const byte FILTER_SOURCE = 4;
        private const byte FILTER_DESTINATION = 8;
        private const byte FILTER_INCLUSIVE = 0;
        private const byte FILTER_EXCLUSIVE = 1;
        private const byte SILENT_J1939_CLAIM = 0;
        private const byte PASS_J1939_CLAIM_MESSAGES = 1;

        private const byte CHANGE_BAUD_NOW = 0x00;
        private const byte MSG_FIRST_CHANGE_BAUD = 0x01;
        /// <summary>
        /// Baud codes run in order from 0x00 for 9600 up to 0x07 for 1000k.
        /// </summary>
        private const byte RP1210_BAUD_9600 = 0x00;
        private const byte RP1210_BAUD_19200 = 0x01;
        private const byte RP1210_BAUD_38400 = 0x02;
        private const byte RP1210_BAUD_57600 = 0x03;
        private const byte RP1210_BAUD_125k = 0x04;
        private const byte RP1210_BAUD_250k = 0x05;
        private const byte RP1210_BAUD_500k = 0x06;
        private const byte RP1210_BAUD_1000k = 0x07;

        private const byte GET_CONFIG = 0x01;
        private const byte SET_CONFIG = 0x02;

        private const byte FIVE_BAUD_INIT = 0x04;
        private const byte FAST_INIT = 0x05;
        /// <summary>
        /// The CAN format codes run from 0x00 to 0x04, with separate codes for standard and
        /// extended identifiers.
        /// </summary>
        private const byte StandardCAN = 0x00;
        private const byte ExtendedCAN = 0x01;
        private const byte Standard_CAN_ISO15765_Extended = 0x02;
        private const byte Extended_CAN_ISO15765_Extended = 0x03;
        private const byte Standard_Mixed_CAN_ISO15765 = 0x04;
        private const byte ISO15765_ActualMessage = 0x00;
        private const byte ISO15765_Confirm = 0x01;
        private const byte ISO15765_FF_Indication = 0x02;
        private const byte LinkType_Generic_Can = 0;
        private const byte LinkType_GJ1939_ISO15765_2_Annex_A = 1;
        private const byte LinkType_GJ1939_ISO15765_3 = 2;
    }
#pragma warning restore 169, 414
}
