namespace Dorvodor.IQ.Xvds
{
    /// <summary>
    /// Short-backed category values.
    /// </summary>
    public enum CategoryType : short
    {
        None = 0,
        DataList = 1,
        Programmable = 2,
        Tests = 3,
        PrivateDataList = 4
    }
}
