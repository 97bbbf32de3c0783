/*
 * Lets the user pick a table in a TreePicker dialog, then asks DBNative for that table's columns
 * and appends the names to the combo box that raised the event. The names arrive through the
 * IDataRecv callback SetTableHeaders. OnAction reads tableHeaders right after the request call
 * returns, so it depends on that callback having run by then. The completion callback then fires
 * with this object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using GalnoLin.Data;
using GalnoLin.IO;
namespace GalnoLin.Analysis.LogicAction
{
    public class TableIDSelect : Picker, IDataRecv
    {
        protected IPicker picker = null;
        protected TreePicker tree = null;
        protected string[] tableHeaders = null;
        protected long table_id = -1;

        public TableIDSelect()
        {
           
        }

        #region 属性

        public TreePicker TREE_PICKER
        {
            get
            {
                return this.tree;
            }
            set
            {
                this.tree = value;
            }
        }

        #endregion

        #region 对象公共方法

        public void OnAction(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;

            if (tree != null && picker != null && complete_Action != null)
            {
                tree.ShowDialog();

                if (tree.DialogResult == DialogResult.OK)
                {
                    // 选择历史数据时的行为
                    table_id = tree.ID;
                
                    // request the table columns
                    DBNative db = Program.GalnoLinlicationContext.GetInstance().DB;
                    // Set before the request so the reply reaches SetTableHeaders on this object.
                    db.DATARECV = this;
                    db.RequestTableColumn(this.table_id);

                    // AddRange appends, so picking again adds another set of headers after the
                    // items already in the list.
                    cb.Items.AddRange(this.tableHeaders);

                    complete_Action(this);
                }
            }
        }
        #endregion

        #region IDataRecv Members

        /// <summary>
        /// Table data and table info are ignored; only the header array from SetTableHeaders is
        /// kept.
        /// </summary>
        public int SetData(DataTable dt)
        {
            return 0;
        }

        public int SetTableHeaders(string[] headers)
        {
            this.tableHeaders = headers;
            return headers.Length;
        }

        public int SetTableInfos(TableInfo ti)
        {
            return 0;
        }

        #endregion
    }

    public class TableColumnPicker : Picker
    {
        public TableColumnPicker() { }
    }

}
