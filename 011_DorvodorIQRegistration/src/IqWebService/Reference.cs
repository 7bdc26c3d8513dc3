/*
 * Defines data classes that XmlSerializer converts to and from XML: users, franchises, franchise
 * and distance lookups, cloud, logo and guide items, update and manifest entries, and registered
 * applications. Each property only reads and writes its own backing field, so the classes hold no
 * logic. Attributes steer the XML: XmlType sets each type's namespace, IsNullable sends null
 * strings as nil elements, and an ignored bool named Property plus Specified decides whether a
 * value-type property is written. Callers set a value and its flag before sending, and check the
 * flag after receiving to tell a missing element from zero.
 */
namespace Dorvodor.IQ.Registration.IqWebService {

    /// <summary>
    /// XmlType ties User to the data-contract namespace ending in AppCode.Models, which Franchise,
    /// FranchiseLookup and DistanceLookup share; elements in any other namespace are not read into
    /// these properties. DebuggerStepThrough makes the debugger step over these accessors, and
    /// DesignerCategory("code") makes design-time tools open the class as code rather than in a
    /// designer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/AppCode.Models")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class User {
        /// <summary>
        /// Backing fields are plain storage; each property below returns and assigns its field
        /// directly, with no validation, trimming or change tracking.
        /// </summary>
        private string address1Field;
        private string address2Field;
        private string cityField;
        private string companyNameField;
        private string countryField;
        private string emailField;
        private string franchiseIdField;
        private string fullNameField;
        /// <summary>
        /// IsActive is a byte, so it travels as an unsigned byte number from 0 to 255 rather than
        /// as true or false; nothing here limits it to 0 and 1.
        /// </summary>
        private byte isActiveField;
        /// <summary>
        /// Paired with IsActive through XmlSerializer's Property plus Specified naming rule: while
        /// false, IsActive is left out of the XML even if it holds 1, and on reading it turns true
        /// only when the element was present.
        /// </summary>
        private bool isActiveFieldSpecified;
        private string passwordField;
        private string phoneField;
        private byte resetPasswordField;
        private bool resetPasswordFieldSpecified;
        private string stateField;
        private string userIdField;
        private string zipField;

