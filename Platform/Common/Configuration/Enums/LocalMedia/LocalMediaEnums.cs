namespace Lorvalor.Platform.Configuration.Enums.LocalMedia
{
    /// <summary>
    /// Order of the files in a local media playlist.
    /// </summary>
    public enum LocalMediaSortStrategy
    {
        Alphabetical,
        LastChange,
        FileSize,
        Random
    }

    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
