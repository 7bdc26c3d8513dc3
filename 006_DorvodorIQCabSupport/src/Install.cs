/*
 * Installs a CAB file on the device, or with checkOnly only inspects it, and reports the outcome
 * in a Result instead of throwing. ProcessCabFile checks that the file exists and is signed, reads
 * its CabInformation, and loads the setup DLL the CAB names. It then reads the CAB type and its
 * version requirements and runs BeforeInstall, wceload and AfterInstall in that order, stopping at
 * the first failure. The setup DLL stays loaded in the shared InstallHelper state between those
 * calls, so a finally block unloads it and deletes the extracted files whatever the outcome. A
 * Full install also copies its application manager files to Paths.UninstallFiles, where Uninstall
 * later looks for them.
 */
using System;
using System.IO;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Platform.ActivationCodeDecoder;
using Dorvodor.IQ.Platform.InstallHelper;

namespace Dorvodor.IQ.CabSupport
{
    public class Install
    {
        /// <summary>
        /// Outcome of ProcessCabFile; Error holds an exception, a setup DLL error or a
        /// WceLoadError, and is set only when a step fails.
        /// </summary>
        public class Result
        {
            /// <summary>
            /// CabType starts as Unknown so that a result returned before the type is read never
            /// reports Full.
            /// </summary>
            public Result()
            {
                CabType = CabType.Unknown;
            }

            public CabInformation CabInfo { get; internal set; }

            /// <summary>
            /// Type of CAB file.
            /// </summary>
            public CabType CabType { get; internal set; }

            public object Error { get; internal set; }

            public bool Installed { get; internal set; }

            /// <summary>
            /// The minimum service pack level that the CAB file requires.
            /// </summary>
            public Int32? MinimumServicePack { get; internal set; }

            /// <summary>
            /// The minimum version of the System Bundle Core IQ that the CAB file requires.
            /// </summary>
            /// <remarks>
            /// Our convention for system bundle is to have MM.mm.RR format, but
            /// if another release have 4th number in version, than 3 digit MM.mm.RR
            /// may not correctly find that media as the System Bundle package have 4 digits.
            /// </remarks>
            public Version MinimumSystemBundleVersion { get; internal set; }

            /// <summary>
            /// True, if installed software needs a reboot to take effect.
            /// </summary>
            public bool NeedRestart
            {
                // Every type other than Full, including Unknown after an early failure, reports
                // that a restart is needed.
                get
                {
                    return CabType != CabType.Full;
                }
            }

            /// <summary>
            /// Gets the ID of the application that the CAB file will modify.
            /// </summary>
            public int ApplicationId
            {
                get
                {
                    return CabInfo == null ? 0 : CabInfo.ApplicationId;
                }
            }

            /// <summary>
            /// Gets the software version that the CAB file will upgrade.
            /// </summary>
            public Version SoftwareVersion
            {
                get
                {
                    return CabInfo == null ? null : CabInfo.Version;
                }
            }

