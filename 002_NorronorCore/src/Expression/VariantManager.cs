/*
 * Holds named TableContent variables for expression evaluation and wraps each lookup in a
 * VariantResult.
 */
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

        /// <summary>
        /// Sets every variant back to no value, keeping its name.
        /// </summary>
        public void InitializeAllVariants()
        {
            // The keys are copied into a list first so the loop does not enumerate the dictionary
            // it is writing to.
            foreach (var name in new List<string>(Items.Keys))
                Items[name] = null;
        }

        /// <summary>
        /// Returns null for a null, empty or unknown name; a known name reset to null still yields
        /// a VariantResult whose Result is null.
        /// </summary>
        public IResult GetByVariantName(string name)
        {
            IResult result = null;
            TableContent value;
            if (!string.IsNullOrEmpty(name) && Items.TryGetValue(name, out value))
            {
                result = new VariantResult() { Result = value };
            }
            return result;
        }
    }
}
