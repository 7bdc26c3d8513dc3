using System;
using System.Collections.Generic;
using Dorvodor.IQ.Xvds;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// An installed application and its licence. Only ActivationCodeManager makes them.
    /// </summary>
    public class VehicleApplication
    {
        internal VehicleApplication()
        {
            SuiteApplications = new List<VehicleApplication>();
            RegistrationStatus = RegistrationStatus.NotRegistered;
        }

        public ApplicationId ApplicationId { get; internal set; }

        public int ModuleId { get; internal set; }

        public string Name { get; internal set; }

        public string Description { get; internal set; }

        public Version Version { get; internal set; }

        public RegistrationStatus RegistrationStatus { get; internal set; }

        public int UsageCount { get; internal set; }

        public int MaxUsageCount { get; internal set; }

        public List<VehicleApplication> SuiteApplications { get; private set; }

        public bool IsSuite
        {
            get { return SuiteApplications.Count > 0; }
        }

        public bool IsRegistered
        {
            get { return RegistrationStatus == RegistrationStatus.Registered; }
        }

        /// <summary>
        /// An application that is not registered has expired once its uses are spent.
        /// </summary>
        public bool IsExpired
        {
            get { return !IsRegistered && UsageCount >= MaxUsageCount; }
        }
    }
}
