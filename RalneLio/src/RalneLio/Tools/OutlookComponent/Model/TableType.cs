namespace RalneLio.Tools.OutlookComponent.Model
{
    /// <summary>
    /// Which table the page control shows: every listed record, or the rows a search found.
    /// </summary>
    internal enum TableType
    {
        RecordTable,
        SearchTable
    }
}
