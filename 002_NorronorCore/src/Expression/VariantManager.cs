using System.Collections.Generic;
using Norronor.Core.Entity;

namespace Norronor.Core.Expression
{
    /// <summary>
    /// 运算属性管理
    /// </summary>
    public class VariantManager
    {
        public VariantManager()
        {
            Items = new Dictionary<string,TableContent>();
        }

        public Dictionary<string, TableContent> Items
        {
            get;
            set;
        }

        public void InitializeAllVariants()
        {}

        public IResult GetByVariantName(string name)
        {
            IResult result = null;
            if (!string.IsNullOrEmpty(name))
            {
            }
            return result;
        }
    }
}
