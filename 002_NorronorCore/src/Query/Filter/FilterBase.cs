/*
 * Base for DataTable-to-DataTable filters. isValidItem treats DBNull and 0 as missing and expects
 * any other value to be a double.
 */
using System;
using System.Data;

namespace Norronor.Core.Query.Filter
{
    public abstract class FilterBase
    {
        public abstract DataTable Filter(DataTable src);
        protected bool isValidItem(object v)
        {
            return !v.Equals(DBNull.Value) && !((double)v).Equals(0d);
        }
    }
}
