/*
 * Collects a required name and an optional description for saving a chart. OK closes the dialog
 * with DialogResult.OK only once the trimmed name is non-empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// 保存图表到我的图库：图表名称（必填）和图表说明
    /// </summary>
    public class SaveChartDialog : Form
    {
        private readonly TextBox nameBox = new TextBox { Location = new Point(76, 12), Size = new Size(250, 21) };
        private readonly TextBox explainBox = new TextBox { Location = new Point(76, 44), Size = new Size(250, 80), Multiline = true, ScrollBars = ScrollBars.Vertical };

        public SaveChartDialog()
        {
            Text = "保存到我的图库";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 170);
            Controls.Add(new Label { Text = "图表名称", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "图表说明", Location = new Point(12, 47), AutoSize = true });
            Controls.Add(nameBox);
            Controls.Add(explainBox);
            // Starts disabled; only the name box's TextChanged turns it on.
            Button okButton = new Button { Text = "确定", Location = new Point(174, 136), Size = new Size(72, 24), Enabled = false };
            Button cancelButton = new Button { Text = "取消", Location = new Point(254, 136), Size = new Size(72, 24), DialogResult = DialogResult.Cancel };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // Uses the trimmed name, so a name made only of spaces keeps OK disabled.
            nameBox.TextChanged += (sender, e) => okButton.Enabled = ChartName.Length > 0;
            okButton.Click += (sender, e) =>
            {
                // Sets the result only while the button is enabled, so a blank name never closes
                // the dialog with OK.
                if (okButton.Enabled) DialogResult = DialogResult.OK;
            };
        }

        /// <summary>
        /// 图表名称（去掉首尾空白）
        /// </summary>
        public string ChartName
        {
            // Trimmed on every read; the box itself keeps any surrounding spaces.
            get { return nameBox.Text.Trim(); }
            // Assigning raises TextChanged, which updates the OK button for the preset name.
            set { nameBox.Text = value; }
        }

        /// <summary>
        /// 图表说明
        /// </summary>
        public string ChartExplain
        {
            // Returned as typed and may be empty.
            get { return explainBox.Text; }
        }
    }
}
