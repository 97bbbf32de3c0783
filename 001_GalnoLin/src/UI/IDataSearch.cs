namespace GalnoLin.UI.DataSearch
{
    /// <summary>
    /// The data search page.
    /// </summary>
    public interface IDataSearch
    {
    }

    /// <summary>
    /// The grid a data search page shows its table in.
    /// </summary>
    public interface ITableGrid
    {
    }

    /// <summary>
    /// The trees of the data search page.
    /// </summary>
    public enum USER_TREE
    {
        INDUSTRY,
        BALANCED
    }

    /// <summary>
    /// The ends of a time range.
    /// </summary>
    public enum TIME_TYPE
    {
    }
}
