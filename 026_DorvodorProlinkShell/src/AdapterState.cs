namespace Dorvodor.Prolink.Shell
{
    /// <summary>
    /// A network adapter's entry under \Comm\NdisPower: the NDIS device power state it is kept in.
    /// </summary>
    public enum AdapterState
    {
        /// <summary>NDISPOWER_STATE_D0: full power.</summary>
        Enabled = 0,

        /// <summary>NDISPOWER_STATE_D4: off.</summary>
        Disabled = 4
    }
}
