using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// The vehicle applications the vehicle data server (GUIAPI.dll) has installed, with their
    /// trial uses: the server counts the uses and keeps the count on the device.
    /// </summary>
    internal static class ModuleDefinitions
    {
        /// <summary>
        /// The code treats a return of 0 from these calls as success.
        /// </summary>
        [DllImport("GUIAPI.dll")]
        private static extern short WI_GetInstalledModulesCount(out short count);

        [DllImport("GUIAPI.dll", CharSet = CharSet.Unicode)]
        private static extern short WI_GetExtendedModuleDefinitionByIndex(short index, out short appId, out int moduleId,
            StringBuilder description, short descriptionSize, out byte major, out byte minor, out byte revision, out byte build,
            [MarshalAs(UnmanagedType.U1)] out bool isSuite, out RegistrationStatus status, out short usageCount, out short maxUsageCount);

        [DllImport("GUIAPI.dll")]
        private static extern short WI_IncrementUsageCount(int moduleId);

        public static List<VehicleApplication> Read()
        {
            var applications = new List<VehicleApplication>();
            short count;
            // A failed count gives an empty list, the same as no modules installed.
            if (WI_GetInstalledModulesCount(out count) != 0)
            {
                return applications;
            }

            // A module whose definition can't be read is skipped, so list positions need not match
            // server indexes.
            for (short i = 0; i < count; i++)
            {
                // The buffer's capacity, 256, is passed as its size.
                var description = new StringBuilder(256);
                short appId, usage, maxUsage;
                int moduleId;
                byte major, minor, revision, build;
                bool isSuite;
                RegistrationStatus status;
                if (WI_GetExtendedModuleDefinitionByIndex(i, out appId, out moduleId, description, (short)description.Capacity,
                    out major, out minor, out revision, out build, out isSuite, out status, out usage, out maxUsage) == 0)
                {
                    applications.Add(new VehicleApplication
                    {
                        ApplicationId = (ApplicationId)appId,
                        ModuleId = moduleId,
                        Name = description.ToString(),
                        Description = description.ToString(),
                        Version = new System.Version(major, minor, revision, build),
                        RegistrationStatus = status,
                        UsageCount = usage,
                        MaxUsageCount = maxUsage
                    });
                }
            }

            return applications;
        }

        public static bool IncrementUsageCount(int moduleId)
        {
            // True only when the server returns 0.
            return WI_IncrementUsageCount(moduleId) == 0;
        }
    }
}
