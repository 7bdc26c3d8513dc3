namespace Dorvodor.Prolink.Infrastructure.Entities
{
    /// <summary>
    /// Levels rise in detail; Disabled is 0 and Info, the level of plain log lines, is the most
    /// detailed.
    /// </summary>
    public enum LogLevel
    {
        Disabled = 0,
        Critical = 1,
        Major = 2,
        Minor = 3,
        Debug = 4,
        Info = 5
    }
}
