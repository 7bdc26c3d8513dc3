namespace Renrizo.RepairConnect.Sdk.ServiceProxy
{
    /// <summary>
    /// How the service judged a request; shared by every service reference's ServiceResponse.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/Renrizo.Services.Common")]
    public enum RequestValidationStatus {
        
        Valid,
        
        InvalidSessionTicket,
        
        InvalidRequest,
    }
}
