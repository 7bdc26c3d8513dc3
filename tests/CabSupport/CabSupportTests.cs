using System;
using System.IO;
using System.Text;
using Dorvodor.IQ.CabSupport;
using Dorvodor.IQ.Common;
using Microsoft.Win32;
using Xunit;

namespace Dorvodor.Tests.CabSupport
{
    /// <summary>
    /// The setup DLL hooks are Windows CE code that this machine cannot run, so every run stops at
    /// the first hook with its error (50, not supported); what comes before it is real.
    /// </summary>
    public class CabSupportTests
    {
        private const int HookNotSupported = 50;

        [Fact]
        public void ProcessCabFile_classifies_a_signed_cab_and_install_stops_at_the_setup_hook()
        {
            // setup.999 holds null-separated key=value pairs after "MZ"; the install reads its
            // options from these.
            string cab = WriteCab(
                "cabinfo.txt", "ApplicationId=42\nApplicationName=Engine\nProviderName=Sample Vendor\nVersion=2.1.3\n",
                "engine.sig", "s",
                "setup.999", "MZ\0CabType=Full\0MinimumServicePack=3\0");

            // With true, the cab is only examined. It must still exist afterwards, while a real
            // install removes it even when the hook fails.
            Install.Result check = Install.ProcessCabFile(cab, true);
            Assert.Null(check.Error);
            Assert.Equal(42, check.ApplicationId);
            Assert.False(check.NeedRestart);
            Assert.True(check.IsHigherSystemBundleNeeded);
            Assert.True(File.Exists(cab));

            Install.Result install = Install.ProcessCabFile(cab);
            Assert.Equal(HookNotSupported, install.Error);
            Assert.False(install.Installed);
            Assert.False(File.Exists(cab));

            // The install run deleted the cab, so a third run finds no file.
            Assert.IsType<FileNotFoundException>(Install.ProcessCabFile(cab).Error);
            // This cabinfo has no ApplicationName or ProviderName and is rejected as malformed.
            Assert.IsType<FormatException>(Install.ProcessCabFile(WriteCab("cabinfo.txt", "ApplicationId=1\nVersion=1.0")).Error);
        }

        [Fact]
        public void A_minimum_system_bundle_version_of_three_parts_is_compared()
        {
            string cab = WriteCab(
                "cabinfo.txt", "ApplicationId=43\nApplicationName=Engine\nProviderName=Sample Vendor\nVersion=2.1.3\n",
                "engine.sig", "s",
                "setup.999", "MZ\0CabType=Full\0MinimumSystemBundleVersion=999.2.1\0");

            try
            {
                Install.Result check = Install.ProcessCabFile(cab, true);
                Assert.Null(check.Error);
                // A three-part minimum version is kept as it is, not padded to four parts.
                Assert.Equal(new Version(999, 2, 1), check.MinimumSystemBundleVersion);
                Assert.True(check.IsHigherSystemBundleNeeded);
            }
            finally
            {
                File.Delete(cab);
            }
        }

        [Fact]
        public void UninstallApplication_restores_registry_and_files_and_keeps_the_backups()
        {
            string application = "Test" + Guid.NewGuid().ToString("N");
            // Registry keys and backup files are named provider, space, application.
            string registered = "Sample Vendor " + application;
            Directory.CreateDirectory(Paths.UninstallFiles);
            Directory.CreateDirectory(Paths.AppMgr);
            string[] backups = { ".dat", ".dll", ".unload" };
            foreach (string extension in backups)
            {
                File.WriteAllText(Path.Combine(Paths.UninstallFiles, registered + extension), "MZ" + extension);
            }

            File.WriteAllText(Path.Combine(Paths.AppMgr, registered + ".dat"), "old");
            // The target is read-only, so the restore must overwrite it regardless.
            File.SetAttributes(Path.Combine(Paths.AppMgr, registered + ".dat"), FileAttributes.ReadOnly);

            try
            {
                Uninstall.Result result = Uninstall.UninstallApplication(application);

                // The hook fails, yet the registry entries and files put back before it must stay.
                Assert.Equal(HookNotSupported, result.Error);
                Assert.False(result.Uninstalled);
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Path.Combine(@"SOFTWARE\Apps", registered)))
                {
                    Assert.Equal(Path.Combine(Paths.AppMgr, registered + ".dat"), key.GetValue("CmdFile"));
                    Assert.Equal(Path.Combine(Paths.Install, application), key.GetValue("InstlDir"));
                }

