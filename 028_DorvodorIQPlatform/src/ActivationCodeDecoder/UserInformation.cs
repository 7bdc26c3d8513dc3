namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// The registered user of the device; this device has none.
    /// </summary>
    public class UserInformation
    {
    }
}
