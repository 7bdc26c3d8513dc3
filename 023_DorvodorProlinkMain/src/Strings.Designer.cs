namespace Dorvodor.Prolink.Main
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Dorvodor.Prolink.Main.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ApplicationNotInstalled { get { return ResourceManager.GetString("ApplicationNotInstalled", resourceCulture); } }
        internal static string InternalStorage { get { return ResourceManager.GetString("InternalStorage", resourceCulture); } }
        internal static string RegisteringApplication { get { return ResourceManager.GetString("RegisteringApplication", resourceCulture); } }
        internal static string ActivationCodeFileNotFound { get { return ResourceManager.GetString("ActivationCodeFileNotFound", resourceCulture); } }
        internal static string ActivationCodeNotValid { get { return ResourceManager.GetString("ActivationCodeNotValid", resourceCulture); } }
        internal static string ApplicationRegisteredSuccessfully { get { return ResourceManager.GetString("ApplicationRegisteredSuccessfully", resourceCulture); } }
        internal static string ApplicationRegistrationSuccess { get { return ResourceManager.GetString("ApplicationRegistrationSuccess", resourceCulture); } }
        internal static string AssociatedParameter { get { return ResourceManager.GetString("AssociatedParameter", resourceCulture); } }
        internal static string Authenticating { get { return ResourceManager.GetString("Authenticating", resourceCulture); } }
        internal static string BootloaderVersion { get { return ResourceManager.GetString("BootloaderVersion", resourceCulture); } }
        internal static string BpCodeVerified { get { return ResourceManager.GetString("BpCodeVerified", resourceCulture); } }
        internal static string CabFileNotFound { get { return ResourceManager.GetString("CabFileNotFound", resourceCulture); } }
        internal static string CabFileNotValid { get { return ResourceManager.GetString("CabFileNotValid", resourceCulture); } }
        internal static string CmcsConnecting { get { return ResourceManager.GetString("CmcsConnecting", resourceCulture); } }
        internal static string CmcsConnectingAssociating { get { return ResourceManager.GetString("CmcsConnectingAssociating", resourceCulture); } }
        internal static string CmcsConnectingAuthenticating { get { return ResourceManager.GetString("CmcsConnectingAuthenticating", resourceCulture); } }
        internal static string CmcsConnectingWaitingForIp { get { return ResourceManager.GetString("CmcsConnectingWaitingForIp", resourceCulture); } }
        internal static string CmreConnectionAcquireFailed { get { return ResourceManager.GetString("CmreConnectionAcquireFailed", resourceCulture); } }
        internal static string ColdfireVersion { get { return ResourceManager.GetString("ColdfireVersion", resourceCulture); } }
        internal static string ConfiguringNetworkAdapter { get { return ResourceManager.GetString("ConfiguringNetworkAdapter", resourceCulture); } }
        internal static string CopyFailed { get { return ResourceManager.GetString("CopyFailed", resourceCulture); } }
        internal static string CopySucceeded { get { return ResourceManager.GetString("CopySucceeded", resourceCulture); } }
        internal static string Copying { get { return ResourceManager.GetString("Copying", resourceCulture); } }
        internal static string CouldNotConnectToPrinter { get { return ResourceManager.GetString("CouldNotConnectToPrinter", resourceCulture); } }
        internal static string CouldNotConnectToServer { get { return ResourceManager.GetString("CouldNotConnectToServer", resourceCulture); } }
        internal static string CreatingUserAccount { get { return ResourceManager.GetString("CreatingUserAccount", resourceCulture); } }
        internal static string CreationDateNewToOld { get { return ResourceManager.GetString("CreationDateNewToOld", resourceCulture); } }
        internal static string CreationDateOldToNew { get { return ResourceManager.GetString("CreationDateOldToNew", resourceCulture); } }
        internal static string DHCP { get { return ResourceManager.GetString("DHCP", resourceCulture); } }
        internal static string DeletingReports { get { return ResourceManager.GetString("DeletingReports", resourceCulture); } }
        internal static string DeviceMustBeRegistered { get { return ResourceManager.GetString("DeviceMustBeRegistered", resourceCulture); } }
        internal static string DeviceMustBeRegisteredForFeature { get { return ResourceManager.GetString("DeviceMustBeRegisteredForFeature", resourceCulture); } }
        internal static string DeviceRegisteredSuccessfully { get { return ResourceManager.GetString("DeviceRegisteredSuccessfully", resourceCulture); } }
        internal static string DeviceRegisteredTo { get { return ResourceManager.GetString("DeviceRegisteredTo", resourceCulture); } }
        internal static string DeviceSerialNumber { get { return ResourceManager.GetString("DeviceSerialNumber", resourceCulture); } }
        internal static string DeviceUpToDate { get { return ResourceManager.GetString("DeviceUpToDate", resourceCulture); } }
        internal static string Disconnecting { get { return ResourceManager.GetString("Disconnecting", resourceCulture); } }
        internal static string DnsServerNotValid { get { return ResourceManager.GetString("DnsServerNotValid", resourceCulture); } }
        internal static string DownloadFailed { get { return ResourceManager.GetString("DownloadFailed", resourceCulture); } }
        internal static string Downloaded { get { return ResourceManager.GetString("Downloaded", resourceCulture); } }
        internal static string Downloading { get { return ResourceManager.GetString("Downloading", resourceCulture); } }
        internal static string Driver { get { return ResourceManager.GetString("Driver", resourceCulture); } }
        internal static string ErrorAddingNetwork { get { return ResourceManager.GetString("ErrorAddingNetwork", resourceCulture); } }
        internal static string ErrorConnectingNetwork { get { return ResourceManager.GetString("ErrorConnectingNetwork", resourceCulture); } }
        internal static string ErrorForgettingNetwork { get { return ResourceManager.GetString("ErrorForgettingNetwork", resourceCulture); } }
        internal static string ErrorLoadingImage { get { return ResourceManager.GetString("ErrorLoadingImage", resourceCulture); } }
        internal static string ErrorModifyingNetwork { get { return ResourceManager.GetString("ErrorModifyingNetwork", resourceCulture); } }
        internal static string ErrorMovingReports { get { return ResourceManager.GetString("ErrorMovingReports", resourceCulture); } }
        internal static string Ethernet { get { return ResourceManager.GetString("Ethernet", resourceCulture); } }
        internal static string Fault { get { return ResourceManager.GetString("Fault", resourceCulture); } }
        internal static string FaultCode { get { return ResourceManager.GetString("FaultCode", resourceCulture); } }
        internal static string FaultGroup { get { return ResourceManager.GetString("FaultGroup", resourceCulture); } }
        internal static string FcaGatewayAutoAuthCredentialsNotAddedToProfileManager { get { return ResourceManager.GetString("FcaGatewayAutoAuthCredentialsNotAddedToProfileManager", resourceCulture); } }
        internal static string FcaGatewayDeviceNotActivatedInM1Auth { get { return ResourceManager.GetString("FcaGatewayDeviceNotActivatedInM1Auth", resourceCulture); } }
        internal static string FcaGatewayDeviceNotAddedToProfileManager { get { return ResourceManager.GetString("FcaGatewayDeviceNotAddedToProfileManager", resourceCulture); } }
        internal static string FcaGatewayErrorObtainingCertificate { get { return ResourceManager.GetString("FcaGatewayErrorObtainingCertificate", resourceCulture); } }
        internal static string FcaGatewayErrorObtainingSignedChallenge { get { return ResourceManager.GetString("FcaGatewayErrorObtainingSignedChallenge", resourceCulture); } }
        internal static string FcaGatewayInfoNotInAutoAuthShop { get { return ResourceManager.GetString("FcaGatewayInfoNotInAutoAuthShop", resourceCulture); } }
        internal static string FcaGatewayInitiating { get { return ResourceManager.GetString("FcaGatewayInitiating", resourceCulture); } }
        internal static string FcaGatewayIssAuthenticationFailed { get { return ResourceManager.GetString("FcaGatewayIssAuthenticationFailed", resourceCulture); } }
        internal static string FcaGatewayMissingRequiredInformation { get { return ResourceManager.GetString("FcaGatewayMissingRequiredInformation", resourceCulture); } }
        internal static string FcaGatewayRequestingCertificate { get { return ResourceManager.GetString("FcaGatewayRequestingCertificate", resourceCulture); } }
        internal static string FcaGatewaySigningChallenge { get { return ResourceManager.GetString("FcaGatewaySigningChallenge", resourceCulture); } }
        internal static string FcaGatewayStartingSession { get { return ResourceManager.GetString("FcaGatewayStartingSession", resourceCulture); } }
        internal static string FcaGatewayUnlocked { get { return ResourceManager.GetString("FcaGatewayUnlocked", resourceCulture); } }
        internal static string FcaGatewayUnlocking { get { return ResourceManager.GetString("FcaGatewayUnlocking", resourceCulture); } }
        internal static string FlashCode { get { return ResourceManager.GetString("FlashCode", resourceCulture); } }
        internal static string Fmi { get { return ResourceManager.GetString("Fmi", resourceCulture); } }
        internal static string FmiDescription { get { return ResourceManager.GetString("FmiDescription", resourceCulture); } }
        internal static string FormatError { get { return ResourceManager.GetString("FormatError", resourceCulture); } }
        internal static string FormatWceLoadReturned { get { return ResourceManager.GetString("FormatWceLoadReturned", resourceCulture); } }
        internal static string Ftb { get { return ResourceManager.GetString("Ftb", resourceCulture); } }
        internal static string FtbDescription { get { return ResourceManager.GetString("FtbDescription", resourceCulture); } }
        internal static string GatewayNotValid { get { return ResourceManager.GetString("GatewayNotValid", resourceCulture); } }
        internal static string GettingDeviceStatus { get { return ResourceManager.GetString("GettingDeviceStatus", resourceCulture); } }
        internal static string InstallSucceeded { get { return ResourceManager.GetString("InstallSucceeded", resourceCulture); } }
        internal static string Installing { get { return ResourceManager.GetString("Installing", resourceCulture); } }
        internal static string InternetConnectionRequired { get { return ResourceManager.GetString("InternetConnectionRequired", resourceCulture); } }
        internal static string InvalidUsernameOrPassword { get { return ResourceManager.GetString("InvalidUsernameOrPassword", resourceCulture); } }
        internal static string IpAddressNotValid { get { return ResourceManager.GetString("IpAddressNotValid", resourceCulture); } }
        internal static string Location { get { return ResourceManager.GetString("Location", resourceCulture); } }
        internal static string MajorSystemBundleUpdate { get { return ResourceManager.GetString("MajorSystemBundleUpdate", resourceCulture); } }
        internal static string MinorSystemBundleUpdate { get { return ResourceManager.GetString("MinorSystemBundleUpdate", resourceCulture); } }
        internal static string ModifyingWirelessSettings { get { return ResourceManager.GetString("ModifyingWirelessSettings", resourceCulture); } }
        internal static string MovingReports { get { return ResourceManager.GetString("MovingReports", resourceCulture); } }
        internal static string Name { get { return ResourceManager.GetString("Name", resourceCulture); } }
        internal static string NameAtoZ { get { return ResourceManager.GetString("NameAtoZ", resourceCulture); } }
        internal static string NameZtoA { get { return ResourceManager.GetString("NameZtoA", resourceCulture); } }
        internal static string Network { get { return ResourceManager.GetString("Network", resourceCulture); } }
        internal static string NetworkNameExceeds32Chars { get { return ResourceManager.GetString("NetworkNameExceeds32Chars", resourceCulture); } }
        internal static string NetworkNameMustNotBeEmpty { get { return ResourceManager.GetString("NetworkNameMustNotBeEmpty", resourceCulture); } }
        internal static string NetworkPathCannotBeEmpty { get { return ResourceManager.GetString("NetworkPathCannotBeEmpty", resourceCulture); } }
        internal static string NetworkPathInvalid { get { return ResourceManager.GetString("NetworkPathInvalid", resourceCulture); } }
        internal static string NoUpdatesWhileDiagnostics { get { return ResourceManager.GetString("NoUpdatesWhileDiagnostics", resourceCulture); } }
        internal static string None { get { return ResourceManager.GetString("None", resourceCulture); } }
        internal static string Occurrences { get { return ResourceManager.GetString("Occurrences", resourceCulture); } }
        internal static string OsVersion { get { return ResourceManager.GetString("OsVersion", resourceCulture); } }
        internal static string PasswordInvalidForEncryptionType { get { return ResourceManager.GetString("PasswordInvalidForEncryptionType", resourceCulture); } }
        internal static string PasswordTooShort { get { return ResourceManager.GetString("PasswordTooShort", resourceCulture); } }
        internal static string PasswordsDoNotMatch { get { return ResourceManager.GetString("PasswordsDoNotMatch", resourceCulture); } }
        internal static string PhoneNumberMissing { get { return ResourceManager.GetString("PhoneNumberMissing", resourceCulture); } }
        internal static string PhoneNumberNotRequiredLength { get { return ResourceManager.GetString("PhoneNumberNotRequiredLength", resourceCulture); } }
        internal static string PleaseWait { get { return ResourceManager.GetString("PleaseWait", resourceCulture); } }
        internal static string Port { get { return ResourceManager.GetString("Port", resourceCulture); } }
        internal static string PortNumberNotValid { get { return ResourceManager.GetString("PortNumberNotValid", resourceCulture); } }
        internal static string PrinterNameAlreadyUsed { get { return ResourceManager.GetString("PrinterNameAlreadyUsed", resourceCulture); } }
        internal static string PrinterNameCannotBeEmpty { get { return ResourceManager.GetString("PrinterNameCannotBeEmpty", resourceCulture); } }
        internal static string PrintingTestPage { get { return ResourceManager.GetString("PrintingTestPage", resourceCulture); } }
        internal static string PromptDeletePrinter { get { return ResourceManager.GetString("PromptDeletePrinter", resourceCulture); } }
        internal static string PromptDeleteReports { get { return ResourceManager.GetString("PromptDeleteReports", resourceCulture); } }
        internal static string PromptRegisterDeviceToUser { get { return ResourceManager.GetString("PromptRegisterDeviceToUser", resourceCulture); } }
        internal static string Protocol { get { return ResourceManager.GetString("Protocol", resourceCulture); } }
        internal static string RefreshingFreezeFrameData { get { return ResourceManager.GetString("RefreshingFreezeFrameData", resourceCulture); } }
        internal static string RefreshingReports { get { return ResourceManager.GetString("RefreshingReports", resourceCulture); } }
        internal static string RegisteringDevice { get { return ResourceManager.GetString("RegisteringDevice", resourceCulture); } }
        internal static string RepairConnectAccountExpired { get { return ResourceManager.GetString("RepairConnectAccountExpired", resourceCulture); } }
        internal static string RepairConnectCloseSession { get { return ResourceManager.GetString("RepairConnectCloseSession", resourceCulture); } }
        internal static string RepairConnectComponent { get { return ResourceManager.GetString("RepairConnectComponent", resourceCulture); } }
        internal static string RepairConnectComponentDiagramFormat { get { return ResourceManager.GetString("RepairConnectComponentDiagramFormat", resourceCulture); } }
        internal static string RepairConnectComponentTestItemFormat { get { return ResourceManager.GetString("RepairConnectComponentTestItemFormat", resourceCulture); } }
        internal static string RepairConnectConnectorFormat { get { return ResourceManager.GetString("RepairConnectConnectorFormat", resourceCulture); } }
        internal static string RepairConnectConnectorItemFormat { get { return ResourceManager.GetString("RepairConnectConnectorItemFormat", resourceCulture); } }
        internal static string RepairConnectCouldNotConnect { get { return ResourceManager.GetString("RepairConnectCouldNotConnect", resourceCulture); } }
        internal static string RepairConnectCouldNotDecodeVin { get { return ResourceManager.GetString("RepairConnectCouldNotDecodeVin", resourceCulture); } }
        internal static string RepairConnectCredentialsNotValid { get { return ResourceManager.GetString("RepairConnectCredentialsNotValid", resourceCulture); } }
        internal static string RepairConnectFaultInformationNotFound { get { return ResourceManager.GetString("RepairConnectFaultInformationNotFound", resourceCulture); } }
        internal static string RepairConnectGettingEngines { get { return ResourceManager.GetString("RepairConnectGettingEngines", resourceCulture); } }
        internal static string RepairConnectGettingFaultDetails { get { return ResourceManager.GetString("RepairConnectGettingFaultDetails", resourceCulture); } }
        internal static string RepairConnectGettingMakes { get { return ResourceManager.GetString("RepairConnectGettingMakes", resourceCulture); } }
        internal static string RepairConnectGettingModels { get { return ResourceManager.GetString("RepairConnectGettingModels", resourceCulture); } }
        internal static string RepairConnectGettingRemoveInstallInformation { get { return ResourceManager.GetString("RepairConnectGettingRemoveInstallInformation", resourceCulture); } }
        internal static string RepairConnectGettingTestInformation { get { return ResourceManager.GetString("RepairConnectGettingTestInformation", resourceCulture); } }
        internal static string RepairConnectGettingYears { get { return ResourceManager.GetString("RepairConnectGettingYears", resourceCulture); } }
        internal static string RepairConnectImagesFormat { get { return ResourceManager.GetString("RepairConnectImagesFormat", resourceCulture); } }
        internal static string RepairConnectLoadingComponentTestingSteps { get { return ResourceManager.GetString("RepairConnectLoadingComponentTestingSteps", resourceCulture); } }
        internal static string RepairConnectLoadingComponents { get { return ResourceManager.GetString("RepairConnectLoadingComponents", resourceCulture); } }
        internal static string RepairConnectLoadingDiagrams { get { return ResourceManager.GetString("RepairConnectLoadingDiagrams", resourceCulture); } }
        internal static string RepairConnectLoadingFaultInformation { get { return ResourceManager.GetString("RepairConnectLoadingFaultInformation", resourceCulture); } }
        internal static string RepairConnectLoadingImage { get { return ResourceManager.GetString("RepairConnectLoadingImage", resourceCulture); } }
        internal static string RepairConnectLoadingRemoveInstallInformation { get { return ResourceManager.GetString("RepairConnectLoadingRemoveInstallInformation", resourceCulture); } }
        internal static string RepairConnectLoadingSpecifications { get { return ResourceManager.GetString("RepairConnectLoadingSpecifications", resourceCulture); } }
        internal static string RepairConnectLoadingTroubleCodeDescription { get { return ResourceManager.GetString("RepairConnectLoadingTroubleCodeDescription", resourceCulture); } }
        internal static string RepairConnectLoadingTroubleCodeTestingSteps { get { return ResourceManager.GetString("RepairConnectLoadingTroubleCodeTestingSteps", resourceCulture); } }
        internal static string RepairConnectLocatorFormat { get { return ResourceManager.GetString("RepairConnectLocatorFormat", resourceCulture); } }
        internal static string RepairConnectLocatorItemFormat { get { return ResourceManager.GetString("RepairConnectLocatorItemFormat", resourceCulture); } }
        internal static string RepairConnectMaximumSessions { get { return ResourceManager.GetString("RepairConnectMaximumSessions", resourceCulture); } }
        internal static string RepairConnectNoDiagramInformationBody { get { return ResourceManager.GetString("RepairConnectNoDiagramInformationBody", resourceCulture); } }
        internal static string RepairConnectNoRemoveInstallInformation { get { return ResourceManager.GetString("RepairConnectNoRemoveInstallInformation", resourceCulture); } }
        internal static string RepairConnectNoRemoveInstallInformationBody { get { return ResourceManager.GetString("RepairConnectNoRemoveInstallInformationBody", resourceCulture); } }
        internal static string RepairConnectNoSpecsInformationBody { get { return ResourceManager.GetString("RepairConnectNoSpecsInformationBody", resourceCulture); } }
        internal static string RepairConnectNoTestInformation { get { return ResourceManager.GetString("RepairConnectNoTestInformation", resourceCulture); } }
        internal static string RepairConnectNoTestingInformationBody { get { return ResourceManager.GetString("RepairConnectNoTestingInformationBody", resourceCulture); } }
        internal static string RepairConnectRemoveInstallItemFormat { get { return ResourceManager.GetString("RepairConnectRemoveInstallItemFormat", resourceCulture); } }
        internal static string RepairConnectSelectEngine { get { return ResourceManager.GetString("RepairConnectSelectEngine", resourceCulture); } }
        internal static string RepairConnectSelectMake { get { return ResourceManager.GetString("RepairConnectSelectMake", resourceCulture); } }
        internal static string RepairConnectSelectModel { get { return ResourceManager.GetString("RepairConnectSelectModel", resourceCulture); } }
        internal static string RepairConnectSelectYear { get { return ResourceManager.GetString("RepairConnectSelectYear", resourceCulture); } }
        internal static string RepairConnectSystemDiagramFormat { get { return ResourceManager.GetString("RepairConnectSystemDiagramFormat", resourceCulture); } }
        internal static string RepairConnectTroubleCode { get { return ResourceManager.GetString("RepairConnectTroubleCode", resourceCulture); } }
        internal static string RepairConnectTroubleCodeTestItemFormat { get { return ResourceManager.GetString("RepairConnectTroubleCodeTestItemFormat", resourceCulture); } }
        internal static string RepairConnectUpdateCredentialsViaWeb { get { return ResourceManager.GetString("RepairConnectUpdateCredentialsViaWeb", resourceCulture); } }
        internal static string RepairConnectVehicleLookup { get { return ResourceManager.GetString("RepairConnectVehicleLookup", resourceCulture); } }
        internal static string RepairConnectVinMustBe17Characters { get { return ResourceManager.GetString("RepairConnectVinMustBe17Characters", resourceCulture); } }
        internal static string RepairConnectVinNotFound { get { return ResourceManager.GetString("RepairConnectVinNotFound", resourceCulture); } }
        internal static string RepairConnectWiringItemFormat { get { return ResourceManager.GetString("RepairConnectWiringItemFormat", resourceCulture); } }
        internal static string RepairConnectWiringSystemDiagrams { get { return ResourceManager.GetString("RepairConnectWiringSystemDiagrams", resourceCulture); } }
        internal static string ReportFaultInformation { get { return ResourceManager.GetString("ReportFaultInformation", resourceCulture); } }
        internal static string ReportFreezeFrameData { get { return ResourceManager.GetString("ReportFreezeFrameData", resourceCulture); } }
        internal static string ReportNoFreezeFrameDataAvailable { get { return ResourceManager.GetString("ReportNoFreezeFrameDataAvailable", resourceCulture); } }
        internal static string ReportVehicleInformation { get { return ResourceManager.GetString("ReportVehicleInformation", resourceCulture); } }
        internal static string ResetPasswordForUsername { get { return ResourceManager.GetString("ResetPasswordForUsername", resourceCulture); } }
        internal static string ResettingPassword { get { return ResourceManager.GetString("ResettingPassword", resourceCulture); } }
        internal static string RestartToCompleteProcess { get { return ResourceManager.GetString("RestartToCompleteProcess", resourceCulture); } }
        internal static string Retry { get { return ResourceManager.GetString("Retry", resourceCulture); } }
        internal static string SearchingAvailableApplications { get { return ResourceManager.GetString("SearchingAvailableApplications", resourceCulture); } }
        internal static string SearchingAvailableUpgrades { get { return ResourceManager.GetString("SearchingAvailableUpgrades", resourceCulture); } }
        internal static string SearchingForActivationCodeFiles { get { return ResourceManager.GetString("SearchingForActivationCodeFiles", resourceCulture); } }
        internal static string SearchingForAvailableUpdates { get { return ResourceManager.GetString("SearchingForAvailableUpdates", resourceCulture); } }
        internal static string SearchingForVideos { get { return ResourceManager.GetString("SearchingForVideos", resourceCulture); } }
        internal static string SearchingInstalledApplications { get { return ResourceManager.GetString("SearchingInstalledApplications", resourceCulture); } }
        internal static string ServerNotValid { get { return ResourceManager.GetString("ServerNotValid", resourceCulture); } }
        internal static string SourceAddress { get { return ResourceManager.GetString("SourceAddress", resourceCulture); } }
        internal static string Static { get { return ResourceManager.GetString("Static", resourceCulture); } }
        internal static string Status { get { return ResourceManager.GetString("Status", resourceCulture); } }
        internal static string SubnetMaskNotValid { get { return ResourceManager.GetString("SubnetMaskNotValid", resourceCulture); } }
        internal static string SystemBundleVersion { get { return ResourceManager.GetString("SystemBundleVersion", resourceCulture); } }
        internal static string SystemInformation { get { return ResourceManager.GetString("SystemInformation", resourceCulture); } }
        internal static string TemporaryPasswordSent { get { return ResourceManager.GetString("TemporaryPasswordSent", resourceCulture); } }
        internal static string TestPageSentToPrinter { get { return ResourceManager.GetString("TestPageSentToPrinter", resourceCulture); } }
        internal static string TestPageSuccessful { get { return ResourceManager.GetString("TestPageSuccessful", resourceCulture); } }
        internal static string USB { get { return ResourceManager.GetString("USB", resourceCulture); } }
        internal static string Uninstalled { get { return ResourceManager.GetString("Uninstalled", resourceCulture); } }
        internal static string Uninstalling { get { return ResourceManager.GetString("Uninstalling", resourceCulture); } }
        internal static string UserAccountCreatedSuccessfully { get { return ResourceManager.GetString("UserAccountCreatedSuccessfully", resourceCulture); } }
        internal static string UsernameCannotBeEmpty { get { return ResourceManager.GetString("UsernameCannotBeEmpty", resourceCulture); } }
        internal static string VehicleInformation { get { return ResourceManager.GetString("VehicleInformation", resourceCulture); } }
        internal static string VerifyingBpCode { get { return ResourceManager.GetString("VerifyingBpCode", resourceCulture); } }
        internal static string Wireless { get { return ResourceManager.GetString("Wireless", resourceCulture); } }
    }
}
