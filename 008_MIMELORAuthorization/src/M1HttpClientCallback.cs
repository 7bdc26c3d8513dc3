/*
 * Callback that receives the result of an asynchronous call; T must be a reference type.
 */
namespace MIMELOR.Authorization
{
    public delegate void M1HttpClientCallback<T>(T result) where T : class;
}
