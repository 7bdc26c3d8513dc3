using System.Net;
using Rebex.Net;

namespace MIMELOR.Authorization
{
    public interface IM1Response<T>
    {
        T Data { get; }
    }
}
