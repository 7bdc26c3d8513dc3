namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// Levels rise in detail; Disabled is 0 and Debug is the most detailed.
    /// </summary>
    public enum LogLevel
    {
        Disabled = 0,
        Critical = 1,
        Major = 2,
        Minor = 3,
        Debug = 4
    }
}
