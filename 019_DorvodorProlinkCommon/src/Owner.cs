namespace Dorvodor.Prolink.Common
{
    /// <summary>
    /// Stored owner record of the device, shown on reports and the loaner screen.
    /// </summary>
    public class Owner
    {
        public string FullName { get; set; }
    }
}
