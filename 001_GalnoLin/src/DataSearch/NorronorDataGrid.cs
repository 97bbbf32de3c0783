/*
 * Shows a DataTable with column 0 as a frozen, bold time column and the rest as numeric value
 * columns. SetData keeps which value columns were hidden, rebinds a newest-first copy of the
 * table, styles the columns and marks column 0 as sorted. SetTableHeaders builds header-only
 * columns instead, and the empty grid then paints ErrorText in its middle. Value formatting, sort
 * glyphs and the grid-wide tooltip are handled in overrides, so header clicks never reorder rows
 * by themselves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoLin.DataSearch
{
    /// <summary>
    /// 数据查询用的表格：第 0 列为时间列（冻结、加粗，时间为文字），其余为数值列，空值和 NaN 显示为 "-"。
    /// 列头点击不自动排序，排序由使用者调用 Sort；SetData 之后按时间列降序。
    /// 没有数据行时在表格中间显示 ErrorText，TipText 作为表格的提示框文字（例如选中区域的统计）。
    /// </summary>
    public class NorronorDataGrid : DataGridView
    {
        /// <summary>
        /// 空单元格（DBNull、NaN）显示的文字
        /// </summary>
        private const string EmptyCellText = "-";
        /// <summary>
        /// 数值列的最小、最大列宽
        /// </summary>
        private const int MinColumnWidth = 90;
        private const int MaxColumnWidth = 240;

        /// <summary>
        /// Never null: the setter stores "" for null, so OnPaint only has to test for empty.
        /// </summary>
        private string errorText = "";
        private string tipText;
        /// <summary>
        /// Created in the constructor and nulled in Dispose, which is why TipText checks it before
        /// use.
        /// </summary>
        private ToolTip toolTip;
        /// <summary>
        /// 时间列的加粗字体，随单元格字体重建
        /// </summary>
        private Font timeFont;

        public NorronorDataGrid()
        {
            this.DoubleBuffered = true;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            this.ReadOnly = true;
            this.RowHeadersVisible = false;
            // Cell tooltips are turned off; the grid-wide toolTip gives the only tip text.
            this.ShowCellToolTips = false;
            this.BackgroundColor = Color.White;

            toolTip = new ToolTip();
            // Keeps a tip up for 30 s after a 0.5 s hover, and shows it again 0.1 s after moving.
            toolTip.AutoPopDelay = 30000;
            toolTip.InitialDelay = 500;
            toolTip.ReshowDelay = 100;
            // Shows the tip even when the form is not the active window.
            toolTip.ShowAlways = true;
        }

        /// <summary>
        /// 表格的提示框文字，鼠标停在表格上时显示；null 或空串时不显示
        /// </summary>
        [DefaultValue(null)]
        public string TipText
        {
            get
            {
                return tipText;
            }
            set
            {
                tipText = value;
                if (toolTip == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(value))
                {
                    // SetToolTip(null) removes the text, and Hide closes a tip that is already on
                    // screen.
                    toolTip.SetToolTip(this, null);
                    toolTip.Hide(this);
                }
                else
                {
                    toolTip.SetToolTip(this, value);
                }
            }
        }

        /// <summary>
        /// 表格没有数据行时显示在中间的文字（例如没有查看权限的提示）
        /// </summary>
        [DefaultValue("")]
        public string ErrorText
        {
            get
            {
                return errorText;
            }
            set
            {
                errorText = value ?? "";
                this.Invalidate();
            }
        }

        /// <summary>
        /// 当前选中的单元格
        /// </summary>
        public new DataGridViewSelectedCellCollection SelectedCells()
        {
            // Hides the SelectedCells property behind a method of the same name, returning the
            // base property.
            return base.SelectedCells;
        }

        /// <summary>
        /// 显示一张表：第 0 列为时间列，按时间降序排列。
        /// 同名的列保持原来的显示/隐藏状态，表为 null 时清空表格。
        /// </summary>
        public void SetData(DataTable table)
        {
            // Hidden names are collected before Columns.Clear drops the columns.
            HashSet<string> hiddenColumns = new HashSet<string>();
            foreach (DataGridViewColumn column in this.Columns)
            {
                if (!column.Visible)
                {
                    hiddenColumns.Add(column.Name);
                }
            }
            this.TipText = null;
            this.DataSource = null;
            this.Columns.Clear();
            if (table == null)
            {
                return;
            }
            // Binding then creates one column per DataTable column, in table order.
            this.AutoGenerateColumns = true;
            // Bound newest first, so a row of the grid is the same row of DataSource, as the
            // callers that read DataSource by a selected row's index expect.
            DataView newestFirst = new DataView(table);
            // Brackets let a column name with spaces or symbols be used: a column 时间 gives "[时间]
            // DESC". ToTable copies the rows in that order.
            newestFirst.Sort = "[" + table.Columns[0].ColumnName + "] DESC";
            this.DataSource = newestFirst.ToTable();

            for (int i = 0; i < this.Columns.Count; i++)
            {
                DataGridViewColumn column = this.Columns[i];
                // Column 0 is styled as time whatever its name, and is never re-hidden, so it is
                // always visible after SetData.
                if (i == 0)
                {
                    SetTimeColumnStyle(column);
                }
                else
                {
                    SetValueColumnStyle(column);
                    if (hiddenColumns.Contains(column.Name))
                    {
                        column.Visible = false;
                    }
                }
            }
            if (this.Columns.Count > 0)
            {
                // Sorting by column 0 sets SortedColumn and SortOrder, so OnSorted draws the
                // descending glyph on it.
                this.Sort(this.Columns[0], ListSortDirection.Descending);
            }
            this.ClearSelection();
            // 绑定时选中第一格引起的统计提示不再对应选中区域
            this.TipText = null;
        }

        /// <summary>
        /// 只显示列头、没有数据行的表格（用于没有查看权限的表）
        /// </summary>
        public void SetTableHeaders(string[] headers)
        {
            this.TipText = null;
            this.DataSource = null;
            // Rows and Columns are cleared directly because the grid is unbound from here on.
            this.Rows.Clear();
            this.Columns.Clear();
            if (headers == null)
            {
                return;
            }
            foreach (string header in headers)
            {
                DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                column.Name = header;
                column.HeaderText = header;
                this.Columns.Add(column);
                // Unlike SetData, the time style goes by the header text, so a 时间 header is frozen
                // and bold wherever it stands.
                if (header == "时间")
                {
                    SetTimeColumnStyle(column);
                }
                else
                {
                    SetValueColumnStyle(column);
                }
            }
            // With no rows, this repaint draws ErrorText under the headers.
            this.Invalidate();
        }

        /// <summary>
        /// 清除表格中的数据和提示；列由使用者自己清除
        /// </summary>
        public void Clear()
        {
            this.TipText = null;
            this.DataSource = null;
            this.Rows.Clear();
            this.Invalidate();
        }

        /// <summary>
        /// 时间列：冻结在最左侧，加粗，灰色底
        /// </summary>
        private void SetTimeColumnStyle(DataGridViewColumn column)
        {
            // Programmatic mode stops header clicks from sorting but still lets OnSorted set the
            // glyph.
            column.SortMode = DataGridViewColumnSortMode.Programmatic;
            column.Frozen = true;
            column.DefaultCellStyle.BackColor = Color.FromArgb(246, 246, 246);
            // DefaultCellStyle.Font may be null, in which case the control's font is the base.
            Font cellFont = this.DefaultCellStyle.Font ?? this.Font;
            // One bold font is shared by all time columns and rebuilt only when the cell font's
            // family or size changes; the old one is disposed.
            if (timeFont == null || timeFont.FontFamily.Name != cellFont.FontFamily.Name || timeFont.Size != cellFont.Size)
            {
                if (timeFont != null)
                {
                    timeFont.Dispose();
                }
                timeFont = new Font(cellFont, FontStyle.Bold);
            }
            column.DefaultCellStyle.Font = timeFont;
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            column.DefaultCellStyle.Padding = new Padding(5, 2, 5, 2);
            // Example: if the bold sample text measures 100 px the width is 116; if it measures
            // 60, the 90 minimum applies.
            column.Width = Math.Max(MinColumnWidth, TextRenderer.MeasureText("0000年00月00日", timeFont).Width + 16);
        }

        /// <summary>
        /// 数值列：列宽按列头文字，右侧留出排序标记的位置
        /// </summary>
        private void SetValueColumnStyle(DataGridViewColumn column)
        {
            column.SortMode = DataGridViewColumnSortMode.Programmatic;
            Font headerFont = this.ColumnHeadersDefaultCellStyle.Font ?? this.Font;
            // Example: a header measuring 40 px gives 70, raised to 90; one measuring 250 gives
            // 280, cut to 240.
            int width = TextRenderer.MeasureText(column.HeaderText, headerFont).Width + 30;
            column.Width = Math.Min(MaxColumnWidth, Math.Max(MinColumnWidth, width));
        }

        /// <summary>
        /// 先交给 CellFormatting 的订阅者，之后仍是空值（DBNull）或 NaN 的单元格显示为 "-"
        /// </summary>
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            // 单元格样式没有指定字体时（例如整个替换了 DefaultCellStyle）用控件的字体
            if (e.CellStyle != null && e.CellStyle.Font == null)
            {
                e.CellStyle.Font = this.Font;
            }
            // Example: a double.NaN, float.NaN, DBNull or null value is shown as "-"; 0 is shown
            // as usual.
            if (e.Value == null || e.Value is DBNull ||
                (e.Value is double && double.IsNaN((double)e.Value)) ||
                (e.Value is float && float.IsNaN((float)e.Value)))
            {
                e.Value = EmptyCellText;
                // Marking formatting as applied stops the grid from trying to convert "-" to the
                // column's value type.
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// 排序标记只显示在当前排序的列上（Programmatic 模式下需要自己设置）
        /// </summary>
        protected override void OnSorted(EventArgs e)
        {
            // Sort has already set SortedColumn and SortOrder. The glyphs are set before
            // base.OnSorted, so Sorted subscribers see them.
            foreach (DataGridViewColumn column in this.Columns)
            {
                if (column == this.SortedColumn)
                {
                    column.HeaderCell.SortGlyphDirection = this.SortOrder;
                }
                else
                {
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            base.OnSorted(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // ErrorText appears only while the grid has no rows, for example after
            // SetTableHeaders.
            if (this.Rows.Count == 0 && !string.IsNullOrEmpty(errorText))
            {
                // The text starts below the headers only when a header row is actually shown.
                int top = (this.ColumnHeadersVisible && this.Columns.Count > 0) ? this.ColumnHeadersHeight : 0;
                // Example: a 400×300 client area with 23 px headers gives the rect (10, 23, 380,
                // 277).
                Rectangle rect = new Rectangle(10, top, this.ClientSize.Width - 20, this.ClientSize.Height - top);
                // A 12 pt font of the grid's family is made for each paint and disposed straight
                // after.
                using (Font font = new Font(this.Font.FontFamily, 12f))
                {
                    TextRenderer.DrawText(e.Graphics, errorText, font, rect, Color.FromArgb(102, 102, 102),
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter |
                        TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Fields are nulled after disposal, so a later TipText set or SetTimeColumnStyle
                // call does not reuse a disposed object.
                if (toolTip != null)
                {
                    toolTip.Dispose();
                    toolTip = null;
                }
                if (timeFont != null)
                {
                    timeFont.Dispose();
                    timeFont = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
