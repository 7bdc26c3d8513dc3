namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    public enum ProductId
    {
        Prolink901 = 1,
        RmPro,
        ProLinkUltra
    }
}
