/*
 * Lets a user choose a table and a column in combo boxes and keeps that choice in a DataPicker.
 * DataPickerAction subclasses handle one combo box event each. The drop-down variants show a
 * picker dialog and report the chosen table id and name through a delegate. They then register
 * themselves as the database's data receiver and fill the box with the column headers that come
 * back through SetTableHeaders. The column action reports the box text. DataPicker forwards its
 * events to two such actions and stores the id, table name and column that ComputItem units read.
 * DBRequestTable and NothingRequestTable are the request objects units call to fetch a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using GalnoLin.IO;
using GalnoLin.UI.Analyse;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// Subclasses are hooked to combo box events and cast sender to ComboBox, so any other sender
    /// throws InvalidCastException.
    /// </summary>
    public abstract class DataPickerAction
    {
        /// <summary>
        /// 子选择按钮按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public abstract void OnAction(object sender, EventArgs e);
    }

    //菜单选择事件
    public class DataDropDownAction : DataPickerAction, IDataRecv
    {
        /// <summary>
        /// Receives the selected table id and name; DataPicker.OnTableIDSelected matches this
        /// signature.
        /// </summary>
        public delegate void OnTableSelected(long id, string name);
        protected OnTableSelected action;

        protected string[] tableHeaders;
        public DataDropDownAction(){}
        public DataDropDownAction(OnTableSelected delegateSelcted)
        {
            TABLESELECTED = delegateSelcted;
        }

        /// <summary>
        /// Nothing changes when the dialog is cancelled. On OK, the selection is reported first.
        /// This object is then made the database receiver before RequestTableColumn runs, so the
        /// headers arrive in SetTableHeaders. The box is refilled from tableHeaders, which must be
        /// set by then. action must have been supplied through the constructor or TABLESELECTED.
        /// </summary>
        public override void OnAction(object sender, EventArgs e)
        {
            TreePicker tp = new TreePicker();
            tp.SetTreeCtrl(Program.GalnoLinlicationContext.GetInstance().TREEVIEW);
            tp.ShowDialog();
            if(DialogResult.OK == tp.DialogResult)
            {
                action(tp.ID, tp.TABLE_NAME);
                DBNative db = Program.GalnoLinlicationContext.GetInstance().DB;
                db.DATARECV = this;
                db.RequestTableColumn(tp.ID);

                ComboBox cb = (ComboBox)sender;
                cb.Items.Clear();
                for (int i = 0; i < tableHeaders.Length; i++)
                {
                    cb.Items.Add(tableHeaders[i]);
                }
            }
        }

        public OnTableSelected TABLESELECTED
        {
            set { action = value; }
        }
        
        public int SetData(DataTable dt)
        {
            return 0;
        }

        /// <summary>
        /// Keeps the header array for OnAction and returns its length; a null array throws here.
        /// </summary>
        public int SetTableHeaders(string[] headers)
        {
            tableHeaders = headers;
            return headers.Length;
        }

        public int SetTableInfos(TableInfo ti)
        {
            throw new NotImplementedException();
        }
    }


    public class CustomTableAction : DataPickerAction, IDataRecv, IDataPickerInitialize
    {
        /// <summary>
        /// 选择表的对象
        /// </summary>
        protected ITablePicker picker;
        protected string[] tableHeaders;
        protected Dictionary<long, string> items = new Dictionary<long, string>();

        public CustomTableAction(ITablePicker pi)
        {
            picker = pi;
        }

        public CustomTableAction(ITablePicker pi, OnTableSelected ts)
        {
            picker = pi;
            tableSelected = ts;
        }

        public delegate void OnTableSelected(long id, string name);
        /// <summary>
        /// This public field is also exposed through TableSelected and TABLE_SELECTED, and all
        /// three refer to the same delegate.
        /// </summary>
        public OnTableSelected tableSelected;
        public OnTableSelected TableSelected
        {
            get { return tableSelected; }
            set { tableSelected = value; }
        }

        /// <summary>
        /// Uses Dictionary.Add, so adding the same id twice throws ArgumentException.
        /// </summary>
        public void AddItem(long id, string name)
        {
            items.Add(id, name);
        }

        /// <summary>
        /// The picker comes from the ITablePicker given to the constructor. tableSelected is called
        /// for any OK result, but columns are requested and the box refilled only for an id above
        /// zero; for zero or less, the box keeps its old items.
        /// </summary>
        public override void OnAction(object sender, EventArgs e)
        {
            DialogResult dr = picker.ShowPicker();
            if (dr == DialogResult.OK)
            {
                long id = picker.GetID();
                tableSelected(id, picker.GetName());
                if (id > 0)
                {
                    DBNative db = Program.GalnoLinlicationContext.GetInstance().DB;
                    db.DATARECV = this;
                    db.RequestTableColumn(id);

                    ComboBox cb = (ComboBox)sender;
                    cb.Items.Clear();
                    foreach (string s in tableHeaders)
                        cb.Items.Add(s);
                }
            }
        }

        public int SetData(DataTable dt)
        {
            return 0;
        }

        public System.Collections.Generic.Dictionary<long, string> Items
        {
            get
            {
                return items;
            }
            set
            {
                items = value;
            }
        }



        public int SetTableHeaders(string[] headers)
        {
            tableHeaders = headers;
            return headers.Length;
        }

        public OnTableSelected TABLE_SELECTED
        {
            get { return tableSelected; }
            set { tableSelected = value; }
        }

        public void Initialize(ComboBox target)
        {
        }

        public int SetTableInfos(TableInfo ti)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Lists a fixed set of column names for the one table id given at construction.
    /// </summary>
    public class TableColumnActionWithID : DataPickerAction, IDataRecv, IDataPickerInitialize
    {
        protected long table_id;
        protected List<string> items = new List<string>();
        public TableColumnActionWithID(long id)
        {
            table_id = id;
        }

        public void AddItem(string name)
        {
            items.Add(name);
        }

        /// <summary>
        /// The column request still goes out with this object as receiver, but SetTableHeaders
        /// discards the headers, so the box shows only the names added through AddItem.
        /// </summary>
        public override void OnAction(object sender, EventArgs e)
        {
            DBNative db = Program.GalnoLinlicationContext.GetInstance().DB;
            db.DATARECV = this;
            db.RequestTableColumn(table_id);
            // Clears first, so every drop-down shows the list once.
            ((ComboBox)sender).Items.Clear();
            Initialize((ComboBox)sender);
        }

        public int SetData(DataTable dt)
        {
            return 0;
        }


        public int SetTableHeaders(string[] headers)
        {
            return headers.Length;
        }


        public void Initialize(ComboBox target)
        {
            foreach (string s in items)
            {
                target.Items.Add(s);
            }
        }

        public int SetTableInfos(TableInfo ti)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Does nothing on events and ignores received headers and data, returning 0.
    /// </summary>
    public class NothingAction : DataPickerAction, IDataRecv
    {
        public override void OnAction(object sender, EventArgs e)
        {
        }

        public int SetData(DataTable dt)
        {
            return 0;
        }

        public int SetTableHeaders(string[] headers)
        {
            return 0;
        }

        public int SetTableInfos(TableInfo ti)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// 列选中事件的处理
    /// </summary>
    public class DataTableColumnAction : DataPickerAction
    {
        public delegate void OnColumnChanged(string name);

        /// <summary>
        /// 选中的事件响应对象
        /// </summary>
        protected OnColumnChanged delegateChanged;

        public DataTableColumnAction()
        {
        }

        public DataTableColumnAction(OnColumnChanged colChanged)
        {
            delegateChanged = colChanged;
        }

        /// <summary>
        /// Passes the box's current Text to the delegate; delegateChanged must be set through the
        /// constructor or EventHandler, or this call throws.
        /// </summary>
        public override void OnAction(object sender, EventArgs e)
        {
            string name=null;
            ComboBox cb = (ComboBox)sender;
            name = cb.Text;
            delegateChanged(name);
        }

        public OnColumnChanged EventHandler
        {
            set { delegateChanged = value; }
        }


    }
    /// <summary>
    /// 表明名称选中的处理事件
    /// </summary>
    public class DataTableIDSelected : DataPickerAction
    {
        /// <summary>
        /// The id-to-name map that OnAction searches by name; it must be set through Items or
        /// OnTableChanged before OnAction runs.
        /// </summary>
        protected Dictionary<long, string> maped_items;
        protected DataPicker picker;
        public DataTableIDSelected(DataPicker pi)
        {
            picker = pi;
        }

        /// <summary>
        /// Finds the first id whose name equals the box text and writes it to the picker's TABLEID;
        /// when no name matches, the id stays as it was. If several ids share a name, the one met
        /// first in the dictionary's enumeration wins.
        /// </summary>
        public override void OnAction(object sender, EventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            string name = cb.Text;
            if (null != name)
            {
                IEnumerable<long> ret = from pos in maped_items
                                        where pos.Value == name
                                        select pos.Key;
                if (null != ret && ret.Any())
                {
                    picker.TABLEID = ret.First();
                }
                
            }
        }

        public System.Collections.Generic.Dictionary<long, string> Items
        {
            get { return maped_items; }
            set { maped_items = value; }
        }

        public void OnTableChanged(System.Collections.Generic.Dictionary<long, string> items)
        {
            maped_items = items;
        }
    }

    /// <summary>
    /// Holds one side's choice: the table id and name set by OnTableIDSelected, the column set by
    /// OnTableColumnChanged, and the two actions its events are forwarded to.
    /// </summary>
    public class DataPicker
    {
        protected ComboBox target;

        protected DataPickerAction dropdown;
        protected DataPickerAction itemChanged;

        protected long id;
        protected string column;
        protected string table_name=string.Empty;
        public DataPicker()
        {
        }

        /// <summary>
        /// 克隆
        /// 获得目标的控件等再次重构
        /// </summary>
        /// <param name="picker"></param>
        public DataPicker(DataPicker picker)
        {
            // The copy shares the target box and the action objects with the original, but id,
            // column and table name are copied as values, so later selections on one do not change
            // the other's.
            target = picker.target;

            dropdown = picker.dropdown;
            itemChanged = picker.itemChanged;

            id = picker.id;
            column = picker.column;
            table_name = picker.table_name;
        }

        public void OnDropDownEvent(object sender, EventArgs e)
        {
            // dropdown and itemChanged must be set through DROPDOWN_ACTION and ITEMCHANGED_ACTION
            // before these handlers run.
            dropdown.OnAction(sender, e);
        }

        public void OnItemChanged(object sender, EventArgs e)
        {
            itemChanged.OnAction(sender, e);
        }


        public void AttachTarget(ComboBox obj)
        {
        }

        public void UnAttachTarget()
        {
        }

        public void OnTableIDSelected(long id, string name)
        {
            this.id = id;
            table_name = name;
        }

        public void OnTableColumnChanged(string name)
        {
            // An empty name keeps the previous column, so clearing the box text does not erase the
            // choice. A null name is stored, because string inequality compares by value and null
            // differs from empty.
            if (string.Empty != name)
            {
                column = name;
            }
        }

        public DataPickerAction DROPDOWN_ACTION
        {
            set { dropdown = value; }
        }

        public DataPickerAction ITEMCHANGED_ACTION
        {
            set { itemChanged = value; }
        }

        public long TABLEID
        {
            get { return id; }
            set { id = value; }
        }

        public string TABLE_NAME
        {
            get { return table_name; }
        }

        public string TABLECOLUMN
        {
            get { return column; }
            set { column = value; }
        }
    }


    /// <summary>
    /// Calls DBNative.RequestTable and keeps its return value as the update type that GetUpdateType
    /// reports.
    /// </summary>
    public class DBRequestTable : IRequestTable
    {
        protected int iUpdateType;
        public DBRequestTable()
        {
        }

        /// <summary>
        /// GetUpdateType reflects only the most recent call.
        /// </summary>
        public DataTable Request(long id, DateTime begin, DateTime end)
        {
            DataTable dt = null;

            DBNative db = DBNative.GetInstance();
            iUpdateType= db.RequestTable(id, begin, end);
            return dt;
        }

        public int GetUpdateType()
        {
            return iUpdateType;
        }
    }
    /// <summary>
    /// Returns no table, and -1 as the update type.
    /// </summary>
    public class NothingRequestTable : IRequestTable
    {
        public NothingRequestTable()
        {
        }

        public DataTable Request(long id, DateTime begin, DateTime end)
        {
            return null;
        }

        public int GetUpdateType()
        {
            return -1;
        }
    }
}
