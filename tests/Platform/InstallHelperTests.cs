using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;
using Xunit;

namespace Dorvodor.Tests.Platform
{
    public class InstallHelperTests
    {
        /// <summary>
        /// Just over 50,000 bytes, so on its own it spans two 32 KB blocks, and the settings at its
        /// end sit in the last block.
        /// </summary>
        private static readonly byte[] SetupDll = Encoding.ASCII.GetBytes(
            "MZ" + new string('x', 40000) + string.Concat(Enumerable.Range(0, 3000).Select(i => i.ToString()))
            + "\0CabType=PatchToHotfix\0MinimumServicePack=3\0MinimumSystemBundleVersion=4.2.1\0");

        [Theory]
        [InlineData(0)] // stored
        [InlineData(1)] // MSZIP, the setup DLL spanning several blocks
        public void InstallHelper_reads_the_type_of_a_cab(int compression)
        {
            string cab = WriteCab(compression,
                "cabinfo.txt", Encoding.ASCII.GetBytes("ApplicationId=42\r\nApplicationName=Engine\r\nProviderName=Maker\r\nVersion=2.1.3.4\r\n"),
                "engine.000", Encoding.ASCII.GetBytes("MSCE"),
                "engine.999", SetupDll,
                "engine.sig", new byte[] { 1 });

            Assert.True(ActivationCodeManager.CheckCabFileSignature(cab));
            CabInformation info = ActivationCodeManager.GetCabFileInformation(cab);
            Assert.Equal(42, info.ApplicationId);
            Assert.Equal(new Version(2, 1, 3, 4), info.Version);
            Assert.Equal("Maker", info.ProviderName);
            Assert.Equal(SetupDll, File.ReadAllBytes(info.SetupFileName));

            Assert.True(InstallHelper.LoadSetupDll(info.SetupFileName));
            Assert.Equal(CabType.PatchToHotfix, InstallHelper.GetCabFileType());
            Assert.Equal(3, InstallHelper.GetMinimumServicePack());
            Assert.Equal(new Version(4, 2, 1), InstallHelper.GetMinimumSystemBundleVersion());
            InstallHelper.UnloadSetupDll();
            File.Delete(info.SetupFileName);
            // Both extracted files are temporary and are removed here.
            File.Delete(info.ZeroFileName);
        }

        [Fact]
        public void Unsigned_undescribed_or_foreign_files_are_refused()
        {
            string unsigned = WriteCab(0, "cabinfo.txt", Encoding.ASCII.GetBytes("ApplicationId=1\nVersion=1.0"));
            Assert.False(ActivationCodeManager.CheckCabFileSignature(unsigned));
            // This test assembly is not a cabinet at all.
            Assert.False(ActivationCodeManager.CheckCabFileSignature(typeof(InstallHelperTests).Assembly.Location));

            string undescribed = WriteCab(0, "engine.sig", new byte[] { 1 });
            Assert.Throws<ActivationCodeManagerException>(() => ActivationCodeManager.GetCabFileInformation(undescribed));

            string notADll = Path.GetTempFileName();
            File.WriteAllText(notADll, "CabType=Full");
            // A text file is not loaded: LastError is set and the type reads Unknown.
            Assert.False(InstallHelper.LoadSetupDll(notADll));
            Assert.NotEqual(0, InstallHelper.LastError);
            Assert.Equal(CabType.Unknown, InstallHelper.GetCabFileType());
        }

        /// <summary>
        /// Writes a one-folder cabinet of the given name/content pairs, in 32 KB data blocks.
        /// </summary>
        private static string WriteCab(int compression, params object[] files)
        {
            var names = new List<string>();
            var data = new MemoryStream();
            var entries = new MemoryStream();
            var entryWriter = new BinaryWriter(entries);
            // files alternates name and content; an odd count makes files[i + 1] throw.
            for (int i = 0; i < files.Length; i += 2)
            {
                var content = (byte[])files[i + 1];
                entryWriter.Write(content.Length);
                // Offsets are into the folder's uncompressed data, so each file starts where the
                // previous one ended.
                entryWriter.Write((int)data.Length);
                entryWriter.Write(new byte[8]);
                entryWriter.Write(Encoding.ASCII.GetBytes((string)files[i] + "\0"));
                data.Write(content, 0, content.Length);
            }

            var cab = new MemoryStream();
            var writer = new BinaryWriter(cab);
            // 36 header bytes, then one 8-byte folder entry, so the file entries start at offset
            // 44.
            writer.Write(0x4643534D);
            writer.Write(new byte[12]);
            writer.Write(44);
            // One folder. The file count is written as a single byte, so more than 255 files would
            // wrap.
            writer.Write(new byte[] { 0, 0, 0, 0, 3, 1, 1, 0, (byte)(files.Length / 2), 0, 0, 0, 0, 0, 0, 0 });
            // File data follows straight after the entries.
            writer.Write(44 + (int)entries.Length);
            // Block count rounded up: 50,000 bytes give 2 blocks, and no data gives 0.
            writer.Write((ushort)((data.Length + 32767) / 32768));
            writer.Write((ushort)compression);
            writer.Write(entries.ToArray());
            byte[] all = data.ToArray();
            // The last block holds whatever is left and may be shorter.
            for (int offset = 0; offset < all.Length; offset += 32768)
            {
                byte[] block = all.Skip(offset).Take(32768).ToArray();
                byte[] packed = block;
                if (compression == 1)
                {
                    var deflated = new MemoryStream();
                    // Each MSZIP block starts with its own two-byte mark and an independent
                    // deflate stream.
                    deflated.Write(new[] { (byte)'C', (byte)'K' }, 0, 2);
                    // leaveOpen keeps the MemoryStream readable. The compressed tail is written
                    // only when the DeflateStream is disposed, so ToArray comes after the using.
                    using (var deflate = new DeflateStream(deflated, CompressionMode.Compress, true))
                    {
                        deflate.Write(block, 0, block.Length);
                    }

                    packed = deflated.ToArray();
                }

                // The checksum is left zero. Both sizes fit in 16 bits, since a block holds at
                // most 32768 bytes.
                writer.Write(0);
                writer.Write((ushort)packed.Length);
                writer.Write((ushort)block.Length);
                writer.Write(packed);
            }

            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, cab.ToArray());
            return path;
        }
    }
}
