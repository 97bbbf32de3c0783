/*
 * Exercises the analysis page's formula pickers on bare forms of their own, driving their private
 * controls and handlers by reflection. Each test checks the formula, table id, columns or text a
 * picker produces. The constructor rebuilds the industry tree from LocalDataService and puts it
 * into the session context before each test. Pick and Node walk the trees by index paths. The
 * DataPicker test answers the tree dialog its drop-down opens from a timer that polls the open
 * forms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalnoLin.Analysis;
using GalnoLin.Analysis.ComputOperate;
using GalnoLin.Analysis.Formula;
using GalnoLin.Common;
using GalnoLin.Controls;
using GalnoLin.Data;
using GalnoLin.IO;
using Norronor.Core.Service;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The formula pickers of the analysis page, on a form of their own, over the logged-in user's
    /// industry tree (种植业 0/粮食 0/玉米 0/玉米产量 0, 小麦 1/小麦产量 0; 水产业 2 refused).
    /// </summary>
    [Collection("Windows")]
    public class PickerTests : IClassFixture<CoreServerFixture>
    {
        // The core's data sync (CoreServerFixture) fills the table headers the table pickers list.
        public PickerTests(ClientSession session, CoreServerFixture core)
        {
            // A test of HideIndustryTree may have left its own tree in the context.
            var tree = new NorronorTreeView { bMainTree = true, Privilege = session.Privilege };
            // IndustryData fills the new tree from the industry table the local service returns.
            new IndustryData { Source = new LocalDataService().GetInustryTreeDataTable() }.InitializeTreeView(tree);
            // Replaces whatever tree the context held, so every test starts from the same one.
            session.Context.TREEVIEW = tree;
        }

        [Fact]
        public void NorronorFxFormReturnsTheDoubleClickedFormula()
        {
            // Kept so the test can check that the very instance is returned, not an equal one.
            var wanted = new Formula();
            // Nested as group, then sort, then item, then formula. With sort index 1 (价格) and item
            // index 1 (生猪) selected below, wanted is the formula reached.
            var data = new Dictionary<string, Dictionary<string, Dictionary<string, BaseFormula>>> { { "供需", new Dictionary<string, Dictionary<string, BaseFormula>> {
                { "产量", new Dictionary<string, BaseFormula> { { "玉米", new Formula() } } },
                { "价格", new Dictionary<string, BaseFormula> { { "小麦", new Formula() }, { "生猪", wanted } } } } } };
            using (var form = new NorronorFx_Form())
            {
                form.SetData(data);
                // Shown first so its controls exist before the selections are set.
                form.Show();
                DataSearchRun.Field<ListBox>(form, "listBox1").SelectedIndex = 1;
                var formulas = DataSearchRun.Field<ListBox>(form, "listBox2");
                formulas.SelectedIndex = 1;
                // The double-click handler gets the list box as sender and null event args; it
                // sets DialogResult and the chosen formula.
                form.GetType().GetMethod("listBox2_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { formulas, null });
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Same(wanted, form.SelectedFormula);
                Assert.Equal("价格/生猪", form.SortName + "/" + form.ItemName);
            }
        }

        [Fact]
        public void CustomTableControlComputesAOpBOverTwoTables()
        {
            using (var form = new Form())
            {
                // DataOP makes the control add the two picks; its Name reappears as the prefix of
                // GetText.
                var control = new CustomTableControl { Name = "自定义", DataOP = Formula.Add_OP };
                form.Controls.Add(control);
                form.Show();
                // Path 0,0,0,0 is 种植业/粮食/玉米/玉米产量 and 0,0,1,0 below is 种植业/粮食/小麦/小麦产量, both on
                // column 全国.
                Pick(DataSearchRun.Field<TreeTablePicker>(control, "treeTablePicker1"), "全国", 0, 0, 0, 0);
                Pick(DataSearchRun.Field<TreeTablePicker>(control, "treeTablePicker2"), "全国", 0, 0, 1, 0);
                var formula = control.GetFormulaResult();
                DataTable result = null;
                // The assertion right after ComputResult relies on this handler having run by the
                // time it returns.
                formula.handler += (sender, e) => result = e.EventParameter.data;
                formula.ComputResult(new DateTime(2016, 1, 1), new DateTime(2025, 12, 31));
                // 2016: 玉米 26000 + 小麦 13000 (tables/101.txt, 104.txt).
                Assert.Equal(39000.0, result.Rows.Find(new DateTime(2016, 1, 1))["全国 + 全国"]);
                Assert.Equal("自定义(全国_玉米_玉米产量 + 全国_小麦_小麦产量)", control.GetText());
            }
        }

        [Fact]
        public void SinglePickerGivesTheChosenVarietysFormula()
        {
            using (var form = new Form())
            {
                var picker = new SinglePicker { Name = "品种" };
                form.Controls.Add(picker);
                form.Show();
                // Two items from XML; index 1 below is 小麦 with id 104.
                picker.LoadXml("<Table><Item id=\"101\" name=\"玉米\" /><Item id=\"104\" name=\"小麦\" /></Table>");
                DataSearchRun.Field<ComboBox>(picker, "comboBox1").SelectedIndex = 1;
                var formula = (Formula)picker.GetFormulaResult();
                Assert.Equal(104L, formula.Table.id);
                // The formula carries column 全国 although no column was chosen in this picker.
                Assert.Equal("全国", formula.Table.col_name);
                Assert.Equal("品种：小麦 万吨", picker.GetText() + " " + picker.GetUnit());
            }
        }

        [Fact]
        public void TreeTablePickerListsAPermittedTablesColumnsAndRefusesAForbiddenOne()
        {
            using (var form = new Form())
            {
                var picker = new TreeTablePicker();
                form.Controls.Add(picker);
                form.Show();
                // Pick returns the drop-down tree so the permission check below can reach its
                // nodes.
                var tree = Pick(picker, "全国", 0, 0, 0, 0);
                Assert.Equal(101L, picker.TableID);
                // The column list of the table picker begins with 时间, unlike the DataPicker's list
                // below.
                Assert.Equal(new[] { "时间", "全国", "黑龙江", "吉林", "山东" }, DataSearchRun.Field<ComboBox>(picker, "comboBox1").Items.Cast<string>());
                Assert.Equal("全国_玉米_玉米产量", picker.Text);
                // Path 2,0,0,0 lies under 水产业, the refused branch, so the check fails.
                Assert.False(TreeComboBox.TreeComboBox.CheckPermission(tree, Node(tree, 2, 0, 0, 0)));
            }
        }

        [Fact]
        public void ADataPickerTakesTheTableChosenInTheTreePickerAndListsItsColumns()
        {
            // Table 101 is requested in the client database before the picker asks for it.
            ClientDB.GetInstance().RequestTable(101, 0, 0);
            var picker = new DataPicker();
            // Routes the picker's drop-down to its own table-selected handler.
            picker.DROPDOWN_ACTION = new DataDropDownAction(picker.OnTableIDSelected);
            // Fires every 500 ms on a pool thread from 500 ms on. Once a TreePicker is open, it
            // posts a double-click on 玉米产量 to the dialog's own thread, and it keeps firing until
            // disposed.
            var pick = new System.Threading.Timer(_ =>
            {
                var dialog = Application.OpenForms.OfType<TreePicker>().FirstOrDefault();
                if (dialog != null)
                    dialog.BeginInvoke(new Action(() =>
                    {
                        var tree = DataSearchRun.Field<TreeView>(dialog, "tree");
                        typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(Node(tree, 0, 0, 0, 0), MouseButtons.Left, 2, 0, 0) });
                    }));
            }, null, 500, 500);
            using (var columns = new ComboBox())
            {
                // Called on the test thread; the assertions after it expect it to return only once
                // the dialog has been answered.
                picker.OnDropDownEvent(columns, EventArgs.Empty);
                pick.Dispose();
                Assert.Equal(101L, picker.TABLEID);
                Assert.Equal("玉米产量", picker.TABLE_NAME);
                // The listed columns exclude 时间.
                Assert.Equal(new[] { "全国", "黑龙江", "吉林", "山东" }, columns.Items.Cast<string>());
            }
        }

        /// <summary>
        /// Double-clicks the table at path in the picker's drop-down tree and chooses the column.
        /// </summary>
        static TreeView Pick(TreeTablePicker picker, string column, params int[] path)
        {
            var combo = DataSearchRun.Field<TreeComboBox.TreeComboBox>(picker, "treeComboBox1");
            // The drop-down is opened first so its tree is in place to be read.
            combo.ShowDropDown();
            var tree = DataSearchRun.Field<TreeView>(combo, "m_TreeView");
            // The node is selected and also passed in the event args, so the handler sees it
            // either way.
            tree.SelectedNode = Node(tree, path);
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(tree.SelectedNode, MouseButtons.Left, 2, 0, 0) });
            // The column is set after the table so the combo already lists that table's columns.
            DataSearchRun.Field<ComboBox>(picker, "comboBox1").SelectedItem = column;
            return tree;
        }

        static TreeNode Node(TreeView tree, params int[] path)
        {
            // The first index picks a root and each further index a child; for example 0,0,1,0
            // gives Nodes[0].Nodes[0].Nodes[1].Nodes[0], and a bad index throws.
            return path.Skip(1).Aggregate(tree.Nodes[path[0]], (node, i) => node.Nodes[i]);
        }
    }
}
