/*
 * Collapses each group of rows into one summary row. GroupHelper decides how rows are grouped,
 * CalculateHelper decides the statistic, and each value column is reduced on its own. The output
 * keeps the input's columns, with 时间 set to the group key and the id column left unset.
 */
using System.Collections.Generic;
using System.Data;
using Norronor.Core.Query.Group;
using Norronor.Core.Query.Calculate;

namespace Norronor.Core.Query.Filter
{
    /// <summary>
    /// 分组计算过滤器
    /// </summary>
    public class GroupCalculateFilter : FilterBase
    {
        public GroupType GroupType
        {
            get;
            set;
        }
        public CalculateType CalculateType
        {
            get;
            set;
        }
        public GroupCalculateFilter()
            : base()
        { }
        public GroupCalculateFilter(GroupType GroupType, CalculateType CalculateType)
            : this()
        {
            this.GroupType = GroupType;
            this.CalculateType = CalculateType;
        }
        public override DataTable Filter(DataTable src)
        {
            IGroup groupImplement = GroupHelper.GetGroupImplement(GroupType);

            ICalculate calculateImplement = CalculateHelper.GetCalculateImplement(CalculateType);

            // Clone copies the columns and constraints but no rows, so target starts empty with
            // the source schema.
            DataTable target = src.Clone();
            foreach (var group in groupImplement.Group(src))
            {
                DataRow raw = target.NewRow();
                raw["时间"] = group.Key;
                foreach (DataColumn column in target.Columns)
                {
                    // Only id and 时间 are skipped. Every other column must hold double or DBNull
                    // values, because of isValidItem and the cast.
                    if (column.ColumnName == "id" || column.ColumnName == "时间")
                        continue;
                    List<double> colValues = new List<double>();
                    foreach (var item in group)
                    {
                        object val = item[column.ColumnName];
                        if (isValidItem(val))
                            colValues.Add((double)val);
                    }
                    // Zeros and nulls are dropped before calculating. A column whose group values
                    // are [0, 4, 6] averages to 5, and a column with no usable values is written
                    // as 0.
                    if (colValues.Count == 0)
                        raw[column.ColumnName] = 0d;
                    else
                        raw[column.ColumnName] = calculateImplement.Calculate(colValues);
                }
                target.Rows.Add(raw);
            }
            return target;
        }
    }
}
