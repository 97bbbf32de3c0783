using System.Collections.Concurrent;
using System.Linq;
using Norronor.Core.Entity;
using Norronor.Core.Expression;
using Norronor.Core.Repository.DBRepository;
using Norronor.Core.Storage;
using Norronor.Core.Utils;


namespace Norronor.Core.Service
{
    /// <summary>
    /// Evaluates expressions over tables: each variant names a table by its path in the industry
    /// tree, "industry-sub-industry-variety-table".
    /// </summary>
    public class DataExpressionService
    {
        VariantManager vm = new VariantManager();

        /// <summary>
        /// The ID tag of the leaf at path in the industry tree (InitializeTree must have run); -1
        /// when there is none.
        /// </summary>
        public long DefaultGetTableID(string path)
        { 
                long tableID = -1;
                var node = TreeStorage.IndustryTree;
                foreach (var name in path.Split('-'))
                    node = node == null ? null : node.Children.FirstOrDefault(x => x.Name == name);
                if (node != null && node.IsLeaf)
                    tableID = node.Tags["ID"];
                return tableID;
        }
    
        /// <summary>
        /// The synced table without its id column; null when getFunc finds no table.
        /// </summary>
        public TableContent GetTable(string path, GetTableIDFromPath getFunc)
        {
           long id = getFunc(path);
           if (id < 0) return null;
           var dt = new LocalDataService().GetTable(id).Content;
           dt.PrimaryKey = null;
           dt.Columns.Remove("id");
           return TableContent.Load(dt);
        }
       
       
        /// <summary>
        /// content is the table's path, looked up with getTableFunc or else DefaultGetTableID.
        /// </summary>
        public  void SetVariant(string name, string content) {
            vm.Items[name] = GetTable(content, getTableFunc ?? DefaultGetTableID);
        }
        public  TableContent DoExpression(string exp) { 
            return NorronorExpression.ParseText(exp, vm).Result;
        }

        public GetTableIDFromPath getTableFunc { get; set; }
    }
}
