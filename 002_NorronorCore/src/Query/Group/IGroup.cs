/*
 * Contract that splits a DataTable's rows into groups keyed by a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Norronor.Core.Query.Group
{
    public interface IGroup
    {
        IEnumerable<IGrouping<DateTime, DataRow>> Group(DataTable ret);
    }
}
