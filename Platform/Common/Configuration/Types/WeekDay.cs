namespace Lorvalor.Platform.Configuration.Types
{
    /// <summary>
    /// Day of week, numbered from Monday.
    /// </summary>
    public enum WeekDay
    {
        Monday = 1,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Sunday
    }
}
