/*
 * Narrows a single-table formula to one named column. The column name is read from and written to
 * a ColumnName attribute alongside the base table XML. At compute time it replaces the table's
 * column before the base fetch and column pruning run. Loading fails when the attribute is absent.
 */
using System;
using System.Xml;



namespace GalnoLin.Analysis.Formula
{
    /// <summary>
    /// 列表运算类
    /// </summary>
    public class ColumnedTableFormula : Formula
    {
        /// <summary>
        /// 公式使用的列
        /// </summary>
        protected String column_name = String.Empty;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ColumnedTableFormula()
        {
        }

        /// <summary>
        /// 公式使用的列
        /// </summary>
        public String ColumnName
        {
            get 
            {
                return column_name;
            }
            set 
            {
                column_name = value;
            }
        }

        /// <summary>
        /// 当数据添加完成
        /// </summary>
        public override void ComputResult(DateTime begin, DateTime end)
        {
            // The table field is replaced, not copied. The column from ColumnName therefore
            // overrides the one loaded from the Table child and stays in place for later
            // serialization. base.ComputResult then keeps only the time column and this column.
            table = new TableItem(){ id = table.id, col_name = column_name };
            base.ComputResult(begin, end);
        }

        /// <summary>
        /// 解析列表公式xml
        /// </summary>
        /// <param name="xmlElem"></param>
        /// <returns></returns>
        protected override bool FromXmlElement(XmlElement xmlElem)
        {
            bool ret = base.FromXmlElement(xmlElem);
            if (ret)
            {
                XmlAttribute attr = xmlElem.Attributes["ColumnName"];
                // A missing ColumnName makes the whole load fail even when the base part parsed
                // successfully.
                if (attr != null)
                {
                    // 获取列名
                    column_name = attr.Value;
                }
                else
                    ret = false;
            }
            return ret;
        }

        /// <summary>
        /// 列表公式转换成xml
        /// </summary>
        /// <param name="xmlElement"></param>
        /// <returns></returns>
        protected override bool ToXmlElement(ref XmlElement xmlElement)
        {
            bool ret = base.ToXmlElement(ref xmlElement);
            if (ret)
            {
                XmlDocument xmlDoc = xmlElement.OwnerDocument;
                XmlAttribute xmlCol = xmlDoc.CreateAttribute("ColumnName");
                xmlCol.Value = column_name;
                xmlElement.Attributes.Append(xmlCol); 
            }

            return ret;
        }
    }
}
