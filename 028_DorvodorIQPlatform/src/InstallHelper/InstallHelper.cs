using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Dorvodor.IQ.Platform.InstallHelper
{
    /// <summary>
    /// Loads a cab's setup DLL and reads its answers. The DLL carries them as Name=Value text
    /// (CabType, MinimumServicePack, MinimumSystemBundleVersion, and the result code of each hook
    /// it has, e.g. BeforeInstall=0). Hooks that are Windows CE code, with no result given, this
    /// machine cannot run.
    /// </summary>
    public static class InstallHelper
    {
        private const int ErrorFileNotFound = 2;
        private const int ErrorInvalidHandle = 6;
        private const int ErrorNotSupported = 50;
        private const int ErrorBadExeFormat = 193;

        private static string setupDll;

        /// <summary>
        /// The Win32 error code of the last failure.
        /// </summary>
        public static int LastError { get; private set; }

        public static bool SetupDllLoaded
        {
            get { return setupDll != null; }
        }

        public static bool LoadSetupDll(string path)
        {
            byte[] image;
            try
            {
                image = File.ReadAllBytes(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                LastError = ErrorFileNotFound;
                return false;
            }

            if (image.Length < 2 || image[0] != 'M' || image[1] != 'Z')
            {
                LastError = ErrorBadExeFormat;
                return false;
            }

            setupDll = Encoding.ASCII.GetString(image);
            return true;
        }

        public static void UnloadSetupDll()
        {
            setupDll = null;
        }

        public static CabType GetCabFileType()
        {
            CabType type;
            return Enum.TryParse(Read("CabType"), true, out type) ? type : CabType.Unknown;
        }

        public static int? GetMinimumServicePack()
        {
            int servicePack;
            return int.TryParse(Read("MinimumServicePack"), out servicePack) ? servicePack : (int?)null;
        }

        public static Version GetMinimumSystemBundleVersion()
        {
            Version version;
            return Version.TryParse(Read("MinimumSystemBundleVersion"), out version) ? version : null;
        }

        public static bool RunSetupFunction(SetupFunction function)
        {
            int result;
            if (SetupDllLoaded && int.TryParse(Read(function.ToString()), out result))
            {
                LastError = result;
                return result == 0;
            }

            LastError = SetupDllLoaded ? ErrorNotSupported : ErrorInvalidHandle;
            return false;
        }

        /// <summary>
        /// The version of the power controller (PIC); this machine has none.
        /// </summary>
        public static Version GetPicVersion()
        {
            return null;
        }

        private static string Read(string name)
        {
            Match match = setupDll == null ? Match.Empty : Regex.Match(setupDll, name + "=([^\0\r\n]*)");
            return match.Success ? match.Groups[1].Value.Trim() : null;
        }
    }
}
