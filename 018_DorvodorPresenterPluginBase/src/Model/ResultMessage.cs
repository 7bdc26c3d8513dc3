namespace Dorvodor.Presenter.Plugin.Base.Model
{
    /// <summary>
    /// Results of a compression test; the numbers are those of the test commands StartTest,
    /// UpdateSuccess, AbortTest and UpdateFailure.
    /// </summary>
    public enum ResultMessage
    {
        SuccessCompStart = 201,
        SuccessCompComplete = 206,
        SuccessTestCancelled = 212,
        ErrorCompNoResponse = 217
    }
}
