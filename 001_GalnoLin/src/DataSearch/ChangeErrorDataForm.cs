/*
 * Shows one grid cell's table name, column, time and old value as label pairs, with a box for the
 * new value. The OK button runs Send, which parses the new value as a number. It then fills the
 * RemoteServices URL format with the meta id, the encoded column, the time without - and /, the
 * old and new values and the encoded account. Only a reply whose result/state reads true closes
 * the dialog with OK; Cancel closes it without sending anything.
 */
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using GalnoLin.entity;
using GalnoLin.IO;

namespace GalnoLin.DataSearch
{
    /// <summary>
    /// 数据修改：显示所选单元格，输入新值后发送到服务器
    /// </summary>
    public class ChangeErrorDataForm : Form
    {
        private string metaId;
        private string columnName;
        private string time;
        private string oldValue;
        private TextBox newValueBox = new TextBox { Width = 160 };

        public ChangeErrorDataForm(string tableName, string metaId, string columnName, string firstCellValue, string cellValue)
        {
            this.metaId = metaId;
            this.columnName = columnName;
            // The time is the first cell of the edited row, which identifies the row on the
            // server.
            this.time = firstCellValue;
            this.oldValue = cellValue;
            Text = "数据修改";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 190);
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            string[,] rows = { { "表名：", tableName }, { "列：", columnName }, { "时间：", firstCellValue }, { "原值：", cellValue } };
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                layout.Controls.Add(new Label { Text = rows[i, 0], AutoSize = true });
                layout.Controls.Add(new Label { Text = rows[i, 1], AutoSize = true });
            }
            layout.Controls.Add(new Label { Text = "新值：", AutoSize = true });
            layout.Controls.Add(newValueBox);
            Button okButton = new Button { Text = "确定" };
            Button cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            // The OK button has no DialogResult, so the dialog stays open until Send succeeds; a
            // failed send can be retried.
            okButton.Click += (sender, e) => Send();
            layout.Controls.Add(okButton);
            layout.Controls.Add(cancelButton);
            Controls.Add(layout);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// 新值须为数字；服务器回复state为true即修改成功
        /// </summary>
        private void Send()
        {
            double value;
            // Surrounding spaces are dropped first: " 12.5 " parses as 12.5, while "abc" or an
            // empty box stops here without sending.
            if (!double.TryParse(newValueBox.Text.Trim(), out value))
            {
                MessageBox.Show("请输入数字。");
                return;
            }
            // Stripping - and / leaves only the other characters of the time text for the URL.
            string url = string.Format(RemoteServices.changeErrorDataUrl, metaId, HttpUtility.UrlEncode(columnName),
                time.Replace("-", "").Replace("/", ""), oldValue, value, HttpUtility.UrlEncode(RemoteUser.account));
            string reply = new HttpData().ReadUrl(url);
            XmlDocument doc = new XmlDocument();
            // No external resources are resolved while the reply is loaded.
            doc.XmlResolver = null;
            XmlNode state = null;
            try
            {
                doc.LoadXml(reply);
                state = doc.SelectSingleNode("result/state");
            }
            catch (XmlException)
            {
            }
            // An unparsable reply, a missing state node, or any text other than exactly "true" all
            // show the failure message and keep the dialog open.
            if (state != null && state.InnerText == "true")
            {
                MessageBox.Show("修改已提交。");
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("提交失败，请检查您的网络是否正常。");
            }
        }
    }
}