        /// <summary>
        /// IsNullable = true makes a null string go out as an element marked xsi:nil instead of
        /// being dropped, and a nil element read back gives null, not an empty string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Address1 {
            get { return address1Field; }
            set { address1Field = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Address2 {
            get { return address2Field; }
            set { address2Field = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string City {
            get { return cityField; }
            set { cityField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CompanyName {
            get { return companyNameField; }
            set { companyNameField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Country {
            get { return countryField; }
            set { countryField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Email {
            get { return emailField; }
            set { emailField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string FranchiseId {
            get { return franchiseIdField; }
            set { franchiseIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string FullName {
            get { return fullNameField; }
            set { fullNameField = value; }
        }

        /// <summary>
        /// Example: setting IsActive = 1 alone sends no IsActive element; the caller must also set
        /// IsActiveSpecified = true for the value 1 to appear in the XML.
        /// </summary>
        public byte IsActive {
            get { return isActiveField; }
            set { isActiveField = value; }
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; without it XmlSerializer would also
        /// write an IsActiveSpecified element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool IsActiveSpecified {
            get { return isActiveFieldSpecified; }
            set { isActiveFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Password {
            get { return passwordField; }
            set { passwordField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Phone {
            get { return phoneField; }
            set { phoneField = value; }
        }

        /// <summary>
        /// ResetPassword follows the same byte-plus-flag pattern as IsActive, so
        /// ResetPasswordSpecified decides whether it is sent at all.
        /// </summary>
        public byte ResetPassword {
            get { return resetPasswordField; }
            set { resetPasswordField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool ResetPasswordSpecified {
            get { return resetPasswordFieldSpecified; }
            set { resetPasswordFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string State {
            get { return stateField; }
            set { stateField = value; }
        }

        /// <summary>
        /// UserId is a string with IsNullable, so an unset identifier is sent as an explicit nil
        /// element rather than omitted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string UserId {
            get { return userIdField; }
            set { userIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Zip {
            get { return zipField; }
            set { zipField = value; }
        }
    }

    /// <summary>
    /// Franchise is the element type of FranchiseLookup.Franchises, so each entry of that array is
    /// read and written through these four properties.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/AppCode.Models")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Franchise {
        /// <summary>
        /// Distance is a decimal here while FranchiseLookup.MaxDistance is a double, so comparing a
        /// franchise against the lookup's limit needs an explicit conversion, since C# does not mix
        /// the two types implicitly.
        /// </summary>
        private decimal distanceField;
        private bool distanceFieldSpecified;
        private string franchiseIdField;
        private string franchiseNameField;

        public decimal Distance {
            get { return distanceField; }
            set { distanceField = value; }
        }

        /// <summary>
        /// After reading, DistanceSpecified is true only if a Distance element arrived; when it is
        /// false, Distance stays 0 and that 0 is not a received value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool DistanceSpecified {
            get { return distanceFieldSpecified; }
            set { distanceFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string FranchiseId {
            get { return franchiseIdField; }
            set { franchiseIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string FranchiseName {
            get { return franchiseNameField; }
            set { franchiseNameField = value; }
        }
    }

    /// <summary>
    /// FranchiseLookup holds CountryCode, PostalCode and MaxDistance next to a Franchises array of
    /// the Franchise type above, all serialized as one element.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/AppCode.Models")]
    public class FranchiseLookup {
        private string countryCodeField;
        private Franchise[] franchisesField;
        private double maxDistanceField;
        private bool maxDistanceFieldSpecified;
        private string postalCodeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CountryCode {
            get { return countryCodeField; }
            set { countryCodeField = value; }
        }

        /// <summary>
        /// XmlArray with IsNullable writes one wrapper element holding one child per Franchise; a
        /// null array becomes a nil wrapper while an empty array becomes a wrapper with no
        /// children, so readers can tell no list from an empty list.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        public Franchise[] Franchises {
            get { return franchisesField; }
            set { franchisesField = value; }
        }

        /// <summary>
        /// MaxDistance is written only when MaxDistanceSpecified is true; leaving the flag false
        /// sends no limit at all, rather than a limit of 0.
        /// </summary>
        public double MaxDistance {
            get { return maxDistanceField; }
            set { maxDistanceField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool MaxDistanceSpecified {
            get { return maxDistanceFieldSpecified; }
            set { maxDistanceFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string PostalCode {
            get { return postalCodeField; }
            set { postalCodeField = value; }
        }
    }

    /// <summary>
    /// DistanceLookup carries two country and postal code pairs, numbered 1 and 2, plus one
    /// Distance value with its own Specified flag.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/AppCode.Models")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DistanceLookup {
        private string countryCode1Field;
        private string countryCode2Field;
        private decimal distanceField;
        private bool distanceFieldSpecified;
        private string postalCode1Field;
        private string postalCode2Field;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CountryCode1 {
            get { return countryCode1Field; }
            set { countryCode1Field = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string CountryCode2 {
            get { return countryCode2Field; }
            set { countryCode2Field = value; }
        }

        /// <summary>
        /// Example: XML that includes Distance 12.5 sets Distance to 12.5 and DistanceSpecified to
        /// true; XML without it leaves 0 and false, so check the flag before using the number.
        /// </summary>
        public decimal Distance {
            get { return distanceField; }
            set { distanceField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool DistanceSpecified {
            get { return distanceFieldSpecified; }
            set { distanceFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string PostalCode1 {
            get { return postalCode1Field; }
            set { postalCode1Field = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string PostalCode2 {
            get { return postalCode2Field; }
            set { postalCode2Field = value; }
        }
    }

    /// <summary>
    /// CloudItem, LogoItem, AppGuideItem, UpdateItem, manifestItem and RegisteredApp use the bare
    /// data-contract namespace with no AppCode.Models suffix, so these types are read and written
    /// under a different XML namespace from User and the lookup types.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CloudItem {
        private int itemIdField;
        private string itemLinkField;
        private string itemNameField;
        private string itemTypeField;
        private string metaDataField;
        private System.DateTime modifiedDtField;
        private string originalFileField;

        /// <summary>
        /// ItemId, like ModifiedDt, has no Specified companion, so it is always written, and a
        /// missing element on read leaves 0 (DateTime.MinValue for ModifiedDt), which cannot be
        /// told apart from a real value.
        /// </summary>
        public int ItemId {
            get { return itemIdField; }
            set { itemIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ItemLink {
            get { return itemLinkField; }
            set { itemLinkField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ItemName {
            get { return itemNameField; }
            set { itemNameField = value; }
        }

        /// <summary>
        /// ItemType is a plain string, not the CloudItemType enum, so matching it to UltraHelpVideo
        /// or EdgeHelpVideo needs a string comparison or Enum.Parse, which throws on text that
        /// names neither value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ItemType {
            get { return itemTypeField; }
            set { itemTypeField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string MetaData {
            get { return metaDataField; }
            set { metaDataField = value; }
        }

        /// <summary>
        /// XmlSerializer writes DateTime as XML date-time text, and the value's Kind (local, UTC or
        /// unspecified) affects whether an offset is written, so a value read back may differ in
        /// Kind from the one sent.
        /// </summary>
        public System.DateTime ModifiedDt {
            get { return modifiedDtField; }
            set { modifiedDtField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string OriginalFile {
            get { return originalFileField; }
            set { originalFileField = value; }
        }
    }

    /// <summary>
    /// LogoItem has no Specified flags, so ApplicationId, ProductId and ModifiedDt are always
    /// serialized, even when never set, as 0, 0 and DateTime.MinValue.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    public class LogoItem {
        private int applicationIdField;
        private string logoLinkField;
        private System.DateTime modifiedDtField;
        private int productIdField;
        private string typeField;

        public int ApplicationId {
            get { return applicationIdField; }
            set { applicationIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string LogoLink {
            get { return logoLinkField; }
            set { logoLinkField = value; }
        }

        public System.DateTime ModifiedDt {
            get { return modifiedDtField; }
            set { modifiedDtField = value; }
        }

        public int ProductId {
            get { return productIdField; }
            set { productIdField = value; }
        }

        /// <summary>
        /// The element name comes from the property name, so renaming Type or any other property
        /// here renames its XML element too.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Type {
            get { return typeField; }
            set { typeField = value; }
        }
    }

    /// <summary>
    /// AppGuideItem keeps two timestamps, ModifiedDt and LogoModifiedDt, and like LogoItem it has
    /// no Specified flags, so each value-type member, IsUpcoming included, is always written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AppGuideItem {
        private int applicationIdField;
        private string descriptionField;
        private string guideLinkField;
        private bool isUpcomingField;
        private string logoLinkField;
        private System.DateTime logoModifiedDtField;
        private int majorField;
        private System.DateTime modifiedDtField;
        private int productIdField;

        public int ApplicationId {
            get { return applicationIdField; }
            set { applicationIdField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Description {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string GuideLink {
            get { return guideLinkField; }
            set { guideLinkField = value; }
        }

        /// <summary>
        /// IsUpcoming is a real bool, unlike the byte flags in User and RegisteredApp, so it is
        /// written as true or false.
        /// </summary>
        public bool IsUpcoming {
            get { return isUpcomingField; }
            set { isUpcomingField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string LogoLink {
            get { return logoLinkField; }
            set { logoLinkField = value; }
        }

        public System.DateTime LogoModifiedDt {
            get { return logoModifiedDtField; }
            set { logoModifiedDtField = value; }
        }

        /// <summary>
        /// Major is the only version number in this type, while UpdateItem and manifestItem also
        /// carry minor and further parts.
        /// </summary>
        public int Major {
            get { return majorField; }
            set { majorField = value; }
        }

        public System.DateTime ModifiedDt {
            get { return modifiedDtField; }
            set { modifiedDtField = value; }
        }

        public int ProductId {
            get { return productIdField; }
            set { productIdField = value; }
        }
    }

    /// <summary>
    /// UpdateItem gives every value-type member a Specified companion, the opposite of LogoItem: a
    /// freshly constructed UpdateItem serializes only Description, Link and Type, each as a nil
    /// element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateItem {
        private int applicationIdField;
        private bool applicationIdFieldSpecified;
        private System.DateTime dateField;
        private bool dateFieldSpecified;
        private string descriptionField;
        private int fourthField;
        private bool fourthFieldSpecified;
        private string linkField;
        private int majorField;
        private bool majorFieldSpecified;
        private bool manditoryField;
        private bool manditoryFieldSpecified;
        private int minSysBundleField;
        private bool minSysBundleFieldSpecified;
        private int minorField;
        private bool minorFieldSpecified;
        private int productIdField;
        private bool productIdFieldSpecified;
        private int thirdField;
        private bool thirdFieldSpecified;
        private string typeField;

        public int ApplicationId {
            get { return applicationIdField; }
            set { applicationIdField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool ApplicationIdSpecified {
            get { return applicationIdFieldSpecified; }
            set { applicationIdFieldSpecified = value; }
        }

        public System.DateTime Date {
            get { return dateField; }
            set { dateField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool DateSpecified {
            get { return dateFieldSpecified; }
            set { dateFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Description {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        /// <summary>
        /// Major, Minor, Third and Fourth are separate ints, each sent only when its own flag is
        /// set, so a caller can send Major and Minor without the other two.
        /// </summary>
        public int Fourth {
            get { return fourthField; }
            set { fourthField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool FourthSpecified {
            get { return fourthFieldSpecified; }
            set { fourthFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Link {
            get { return linkField; }
            set { linkField = value; }
        }

        public int Major {
            get { return majorField; }
            set { majorField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool MajorSpecified {
            get { return majorFieldSpecified; }
            set { majorFieldSpecified = value; }
        }

        public bool Manditory {
            get { return manditoryField; }
            set { manditoryField = value; }
        }

        /// <summary>
        /// Manditory is sent only when ManditorySpecified is true, so leaving the flag false sends
        /// no value at all rather than false; the element keeps the property's exact spelling.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool ManditorySpecified {
            get { return manditoryFieldSpecified; }
            set { manditoryFieldSpecified = value; }
        }

        public int MinSysBundle {
            get { return minSysBundleField; }
            set { minSysBundleField = value; }
        }

        /// <summary>
        /// When MinSysBundleSpecified is false after reading, the 0 in MinSysBundle means the
        /// element was absent, not a received value of 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool MinSysBundleSpecified {
            get { return minSysBundleFieldSpecified; }
            set { minSysBundleFieldSpecified = value; }
        }

        public int Minor {
            get { return minorField; }
            set { minorField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool MinorSpecified {
            get { return minorFieldSpecified; }
            set { minorFieldSpecified = value; }
        }

        public int ProductId {
            get { return productIdField; }
            set { productIdField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool ProductIdSpecified {
            get { return productIdFieldSpecified; }
            set { productIdFieldSpecified = value; }
        }

        public int Third {
            get { return thirdField; }
            set { thirdField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool ThirdSpecified {
            get { return thirdFieldSpecified; }
            set { thirdFieldSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string Type {
            get { return typeField; }
            set { typeField = value; }
        }
    }

    /// <summary>
    /// manifestItem and its members use lower-case names, and since XmlSerializer takes element
    /// names from member names, the XML uses the same lower-case names; XML names are
    /// case-sensitive, so major and Major are different elements.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/")]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    public class manifestItem {
        private int applicationIDField;
        private int buildField;
        private System.DateTime dateField;
        private string descriptionField;
        private string linkField;
        private int majorField;
        private bool manditoryField;
        private bool manditoryFieldSpecified;
        private int minSysBundleField;
        private int minorField;
        private int productIDField;
        private int revisionField;
        private string typeField;

        /// <summary>
        /// Only manditory has a Specified flag here; applicationID, build, date, major,
        /// minSysBundle, minor, productID and revision are always written, as 0 or
        /// DateTime.MinValue when unset.
        /// </summary>
        public int applicationID {
            get { return applicationIDField; }
            set { applicationIDField = value; }
        }

        public int build {
            get { return buildField; }
            set { buildField = value; }
        }

        public System.DateTime date {
            get { return dateField; }
            set { dateField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string description {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string link {
            get { return linkField; }
            set { linkField = value; }
        }

        public int major {
            get { return majorField; }
            set { majorField = value; }
        }

        public bool manditory {
            get { return manditoryField; }
            set { manditoryField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool manditorySpecified {
            get { return manditoryFieldSpecified; }
            set { manditoryFieldSpecified = value; }
        }

        public int minSysBundle {
            get { return minSysBundleField; }
            set { minSysBundleField = value; }
        }

        public int minor {
            get { return minorField; }
            set { minorField = value; }
        }

        public int productID {
            get { return productIDField; }
            set { productIDField = value; }
        }

        public int revision {
            get { return revisionField; }
            set { revisionField = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string type {
            get { return typeField; }
            set { typeField = value; }
        }
    }

    /// <summary>
    /// RegisteredApp has two byte flags, IsActive and IsDeactivated, each with its own Specified
    /// companion, so either can be sent without the other.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://schemas.datacontract.org/2004/07/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RegisteredApp {
        private string activationCodeField;
        private int applicationIdField;
        private int applicationMajorVersionField;
        private int applicationMinorVersionField;
        private byte isActiveField;
        private bool isActiveFieldSpecified;
        private byte isDeactivatedField;
        private bool isDeactivatedFieldSpecified;
        private string productKeyStatusField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ActivationCode {
            get { return activationCodeField; }
            set { activationCodeField = value; }
        }

        public int ApplicationId {
            get { return applicationIdField; }
            set { applicationIdField = value; }
        }

        /// <summary>
        /// ApplicationMajorVersion and ApplicationMinorVersion have no Specified flags, so both are
        /// always sent, as 0 when unset.
        /// </summary>
        public int ApplicationMajorVersion {
            get { return applicationMajorVersionField; }
            set { applicationMajorVersionField = value; }
        }

        public int ApplicationMinorVersion {
            get { return applicationMinorVersionField; }
            set { applicationMinorVersionField = value; }
        }

        public byte IsActive {
            get { return isActiveField; }
            set { isActiveField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool IsActiveSpecified {
            get { return isActiveFieldSpecified; }
            set { isActiveFieldSpecified = value; }
        }

        /// <summary>
        /// Nothing in this class ties IsDeactivated to IsActive, so a record may carry both set,
        /// both zero, or any other pair of byte values.
        /// </summary>
        public byte IsDeactivated {
            get { return isDeactivatedField; }
            set { isDeactivatedField = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool IsDeactivatedSpecified {
            get { return isDeactivatedFieldSpecified; }
            set { isDeactivatedFieldSpecified = value; }
        }

        /// <summary>
        /// ProductKeyStatus is free text, not an enum, so any check against it is a string
        /// comparison, and a nil element gives null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public string ProductKeyStatus {
            get { return productKeyStatusField; }
            set { productKeyStatusField = value; }
        }
    }
}
