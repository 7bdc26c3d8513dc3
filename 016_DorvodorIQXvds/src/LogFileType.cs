/*
 * Internal kinds of log file: datapoint, fault code, or OBD2 fault code.
 */
namespace Dorvodor.IQ.Xvds
{
    internal enum LogFileType
    {
        DataPoint = 0,
        FaultCode = 1,
        FaultCodeOBD2 = 2,
    }
}