                Assert.Equal("MZ.dat", File.ReadAllText(Path.Combine(Paths.AppMgr, registered + ".dat")));
                Assert.Equal("MZ.unload", File.ReadAllText(Path.Combine(Paths.Windows, registered + ".unload")));
                // The .dll backup is left in place while the .dat and .unload are copied out.
                Assert.True(File.Exists(Path.Combine(Paths.UninstallFiles, registered + ".dll")));

                Assert.IsType<FileNotFoundException>(Uninstall.UninstallApplication(application + "Missing").Error);
            }
            finally
            {
                foreach (string extension in backups)
                {
                    FileHelper.DeleteFile(Path.Combine(Paths.UninstallFiles, registered + extension));
                }

                FileHelper.DeleteFile(Path.Combine(Paths.AppMgr, registered + ".dat"));
                FileHelper.DeleteFile(Path.Combine(Paths.AppMgr, registered + ".dll"));
                FileHelper.DeleteFile(Path.Combine(Paths.Windows, registered + ".unload"));
                // With false, deleting a key that was never created does not throw.
                Registry.LocalMachine.DeleteSubKeyTree(Path.Combine(@"SOFTWARE\Apps", registered), false);
                Registry.LocalMachine.DeleteSubKeyTree(Path.Combine(@"SOFTWARE\Apps", registered + "Missing"), false);
            }
        }

        /// <summary>
        /// Writes a stored (uncompressed) one-folder cabinet of name/content pairs.
        /// </summary>
        private static string WriteCab(params string[] files)
        {
            var data = new MemoryStream();
            var entries = new MemoryStream();
            var entryWriter = new BinaryWriter(entries);
            for (int i = 0; i < files.Length; i += 2)
            {
                byte[] content = Encoding.ASCII.GetBytes(files[i + 1]);
                // Each file entry holds: size, offset within the folder, folder index 0, six zero
                // bytes of date, time and attributes, then the null-terminated name.
                entryWriter.Write(content.Length);
                entryWriter.Write((int)data.Length);
                entryWriter.Write((short)0);
                entryWriter.Write(new byte[6]);
                entryWriter.Write(Encoding.ASCII.GetBytes(files[i] + "\0"));
                data.Write(content, 0, content.Length);
            }

            // The header is 36 bytes and is followed by one 8-byte folder entry, so the file
            // entries start at 44.
            int filesOffset = 36 + 8;
            int dataOffset = filesOffset + (int)entries.Length;
            var cab = new MemoryStream();
            var writer = new BinaryWriter(cab);
            writer.Write(0x4643534D);
            writer.Write(new byte[12]);
            writer.Write(filesOffset);
            writer.Write(new byte[6]);
            writer.Write((short)1);
            writer.Write((short)(files.Length / 2));
            writer.Write(new byte[6]);
            writer.Write(dataOffset);
            // One data block, compression type 0, so the content is stored as is.
            writer.Write((short)1);
            writer.Write((short)0);
            writer.Write(entries.ToArray());
            // A zero checksum, which the format takes as none. Both block sizes are written as 16
            // bits, so all content together must stay under 64 KB.
            writer.Write(0);
            writer.Write((short)data.Length);
            writer.Write((short)data.Length);
            writer.Write(data.ToArray());

            // A unique temp name per call keeps cabs from different tests apart.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cab");
            File.WriteAllBytes(path, cab.ToArray());
            return path;
        }
    }
}
