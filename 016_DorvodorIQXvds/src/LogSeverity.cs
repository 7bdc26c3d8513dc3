/*
 * Lower numbers are more severe: ErrorFatal is 1, and LogDebug3, the most detailed, is 9.
 */
namespace Dorvodor.IQ.Xvds
{
    public enum LogSeverity
    {
        Unknown = 0,

        ErrorFatal = 1,
        ErrorMajor = 2,
        ErrorWarning = 3,

        InfoMajor = 4,
        InfoStatus = 5,

        LogTrace = 6,
        LogDebug = 7,
        LogDebug2 = 8,
        LogDebug3 = 9,
    }
}
