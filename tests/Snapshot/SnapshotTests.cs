using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Dorvodor.IQ.Snapshot;
using Xunit;

namespace Dorvodor.Tests.Snapshot
{
    public class SnapshotTests
    {
        private static string TempFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".snp");
        }

        [Fact]
        public void Recorded_snapshot_plays_back_the_same_values_in_order()
        {
            string path = TempFile();
            // Category id 3 is the key used for the lookup in Modules[0].Categories after loading.
            var module = new SnapshotModule(7, 0, 0, "Engine", "ENG", "Engine app");
            var category = new SnapshotCategory(module, 3, "Sensors");
            module.Categories.Add(category.Id, category);
            var speed = new SnapshotParameterDetail(module, 190) { Description = "Engine Speed", EnglishUnits = "rpm", MetricUnits = "rpm" };
            var brake = new SnapshotParameterDetail(module, 70) { Description = "Parking Brake" };
            brake.Enumerations.Add(new SnapshotParameterEnumeration(0, "Off"));
            brake.Enumerations.Add(new SnapshotParameterEnumeration(1, "On"));
            // Each detail goes both into the category and into the module's dictionary keyed by
            // Id. The count of 2 after loading depends on both.
            foreach (var detail in new[] { speed, brake })
            {
                detail.Categories.Add(category);
                module.ParameterDetails.Add(detail.Id, detail);
            }

            // Time stamps run from 1000 to 1030, so RecordingLength is 1030 − 1000 = 30.
            using (var recorder = new SnapshotRecorder { RecordingName = path, Header = new SnapshotHeader("Road test", "1FUJA6CK") })
            {
                recorder.Modules.Add(module);
                recorder.Start();
                recorder.RecordParameter(new SnapshotParameter(speed, 1000) { EnglishValue = "1500", MetricValue = "1500" });
                var fault = new SnapshotFault(1010, "Oil pressure low") { Module = module, Id = "100", Fmi = "1", IsActive = true };
                fault.AssociatedParameters.Add(speed);
                recorder.RecordFault(fault);
                recorder.RecordBookmark(new SnapshotBookmark(1020, "Noise"));
                recorder.RecordParameter(new SnapshotParameter(brake, 1030) { EnglishValue = "On" });
                recorder.Stop();
            }

            var reader = new SnapshotReader();
            reader.Load(path);
            Assert.Equal("1FUJA6CK", reader.Header.Vin);
            Assert.Equal(30, reader.RecordingLength);
            Assert.Equal(2, reader.Modules[0].Categories[3].ParameterDetails.Count);

            var seen = new List<string>();
            // Playback continues after Start returns. The test waits up to 5 s for the Stopped
            // state.
            var done = new ManualResetEvent(false);
            using (var player = new SnapshotPlayer(reader))
            {
                player.SnapshotParameterReceived += (s, e) => seen.Add(e.Parameter.Description + "=" + e.Parameter.EnglishValue);
                player.SnapshotFaultReceived += (s, e) => seen.Add(e.Fault.Description + "/" + e.Fault.Id + "/" + e.Fault.AssociatedParameters[0].Description);
                player.SnapshotBookmarkReceived += (s, e) => seen.Add("bookmark " + e.Bookmark.Description);
                player.PlaybackStateChanged += (s, e) => { if (player.PlaybackState == SnapshotPlayerState.Stopped) done.Set(); };
                player.Start();
                Assert.True(done.WaitOne(5000));
            }

            // Events must arrive in time-stamp order: 1000, 1010, 1020, 1030.
            Assert.Equal(new[] { "Engine Speed=1500", "Oil pressure low/100/Engine Speed", "bookmark Noise", "Parking Brake=On" }, seen);
        }

        [Fact]
        public void Paused_playback_holds_and_resumes_after_the_gap()
        {
            string path = TempFile();
            var module = new SnapshotModule(7, 0, 0, "Engine", "ENG", "Engine app");
            var speed = new SnapshotParameterDetail(module, 190) { Description = "Engine Speed", EnglishUnits = "rpm", MetricUnits = "rpm" };
            module.ParameterDetails.Add(speed.Id, speed);
            using (var recorder = new SnapshotRecorder { RecordingName = path, Header = new SnapshotHeader("Road test", "1FUJA6CK") })
            {
                recorder.Modules.Add(module);
                recorder.Start();
                // Time stamps are tick counts, far from zero.
                recorder.RecordParameter(new SnapshotParameter(speed, 100000) { EnglishValue = "1500", MetricValue = "1500" });
                // 50 ticks after the first value, the gap the pause must hold across.
                recorder.RecordParameter(new SnapshotParameter(speed, 100050) { EnglishValue = "1600", MetricValue = "1600" });
                recorder.Stop();
            }

            var reader = new SnapshotReader();
            reader.Load(path);
            var seen = new List<string>();
            var first = new ManualResetEvent(false);
            var done = new ManualResetEvent(false);
            using (var player = new SnapshotPlayer(reader))
            {
                player.SnapshotParameterReceived += (s, e) =>
                {
                    // The handler may run on the player's thread while the test reads the list,
                    // hence the lock.
                    lock (seen) seen.Add(e.Parameter.EnglishValue);
                    if (seen.Count == 1)
                    {
                        // Paused from inside the first event, before the second one is due.
                        player.Pause();
                        first.Set();
                    }
                };
                player.PlaybackStateChanged += (s, e) => { if (player.PlaybackState == SnapshotPlayerState.Stopped) done.Set(); };
                player.Start();
                Assert.True(first.WaitOne(5000));

                // Leaves time in which the second value would have been delivered had the pause
                // not held.
                Thread.Sleep(300);
                Assert.Equal(SnapshotPlayerState.Paused, player.PlaybackState);
                lock (seen) Assert.Equal(new[] { "1500" }, seen);

                player.Resume();
                Assert.True(done.WaitOne(5000));
            }

            Assert.Equal(new[] { "1500", "1600" }, seen);
        }

        [Fact]
        public void Corrupt_snapshot_file_is_refused()
        {
            string notSnapshot = TempFile();
            // A file without the snapshot layout must make the path constructor throw.
            File.WriteAllText(notSnapshot, "%PDF-1.4\nnot a recording\n");
            Assert.Throws<SnapshotException>(() => new SnapshotPlayer(notSnapshot));

            string truncated = TempFile();
            // Has a header and a module, but the data record ends early. Load must throw rather
            // than return a partial recording.
            File.WriteAllText(truncated, "[HEADER]\nVersion§1\nVIN§X\nSessionName§\n\n[MODULES]\n7§0§0§Engine§ENG§App§\n\n[DATA]\n1000§3§7\n");
            Assert.Throws<SnapshotException>(() => new SnapshotReader().Load(truncated));
        }
    }
}