            /// <summary>
            /// True when the device is below either requirement read from the CAB. For example, a
            /// CAB needing service pack 3 on a device at service pack 2 returns true without
            /// looking at the bundle version; a missing bundle record or version on the device also
            /// counts as too low.
            /// </summary>
            public bool IsHigherSystemBundleNeeded
            {
                get
                {
                    if (MinimumServicePack != null)
                    {
                        if (MinimumServicePack > ActivationCodeManager.ServicePackNumber)
                        {
                            return true;
                        }
                    }

                    if (MinimumSystemBundleVersion != null)
                    {
                        var systemBundle = ActivationCodeManager.SystemBundleInformation;
                        if (
                            systemBundle == null || systemBundle.Version == null ||
                            // Need to convert version to 3 digits, as CAB spec only carries 3 number version.
                            systemBundle.Version < ConvertTo3DigitVersion(MinimumSystemBundleVersion)
                            )
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }

            /// <summary>
            /// Two-part versions also have Revision below zero, so they are returned unchanged as
            /// well.
            /// </summary>
            internal static Version ConvertTo3DigitVersion(Version version)
            {
                // Null and a version of three parts pass through unchanged.
                if (version == null || version.Revision < 0)
                {
                    return version;
                }

                return new Version(version.Major, version.Minor, version.Revision);
            }

        }

        /// <summary>
        /// Installs the CAB; the overload with checkOnly set to true only inspects it.
        /// </summary>
        public static Result ProcessCabFile(string path)
        {
            return ProcessCabFile(path, false);
        }

        public static Result ProcessCabFile(string path, bool checkOnly)
        {
            Result result = new Result();

            // This check and the ones up to the next try block return before that block, so no
            // cleanup runs and the CAB file is left in place.
            if (!File.Exists(path))
            {
                result.Error = new FileNotFoundException();
                return result;
            }

            if (!ActivationCodeManager.CheckCabFileSignature(path))
            {
                result.Error = new FormatException();
                return result;
            }

            // Read failures are mapped to the same two errors as the checks above: IOException
            // becomes FileNotFoundException and InvalidOperationException becomes FormatException,
            // while the library's own exception is kept as it is.
            try
            {
                result.CabInfo = ActivationCodeManager.GetCabFileInformation(path);
            }
            catch (IOException)
            {
                result.Error = new FileNotFoundException();
                return result;
            }
            catch (InvalidOperationException)
            {
                result.Error = new FormatException();
                return result;
            }
            catch (ActivationCodeManagerException exception)
            {
                result.Error = exception;
                return result;
            }

            try
            {
                // The setup DLL named inside the CAB stays loaded in InstallHelper for the type,
                // requirement and RunSetupFunction calls that follow.
                if (!InstallHelper.LoadSetupDll(result.CabInfo.SetupFileName))
                {
                    result.Error = InstallHelper.LastError;
                }
                else
                {
                    result.CabType = InstallHelper.GetCabFileType();
                    switch (result.CabType)
                    {
                        // Service pack patches and refreshes carry no requirements, so
                        // IsHigherSystemBundleNeeded returns false for them; unlisted types also
                        // leave both requirements null.
                        case CabType.PatchToServicePack:
                        case CabType.OtherFavourRefresh:
                            result.MinimumSystemBundleVersion = null;
                            break;
                        case CabType.Full:
                        case CabType.PatchToHotfix:
                            result.MinimumServicePack = InstallHelper.GetMinimumServicePack();
                            result.MinimumSystemBundleVersion = InstallHelper.GetMinimumSystemBundleVersion();
                            break;
                        default:
                            break;
                    }

                    // Returning here still runs the finally block, which unloads the DLL and
                    // removes the extracted files but keeps the CAB, because deleteSourceFile is
                    // then false.
                    if (checkOnly)
                    {
                        return result;
                    }

                    if (!InstallHelper.RunSetupFunction(SetupFunction.BeforeInstall))
                    {
                        result.Error = InstallHelper.LastError;
                    }
                    else
                    {
                        // wceload installs the CAB without prompts; its exit code is the only
                        // success signal, and any nonzero value is wrapped in a WceLoadError.
                        int wceLoadExitCode = ProcessHelper.LaunchProcess(
                            @"\Windows\wceload.exe",
                            String.Format(
                                "/noui /noaskdest /delete 1 \"{0}\"",
                                path),
                            true);

                        if (wceLoadExitCode != 0)
                        {
                            result.Error = new WceLoadError(wceLoadExitCode);
                        }
                        else
                        {
                            if (!InstallHelper.RunSetupFunction(SetupFunction.AfterInstall))
                            {
                                result.Error = InstallHelper.LastError;
                            }
                            else
                            {
                                // If the backup throws, the catch below records the error and
                                // Installed stays false even though wceload has already succeeded.
                                if (result.CabType == CabType.Full)
                                {
                                    // Need to backup installation files for un-install.
                                    BackupInstallationFiles(result.CabInfo);
                                }

                                result.Installed = true;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception from the DLL, wceload or backup steps is returned in Error instead
                // of being thrown.
                result.Error = exception;
            }
            finally
            {
                // The check covers a LoadSetupDll failure, where there is nothing to unload.
                if (InstallHelper.SetupDllLoaded)
                {
                    InstallHelper.UnloadSetupDll();
                }

                // Cleanup errors are swallowed so they never replace the result; a failing delete
                // only skips the files after it.
                try
                {
                    DeleteInstallationFiles(result.CabInfo, !checkOnly);
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        public static void CreateInstallDirectory()
        {
            if (!Directory.Exists(Paths.InstallFiles))
            {
                Directory.CreateDirectory(Paths.InstallFiles);
            }
        }

        /// <summary>
        /// Copies the .dat and .dll from Paths.AppMgr and the .unload from Paths.Windows, all named
        /// "&lt;ProviderName&gt; &lt;ApplicationName&gt;", into Paths.UninstallFiles. Uninstall
        /// rebuilds these names as "Sample Vendor " plus the application name, so it finds the
        /// backups only when ProviderName matches that text.
        /// </summary>
        private static void BackupInstallationFiles(CabInformation cabInfo)
        {
            string basename = String.Format("{0} {1}", cabInfo.ProviderName, cabInfo.ApplicationName);
            string sourcedatfile = basename + ".dat";
            string sourcedllfile = basename + ".dll";
            string sourceunloadfile = basename + ".unload";

            if (!Directory.Exists(Paths.UninstallFiles))
            {
                Directory.CreateDirectory(Paths.UninstallFiles);
            }

            string destdatfile = Path.Combine(Paths.UninstallFiles, sourcedatfile);
            string destdllfile = Path.Combine(Paths.UninstallFiles, sourcedllfile);
            string destunloadfile = Path.Combine(Paths.UninstallFiles, sourceunloadfile);
            string srcdatfile = Path.Combine(Paths.AppMgr, sourcedatfile);
            string srcdllfile = Path.Combine(Paths.AppMgr, sourcedllfile);
            string srcunloadfile = Path.Combine(Paths.Windows, sourceunloadfile);

            // Read-only flags are cleared first because File.Copy cannot overwrite a read-only
            // destination; an existing backup is overwritten.
            FileHelper.SetReadonlyFlag(srcdatfile, false);
            FileHelper.SetReadonlyFlag(srcdllfile, false);
            FileHelper.SetReadonlyFlag(srcunloadfile, false);
            FileHelper.SetReadonlyFlag(destdatfile, false);
            FileHelper.SetReadonlyFlag(destdllfile, false);
            FileHelper.SetReadonlyFlag(destunloadfile, false);
            File.Copy(srcdatfile, destdatfile, true);
            File.Copy(srcdllfile, destdllfile, true);
            File.Copy(srcunloadfile, destunloadfile, true);
        }

        /// <summary>
        /// Removes the CAB when asked, the setup and zero files named in cabInfo, the fixed
        /// temporary files and every .sig file in \Temp.
        /// </summary>
        private static void DeleteInstallationFiles(CabInformation cabInfo, bool deleteSourceFile)
        {
            if (deleteSourceFile)
            {
                FileHelper.DeleteFile(cabInfo.Path);
            }

            FileHelper.DeleteFile(cabInfo.SetupFileName);
            FileHelper.DeleteFile(cabInfo.ZeroFileName);
            FileHelper.DeleteFile(@"\Temp\adscopy.log");
            FileHelper.DeleteFile(@"\Temp\cabinfo.txt");
            FileHelper.DeleteFile(@"\Temp\setup.dll");

            DirectoryInfo tempDir = new DirectoryInfo(@"\Temp");
            foreach (FileSystemInfo fsi in tempDir.GetFileSystemInfos("*.sig"))
            {
                // Attributes are reset so that read-only signature files can be deleted.
                fsi.Attributes = FileAttributes.Normal;
                fsi.Delete();
            }
        }
    }
}
