using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dorvodor.IQ.BusDiagnostics;
using Dorvodor.IQ.Common;
using Xunit;

namespace Dorvodor.Tests.BusDiagnostics
{
    public class BusMessageReaderTests
    {
        /// <summary>
        /// One frame size serves the reader, the queue and every receive buffer below.
        /// </summary>
        private const short MessageSize = 32;

        /// <summary>
        /// Lays the adapter's ini files where the device keeps them, unless they are there.
        /// </summary>
        public BusMessageReaderTests()
        {
            string xvdsIni = Path.Combine(Paths.XvdsDirectory, "xvds.ini");
            string appConfigIni = Path.Combine(Paths.XvdsDirectory, @"Ini\AppConfig.ini");
            Directory.CreateDirectory(Path.Combine(Paths.XvdsDirectory, "Ini"));
            // Files are written only when absent, so ini files already on the machine are never
            // overwritten.
            if (!File.Exists(xvdsIni))
            {
                File.WriteAllText(xvdsIni, "[RP1210a]\r\nDefault=DGDPA\r\nDGDPA=DGDPA5MA.dll\r\n");
            }
            if (!File.Exists(appConfigIni))
            {
                File.WriteAllText(appConfigIni, "[Device IDs]\r\nDGDPA_J1939=1\r\nDGDPA_J19392=2\r\nDGDPA_J19393=\r\nDGDPA_J1708=1\r\n");
            }
        }

        /// <summary>
        /// Reads count frames on the protocol as the bus diagnostics screen does, and returns the
        /// frames fetched from the queue and the message rates of the modules.
        /// </summary>
        private static List<List<byte>> Monitor(string protocol, int count, SortedList<string, double> rates, out string speed)
        {
            MessageTiming timing = new MessageTiming(10, 5);
            BusMessageQueue queue = new BusMessageQueue(MessageSize, (short)count, timing);
            queue.Clear();
            timing.SetProtocolParameters(protocol);
            using (BusMessageReader reader = new BusMessageReader(MessageSize) { Protocol = protocol })
            {
                reader.LoadRP1210Interface();
                reader.Connect();
                // The reported speed is null-padded, so it is trimmed before being compared with
                // "250000".
                speed = reader.ConnectionSpeed.TrimEnd('\0');
                byte[] rx = new byte[MessageSize];
                // A read that returns no bytes is not counted, so the loop keeps polling until
                // count frames have been queued.
                for (int read = 0; read < count;)
                {
                    short bytesRead;
                    Assert.Equal(0, reader.ReadMessage(out bytesRead, rx));
                    if (bytesRead > 0)
                    {
                        queue.AddMessage(rx, bytesRead);
                        read++;
                    }
                }
                // Disconnect comes before the interface is unloaded.
                reader.Disconnect();
                reader.UnloadRP1210Interface();
            }
            // FetchMessageList fills lists made beforehand, so one list is made per frame
            // expected. Only the first messageCount of them hold frames, hence the Take below.
            List<List<byte>> messages = Enumerable.Range(0, count).Select(i => new List<byte>()).ToList();
            int messageCount;
            queue.FetchMessageList(messages, out messageCount);
            timing.UpdateModuleList(rates);
            return messages.Take(messageCount).ToList();
        }

        [Fact]
        public void Counts_J1939_messages_and_rates_per_source_address()
        {
            SortedList<string, double> rates = new SortedList<string, double>();
            string speed;
            List<List<byte>> messages = Monitor("J1939 - Ch1", 32, rates, out speed);

            Assert.Equal("250000", speed);
            Assert.Equal(32, messages.Count);
            // Byte 9 of each queued frame is grouped on as the source address.
            Dictionary<byte, int> perAddress = messages.GroupBy(m => m[9]).ToDictionary(g => g.Key, g => g.Count());
            // 20 + 10 + 2 = 32, every frame read.
            Assert.Equal(new Dictionary<byte, int> { { 0x00, 20 }, { 0x03, 10 }, { 0x0B, 2 } }, perAddress);
            // SortedList keeps its keys in ordinal order, so the module names come back
            // alphabetical.
            Assert.Equal(new[] { "Brakes - System Controller", "Engine #1", "Transmission #1" }, rates.Keys);
            // Expected rates are intervals per elapsed milliseconds, times 1000. Nine intervals
            // over 90 ms is 100 per second, even though the engine sent 20 frames. Nine over 180
            // ms is 50, and the brakes' single interval over 100 ms is 10.
            Assert.Equal(1000.0 * 9 / 90, rates["Engine #1"], 3);
            Assert.Equal(1000.0 * 9 / 180, rates["Transmission #1"], 3);
            Assert.Equal(1000.0 * 1 / 100, rates["Brakes - System Controller"], 3);
        }

        [Fact]
        public void Module_rate_stays_the_same_when_read_again()
        {
            // Ten J1708 messages from one module, 100 ms apart: 10 messages per second.
            MessageTiming timing = new MessageTiming(10, 5);
            timing.SetProtocolParameters("J1708");
            for (int i = 0; i < 10; i++)
            {
                // The stamp goes in bytes 2 and 3, high byte first. Values 1000 to 1900 fit in 16
                // bits.
                int stamp = 1000 + 100 * i;
                byte[] message = { 0, 0, (byte)(stamp >> 8), (byte)stamp, 0, 0x80, 0xBE, 0x40 };
                timing.AddModuleMessage(message, (short)message.Length);
            }

            SortedList<string, double> rates = new SortedList<string, double>();
            timing.UpdateModuleList(rates);
            Assert.Equal(10.0, rates.Values.Single(), 3);
            // A second call must give the same rate, so reading the rates neither consumes nor
            // adds to what was timed.
            timing.UpdateModuleList(rates);
            Assert.Equal(10.0, rates.Values.Single(), 3);
        }

        [Fact]
        public void Messages_added_after_a_fetch_are_fetched_next_time()
        {
            MessageTiming timing = new MessageTiming(10, 5);
            BusMessageQueue queue = new BusMessageQueue(MessageSize, 10, timing);
            queue.Clear();
            List<List<byte>> messages = Enumerable.Range(0, 10).Select(i => new List<byte>()).ToList();
            int messageCount;

            for (byte i = 0; i < 10; i++)
                queue.AddMessage(new byte[] { i }, 1);
            queue.FetchMessageList(messages, out messageCount);
            Assert.Equal(10, messageCount);

            // After a fetch, only frames added since then come back, starting at the front of the
            // list.
            for (byte i = 10; i < 13; i++)
                queue.AddMessage(new byte[] { i }, 1);
            queue.FetchMessageList(messages, out messageCount);
            Assert.Equal(3, messageCount);
            Assert.Equal(new byte[] { 10, 11, 12 }, messages.Take(3).Select(m => m[0]));
        }

        [Fact]
        public void An_unknown_protocol_reads_channel_1_without_module_timing()
        {
            SortedList<string, double> rates = new SortedList<string, double>();
            string speed;
            // An unnamed protocol still connects and reads, but fills no module rates.
            List<List<byte>> messages = Monitor("J1850", 4, rates, out speed);

            Assert.Equal(4, messages.Count);
            Assert.Equal(0x00, messages[0][9]);
            Assert.Empty(rates);
        }
    }
}
