namespace Dorvodor.Presenter.Generic.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dorvodor.Presenter.Generic.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AbortButton {
            get {
                return ResourceManager.GetString("AbortButton", resourceCulture);
            }
        }
        
        internal static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }
        
        internal static string ActiveToLower {
            get {
                return ResourceManager.GetString("ActiveToLower", resourceCulture);
            }
        }
        
        internal static string AftDosingSystemTest {
            get {
                return ResourceManager.GetString("AftDosingSystemTest", resourceCulture);
            }
        }
        
        internal static string AftInjectorLeakTestActive {
            get {
                return ResourceManager.GetString("AftInjectorLeakTestActive", resourceCulture);
            }
        }
        
        internal static string AftInjectorRemoveWarning {
            get {
                return ResourceManager.GetString("AftInjectorRemoveWarning", resourceCulture);
            }
        }
        
        internal static string AftShutoffValveTestActive {
            get {
                return ResourceManager.GetString("AftShutoffValveTestActive", resourceCulture);
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        internal static string ClosedUpperCase {
            get {
                return ResourceManager.GetString("ClosedUpperCase", resourceCulture);
            }
        }
        
        internal static string Completed {
            get {
                return ResourceManager.GetString("Completed", resourceCulture);
            }
        }
        
        internal static string ContinueButton {
            get {
                return ResourceManager.GetString("ContinueButton", resourceCulture);
            }
        }
        
        internal static string DefCoolantClose {
            get {
                return ResourceManager.GetString("DefCoolantClose", resourceCulture);
            }
        }
        
        internal static string DefCoolantOpen {
            get {
                return ResourceManager.GetString("DefCoolantOpen", resourceCulture);
            }
        }
        
        internal static string DEFLeakMaxLimitReached {
            get {
                return ResourceManager.GetString("DEFLeakMaxLimitReached", resourceCulture);
            }
        }
        
        internal static string DelayTimeInProgress {
            get {
                return ResourceManager.GetString("DelayTimeInProgress", resourceCulture);
            }
        }
        
        internal static string DoserPrimed {
            get {
                return ResourceManager.GetString("DoserPrimed", resourceCulture);
            }
        }
        
        internal static string DoserPurging {
            get {
                return ResourceManager.GetString("DoserPurging", resourceCulture);
            }
        }
        
        internal static string DoserPurgingToLower {
            get {
                return ResourceManager.GetString("DoserPurgingToLower", resourceCulture);
            }
        }
        
        internal static string DosingQuantityTest {
            get {
                return ResourceManager.GetString("DosingQuantityTest", resourceCulture);
            }
        }
        
        internal static string DosingState {
            get {
                return ResourceManager.GetString("DosingState", resourceCulture);
            }
        }
        
        internal static string DosingTestActive {
            get {
                return ResourceManager.GetString("DosingTestActive", resourceCulture);
            }
        }
        
        internal static string ElapsedTime {
            get {
                return ResourceManager.GetString("ElapsedTime", resourceCulture);
            }
        }
        
        internal static string EnterPasswordInstructions {
            get {
                return ResourceManager.GetString("EnterPasswordInstructions", resourceCulture);
            }
        }
        
        internal static string Equal {
            get {
                return ResourceManager.GetString("Equal", resourceCulture);
            }
        }
        
        internal static string FailedToLower {
            get {
                return ResourceManager.GetString("FailedToLower", resourceCulture);
            }
        }
        
        internal static string FanClutchToolRequestLevelToLower {
            get {
                return ResourceManager.GetString("FanClutchToolRequestLevelToLower", resourceCulture);
            }
        }
        
        internal static string FanOverrideTestFailed {
            get {
                return ResourceManager.GetString("FanOverrideTestFailed", resourceCulture);
            }
        }
        
        internal static string HysteresisTest {
            get {
                return ResourceManager.GetString("HysteresisTest", resourceCulture);
            }
        }
        
        internal static string Inactive {
            get {
                return ResourceManager.GetString("Inactive", resourceCulture);
            }
        }
        
        internal static string InactiveToLower {
            get {
                return ResourceManager.GetString("InactiveToLower", resourceCulture);
            }
        }
        
        internal static string InitializingState {
            get {
                return ResourceManager.GetString("InitializingState", resourceCulture);
            }
        }
        
        internal static string InjectorLeakTest {
            get {
                return ResourceManager.GetString("InjectorLeakTest", resourceCulture);
            }
        }
        
        internal static string InProgress {
            get {
                return ResourceManager.GetString("InProgress", resourceCulture);
            }
        }
        
        internal static string Level {
            get {
                return ResourceManager.GetString("Level", resourceCulture);
            }
        }
        
        internal static string Maximum {
            get {
                return ResourceManager.GetString("Maximum", resourceCulture);
            }
        }
        
        internal static string Minimum {
            get {
                return ResourceManager.GetString("Minimum", resourceCulture);
            }
        }
        
        internal static string NotActive {
            get {
                return ResourceManager.GetString("NotActive", resourceCulture);
            }
        }
        
        internal static string NotEqual {
            get {
                return ResourceManager.GetString("NotEqual", resourceCulture);
            }
        }
        
        internal static string NotInNormalMode {
            get {
                return ResourceManager.GetString("NotInNormalMode", resourceCulture);
            }
        }
        
        internal static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        internal static string OnUpperCase {
            get {
                return ResourceManager.GetString("OnUpperCase", resourceCulture);
            }
        }
        
        internal static string OpenUpperCase {
            get {
                return ResourceManager.GetString("OpenUpperCase", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string Primed {
            get {
                return ResourceManager.GetString("Primed", resourceCulture);
            }
        }
        
        internal static string Priming {
            get {
                return ResourceManager.GetString("Priming", resourceCulture);
            }
        }
        
        internal static string Procedure {
            get {
                return ResourceManager.GetString("Procedure", resourceCulture);
            }
        }
        
        internal static string Prohibited {
            get {
                return ResourceManager.GetString("Prohibited", resourceCulture);
            }
        }
        
        internal static string Purging {
            get {
                return ResourceManager.GetString("Purging", resourceCulture);
            }
        }
        
        internal static string RegenStoppedWarning {
            get {
                return ResourceManager.GetString("RegenStoppedWarning", resourceCulture);
            }
        }
        
        internal static string ResetOptions {
            get {
                return ResourceManager.GetString("ResetOptions", resourceCulture);
            }
        }
        
        internal static string RetryLimitReached {
            get {
                return ResourceManager.GetString("RetryLimitReached", resourceCulture);
            }
        }
        
        internal static string RetryLimitReachedToLower {
            get {
                return ResourceManager.GetString("RetryLimitReachedToLower", resourceCulture);
            }
        }
        
        internal static string RoutineFailedStart {
            get {
                return ResourceManager.GetString("RoutineFailedStart", resourceCulture);
            }
        }
        
        internal static string RoutineFailedStop {
            get {
                return ResourceManager.GetString("RoutineFailedStop", resourceCulture);
            }
        }
        
        internal static string RoutineStarting {
            get {
                return ResourceManager.GetString("RoutineStarting", resourceCulture);
            }
        }
        
        internal static string RoutineStopping {
            get {
                return ResourceManager.GetString("RoutineStopping", resourceCulture);
            }
        }
        
        internal static string Second {
            get {
                return ResourceManager.GetString("Second", resourceCulture);
            }
        }
        
        internal static string Seconds {
            get {
                return ResourceManager.GetString("Seconds", resourceCulture);
            }
        }
        
        internal static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        internal static string ServiceHyst {
            get {
                return ResourceManager.GetString("ServiceHyst", resourceCulture);
            }
        }
        
        internal static string ServiceHystActive {
            get {
                return ResourceManager.GetString("ServiceHystActive", resourceCulture);
            }
        }
        
        internal static string StartButton {
            get {
                return ResourceManager.GetString("StartButton", resourceCulture);
            }
        }
        
        internal static string StartTestDefaultStatus {
            get {
                return ResourceManager.GetString("StartTestDefaultStatus", resourceCulture);
            }
        }
        
        internal static string StatusToLower {
            get {
                return ResourceManager.GetString("StatusToLower", resourceCulture);
            }
        }
        
        internal static string StopButton {
            get {
                return ResourceManager.GetString("StopButton", resourceCulture);
            }
        }
        
        internal static string TestAborted {
            get {
                return ResourceManager.GetString("TestAborted", resourceCulture);
            }
        }
        
        internal static string TestCompleted {
            get {
                return ResourceManager.GetString("TestCompleted", resourceCulture);
            }
        }
        
        internal static string TestConnectionInterruption {
            get {
                return ResourceManager.GetString("TestConnectionInterruption", resourceCulture);
            }
        }
        
        internal static string TestFailed {
            get {
                return ResourceManager.GetString("TestFailed", resourceCulture);
            }
        }
        
        internal static string TestIncorrectConditions {
            get {
                return ResourceManager.GetString("TestIncorrectConditions", resourceCulture);
            }
        }
        
        internal static string TestInProgress {
            get {
                return ResourceManager.GetString("TestInProgress", resourceCulture);
            }
        }
        
        internal static string TestLengthToLower {
            get {
                return ResourceManager.GetString("TestLengthToLower", resourceCulture);
            }
        }
        
        internal static string TestNoResponseFromECU {
            get {
                return ResourceManager.GetString("TestNoResponseFromECU", resourceCulture);
            }
        }
        
        internal static string TestNotStarted {
            get {
                return ResourceManager.GetString("TestNotStarted", resourceCulture);
            }
        }
        
        internal static string TestNotSupported {
            get {
                return ResourceManager.GetString("TestNotSupported", resourceCulture);
            }
        }
        
        internal static string TestStartsInSeconds {
            get {
                return ResourceManager.GetString("TestStartsInSeconds", resourceCulture);
            }
        }
        
        internal static string TestStatusColon {
            get {
                return ResourceManager.GetString("TestStatusColon", resourceCulture);
            }
        }
        
        internal static string TestStatusDoserPriming {
            get {
                return ResourceManager.GetString("TestStatusDoserPriming", resourceCulture);
            }
        }
        
        internal static string TestStatusFuelSystemPriming {
            get {
                return ResourceManager.GetString("TestStatusFuelSystemPriming", resourceCulture);
            }
        }
        
        internal static string TestTimedoutAndStopped {
            get {
                return ResourceManager.GetString("TestTimedoutAndStopped", resourceCulture);
            }
        }
        
        internal static string TestTimeToLower {
            get {
                return ResourceManager.GetString("TestTimeToLower", resourceCulture);
            }
        }
        
        internal static string TestUnknownErrorMessage {
            get {
                return ResourceManager.GetString("TestUnknownErrorMessage", resourceCulture);
            }
        }
        
        internal static string TestUnKnownResult {
            get {
                return ResourceManager.GetString("TestUnKnownResult", resourceCulture);
            }
        }
        
        internal static string TestWaitForIncreasedEngineSpeed {
            get {
                return ResourceManager.GetString("TestWaitForIncreasedEngineSpeed", resourceCulture);
            }
        }
        
        internal static string TimeElapsed {
            get {
                return ResourceManager.GetString("TimeElapsed", resourceCulture);
            }
        }
        
        internal static string TimeRemaining {
            get {
                return ResourceManager.GetString("TimeRemaining", resourceCulture);
            }
        }
        
        internal static string TimerExpired {
            get {
                return ResourceManager.GetString("TimerExpired", resourceCulture);
            }
        }
        
        internal static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
    }
}
