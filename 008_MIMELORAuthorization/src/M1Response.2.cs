namespace MIMELOR.Authorization
{
    /// <summary>
    /// Adds the deserialized reply body; Data keeps its default when the call failed.
    /// </summary>
    public class M1Response<T> : M1Response, IM1Response<T>
    {
        public T Data { get; set; }
    }
}
