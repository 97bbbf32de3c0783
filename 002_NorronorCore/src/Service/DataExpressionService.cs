using System.Collections.Concurrent;
using Norronor.Core.Entity;
using Norronor.Core.Repository.DBRepository;
using Norronor.Core.Utils;


namespace Norronor.Core.Service
{
    /// <summary>
    /// Every member is a placeholder: DefaultGetTableID always gives -1, GetTable always null, and
    /// the rest do nothing.
    /// </summary>
    public class DataExpressionService
    {
        public long DefaultGetTableID(string path)
        { 
                long tableID = -1;
                return tableID;
        }
    
        public TableContent GetTable(string path, GetTableIDFromPath getFunc)
        {
           return null;
        }
       
       
        public  void SetVariant(string name, string content) {
        
        }
        public  void DoExpression(string exp) { 
        
        }

        public GetTableIDFromPath getTableFunc { get; set; }
    }
}
