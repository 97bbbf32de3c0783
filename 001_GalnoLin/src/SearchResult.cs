/*
 * Lists, one page at a time, the tables that a keyword search returns, and opens the chosen table
 * in the owner form. The constructor builds the grid and the pager bar. Load fetches page 1, and
 * the previous and next buttons call LoadPage with pageNo moved by one. LoadPage copies each
 * result row into fixed display columns plus a hidden meta_id, which OpenTable reads back to find
 * the table in the tree.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalnoLin.Common;
using Norronor.Core.Service;

namespace GalnoLin
{
    /// <summary>
    /// 关键字检索结果：按页列出名称含关键字的表，双击（或回车）打开该表
    /// </summary>
    public class SearchResult : Form
    {
        /// <summary>
        /// Rows asked for per page. A full page is also the only sign that a next page may exist.
        /// </summary>
        const int PageSize = 20;

        private string keyword;
        private NorronorTreeView tree;
        private DataSearch_Form owner;
        /// <summary>
        /// Starts at 1 and is set only after a fetch returns.
        /// </summary>
        private int pageNo = 1;
        private DataGridView resultGrid = new DataGridView();
        private Button previousButton = new Button { Text = "上一页" };
        private Button nextButton = new Button { Text = "下一页" };
        private Label pageLabel = new Label { AutoSize = true };

        public SearchResult(string keyword, NorronorTreeView tree, DataSearch_Form owner)
        {
            this.keyword = keyword;
            this.tree = tree;
            this.owner = owner;
            Text = "检索：" + keyword;
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            resultGrid.Dock = DockStyle.Fill;
            resultGrid.ReadOnly = true;
            resultGrid.AllowUserToAddRows = false;
            resultGrid.RowHeadersVisible = false;
            resultGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            resultGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // RowIndex is -1 on the header row, so double-clicking a header opens nothing.
            resultGrid.CellDoubleClick += (sender, e) => { if (e.RowIndex >= 0) OpenTable(e.RowIndex); };
            resultGrid.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Return && resultGrid.CurrentRow != null) { e.Handled = true; OpenTable(resultGrid.CurrentRow.Index); } };
            FlowLayoutPanel pager = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            pager.Controls.AddRange(new Control[] { previousButton, nextButton, pageLabel });
            previousButton.Click += (sender, e) => LoadPage(pageNo - 1);
            nextButton.Click += (sender, e) => LoadPage(pageNo + 1);
            Controls.Add(resultGrid);
            Controls.Add(pager);
            // The first fetch runs when the form loads, not when it is constructed.
            Load += (sender, e) => LoadPage(1);
        }

        private void LoadPage(int page)
        {
            // If Search throws, pageNo and the grid stay as they were.
            DataTable found = new KeywordSearchResultService().Search("", "", keyword, page, PageSize);
            pageNo = page;
            DataTable shown = new DataTable();
            shown.Columns.Add("产业");
            shown.Columns.Add("子行业");
            shown.Columns.Add("品种");
            shown.Columns.Add("表名");
            shown.Columns.Add("单位");
            // Stored as long so that OpenTable can unbox it directly. It is hidden once the grid
            // is bound.
            shown.Columns.Add("meta_id", typeof(long));
            foreach (DataRow row in found.Rows)
            {
                shown.Rows.Add(row["indName"], row["dName"], row["vName"], row["cnName"], row["unit"], Convert.ToInt64(row["meta_id"]));
            }
            resultGrid.DataSource = shown;
            resultGrid.Columns["meta_id"].Visible = false;
            previousButton.Enabled = pageNo > 1;
            // With exactly 20 results, next stays enabled, and the empty page it leads to shows
            // the not-found text.
            nextButton.Enabled = found.Rows.Count == PageSize;
            pageLabel.Text = shown.Rows.Count == 0 ? "没有找到名称含“" + keyword + "”的表" : "第" + pageNo + "页";
        }

        /// <summary>
        /// 在产业链树中找到该表并打开
        /// </summary>
        private void OpenTable(int rowIndex)
        {
            long id = (long)((DataTable)resultGrid.DataSource).Rows[rowIndex]["meta_id"];
            var nodes = tree.SearchTables(id);
            // Finding no node is reported to the user as having no permission to view the table.
            if (nodes.Count == 0)
            {
                MessageBox.Show("对不起！您没有权限查看该表。\n如需帮助，请联系右上角的客服人员。");
                return;
            }
            // Only the first matching node is opened.
            Close();
            owner.SwitchTable(tree, nodes[0].FullPath);
        }
    }
}
