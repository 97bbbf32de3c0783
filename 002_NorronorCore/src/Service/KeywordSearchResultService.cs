/*
 * Fetches one page of remote keyword search results, narrowed by industry name and update
 * frequency. The returned result list is converted into a DataTable for display.
 */
using System.Data;
using Norronor.Core.Entity.Transfer;
using Norronor.Core.Remote;
using Norronor.Core.Utils;
namespace Norronor.Core.Service
{
    public class KeywordSearchResultService
    {
        public DataTable Search(string industryName, string updateFreq, string keyword, int pageNo, int pageSize)
        {
            DataTable dt = new DataTable();
            KeywordSearchResult ksr = RemoteProxy.GetKeywordSearchResult(industryName, updateFreq, keyword, pageNo, pageSize);
            dt = DataTableConverter.ListToDataTable(ksr.result);
            return dt;
        }
    }
}
