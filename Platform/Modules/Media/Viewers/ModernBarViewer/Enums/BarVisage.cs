namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Enums
{
    /// <summary>
    /// Layout of the bar.
    /// </summary>
    public enum BarVisage
    {
        OneRow,
        TwoRows,
        OneColumn,
        TwoColumns,
        OneRowFlexi
    }
}
