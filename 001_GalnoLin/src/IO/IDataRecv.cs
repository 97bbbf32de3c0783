using System.Data;

namespace GalnoLin.IO
{
    /// <summary>
    /// Receives what DBNative reads for a table: its data, its headers and its description.
    /// </summary>
    public interface IDataRecv
    {
        int SetData(DataTable dt);

        int SetTableHeaders(string[] headers);

        int SetTableInfos(TableInfo ti);
    }
}
