namespace Dorvodor.IQ.Common {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "12.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CountryNames {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CountryNames() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dorvodor.IQ.Common.CountryNames", typeof(CountryNames).Assembly);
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

        internal static string AD {
            get {
                return ResourceManager.GetString("AD", resourceCulture);
            }
        }

        internal static string AE {
            get {
                return ResourceManager.GetString("AE", resourceCulture);
            }
        }

        internal static string AF {
            get {
                return ResourceManager.GetString("AF", resourceCulture);
            }
        }

        internal static string AG {
            get {
                return ResourceManager.GetString("AG", resourceCulture);
            }
        }

        internal static string AI {
            get {
                return ResourceManager.GetString("AI", resourceCulture);
            }
        }

        internal static string AL {
            get {
                return ResourceManager.GetString("AL", resourceCulture);
            }
        }

        internal static string AM {
            get {
                return ResourceManager.GetString("AM", resourceCulture);
            }
        }
        
        internal static string AN {
            get {
                return ResourceManager.GetString("AN", resourceCulture);
            }
        }

        internal static string AO {
            get {
                return ResourceManager.GetString("AO", resourceCulture);
            }
        }

        internal static string AQ {
            get {
                return ResourceManager.GetString("AQ", resourceCulture);
            }
        }

        internal static string AR {
            get {
                return ResourceManager.GetString("AR", resourceCulture);
            }
        }

        internal static string AS {
            get {
                return ResourceManager.GetString("AS", resourceCulture);
            }
        }

        internal static string AT {
            get {
                return ResourceManager.GetString("AT", resourceCulture);
            }
        }

        internal static string AU {
            get {
                return ResourceManager.GetString("AU", resourceCulture);
            }
        }

        internal static string AW {
            get {
                return ResourceManager.GetString("AW", resourceCulture);
            }
        }

        internal static string AZ {
            get {
                return ResourceManager.GetString("AZ", resourceCulture);
            }
        }

        internal static string BA {
            get {
                return ResourceManager.GetString("BA", resourceCulture);
            }
        }

        internal static string BB {
            get {
                return ResourceManager.GetString("BB", resourceCulture);
            }
        }

        internal static string BD {
            get {
                return ResourceManager.GetString("BD", resourceCulture);
            }
        }

        internal static string BE {
            get {
                return ResourceManager.GetString("BE", resourceCulture);
            }
        }

        internal static string BF {
            get {
                return ResourceManager.GetString("BF", resourceCulture);
            }
        }

        internal static string BG {
            get {
                return ResourceManager.GetString("BG", resourceCulture);
            }
        }

        internal static string BH {
            get {
                return ResourceManager.GetString("BH", resourceCulture);
            }
        }

        internal static string BI {
            get {
                return ResourceManager.GetString("BI", resourceCulture);
            }
        }

        internal static string BJ {
            get {
                return ResourceManager.GetString("BJ", resourceCulture);
            }
        }

        internal static string BM {
            get {
                return ResourceManager.GetString("BM", resourceCulture);
            }
        }

        internal static string BN {
            get {
                return ResourceManager.GetString("BN", resourceCulture);
            }
        }

        internal static string BO {
            get {
                return ResourceManager.GetString("BO", resourceCulture);
            }
        }

        internal static string BR {
            get {
                return ResourceManager.GetString("BR", resourceCulture);
            }
        }

        internal static string BS {
            get {
                return ResourceManager.GetString("BS", resourceCulture);
            }
        }

        internal static string BT {
            get {
                return ResourceManager.GetString("BT", resourceCulture);
            }
        }

        internal static string BW {
            get {
                return ResourceManager.GetString("BW", resourceCulture);
            }
        }

        internal static string BY {
            get {
                return ResourceManager.GetString("BY", resourceCulture);
            }
        }

        internal static string BZ {
            get {
                return ResourceManager.GetString("BZ", resourceCulture);
            }
        }

        internal static string CA {
            get {
                return ResourceManager.GetString("CA", resourceCulture);
            }
        }

        internal static string CD {
            get {
                return ResourceManager.GetString("CD", resourceCulture);
            }
        }

        internal static string CF {
            get {
                return ResourceManager.GetString("CF", resourceCulture);
            }
        }

        internal static string CH {
            get {
                return ResourceManager.GetString("CH", resourceCulture);
            }
        }

        internal static string CI {
            get {
                return ResourceManager.GetString("CI", resourceCulture);
            }
        }

        internal static string CL {
            get {
                return ResourceManager.GetString("CL", resourceCulture);
            }
        }

        internal static string CM {
            get {
                return ResourceManager.GetString("CM", resourceCulture);
            }
        }

        internal static string CN {
            get {
                return ResourceManager.GetString("CN", resourceCulture);
            }
        }

        internal static string CO {
            get {
                return ResourceManager.GetString("CO", resourceCulture);
            }
        }
        
        internal static string CR {
            get {
                return ResourceManager.GetString("CR", resourceCulture);
            }
        }

        internal static string CU {
            get {
                return ResourceManager.GetString("CU", resourceCulture);
            }
        }

        internal static string CV {
            get {
                return ResourceManager.GetString("CV", resourceCulture);
            }
        }

        internal static string CY {
            get {
                return ResourceManager.GetString("CY", resourceCulture);
            }
        }

        internal static string CZ {
            get {
                return ResourceManager.GetString("CZ", resourceCulture);
            }
        }

        internal static string DE {
            get {
                return ResourceManager.GetString("DE", resourceCulture);
            }
        }

        internal static string DK {
            get {
                return ResourceManager.GetString("DK", resourceCulture);
            }
        }

        internal static string DM {
            get {
                return ResourceManager.GetString("DM", resourceCulture);
            }
        }

        internal static string DO {
            get {
                return ResourceManager.GetString("DO", resourceCulture);
            }
        }

        internal static string DZ {
            get {
                return ResourceManager.GetString("DZ", resourceCulture);
            }
        }

        internal static string EC {
            get {
                return ResourceManager.GetString("EC", resourceCulture);
            }
        }

        internal static string EE {
            get {
                return ResourceManager.GetString("EE", resourceCulture);
            }
        }

        internal static string EG {
            get {
                return ResourceManager.GetString("EG", resourceCulture);
            }
        }

        internal static string ES {
            get {
                return ResourceManager.GetString("ES", resourceCulture);
            }
        }

        internal static string ET {
            get {
                return ResourceManager.GetString("ET", resourceCulture);
            }
        }

        internal static string FI {
            get {
                return ResourceManager.GetString("FI", resourceCulture);
            }
        }

        internal static string FJ {
            get {
                return ResourceManager.GetString("FJ", resourceCulture);
            }
        }

        internal static string FM {
            get {
                return ResourceManager.GetString("FM", resourceCulture);
            }
        }

        internal static string FO {
            get {
                return ResourceManager.GetString("FO", resourceCulture);
            }
        }

        internal static string FR {
            get {
                return ResourceManager.GetString("FR", resourceCulture);
            }
        }

        internal static string GA {
            get {
                return ResourceManager.GetString("GA", resourceCulture);
            }
        }

        internal static string GB {
            get {
                return ResourceManager.GetString("GB", resourceCulture);
            }
        }

        internal static string GD {
            get {
                return ResourceManager.GetString("GD", resourceCulture);
            }
        }

        internal static string GE {
            get {
                return ResourceManager.GetString("GE", resourceCulture);
            }
        }

        internal static string GF {
            get {
                return ResourceManager.GetString("GF", resourceCulture);
            }
        }

        internal static string GH {
            get {
                return ResourceManager.GetString("GH", resourceCulture);
            }
        }

        internal static string GI {
            get {
                return ResourceManager.GetString("GI", resourceCulture);
            }
        }

        internal static string GL {
            get {
                return ResourceManager.GetString("GL", resourceCulture);
            }
        }

        internal static string GM {
            get {
                return ResourceManager.GetString("GM", resourceCulture);
            }
        }

        internal static string GN {
            get {
                return ResourceManager.GetString("GN", resourceCulture);
            }
        }

        internal static string GP {
            get {
                return ResourceManager.GetString("GP", resourceCulture);
            }
        }

        internal static string GQ {
            get {
                return ResourceManager.GetString("GQ", resourceCulture);
            }
        }

        internal static string GR {
            get {
                return ResourceManager.GetString("GR", resourceCulture);
            }
        }

        internal static string GT {
            get {
                return ResourceManager.GetString("GT", resourceCulture);
            }
        }

        internal static string GU {
            get {
                return ResourceManager.GetString("GU", resourceCulture);
            }
        }

        internal static string GY {
            get {
                return ResourceManager.GetString("GY", resourceCulture);
            }
        }

        internal static string HK {
            get {
                return ResourceManager.GetString("HK", resourceCulture);
            }
        }

        internal static string HN {
            get {
                return ResourceManager.GetString("HN", resourceCulture);
            }
        }

        internal static string HR {
            get {
                return ResourceManager.GetString("HR", resourceCulture);
            }
        }

        internal static string HT {
            get {
                return ResourceManager.GetString("HT", resourceCulture);
            }
        }

        internal static string HU {
            get {
                return ResourceManager.GetString("HU", resourceCulture);
            }
        }

        internal static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }

        internal static string IE {
            get {
                return ResourceManager.GetString("IE", resourceCulture);
            }
        }

        internal static string IL {
            get {
                return ResourceManager.GetString("IL", resourceCulture);
            }
        }

        internal static string IN {
            get {
                return ResourceManager.GetString("IN", resourceCulture);
            }
        }

        internal static string IQ {
            get {
                return ResourceManager.GetString("IQ", resourceCulture);
            }
        }

        internal static string IR {
            get {
                return ResourceManager.GetString("IR", resourceCulture);
            }
        }

        internal static string IS {
            get {
                return ResourceManager.GetString("IS", resourceCulture);
            }
        }

        internal static string IT {
            get {
                return ResourceManager.GetString("IT", resourceCulture);
            }
        }

        internal static string JM {
            get {
                return ResourceManager.GetString("JM", resourceCulture);
            }
        }

        internal static string JO {
            get {
                return ResourceManager.GetString("JO", resourceCulture);
            }
        }

        internal static string JP {
            get {
                return ResourceManager.GetString("JP", resourceCulture);
            }
        }

        internal static string KE {
            get {
                return ResourceManager.GetString("KE", resourceCulture);
            }
        }

        internal static string KG {
            get {
                return ResourceManager.GetString("KG", resourceCulture);
            }
        }

        internal static string KH {
            get {
                return ResourceManager.GetString("KH", resourceCulture);
            }
        }

        internal static string KP {
            get {
                return ResourceManager.GetString("KP", resourceCulture);
            }
        }

        internal static string KR {
            get {
                return ResourceManager.GetString("KR", resourceCulture);
            }
        }

        internal static string KW {
            get {
                return ResourceManager.GetString("KW", resourceCulture);
            }
        }

        internal static string KY {
            get {
                return ResourceManager.GetString("KY", resourceCulture);
            }
        }

        internal static string KZ {
            get {
                return ResourceManager.GetString("KZ", resourceCulture);
            }
        }

        internal static string LA {
            get {
                return ResourceManager.GetString("LA", resourceCulture);
            }
        }

        internal static string LB {
            get {
                return ResourceManager.GetString("LB", resourceCulture);
            }
        }

        internal static string LC {
            get {
                return ResourceManager.GetString("LC", resourceCulture);
            }
        }

        internal static string LI {
            get {
                return ResourceManager.GetString("LI", resourceCulture);
            }
        }

        internal static string LK {
            get {
                return ResourceManager.GetString("LK", resourceCulture);
            }
        }

        internal static string LS {
            get {
                return ResourceManager.GetString("LS", resourceCulture);
            }
        }

        internal static string LT {
            get {
                return ResourceManager.GetString("LT", resourceCulture);
            }
        }

        internal static string LU {
            get {
                return ResourceManager.GetString("LU", resourceCulture);
            }
        }

        internal static string LV {
            get {
                return ResourceManager.GetString("LV", resourceCulture);
            }
        }

        internal static string LY {
            get {
                return ResourceManager.GetString("LY", resourceCulture);
            }
        }

        internal static string MA {
            get {
                return ResourceManager.GetString("MA", resourceCulture);
            }
        }

        internal static string MC {
            get {
                return ResourceManager.GetString("MC", resourceCulture);
            }
        }

        internal static string MD {
            get {
                return ResourceManager.GetString("MD", resourceCulture);
            }
        }

        internal static string ME {
            get {
                return ResourceManager.GetString("ME", resourceCulture);
            }
        }

        internal static string MG {
            get {
                return ResourceManager.GetString("MG", resourceCulture);
            }
        }

        internal static string MK {
            get {
                return ResourceManager.GetString("MK", resourceCulture);
            }
        }

        internal static string ML {
            get {
                return ResourceManager.GetString("ML", resourceCulture);
            }
        }

        internal static string MM {
            get {
                return ResourceManager.GetString("MM", resourceCulture);
            }
        }

        internal static string MN {
            get {
                return ResourceManager.GetString("MN", resourceCulture);
            }
        }

        internal static string MO {
            get {
                return ResourceManager.GetString("MO", resourceCulture);
            }
        }

        internal static string MQ {
            get {
                return ResourceManager.GetString("MQ", resourceCulture);
            }
        }

        internal static string MR {
            get {
                return ResourceManager.GetString("MR", resourceCulture);
            }
        }

        internal static string MT {
            get {
                return ResourceManager.GetString("MT", resourceCulture);
            }
        }

        internal static string MU {
            get {
                return ResourceManager.GetString("MU", resourceCulture);
            }
        }

        internal static string MV {
            get {
                return ResourceManager.GetString("MV", resourceCulture);
            }
        }

        internal static string MW {
            get {
                return ResourceManager.GetString("MW", resourceCulture);
            }
        }

        internal static string MX {
            get {
                return ResourceManager.GetString("MX", resourceCulture);
            }
        }

        internal static string MY {
            get {
                return ResourceManager.GetString("MY", resourceCulture);
            }
        }

        internal static string MZ {
            get {
                return ResourceManager.GetString("MZ", resourceCulture);
            }
        }

        internal static string NA {
            get {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }

        internal static string NC {
            get {
                return ResourceManager.GetString("NC", resourceCulture);
            }
        }

        internal static string NE {
            get {
                return ResourceManager.GetString("NE", resourceCulture);
            }
        }

        internal static string NG {
            get {
                return ResourceManager.GetString("NG", resourceCulture);
            }
        }

        internal static string NI {
            get {
                return ResourceManager.GetString("NI", resourceCulture);
            }
        }

        internal static string NL {
            get {
                return ResourceManager.GetString("NL", resourceCulture);
            }
        }

        internal static string NO {
            get {
                return ResourceManager.GetString("NO", resourceCulture);
            }
        }

        internal static string NP {
            get {
                return ResourceManager.GetString("NP", resourceCulture);
            }
        }

        internal static string NZ {
            get {
                return ResourceManager.GetString("NZ", resourceCulture);
            }
        }

        internal static string OM {
            get {
                return ResourceManager.GetString("OM", resourceCulture);
            }
        }

        internal static string PA {
            get {
                return ResourceManager.GetString("PA", resourceCulture);
            }
        }

        internal static string PE {
            get {
                return ResourceManager.GetString("PE", resourceCulture);
            }
        }

        internal static string PF {
            get {
                return ResourceManager.GetString("PF", resourceCulture);
            }
        }

        internal static string PG {
            get {
                return ResourceManager.GetString("PG", resourceCulture);
            }
        }

        internal static string PH {
            get {
                return ResourceManager.GetString("PH", resourceCulture);
            }
        }

        internal static string PK {
            get {
                return ResourceManager.GetString("PK", resourceCulture);
            }
        }

        internal static string PL {
            get {
                return ResourceManager.GetString("PL", resourceCulture);
            }
        }

        internal static string PR {
            get {
                return ResourceManager.GetString("PR", resourceCulture);
            }
        }

        internal static string PS {
            get {
                return ResourceManager.GetString("PS", resourceCulture);
            }
        }

        internal static string PT {
            get {
                return ResourceManager.GetString("PT", resourceCulture);
            }
        }

        internal static string PY {
            get {
                return ResourceManager.GetString("PY", resourceCulture);
            }
        }

        internal static string QA {
            get {
                return ResourceManager.GetString("QA", resourceCulture);
            }
        }

        internal static string RE {
            get {
                return ResourceManager.GetString("RE", resourceCulture);
            }
        }

        internal static string RO {
            get {
                return ResourceManager.GetString("RO", resourceCulture);
            }
        }

        internal static string RS {
            get {
                return ResourceManager.GetString("RS", resourceCulture);
            }
        }

        internal static string RU {
            get {
                return ResourceManager.GetString("RU", resourceCulture);
            }
        }

        internal static string RW {
            get {
                return ResourceManager.GetString("RW", resourceCulture);
            }
        }

        internal static string SA {
            get {
                return ResourceManager.GetString("SA", resourceCulture);
            }
        }

        internal static string SD {
            get {
                return ResourceManager.GetString("SD", resourceCulture);
            }
        }

        internal static string SE {
            get {
                return ResourceManager.GetString("SE", resourceCulture);
            }
        }

        internal static string SG {
            get {
                return ResourceManager.GetString("SG", resourceCulture);
            }
        }

        internal static string SH {
            get {
                return ResourceManager.GetString("SH", resourceCulture);
            }
        }

        internal static string SI {
            get {
                return ResourceManager.GetString("SI", resourceCulture);
            }
        }

        internal static string SK {
            get {
                return ResourceManager.GetString("SK", resourceCulture);
            }
        }

        internal static string SL {
            get {
                return ResourceManager.GetString("SL", resourceCulture);
            }
        }

        internal static string SM {
            get {
                return ResourceManager.GetString("SM", resourceCulture);
            }
        }

        internal static string SN {
            get {
                return ResourceManager.GetString("SN", resourceCulture);
            }
        }

        internal static string SR {
            get {
                return ResourceManager.GetString("SR", resourceCulture);
            }
        }

        internal static string SV {
            get {
                return ResourceManager.GetString("SV", resourceCulture);
            }
        }

        internal static string SY {
            get {
                return ResourceManager.GetString("SY", resourceCulture);
            }
        }

        internal static string SZ {
            get {
                return ResourceManager.GetString("SZ", resourceCulture);
            }
        }

        internal static string TG {
            get {
                return ResourceManager.GetString("TG", resourceCulture);
            }
        }

        internal static string TH {
            get {
                return ResourceManager.GetString("TH", resourceCulture);
            }
        }

        internal static string TJ {
            get {
                return ResourceManager.GetString("TJ", resourceCulture);
            }
        }

        internal static string TM {
            get {
                return ResourceManager.GetString("TM", resourceCulture);
            }
        }

        internal static string TN {
            get {
                return ResourceManager.GetString("TN", resourceCulture);
            }
        }

        internal static string TO {
            get {
                return ResourceManager.GetString("TO", resourceCulture);
            }
        }

        internal static string TR {
            get {
                return ResourceManager.GetString("TR", resourceCulture);
            }
        }

        internal static string TT {
            get {
                return ResourceManager.GetString("TT", resourceCulture);
            }
        }

        internal static string TW {
            get {
                return ResourceManager.GetString("TW", resourceCulture);
            }
        }

        internal static string TZ {
            get {
                return ResourceManager.GetString("TZ", resourceCulture);
            }
        }

        internal static string UA {
            get {
                return ResourceManager.GetString("UA", resourceCulture);
            }
        }

        internal static string UG {
            get {
                return ResourceManager.GetString("UG", resourceCulture);
            }
        }

        internal static string US {
            get {
                return ResourceManager.GetString("US", resourceCulture);
            }
        }

        internal static string UY {
            get {
                return ResourceManager.GetString("UY", resourceCulture);
            }
        }

        internal static string UZ {
            get {
                return ResourceManager.GetString("UZ", resourceCulture);
            }
        }

        internal static string VA {
            get {
                return ResourceManager.GetString("VA", resourceCulture);
            }
        }

        internal static string VE {
            get {
                return ResourceManager.GetString("VE", resourceCulture);
            }
        }

        internal static string VG {
            get {
                return ResourceManager.GetString("VG", resourceCulture);
            }
        }

        internal static string VI {
            get {
                return ResourceManager.GetString("VI", resourceCulture);
            }
        }

        internal static string VN {
            get {
                return ResourceManager.GetString("VN", resourceCulture);
            }
        }

        internal static string VU {
            get {
                return ResourceManager.GetString("VU", resourceCulture);
            }
        }

        internal static string WF {
            get {
                return ResourceManager.GetString("WF", resourceCulture);
            }
        }

        internal static string WS {
            get {
                return ResourceManager.GetString("WS", resourceCulture);
            }
        }

        internal static string YE {
            get {
                return ResourceManager.GetString("YE", resourceCulture);
            }
        }

        internal static string YU {
            get {
                return ResourceManager.GetString("YU", resourceCulture);
            }
        }

        internal static string ZA {
            get {
                return ResourceManager.GetString("ZA", resourceCulture);
            }
        }

        internal static string ZM {
            get {
                return ResourceManager.GetString("ZM", resourceCulture);
            }
        }

        internal static string ZW {
            get {
                return ResourceManager.GetString("ZW", resourceCulture);
            }
        }
    }
}
