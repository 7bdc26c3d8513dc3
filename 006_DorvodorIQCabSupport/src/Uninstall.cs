/*
 * Uninstalls an application that Install.ProcessCabFile installed as a Full CAB, by putting back
 * what the device's uninstaller needs. UninstallApplication derives every path from the
 * application name, rewrites the registry entries and copies the backed-up .dat, .dll and .unload
 * files back to their system folders. It then loads the backed-up setup DLL and runs its Uninstall
 * function, unload.exe and AfterUninstall in that order. Each step runs only if the one before it
 * succeeded, and the backups are deleted only after full success, so after a failure they are
 * still there for another call.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.InstallHelper;

namespace Dorvodor.IQ.CabSupport
{
    public class Uninstall
    {
        public class Result
        {
            public object Error { get; internal set; }

            public bool Uninstalled { get; internal set; }
        }

        private class UninstallInformation
        {
            public string ApplicationName { get; set; }

            public string DatFile { get; set; }

            public string DatFileBackup { get; set; }

            public string DllFile { get; set; }

            public string DllFileBackup { get; set; }

            public string UnloadFile { get; set; }

            public string UnloadFileBackup { get; set; }

            public string RegisteredApplicationName { get; set; }
        }

        /// <summary>
        /// The first two steps return their exception in Error; exceptions in the third try block
        /// are not caught and reach the caller after the finally block runs.
        /// </summary>
        public static Result UninstallApplication(string applicationName)
        {
            Result result = new Result();
            UninstallInformation uninstall = GetUninstallInformation(applicationName);

            try
            {
                RestoreRegistryEntries(uninstall);
            }
            catch (Exception exception)
            {
                result.Error = exception;
                return result;
            }

            try
            {
                RestoreUninstallFiles(uninstall);
            }
            catch (Exception exception)
            {
                result.Error = exception;
                return result;
            }

            try
            {
                if (!InstallHelper.LoadSetupDll(uninstall.DllFileBackup))
                {
                    result.Error = InstallHelper.LastError;
                }
                else if (!InstallHelper.RunSetupFunction(SetupFunction.Uninstall))
                {
                    result.Error = InstallHelper.LastError;
                }
                else
                {
                    // unload.exe is given the registered name, for example "Sample Vendor Maps"
                    // for applicationName "Maps"; a nonzero exit code becomes a WceLoadError.
                    int wceLoadExitCode = ProcessHelper.LaunchProcess(
                        @"\Windows\unload.exe",
                        uninstall.RegisteredApplicationName,
                        true);

                    if (wceLoadExitCode != 0)
                    {
                        result.Error = new WceLoadError(wceLoadExitCode);
                    }
                    else
                    {
                        if (!InstallHelper.RunSetupFunction(SetupFunction.AfterUninstall))
                        {
                            result.Error = InstallHelper.LastError;
                        }
                        else
                        {
                            result.Uninstalled = true;
                        }
                    }
                }
            }
            finally
            {
                // Unloading runs unconditionally, even when LoadSetupDll failed.
                InstallHelper.UnloadSetupDll();

                if (result.Uninstalled)
                {
                    DeleteUninstallFiles(uninstall);
                }
            }

            return result;
        }

        private static void DeleteUninstallFiles(UninstallInformation uninstall)
        {
            FileHelper.DeleteFile(uninstall.DatFileBackup);
            FileHelper.DeleteFile(uninstall.DllFileBackup);
            FileHelper.DeleteFile(uninstall.UnloadFileBackup);
        }

        /// <summary>
        /// For "Maps" the backups are Sample Vendor Maps.dat, .dll and .unload in
        /// Paths.UninstallFiles; the restored .dat and .dll go to Paths.AppMgr and the .unload to
        /// Paths.Windows, matching where Install took them from.
        /// </summary>
        private static UninstallInformation GetUninstallInformation(string applicationName)
        {
            string fullApplicationName = "Sample Vendor " + applicationName;

            UninstallInformation uninstall = new UninstallInformation();
            uninstall.ApplicationName = applicationName;
            uninstall.RegisteredApplicationName = fullApplicationName;
            uninstall.DatFileBackup = Path.Combine(Paths.UninstallFiles, fullApplicationName + ".dat");
            uninstall.DllFileBackup = Path.Combine(Paths.UninstallFiles, fullApplicationName + ".dll");
            uninstall.UnloadFileBackup = Path.Combine(Paths.UninstallFiles, fullApplicationName + ".unload");
            uninstall.DatFile = Path.Combine(Paths.AppMgr, Path.GetFileName(uninstall.DatFileBackup));
            uninstall.DllFile = Path.Combine(Paths.AppMgr, Path.GetFileName(uninstall.DllFileBackup));
            uninstall.UnloadFile = Path.Combine(Paths.Windows, Path.GetFileName(uninstall.UnloadFileBackup));

            return uninstall;
        }

        /// <summary>
        /// CreateSubKey opens the key under HKLM\SOFTWARE\Apps or creates it, and the values point
        /// at the restored files; InstallDir and InstlDir get the same Paths.Install subfolder. The
        /// key is closed even when a SetValue throws.
        /// </summary>
        private static void RestoreRegistryEntries(UninstallInformation uninstall)
        {
            RegistryKey key = null;

            try
            {
                key = Registry.LocalMachine.CreateSubKey(
                    Path.Combine(@"SOFTWARE\Apps", uninstall.RegisteredApplicationName));

                key.SetValue("IsvFile", uninstall.DllFile);
                key.SetValue("CmdFile", uninstall.DatFile);
                key.SetValue("InstallDir", Path.Combine(Paths.Install, uninstall.ApplicationName));
                key.SetValue("InstlDir", Path.Combine(Paths.Install, uninstall.ApplicationName));
            }
            finally
            {
                if (key != null)
                {
                    key.Close();
                }
            }
        }

        /// <summary>
        /// Only Paths.AppMgr is created if missing; Paths.Windows is not created here. Read-only
        /// flags are cleared so the overwriting copies succeed, and a missing backup makes
        /// File.Copy throw, which UninstallApplication returns in Error.
        /// </summary>
        private static void RestoreUninstallFiles(UninstallInformation uninstall)
        {
            if (!Directory.Exists(Paths.AppMgr))
            {
                Directory.CreateDirectory(Paths.AppMgr);
            }

            FileHelper.SetReadonlyFlag(uninstall.DatFile, false);
            FileHelper.SetReadonlyFlag(uninstall.DllFile, false);
            FileHelper.SetReadonlyFlag(uninstall.UnloadFile, false);
            FileHelper.SetReadonlyFlag(uninstall.DatFileBackup, false);
            FileHelper.SetReadonlyFlag(uninstall.DllFileBackup, false);
            FileHelper.SetReadonlyFlag(uninstall.UnloadFileBackup, false);
            File.Copy(uninstall.DatFileBackup, uninstall.DatFile, true);
            File.Copy(uninstall.DllFileBackup, uninstall.DllFile, true);
            File.Copy(uninstall.UnloadFileBackup, uninstall.UnloadFile, true);
        }
    }
}
