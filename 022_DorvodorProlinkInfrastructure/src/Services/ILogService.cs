/*
 * Log contract: write a line, and get or set the current level.
 */
using Dorvodor.Prolink.Infrastructure.Entities;

namespace Dorvodor.Prolink.Infrastructure.Services
{
    public interface ILogService
    {
        void WriteLine(string message);
        LogLevel CurrentLogLevel { get; set; }
    }
}
