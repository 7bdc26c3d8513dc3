using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Dorvodor.IQ.Platform
{
    /// <summary>
    /// Reads the files of a Microsoft cabinet (.cab) file, stored or MSZIP-compressed, from a
    /// single cabinet (no cabinet sets).
    /// </summary>
    internal class CabArchive
    {
        private class Folder
        {
            public long DataOffset;
            public int DataBlocks;
            public int Compression;
        }

        private class Entry
        {
            public int Folder;
            public long Offset;
            public int Size;
        }

        private readonly string path;
        private readonly int dataReserve;
        private readonly List<Folder> folders = new List<Folder>();
        private readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> names = new List<string>();

        /// <exception cref="IOException">The file cannot be read.</exception>
        /// <exception cref="InvalidOperationException">The file is not a readable cabinet.</exception>
        public static CabArchive Open(string path)
        {
            try
            {
                return new CabArchive(path);
            }
            catch (EndOfStreamException)
            {
                throw new InvalidOperationException("The cabinet is truncated.");
            }
        }

        private CabArchive(string path)
        {
            this.path = path;
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                if (reader.ReadUInt32() != 0x4643534D) // "MSCF"
                {
                    throw new InvalidOperationException("Not a cabinet file.");
                }

                reader.BaseStream.Position = 16;
                uint filesOffset = reader.ReadUInt32();
                reader.BaseStream.Position = 26;
                int folderCount = reader.ReadUInt16();
                int fileCount = reader.ReadUInt16();
                int flags = reader.ReadUInt16();
                reader.BaseStream.Position = 36;
                if ((flags & 3) != 0)
                {
                    throw new InvalidOperationException("Cabinet sets are not supported.");
                }

                int folderReserve = 0;
                if ((flags & 4) != 0)
                {
                    int headerReserve = reader.ReadUInt16();
                    folderReserve = reader.ReadByte();
                    dataReserve = reader.ReadByte();
                    reader.BaseStream.Position += headerReserve;
                }

                for (int i = 0; i < folderCount; i++)
                {
                    folders.Add(new Folder { DataOffset = reader.ReadUInt32(), DataBlocks = reader.ReadUInt16(), Compression = reader.ReadUInt16() & 0x0F });
                    reader.BaseStream.Position += folderReserve;
                }

                reader.BaseStream.Position = filesOffset;
                for (int i = 0; i < fileCount; i++)
                {
                    var entry = new Entry { Size = reader.ReadInt32(), Offset = reader.ReadUInt32(), Folder = reader.ReadUInt16() };
                    reader.BaseStream.Position += 6;
                    var name = new List<byte>();
                    for (byte b = reader.ReadByte(); b != 0; b = reader.ReadByte())
                    {
                        name.Add(b);
                    }

                    string fileName = Encoding.UTF8.GetString(name.ToArray());
                    entries[fileName] = entry;
                    names.Add(fileName);
                }
            }
        }

        /// <summary>
        /// Returns the first file named nameOrExtension, or, for ".ext", the first file with that
        /// extension; null when there is none.
        /// </summary>
        public string Find(string nameOrExtension)
        {
            foreach (string name in names)
            {
                if (nameOrExtension.StartsWith(".")
                    ? name.EndsWith(nameOrExtension, StringComparison.OrdinalIgnoreCase)
                    : string.Equals(name, nameOrExtension, StringComparison.OrdinalIgnoreCase))
                {
                    return name;
                }
            }

            return null;
        }

        public byte[] Extract(string name)
        {
            Entry entry = entries[name];
            if (entry.Folder >= folders.Count)
            {
                throw new InvalidOperationException("The file continues in another cabinet.");
            }

            Folder folder = folders[entry.Folder];
            long end = entry.Offset + entry.Size;
            var output = new MemoryStream();
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                reader.BaseStream.Position = folder.DataOffset;
                for (int i = 0; i < folder.DataBlocks && output.Length < end; i++)
                {
                    reader.ReadUInt32();
                    int packed = reader.ReadUInt16();
                    int unpacked = reader.ReadUInt16();
                    reader.BaseStream.Position += dataReserve;
                    byte[] data = reader.ReadBytes(packed);
                    if (data.Length != packed)
                    {
                        throw new InvalidOperationException("The cabinet is truncated.");
                    }

                    if (folder.Compression == 0)
                    {
                        output.Write(data, 0, data.Length);
                    }
                    else if (folder.Compression == 1)
                    {
                        Inflate(data, unpacked, output);
                    }
                    else
                    {
                        throw new InvalidOperationException("The cabinet's compression is not supported.");
                    }
                }
            }

            if (output.Length < end)
            {
                throw new InvalidOperationException("The cabinet is truncated.");
            }

            var file = new byte[entry.Size];
            Array.Copy(output.GetBuffer(), entry.Offset, file, 0, entry.Size);
            return file;
        }

        /// <summary>
        /// Inflates one MSZIP block ("CK" and a deflate stream) whose matches may reach back into
        /// the 32 KB already inflated: that history is put before the block as a stored deflate
        /// block and skipped again in the output.
        /// </summary>
        private static void Inflate(byte[] block, int unpacked, MemoryStream output)
        {
            if (block.Length < 2 || block[0] != 'C' || block[1] != 'K')
            {
                throw new InvalidOperationException("Not an MSZIP block.");
            }

            int history = (int)Math.Min(output.Length, 32768);
            var input = new MemoryStream();
            input.WriteByte(0);
            input.Write(new[] { (byte)history, (byte)(history >> 8), (byte)~history, (byte)(~history >> 8) }, 0, 4);
            input.Write(output.GetBuffer(), (int)output.Length - history, history);
            input.Write(block, 2, block.Length - 2);
            input.Position = 0;

            var inflated = new byte[history + unpacked];
            int read = 0;
            try
            {
                using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
                {
                    for (int n; read < inflated.Length && (n = deflate.Read(inflated, read, inflated.Length - read)) > 0; )
                    {
                        read += n;
                    }
                }
            }
            catch (Exception e) when (e is InvalidDataException || e is IOException)
            {
                throw new InvalidOperationException("A cabinet block is corrupt.");
            }

            if (read != inflated.Length)
            {
                throw new InvalidOperationException("A cabinet block is corrupt.");
            }

            output.Write(inflated, history, unpacked);
        }
    }
}
