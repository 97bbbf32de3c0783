/*
 * A borderless dialog with a custom title strip and close button that hosts a WebBrowser. SetUrl
 * splits a URL at '?' and POSTs the query part as a form-encoded body to the part before it. The
 * form then exposes itself to the page's script, so the page can call CloseForm and
 * ShowFormMessage. A 2-pixel border is painted on the left, right and bottom edges.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalnoLin.entity;
using System.Runtime.InteropServices;

namespace GalnoLin.DataSearch
{
    /// <summary>
    /// COM visibility is required for the form to serve as the browser's ObjectForScripting.
    /// </summary>
    [ComVisibleAttribute(true)]
    public class SendErrorMessageToServerForm : Form
    {
        private IContainer components = null;
        private Panel panel1;
        private Button closebutton;
        private Label label3;
        private Panel panel2;
        private WebBrowser webBrowser1;

        public SendErrorMessageToServerForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SendErrorMessageToServerForm));
            this.panel1 = new Panel();
            this.closebutton = new Button();
            this.label3 = new Label();
            this.panel2 = new Panel();
            this.webBrowser1 = new WebBrowser();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(122, 157, 207);
            this.panel1.Controls.Add(this.closebutton);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(510, 36);
            this.panel1.TabIndex = 6;
            // 
            // closebutton
            // 
            this.closebutton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.closebutton.FlatAppearance.BorderSize = 0;
            this.closebutton.FlatStyle = FlatStyle.Flat;
            this.closebutton.Font = new Font("宋体", 14F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.closebutton.ForeColor = Color.White;
            this.closebutton.Location = new Point(474, 7);
            this.closebutton.Name = "closebutton";
            this.closebutton.Size = new Size(30, 21);
            this.closebutton.TabIndex = 1;
            this.closebutton.Text = "×";
            this.closebutton.UseVisualStyleBackColor = true;
            this.closebutton.Click += new EventHandler(this.closebutton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("微软雅黑", 10F);
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(7, 7);
            this.label3.Name = "label3";
            this.label3.Size = new Size(37, 20);
            this.label3.TabIndex = 0;
            this.label3.Text = "报错";
            // 
            // panel2
            // 
            this.panel2.BackColor = SystemColors.Control;
            this.panel2.Controls.Add(this.webBrowser1);
            this.panel2.Location = new Point(2, 36);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(506, 374);
            this.panel2.TabIndex = 7;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Size = new Size(506, 374);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // SendErrorMessageToServerForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(510, 412);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SendErrorMessageToServerForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "报错";
            this.Paint += new PaintEventHandler(this.SendErrorMessageToServerForm_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void SendErrorMessageToServerForm_Paint(object sender, PaintEventArgs e)
        {
            Rectangle borderrectangle = e.ClipRectangle;
            // The order is left, top, right, bottom; the top width is 0 because the coloured title
            // panel already covers that edge.
            ControlPaint.DrawBorder(
                e.Graphics, borderrectangle,
                Color.FromArgb(122, 157, 207), 2, ButtonBorderStyle.Solid,
                Color.FromArgb(122, 157, 207), 0, ButtonBorderStyle.Solid,
                Color.FromArgb(122, 157, 207), 2, ButtonBorderStyle.Solid,
                Color.FromArgb(122, 157, 207), 2, ButtonBorderStyle.Solid);
        }

        public void SetUrl(string url)
        {
            string[] result_arr = url.Split(new char[] { '?' });
            // Extra '?' pieces are appended without their separator: "a?x=1?y=2" posts "x=1y=2" to
            // "a".
            if (result_arr.Count() > 2)
            {
                for (int i = 2; i < result_arr.Count(); i++)
                {
                    result_arr[1] = result_arr[1] + result_arr[i];
                }
            }

            string targetFrameName = null;
            // A URL with no '?' yields a one-element array, so this index throws
            // IndexOutOfRangeException.
            string postData = result_arr[1];
            string headers = "Content-Type: application/x-www-form-urlencoded\r\n";
            // ASCII encoding turns any non-ASCII character in the body into '?', so the query must
            // already be percent-encoded.
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            byte[] _postData = encoding.GetBytes(postData);
            webBrowser1.Navigate(result_arr[0], targetFrameName, _postData, headers);
            // From here on, the loaded page's script can reach this form's public methods.
            webBrowser1.ObjectForScripting = this;
        }

        private void closebutton_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }

        /// <summary>
        /// Public so page script can close the dialog.
        /// </summary>
        public void CloseForm() 
        {
            this.Close();
        }
        public void ShowFormMessage(string msg) {
            MessageBox.Show(msg, "提示信息");
        }
    }
}
