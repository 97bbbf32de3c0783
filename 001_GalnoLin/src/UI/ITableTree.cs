namespace GalnoLin.UI.DataSearch
{
    /// <summary>
    /// A tree filled from a tree file, one line at a time.
    /// </summary>
    public interface ITableTree
    {
        void InsertNodeItem(string line);
    }
}
