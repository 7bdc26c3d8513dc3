/*
 * Serializes an object of type T to XML in a file and reads it back, optionally passing the bytes
 * through a 128-bit Rijndael cipher. The constructors set the directory, file name and encryption
 * flag, and fill in the key and IV. Save and Load build SettingsFullPath from these values. Both
 * use the same XmlSerializer through SaveXml and LoadXml, which wrap either the raw FileStream or
 * a CryptoStream. Load only works when IsEncrypted, EncryptionKey and EncryptionIV match the
 * values used when the file was saved.
 */
namespace Dorvodor.IQ.Common
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Security.Cryptography;
    using System.Xml.Serialization;

    public class PersistSettings<T> where T : class
    {       
        /// <summary>
        /// The two-argument form turns encryption on.
        /// </summary>
        public PersistSettings(string directory, string filename) : this(directory, filename, true) { }

        public PersistSettings(string directory, string filename, bool isEncrypted)
        {
            SettingsDirectory = directory;
            SettingsFilename = filename;
            IsEncrypted = isEncrypted;
            // The defaults come from the static arrays below. Callers can replace them through the
            // properties before calling Save or Load.
            EncryptionKey = DefaultEncryptionKey;
            EncryptionIV = DefaultEncryptionIV;
        }

        #region public properties

        public string SettingsDirectory { get; set; }
        public string SettingsFilename { get; set; }
        /// <summary>
        /// This is recomputed on each read, so changing the directory or file name after
        /// construction redirects later saves and loads.
        /// </summary>
        public string SettingsFullPath => Path.Combine(SettingsDirectory, SettingsFilename);

        public bool IsEncrypted { get; set; }
        public byte[] EncryptionKey { get; set; }
        public byte[] EncryptionIV { get; set; }

        #endregion

        public void Save(T settings)
        {
            if (!Directory.Exists(SettingsDirectory))
            {
                Directory.CreateDirectory(SettingsDirectory);
            }

            // Clears the read-only flag on an existing file so that FileMode.Create can overwrite
            // it. A missing file is left alone.
            RemoveReadOnly(SettingsFullPath);

            // FileMode.Create truncates an existing file, and FileShare.None keeps other handles
            // out while writing.
            using (FileStream fs = new FileStream(SettingsFullPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                if (IsEncrypted)
                {
                    // With KeySize 128 the key must be 16 bytes, and the IV must match the 16-byte
                    // block size.
                    RijndaelManaged header = new RijndaelManaged {KeySize = 128};
                    using (ICryptoTransform encryptor = header.CreateEncryptor(EncryptionKey, EncryptionIV))
                        using (CryptoStream encryptStream = new CryptoStream(fs, encryptor, CryptoStreamMode.Write))
                        {

                            // SaveXml disposes its StreamWriter, which disposes the CryptoStream
                            // and writes the final padded block before fs closes.
                            SaveXml(settings, encryptStream);
                        
                        }
                }
                else
                {
                    SaveXml(settings, fs);
                }
            }
        }

        public T Load()
        {
            // Throws FileNotFoundException if nothing has been saved at this path yet.
            using (FileStream fs = new FileStream(SettingsFullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (IsEncrypted)
                {
                    RijndaelManaged header = new RijndaelManaged {KeySize = 128};
                    using(ICryptoTransform decryptor = header.CreateDecryptor(EncryptionKey, EncryptionIV))
                    using (CryptoStream decryptStream = new CryptoStream(fs, decryptor, CryptoStreamMode.Read))
                    {
                        return LoadXml(decryptStream);
                    }
                }
                // This plain path is reached only when IsEncrypted is false.
                return LoadXml(fs);
            }
        }

        private static readonly byte[] DefaultEncryptionIV =
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        private static readonly byte[] DefaultEncryptionKey =
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };

        #region private helper methods

        /// <summary>
        /// Returns false when no file exists, and true otherwise, whether or not the flag was set.
        /// </summary>
        private static bool RemoveReadOnly(string path)
        {
            var fileInfo = new FileInfo(path);
            if(!fileInfo.Exists)
            {
                return false;
            }
            var fa = fileInfo.Attributes;
            if ((fa & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // XOR clears the bit here because the check above proved it was set.
                fa ^= FileAttributes.ReadOnly;
                fileInfo.Attributes = fa;
            }
            return true;
        }

        /// <summary>
        /// Writes unencrypted XML to the same path, ignoring IsEncrypted and skipping the directory
        /// and read-only steps.
        /// </summary>
        [Obsolete]
        public void TestSeeXml(T settings)
        {
            using (FileStream fs = new FileStream(SettingsFullPath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                SaveXml(settings, fs);
            }
        }

        private void SaveXml(T settings, Stream stream)
        {
            using (StreamWriter sw = new StreamWriter(stream))
            {
                serializer.Serialize(sw, settings);
            }
        }

        private T LoadXml(Stream stream)
        {
            using (StreamReader sr = new StreamReader(stream))
            {
                object settings = serializer.Deserialize(sr);
                // A null result or an object of another type is reported as FormatException.
                if (!(settings is T returnValue))
                {
                    throw new FormatException();
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Each instance gets one serializer, built from typeof(T) when the object is created.
        /// </summary>
        private readonly XmlSerializer serializer = new XmlSerializer(typeof(T));

        #endregion
    }
}
