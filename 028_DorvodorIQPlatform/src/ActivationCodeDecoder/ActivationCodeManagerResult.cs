namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    /// <summary>
    /// Values of ActivationCodeManager.LastResult.
    /// </summary>
    public static class ActivationCodeManagerResult
    {
        public const int NoError = 0;
    }
}
