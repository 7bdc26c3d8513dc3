/*
 * Holds the data types the registration layer passes around: activation details for a web
 * application, application guide entries copied from web service items, franchisee results, and
 * manifest entries for installable cab packages. ApplicationGuide's ApplicationId and MajorVersion
 * have private setters, so FromAppGuideItem is the shown way to fill them. ManifestItem keeps its
 * version as four separate shorts and also exposes them combined as a Version.
 */
using System;
using Dorvodor.IQ.Registration.IqWebService;
using Dorvodor.IQ.Platform;
using System.Xml.Serialization;


namespace Dorvodor.IQ.Registration
{
  public class IqWebApplication
  {
    public short ApplicationId { get; set; }
    public byte MajorVersion { get; set; }
    public byte MinorVersion { get; set; }
    public string ActivationCode { get; set; }
    public string ProductKeyStatus { get; set; }

    public bool IsStatusActivated
    {
      // Only the first 9 characters are compared, ignoring case, so a status such as
      // "Activated-Pending" also counts as activated.
      get { return String.Compare(this.ProductKeyStatus, 0, "ACTIVATED", 0, 9, StringComparison.InvariantCultureIgnoreCase) == 0; }
    }
  }

  [Serializable]
  public class ApplicationGuide
  {
    public int ApplicationId { get; private set; }
    public string Description { get; set; }
    public string GuideLink { get; set; }
    public bool IsUpcoming { get; set; }
    public string LogoLink { get; set; }
    public DateTime LogoModifiedDate { get; set; }
    public int MajorVersion { get; private set; }
    public DateTime GuideModifiedDate { get; set; }

    /// <summary>
    /// Reads appGuideItem without a null check, so a null argument throws NullReferenceException.
    /// </summary>
    public static ApplicationGuide FromAppGuideItem(AppGuideItem appGuideItem)
    {
      return new ApplicationGuide
      {
          ApplicationId = appGuideItem.ApplicationId,
          Description = appGuideItem.Description != null ? appGuideItem.Description.Trim() : appGuideItem.Description,
          GuideLink = appGuideItem.GuideLink,
          IsUpcoming = appGuideItem.IsUpcoming,
          LogoLink = appGuideItem.LogoLink,
          LogoModifiedDate = appGuideItem.LogoModifiedDt,
          MajorVersion = appGuideItem.Major,
          GuideModifiedDate = appGuideItem.ModifiedDt
      };
    }

    public override string ToString()
    {
      return String.Format("AppId={0}, MajorVersion={1}, IsUpcoming={2}, ModifiedDate={3}",
        this.ApplicationId, this.MajorVersion, this.IsUpcoming, this.GuideModifiedDate);
    }
  }

  [Serializable]
  public class FranchiseeItem
  {
    public decimal Distance{ get; set; }
    public string Id { get; set; }
    public string Name { get; set; }

    public FranchiseeItem() { }

    public FranchiseeItem(string name, string id, decimal distance) 
    { 
        this.Name = name; 
        this.Id = id; 
        this.Distance = distance; 
    }

    public override string ToString()
    {
      return String.Format("{0}, Id={1}, Distance={2}", this.Name, this.Id, this.Distance);
    }
  }

  [Serializable]
  public class ManifestItem
  {
    public Dorvodor.IQ.Platform.InstallHelper.CabType CabType { get; set; }
    public short ApplicationId { get; set; }
    
    /// <summary>
    /// Excluded from XML, so the version travels only through Major, Minor, Build and Revision.
    /// </summary>
    [XmlIgnore]
    public Version Version
    {
      get
      {
        // A negative Build or Revision means the part is absent, since Version rejects negative
        // parts; for example, Major 2, Minor 1 and Build -1 give 2.1, while Build 5 and Revision
        // -1 give 2.1.5.
        if (this.Build < 0)
          return new Version(this.Major, this.Minor);

        if (this.Revision < 0)
          return new Version(this.Major, this.Minor, this.Build);

        return new Version(this.Major, this.Minor, this.Build, this.Revision);
      }
    }
    public short Major { get; set; }
    public short Minor { get; set; }
    public short Build { get; set; }
    public short Revision { get; set; }
    public bool IsManditory { get; set; }
    public short MinimumSystemBundle { get; set; }
    public Version MinimumSystemBundleVersion { get; set; }
    public string Link { get; set; }
    public string Description { get; set; }
    public DateTime PublicationDate { get; set; }
    [XmlIgnore]
    public string LogoLink { get; set; }

    public override string ToString()
    {
      // Returns Description as it is, which may be null.
      return this.Description;
    }
  }
}
