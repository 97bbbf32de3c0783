/*
 * A user control for picking a data table from a tree dropdown and then one of its columns from a
 * plain list. Choosing a tree node loads that table's column names from ClientDB and stores the
 * table id. Changing the column raises NameChanged. Text combines the column and table captions.
 */
using System;
using System.Windows.Forms;
using GalnoLin.IO;

namespace GalnoLin.Controls
{
    public partial class TreeTablePicker : UserControl
    {
        /// <summary>
        /// Set only when a tree selection carries a TableID other than -1, and returned by TableID.
        /// </summary>
        protected long table_id;

        public event EventHandler NameChanged;

        public TreeTablePicker()
        {
            InitializeComponent();
            treeComboBox1.TreeItemSelected += new EventHandler(OnTreeSelectedChanged);
            // DropDownList limits the column to items loaded by SetHeadersByID, so the user cannot
            // type free text.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.SelectedIndexChanged += new EventHandler(ComboBox_SelectedIndexChanged);
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NameChanged != null)
            {
                NameChanged(this, new EventArgs());
            }
        }

        public void SetHeadersByID(long id)
        {
            comboBox1.Items.Clear();
            comboBox1.Items.AddRange(ClientDB.GetInstance().RequestColumnByTableID(id));
        }

        protected void OnTreeSelectedChanged(object sender, EventArgs e)
        {
            // Tree selections whose TableID is -1 are ignored, so the previous table and column
            // list stay in place.
            if (treeComboBox1.TableID != -1L)
            {
                table_id = treeComboBox1.TableID;
                SetHeadersByID(table_id);
                TreeNode node = treeComboBox1.SelectedNode;
                string text = node.Text;
                // The caption becomes "parent_node", for example "Group_Sales". This needs the
                // selected node to have a parent.
                node = node.Parent;
                text = node.Text + "_" + text;
                treeComboBox1.Text = text;
                treeComboBox1.HideDropDown();
            }
        }

        public long TableID
        {
            get { return table_id; }
        }

        public string ColumnName
        {
            get
            {
                string name = string.Empty;
                if (comboBox1.SelectedItem != null)
                {
                    name = comboBox1.SelectedItem.ToString();
                }
                return name;
            }
        }

        public new string Text
        {
            get
            {
                // With column "Price" this gives "Price_Group_Sales". With no column selected it
                // begins with "_".
                string text = ColumnName + "_" + treeComboBox1.Text;
                return text;
            }
        }

        private void TreeTablePicker_VisibleChanged(object sender, EventArgs e)
        {
            treeComboBox1.HideDropDown();
        }

        /// <summary>
        /// Clears the column list and resets the tree. table_id keeps its last value.
        /// </summary>
        public void ComboboxInitialization()
        {
            comboBox1.Items.Clear();
            treeComboBox1.TreeViewInitialization();
            treeComboBox1.Text = "";
        }
    }
}
