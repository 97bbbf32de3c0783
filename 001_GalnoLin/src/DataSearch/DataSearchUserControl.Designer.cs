using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace GalnoLin.DataSearch
{
    public class DataSearchUserControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSearchUserControl));
            PresentationControls.CheckBoxProperties checkBoxProperties1 = new PresentationControls.CheckBoxProperties();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label_GroupStatisticsDataName = new System.Windows.Forms.Label();
            this.tableNameLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dataSourcetextBox7 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.timetypetextBox5 = new System.Windows.Forms.TextBox();
            this.explaintextBox1 = new System.Windows.Forms.TextBox();
            this.updateTimetextBox4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.moreDataButton = new System.Windows.Forms.Button();
            this.exportDataButton = new System.Windows.Forms.Button();
            this.generateGridsButton = new System.Windows.Forms.Button();
            this.addCollectionButton = new System.Windows.Forms.Button();
            this.collectImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel5 = new System.Windows.Forms.Panel();
            this.button_option = new System.Windows.Forms.Button();
            this.contextMenuStrip_statisticaldata = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.reloadButton = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.contextMenuStrip_NorronorDataGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.share = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.sharepictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxComboBox1 = new PresentationControls.CheckBoxComboBox();
            this.norronorDataGrid1 = new NorronorDataGrid();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            this.contextMenuStrip_NorronorDataGrid.SuspendLayout();
            this.share.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sharepictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.norronorDataGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.dataSourcetextBox7);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.timetypetextBox5);
            this.panel3.Controls.Add(this.explaintextBox1);
            this.panel3.Controls.Add(this.updateTimetextBox4);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Location = new System.Drawing.Point(10, 10);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(790, 83);
            this.panel3.TabIndex = 28;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BackgroundImage = global::GalnoLin.Properties.Resources.小标题背景;
            this.panel2.Controls.Add(this.label_GroupStatisticsDataName);
            this.panel2.Controls.Add(this.tableNameLabel);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Location = new System.Drawing.Point(2, 2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(786, 35);
            this.panel2.TabIndex = 30;
            // 
            // label_GroupStatisticsDataName
            // 
            this.label_GroupStatisticsDataName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label_GroupStatisticsDataName.AutoSize = true;
            this.label_GroupStatisticsDataName.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.label_GroupStatisticsDataName.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_GroupStatisticsDataName.ForeColor = System.Drawing.Color.Red;
            this.label_GroupStatisticsDataName.Location = new System.Drawing.Point(60, 7);
            this.label_GroupStatisticsDataName.Name = "label_GroupStatisticsDataName";
            this.label_GroupStatisticsDataName.Size = new System.Drawing.Size(0, 21);
            this.label_GroupStatisticsDataName.TabIndex = 27;
            // 
            // tableNameLabel
            // 
            this.tableNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableNameLabel.AutoSize = true;
            this.tableNameLabel.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.tableNameLabel.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tableNameLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(166)))), ((int)(((byte)(211)))));
            this.tableNameLabel.Location = new System.Drawing.Point(19, 8);
            this.tableNameLabel.Name = "tableNameLabel";
            this.tableNameLabel.Size = new System.Drawing.Size(0, 21);
            this.tableNameLabel.TabIndex = 20;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(121)))), ((int)(((byte)(158)))), ((int)(((byte)(206)))));
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("宋体", 11F);
            this.label3.Location = new System.Drawing.Point(8, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(5, 15);
            this.label3.TabIndex = 26;
            // 
            // dataSourcetextBox7
            // 
            this.dataSourcetextBox7.BackColor = System.Drawing.Color.White;
            this.dataSourcetextBox7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataSourcetextBox7.Location = new System.Drawing.Point(75, 42);
            this.dataSourcetextBox7.Name = "dataSourcetextBox7";
            this.dataSourcetextBox7.ReadOnly = true;
            this.dataSourcetextBox7.Size = new System.Drawing.Size(199, 14);
            this.dataSourcetextBox7.TabIndex = 24;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 9F);
            this.label7.Location = new System.Drawing.Point(10, 42);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "数据来源：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("宋体", 9F);
            this.label5.Location = new System.Drawing.Point(365, 42);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "周    期：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("宋体", 9F);
            this.label8.Location = new System.Drawing.Point(365, 63);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 12;
            this.label8.Text = "说    明：";
            // 
            // timetypetextBox5
            // 
            this.timetypetextBox5.BackColor = System.Drawing.Color.White;
            this.timetypetextBox5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.timetypetextBox5.Location = new System.Drawing.Point(430, 42);
            this.timetypetextBox5.Name = "timetypetextBox5";
            this.timetypetextBox5.ReadOnly = true;
            this.timetypetextBox5.Size = new System.Drawing.Size(117, 14);
            this.timetypetextBox5.TabIndex = 22;
            // 
            // explaintextBox1
            // 
            this.explaintextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.explaintextBox1.BackColor = System.Drawing.Color.White;
            this.explaintextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.explaintextBox1.Location = new System.Drawing.Point(430, 63);
            this.explaintextBox1.MaxLength = 600;
            this.explaintextBox1.Multiline = true;
            this.explaintextBox1.Name = "explaintextBox1";
            this.explaintextBox1.ReadOnly = true;
            this.explaintextBox1.Size = new System.Drawing.Size(355, 14);
            this.explaintextBox1.TabIndex = 19;
            // 
            // updateTimetextBox4
            // 
            this.updateTimetextBox4.BackColor = System.Drawing.Color.White;
            this.updateTimetextBox4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.updateTimetextBox4.Location = new System.Drawing.Point(75, 63);
            this.updateTimetextBox4.Name = "updateTimetextBox4";
            this.updateTimetextBox4.ReadOnly = true;
            this.updateTimetextBox4.Size = new System.Drawing.Size(117, 14);
            this.updateTimetextBox4.TabIndex = 21;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 9F);
            this.label4.Location = new System.Drawing.Point(10, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 12;
            this.label4.Text = "更新时间：";
            // 
            // panel4
            // 
            this.panel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel4.Controls.Add(this.panel6);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.norronorDataGrid1);
            this.panel4.Controls.Add(this.share);
            this.panel4.Location = new System.Drawing.Point(10, 100);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(790, 400);
            this.panel4.TabIndex = 1;
            this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.BackgroundImage = global::GalnoLin.Properties.Resources.表格上方标题背景;
            this.panel6.Controls.Add(this.moreDataButton);
            this.panel6.Controls.Add(this.exportDataButton);
            this.panel6.Controls.Add(this.generateGridsButton);
            this.panel6.Controls.Add(this.addCollectionButton);
            this.panel6.Location = new System.Drawing.Point(670, 2);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(117, 35);
            this.panel6.TabIndex = 30;
            // 
            // moreDataButton
            // 
            this.moreDataButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.moreDataButton.BackColor = System.Drawing.Color.Transparent;
            this.moreDataButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.moreDataButton.FlatAppearance.BorderSize = 0;
            this.moreDataButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(215)))), ((int)(((byte)(236)))));
            this.moreDataButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(224)))), ((int)(((byte)(244)))));
            this.moreDataButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.moreDataButton.Font = new System.Drawing.Font("宋体", 9F);
            this.moreDataButton.Image = ((System.Drawing.Image)(resources.GetObject("moreDataButton.Image")));
            this.moreDataButton.Location = new System.Drawing.Point(90, 8);
            this.moreDataButton.Name = "moreDataButton";
            this.moreDataButton.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.moreDataButton.Size = new System.Drawing.Size(20, 20);
            this.moreDataButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.moreDataButton, "分享");
            this.moreDataButton.UseVisualStyleBackColor = false;
            this.moreDataButton.Click += new System.EventHandler(this.shareButton_Click);
            this.moreDataButton.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.moreDataButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // exportDataButton
            // 
            this.exportDataButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.exportDataButton.BackColor = System.Drawing.Color.Transparent;
            this.exportDataButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.exportDataButton.FlatAppearance.BorderSize = 0;
            this.exportDataButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(215)))), ((int)(((byte)(236)))));
            this.exportDataButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(224)))), ((int)(((byte)(244)))));
            this.exportDataButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.exportDataButton.Font = new System.Drawing.Font("宋体", 9F);
            this.exportDataButton.Image = ((System.Drawing.Image)(resources.GetObject("exportDataButton.Image")));
            this.exportDataButton.Location = new System.Drawing.Point(64, 8);
            this.exportDataButton.Name = "exportDataButton";
            this.exportDataButton.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.exportDataButton.Size = new System.Drawing.Size(20, 20);
            this.exportDataButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.exportDataButton, "导出数据");
            this.exportDataButton.UseVisualStyleBackColor = false;
            this.exportDataButton.Click += new System.EventHandler(this.exportDataButton_Click);
            this.exportDataButton.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.exportDataButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // generateGridsButton
            // 
            this.generateGridsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.generateGridsButton.BackColor = System.Drawing.Color.Transparent;
            this.generateGridsButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.generateGridsButton.FlatAppearance.BorderSize = 0;
            this.generateGridsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(215)))), ((int)(((byte)(236)))));
            this.generateGridsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(224)))), ((int)(((byte)(244)))));
            this.generateGridsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.generateGridsButton.Font = new System.Drawing.Font("宋体", 9F);
            this.generateGridsButton.Image = ((System.Drawing.Image)(resources.GetObject("generateGridsButton.Image")));
            this.generateGridsButton.Location = new System.Drawing.Point(38, 8);
            this.generateGridsButton.Name = "generateGridsButton";
            this.generateGridsButton.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.generateGridsButton.Size = new System.Drawing.Size(20, 20);
            this.generateGridsButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.generateGridsButton, "生成图表");
            this.generateGridsButton.UseVisualStyleBackColor = false;
            this.generateGridsButton.Click += new System.EventHandler(this.generateGridsButton_Click);
            this.generateGridsButton.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.generateGridsButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // addCollectionButton
            // 
            this.addCollectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.addCollectionButton.BackColor = System.Drawing.Color.Transparent;
            this.addCollectionButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.addCollectionButton.FlatAppearance.BorderSize = 0;
            this.addCollectionButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(215)))), ((int)(((byte)(236)))));
            this.addCollectionButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(224)))), ((int)(((byte)(244)))));
            this.addCollectionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addCollectionButton.Font = new System.Drawing.Font("宋体", 9F);
            this.addCollectionButton.ImageIndex = 0;
            this.addCollectionButton.ImageList = this.collectImageList1;
            this.addCollectionButton.Location = new System.Drawing.Point(12, 8);
            this.addCollectionButton.Name = "addCollectionButton";
            this.addCollectionButton.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.addCollectionButton.Size = new System.Drawing.Size(20, 20);
            this.addCollectionButton.TabIndex = 8;
            this.addCollectionButton.UseVisualStyleBackColor = false;
            this.addCollectionButton.Click += new System.EventHandler(this.OnSaveButton);
            this.addCollectionButton.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.addCollectionButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // collectImageList1
            // 
            this.collectImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("collectImageList1.ImageStream")));
            this.collectImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.collectImageList1.Images.SetKeyName(0, "收藏默认.png");
            this.collectImageList1.Images.SetKeyName(1, "已关注.png");
            // 
            // panel5
            // 
            this.panel5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel5.BackgroundImage = global::GalnoLin.Properties.Resources.表格上方标题背景;
            this.panel5.Controls.Add(this.button_option);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Controls.Add(this.dateTimePicker1);
            this.panel5.Controls.Add(this.label2);
            this.panel5.Controls.Add(this.dateTimePicker2);
            this.panel5.Controls.Add(this.reloadButton);
            this.panel5.Controls.Add(this.label9);
            this.panel5.Controls.Add(this.checkBoxComboBox1);
            this.panel5.Location = new System.Drawing.Point(2, 2);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(786, 35);
            this.panel5.TabIndex = 29;
            // 
            // button_option
            // 
            this.button_option.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(157)))), ((int)(((byte)(206)))));
            this.button_option.ContextMenuStrip = this.contextMenuStrip_statisticaldata;
            this.button_option.FlatAppearance.BorderSize = 0;
            this.button_option.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_option.Font = new System.Drawing.Font("宋体", 9F);
            this.button_option.ForeColor = System.Drawing.Color.White;
            this.button_option.Image = global::GalnoLin.Properties.Resources.下拉箭头_白;
            this.button_option.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_option.Location = new System.Drawing.Point(476, 6);
            this.button_option.Margin = new System.Windows.Forms.Padding(0);
            this.button_option.Name = "button_option";
            this.button_option.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.button_option.Size = new System.Drawing.Size(60, 25);
            this.button_option.TabIndex = 26;
            this.button_option.Text = "计算";
            this.button_option.UseVisualStyleBackColor = false;
            this.button_option.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_option_MouseDown);
            // 
            // contextMenuStrip_statisticaldata
            // 
            this.contextMenuStrip_statisticaldata.Name = "contextMenuStrip1";
            this.contextMenuStrip_statisticaldata.Size = new System.Drawing.Size(61, 4);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 9F);
            this.label1.Location = new System.Drawing.Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "起:";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy-MM-dd";
            this.dateTimePicker1.Font = new System.Drawing.Font("宋体", 9F);
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(28, 8);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(80, 21);
            this.dateTimePicker1.TabIndex = 3;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 9F);
            this.label2.Location = new System.Drawing.Point(109, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(23, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "至:";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "yyyy-MM-dd";
            this.dateTimePicker2.Font = new System.Drawing.Font("宋体", 9F);
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(133, 8);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(80, 21);
            this.dateTimePicker2.TabIndex = 4;
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // reloadButton
            // 
            this.reloadButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(157)))), ((int)(((byte)(206)))));
            this.reloadButton.FlatAppearance.BorderSize = 0;
            this.reloadButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.reloadButton.Font = new System.Drawing.Font("宋体", 9F);
            this.reloadButton.ForeColor = System.Drawing.Color.White;
            this.reloadButton.Location = new System.Drawing.Point(554, 6);
            this.reloadButton.Margin = new System.Windows.Forms.Padding(0);
            this.reloadButton.Name = "reloadButton";
            this.reloadButton.Size = new System.Drawing.Size(60, 25);
            this.reloadButton.TabIndex = 17;
            this.reloadButton.Text = "重置";
            this.reloadButton.UseVisualStyleBackColor = false;
            this.reloadButton.Click += new System.EventHandler(this.reloadButton_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("宋体", 9F);
            this.label9.Location = new System.Drawing.Point(215, 12);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 12;
            this.label9.Text = "显示列：";
            // 
            // contextMenuStrip_NorronorDataGrid
            // 
            this.contextMenuStrip_NorronorDataGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.contextMenuStrip_NorronorDataGrid.Name = "contextMenuStrip_NorronorDataGrid";
            this.contextMenuStrip_NorronorDataGrid.Size = new System.Drawing.Size(125, 70);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem1.Text = "生成图表";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.generateGridsButton_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem2.Text = "数据报错";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.SendErrorMessageToServer);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(124, 22);
            this.toolStripMenuItem3.Text = "数据修改";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // share
            // 
            this.share.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.share.BackColor = System.Drawing.Color.White;
            this.share.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.share.Controls.Add(this.label10);
            this.share.Controls.Add(this.textBox2);
            this.share.Controls.Add(this.textBox1);
            this.share.Controls.Add(this.sharepictureBox1);
            this.share.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.share.Font = new System.Drawing.Font("宋体", 9F);
            this.share.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.share.Location = new System.Drawing.Point(624, 41);
            this.share.Margin = new System.Windows.Forms.Padding(0);
            this.share.Name = "share";
            this.share.Padding = new System.Windows.Forms.Padding(0);
            this.share.Size = new System.Drawing.Size(166, 194);
            this.share.TabIndex = 28;
            this.share.TabStop = false;
            this.share.Visible = false;
            this.share.Leave += new System.EventHandler(this.share_Leave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(142, 1);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(25, 16);
            this.label10.TabIndex = 2;
            this.label10.Text = "×";
            this.label10.Click += new System.EventHandler(this.label10_Click);
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("宋体", 9F);
            this.textBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBox2.Location = new System.Drawing.Point(11, 171);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(138, 14);
            this.textBox2.TabIndex = 1;
            this.textBox2.Text = "扫描二维码并分享";
            this.textBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("宋体", 9F);
            this.textBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBox1.Location = new System.Drawing.Point(11, 155);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(138, 14);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "请使用手机微信";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // sharepictureBox1
            // 
            this.sharepictureBox1.Location = new System.Drawing.Point(18, 20);
            this.sharepictureBox1.Name = "sharepictureBox1";
            this.sharepictureBox1.Size = new System.Drawing.Size(128, 128);
            this.sharepictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.sharepictureBox1.TabIndex = 0;
            this.sharepictureBox1.TabStop = false;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 30000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // checkBoxComboBox1
            // 
            checkBoxProperties1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxComboBox1.CheckBoxProperties = checkBoxProperties1;
            this.checkBoxComboBox1.DisplayMemberSingleItem = "";
            this.checkBoxComboBox1.Font = new System.Drawing.Font("宋体", 9F);
            this.checkBoxComboBox1.FormattingEnabled = true;
            this.checkBoxComboBox1.Location = new System.Drawing.Point(268, 8);
            this.checkBoxComboBox1.MaximumSize = new System.Drawing.Size(450, 0);
            this.checkBoxComboBox1.Name = "checkBoxComboBox1";
            this.checkBoxComboBox1.Size = new System.Drawing.Size(200, 20);
            this.checkBoxComboBox1.TabIndex = 25;
            this.checkBoxComboBox1.CheckBoxCheckedChanged += new System.EventHandler(this.OnCheckComboBoxSetCheck);
            // 
            // norronorDataGrid1
            // 
            this.norronorDataGrid1.AllowUserToAddRows = false;
            this.norronorDataGrid1.AllowUserToDeleteRows = false;
            this.norronorDataGrid1.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(253)))), ((int)(((byte)(253)))));
            dataGridViewCellStyle1.NullValue = "-";
            this.norronorDataGrid1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.norronorDataGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.norronorDataGrid1.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.norronorDataGrid1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Padding = new System.Windows.Forms.Padding(5, 1, 5, 1);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.norronorDataGrid1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.norronorDataGrid1.ColumnHeadersHeight = 30;
            this.norronorDataGrid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.norronorDataGrid1.ContextMenuStrip = this.contextMenuStrip_NorronorDataGrid;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = "-";
            dataGridViewCellStyle3.Padding = new System.Windows.Forms.Padding(5, 1, 5, 1);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(157)))), ((int)(((byte)(207)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.norronorDataGrid1.DefaultCellStyle = dataGridViewCellStyle3;
            this.norronorDataGrid1.EnableHeadersVisualStyles = false;
            this.norronorDataGrid1.ErrorText = "";
            this.norronorDataGrid1.GridColor = System.Drawing.Color.LightGray;
            this.norronorDataGrid1.Location = new System.Drawing.Point(1, 36);
            this.norronorDataGrid1.MinimumSize = new System.Drawing.Size(50, 0);
            this.norronorDataGrid1.Name = "norronorDataGrid1";
            this.norronorDataGrid1.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = "9999";
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.norronorDataGrid1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.norronorDataGrid1.RowHeadersVisible = false;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.NullValue = "-";
            dataGridViewCellStyle5.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.norronorDataGrid1.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.norronorDataGrid1.RowTemplate.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.norronorDataGrid1.RowTemplate.Height = 30;
            this.norronorDataGrid1.ShowCellToolTips = false;
            this.norronorDataGrid1.ShowEditingIcon = false;
            this.norronorDataGrid1.Size = new System.Drawing.Size(787, 362);
            this.norronorDataGrid1.TabIndex = 9;
            this.norronorDataGrid1.TipText = null;
            this.norronorDataGrid1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.norronorDataGrid1_CellFormatting);
            this.norronorDataGrid1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.norronorDataGrid1_CellMouseDown);
            this.norronorDataGrid1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.norronorDataGrid1_ColumnHeaderMouseClick);
            this.norronorDataGrid1.CurrentCellChanged += new System.EventHandler(this.norronorDataGrid1_CurrentCellChanged);
            this.norronorDataGrid1.Paint += new System.Windows.Forms.PaintEventHandler(this.norronorDataGrid1_Paint);
            // 
            // DataSearchUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DataSearchUserControl";
            this.Size = new System.Drawing.Size(810, 500);
            this.Load += new System.EventHandler(this.DataSearchUserControl_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.contextMenuStrip_NorronorDataGrid.ResumeLayout(false);
            this.share.ResumeLayout(false);
            this.share.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sharepictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.norronorDataGrid1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label_GroupStatisticsDataName;
        private System.Windows.Forms.Label tableNameLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox dataSourcetextBox7;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox timetypetextBox5;
        private System.Windows.Forms.TextBox explaintextBox1;
        private System.Windows.Forms.TextBox updateTimetextBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button moreDataButton;
        private System.Windows.Forms.Button exportDataButton;
        private System.Windows.Forms.Button generateGridsButton;
        private System.Windows.Forms.Button addCollectionButton;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button button_option;
        private System.Windows.Forms.Label label1;
        protected System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label2;
        protected System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Button reloadButton;
        private System.Windows.Forms.Label label9;
        private PresentationControls.CheckBoxComboBox checkBoxComboBox1;
        private NorronorDataGrid norronorDataGrid1;
        private System.Windows.Forms.GroupBox share;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.PictureBox sharepictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList collectImageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_NorronorDataGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_statisticaldata;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;

        public void RefreshData() {
            if (bSelectedNodePermissionJust) {
                if (dataTable == null || dataTable.Rows.Count == 0) {
                    if (!isLoading) {
                        LoadTableData();
                    }
                }
            }
        }
        /// <summary>
        /// 设置完全显示列对话框
        /// </summary>
        /// <param name="dt"></param>
        private void SetCheckCombobox(System.Data.DataTable dt)
        {
            if (dt != null)
            {
                checkBoxComboBox1.Items.Clear();
                checkBoxComboBox1.CheckBoxItems.Clear();
                checkBoxComboBox1.Text = string.Empty;
                string[] dataExceptFirstCol = { "时间" };
                string[] columnNames = GalnoLin.Data.NorronorTableData.GetDataTableColumns(dt, dataExceptFirstCol);
                if (columnNames != null)
                {
                    checkBoxComboBox1.Items.Add("全部");
                    checkBoxComboBox1.Items.AddRange(columnNames);
                    int isNoCheckNumber = 0;
                    foreach (string colName in columnNames)
                    {
                        PresentationControls.CheckBoxComboBoxItem tempVar = new PresentationControls.CheckBoxComboBoxItem(checkBoxComboBox1, colName);
                        PresentationControls.CheckBoxComboBoxItem cbItem = tempVar;
                        cbItem.Checked = norronorDataGrid1.Columns[colName].Visible;
                        if (!cbItem.Checked)
                        {
                            ++isNoCheckNumber;
                        }
                        checkBoxComboBox1.CheckBoxItems.Add(cbItem);
                    }

                    if (isNoCheckNumber == 0)
                    {
                        PresentationControls.CheckBoxComboBoxItem tempVar2 = new PresentationControls.CheckBoxComboBoxItem(checkBoxComboBox1, "全部");
                        PresentationControls.CheckBoxComboBoxItem cbIAll = tempVar2;
                        cbIAll.Checked = true;
                        checkBoxComboBox1.CheckBoxItems.Add(cbIAll);
                    }

                    bool bFirst = true;
                    foreach (PresentationControls.CheckBoxComboBoxItem cbItem in checkBoxComboBox1.CheckBoxItems)
                    {
                        if (cbItem.Checked)
                        {
                            if (!bFirst)
                            {
                                checkBoxComboBox1.Text += ", ";
                            }
                            checkBoxComboBox1.Text += cbItem.Text;
                            bFirst = false;
                        }
                    }
                }
            }
        }
        private void OnCheckComboBoxSetCheck(Object sender, EventArgs e)
        {
            PresentationControls.CheckBoxComboBoxItem cbItem = (PresentationControls.CheckBoxComboBoxItem)sender;

            if (cbItem.Text == "全部" )
            {
                if (cbItem.CheckState.Equals(CheckState.Checked))
                {
                    foreach (PresentationControls.CheckBoxComboBoxItem item in checkBoxComboBox1.CheckBoxItems)
                    {
                        item.Checked = true;
                    }
                }
                else
                {
                    foreach (PresentationControls.CheckBoxComboBoxItem item in checkBoxComboBox1.CheckBoxItems)
                    {
                        item.Checked = false;
                    }
                }
            }
          
            foreach (PresentationControls.CheckBoxComboBoxItem item in checkBoxComboBox1.CheckBoxItems)
            {
                if (item.Text != "全部")
                {
                    norronorDataGrid1.Columns[item.Text].Visible = item.Checked;
                }
            }
        }


        /// <summary>
        /// 导出数据列表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exportDataButton_Click(object sender, EventArgs e)
        {
            if (!bSelectedNodePermissionJust)
            {
                MessageBox.Show("对不起！您没有查看该表的权限。\n如需帮助，请联系右上角的客服人员。 ");
                return;
            }
            if (norronorDataGrid1.Rows.Count > 0)
            {
                if (GalnoLin.entity.RemoteUser.exportpermission == 0)
                {
                    MessageBox.Show("您好，您没有导出数据的权限。\n如需帮助，请联系右上角的客服人员。");
                }
                else
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.InitialDirectory = GalnoLin.entity.UserSettings.execl_defaulepath;
                    dlg.DefaultExt = "xls";
                    dlg.Filter = "Excel文件|*.xls|Excel文件|*.xlsx";
                    string filename = selectedNode.Parent.Text + "-" + selectedNode.Text + GroupStatisticsDataName;
                    dlg.FileName = filename;
                    dlg.RestoreDirectory = true;
                    dlg.Title = "导出数据";
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(dlg.FileName))
                        {
                            System.Data.DataTable dataColumnsVisibleTrue = (System.Data.DataTable)norronorDataGrid1.DataSource;
                            System.Data.DataView dv = dataColumnsVisibleTrue.DefaultView;
                            dv.Sort = norronorDataGrid1.SortedColumn.Name + " " + norronorDataGridViewSortOrder;
                            System.Data.DataTable exceltable = dv.ToTable();
                            foreach (System.Data.DataColumn item in dataColumnsVisibleTrue.Columns)
                            {
                                if (!norronorDataGrid1.Columns[item.ColumnName].Visible)
                                {
                                    exceltable.Columns.Remove(item.ColumnName);
                                }
                            }
                            for (int i = 0; i < exceltable.Rows.Count; i++)
                            {
                                exceltable.Rows[i][0] = norronorDataGrid1.Rows[i].Cells[0].FormattedValue.ToString();
                            }
                            List<string> excelinfo = new List<string> { "表名：" + tableNameLabel.Text + GroupStatisticsDataName, label7.Text + dataSourcetextBox7.Text, label5.Text + timetypetextBox5.Text, label4.Text + updateTimetextBox4.Text, label8.Text + explaintextBox1.Text };
                            bool issucees = DataSearch_Form.SaveDataTableToExcel(exceltable, dlg.FileName, System.IO.Path.GetFileName(dlg.FileName), excelinfo);
                            if (issucees)
                            {
                                MessageBox.Show("数据导出成功", "成功");
                                if (dlg.FileName.Contains(GalnoLin.entity.UserSettings.execl_defaulepath) && GalnoLin.entity.UserSettings.excel_confirmupdate == "Yes" && !hasGroupStatisticsData && !hasYearOnYearData)
                                {
                                    exceltable.Namespace = selectedNode.FullPath.Replace("\\", "-");
                                    SaveExcelDataToXml(exceltable, System.IO.Path.GetFileName(dlg.FileName));
                                }
                                SendExcelDataToService(rti.TableInfo.ID.ToString());
                            }
                        }
                    }

                }
            }
        }

        private void SaveExcelDataToXml(System.Data.DataTable exceltable, string filename)
        {
            string path = System.Windows.Forms.Application.ExecutablePath;
            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "Data", "MyExcelData.xml");
            System.Xml.Linq.XDocument doc = new System.Xml.Linq.XDocument();
            try
            {
                if (System.IO.File.Exists(path))
                {
                    doc = System.Xml.Linq.XDocument.Load(path);
                    System.Xml.Linq.XElement Configure = doc.Element("Configure");
                    System.Xml.Linq.XElement exceldata = null;
                    if ((exceldata = Configure.Elements("ExcelData").Where(p => p.Attribute("FileName").Value == filename).FirstOrDefault()) != null)
                    {
                        exceldata.RemoveAll();
                        exceldata.Add(new System.Xml.Linq.XAttribute("FileName", filename));
                    }
                    else
                    {
                        Configure.Add(new System.Xml.Linq.XElement("ExcelData", new System.Xml.Linq.XAttribute("FileName", filename)));
                        exceldata = Configure.Elements("ExcelData").Where(p => p.Attribute("FileName").Value == filename).First();
                    }
                    long id = rti.TableInfo.ID;

                    string t1;
                    string t2;
                    GalnoLin.IO.RemoteTable.Address rt = GalnoLin.IO.RemoteTable.GetFromID(id);
                    exceldata.Add(new System.Xml.Linq.XAttribute("ID", id.ToString()), new System.Xml.Linq.XAttribute("BeginTime", t1 = dateTimePicker1.Value.ToString("yyyyMMdd")), new System.Xml.Linq.XAttribute("EndTime", t2 = System.DateTime.Now.ToString("yyyyMMdd")), new System.Xml.Linq.XAttribute("tableversion", rt.version), new System.Xml.Linq.XAttribute("DataTree", exceltable.Namespace));
                    exceldata.Add(new System.Xml.Linq.XAttribute("SortColumnName", norronorDataGrid1.SortedColumn.Name), new System.Xml.Linq.XAttribute("SortOrder", norronorDataGridViewSortOrder), new System.Xml.Linq.XAttribute("SelfEmptyDataFormat", GalnoLin.entity.UserSettings.ExcelEmptyDataCollection[GalnoLin.entity.UserSettings.ExcelEmptyDataFormat]));
                    foreach (System.Data.DataColumn item in exceltable.Columns)
                    {
                        exceldata.Add(new System.Xml.Linq.XElement("Header", item.ColumnName));
                    }

                    while (DataSearch_Form.IsFileInUse(path))
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                    doc.Save(path);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("保存出错,错误原因：" + ex.Message);
            }
        }

        /// <summary>
        /// 将当前数据表加入收藏或取消收藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSaveButton(object sender, EventArgs e)
        {
            if (!bSelectedNodePermissionJust)
            {
                MessageBox.Show("对不起！您没有查看该表的权限。\n如需帮助，请联系右上角的客服人员。 ");
                return;
            }

            long id = rti.TableInfo.ID;
            if (addCollectionButton.ImageIndex == 1) {
                {
                    List<TreeNode> treeNodes = GalnoLin.Program.GalnoLinlicationContext.GetInstance().TREEVIEW.SearchNodes(node => {
                        if (node.Tag != null && !typeof(long).Equals(node.Tag.GetType())) {
                            return ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).meta_id.Equals(id);
                        }
                        return false;
                    });
                    if (onDisCollectNode != null) {
                        onDisCollectNode(this, new DataSearchUserControl.CollectTreeEventArgs {
                            CollectedTree = selectedNode
                        });
                        IsCollectedTreeNode = false;
                    }
                    
                }
            } else {
                List<TreeNode> treeNodes = GalnoLin.Program.GalnoLinlicationContext.GetInstance().TREEVIEW.SearchNodes(node => {
                    if (node.Tag != null && !typeof(long).Equals(node.Tag.GetType())) {
                        return ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).meta_id.Equals(id);
                    }
                    return false;
                });

                if (onCollectNode != null) {
                    onCollectNode(this, new DataSearchUserControl.CollectTreeEventArgs {
                        CollectedTree = treeNodes[0]
                    });
                    IsCollectedTreeNode = true;
                }
            }
        }


        private void dateTimePicker_ValueChanged(Object sender, EventArgs e)
        {
            if (just)
            {
                if (!bSelectedNodePermissionJust)
                {
                    MessageBox.Show("对不起！您没有查看该表的权限。\n如需帮助，请联系右上角的客服人员。 ");
                    return;
                }

                if (bSelectedNodePermissionJust && dataTable.Rows.Count > 0 && !hasYearOnYearData)
                {
                    System.Data.DataTable dataTableFilter = new System.Data.DataTable();
                    if (hasGroupStatisticsData)
                    {
                        dataTableFilter = GalnoLin.Data.NorronorTableData.GetDataTableFromDateTime(dateTimePicker1.Value.Date, dateTimePicker2.Value.Date, dataTable_GroupStatistics, dataTable_GroupStatistics.Columns[0].ColumnName + " Desc");
                    }
                    else
                    {
                        dataTableFilter = GalnoLin.Data.NorronorTableData.GetDataTableFromDateTime(dateTimePicker1.Value.Date, dateTimePicker2.Value.Date, dataTable, dataTable.Columns[0].ColumnName + " Desc");
                        SetGroupStatistics();
                    }

                    norronorDataGrid1.SetData(dataTableFilter);
                    SetCheckCombobox(dataTableFilter);
                }
            }
        }

        private void norronorDataGrid1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 0 && bFormatFlag)
            {
                if (!hasYearOnYearData)
                {
                    int isValue = Convert.ToInt32(e.Value);
                    switch (isValue.ToString().Length)
                    {
                        case 4:
                            e.Value = e.Value.ToString() + "年";
                            break;

                        case 6:
                            if (isValue < 9999)
                            {
                                e.Value = isValue + "年";
                            }
                            else
                            {
                                e.Value = isValue / 100 + "年" + isValue % 100 + "月";
                            }

                            break;

                        case 8:
                        case 3:
                            e.Value = isValue / 10000 + "年" + (isValue % 10000) / 100 + "月" + isValue % 100 + "日";
                            break;
                    }
                }
                else
                {
                    int isValue = 0;
                    if (rti.TableInfo.TimeType == 2 || rti.TableInfo.TimeType ==5)
                    {
                        isValue = Convert.ToInt32(e.Value.ToString().Substring(e.Value.ToString().Length - 4));
                        e.Value = isValue / 100 + "月";
                    }
                    else
                    {
                        isValue = Convert.ToInt32(e.Value.ToString().Substring(e.Value.ToString().Length - 4));
                        e.Value = isValue / 100 + "月" + isValue % 100 + "日";
                    }
                }
            }
            else
            {
                if (e.Value.Equals(float.NaN))
                {
                    e.Value = "-";
                }
            }
        }

        private void norronorDataGrid1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            //生成图表
            if (e.Button == MouseButtons.Right)
            {
                DataGridViewSelectedCellCollection selectedCells = norronorDataGrid1.SelectedCells();
                if (selectedCells.Count < 2)
                {
                    contextMenuStrip_NorronorDataGrid.Items[0].Enabled = false;
                }
                else
                {
                    contextMenuStrip_NorronorDataGrid.Items[0].Enabled = true;
                }
                if (GalnoLin.entity.RemoteUser.CanChangeErrorData == "0")//如果用户没有权限修改错误数据，则contextMenuStrip_NorronorDataGird中就不显示‘数据修改’选项
                {
                    contextMenuStrip_NorronorDataGrid.Items[2].Visible = false;
                }
                else
                {
                    contextMenuStrip_NorronorDataGrid.Items[2].Visible = true;
                    if (selectedCells.Count == 1)
                    {
                        contextMenuStrip_NorronorDataGrid.Items[2].Enabled = true;
                    }
                    else
                    {
                        contextMenuStrip_NorronorDataGrid.Items[2].Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// 制图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void generateGridsButton_Click(object sender, EventArgs e)
        {
            if (!bSelectedNodePermissionJust)
            {
                MessageBox.Show("对不起！您没有查看该表的权限。\n如需帮助，请联系右上角的客服人员。 ");
                return;
            }
            if (norronorDataGrid1.SortedColumn != null && norronorDataGrid1.SortedColumn.Index > 0)
            {
                MessageBox.Show("当前处于列排序状态，无法对所选区域制图！");
                return;
            }
            else
            {
                if (selectedNode != null && selectedNode.Parent != null)
                {
                    DataGridViewSelectedCellCollection selectedCells = norronorDataGrid1.SelectedCells();
                    if (selectedCells.Count > 1)
                    {
                        int column_Min = selectedCells[0].ColumnIndex;
                        int column_Max = selectedCells[0].ColumnIndex;
                        int row_Min = selectedCells[0].RowIndex;
                        int row_Max = selectedCells[selectedCells.Count - 1].RowIndex;
                        foreach (DataGridViewCell i in selectedCells)
                        {
                            if (i.RowIndex < row_Min)
                            {
                                row_Min = i.RowIndex;
                            }
                            if (i.ColumnIndex < column_Min)
                            {
                                column_Min = i.ColumnIndex;
                            }
                            if (i.RowIndex > row_Max)
                            {
                                row_Max = i.RowIndex;
                            }
                            if (i.ColumnIndex > column_Max)
                            {
                                column_Max = i.ColumnIndex;
                            }
                        }
                        if (Math.Abs(row_Min - row_Max) >= 1)//这里的制图其实有两种效果，如果选择的是连续的‘一'列，则制成趋势图 
                        {
                            GenerateGridOnNormal(selectedCells, row_Min, column_Min, row_Max, column_Max);
                        }
                        else
                        {
                            GenerateGridOnPie(selectedCells, row_Min, column_Min, row_Max, column_Max);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 为饼图提供制图数据
        /// </summary>
        /// <param name="cells"></param>
        /// <param name="row_Min"></param>
        /// <param name="column_Min"></param>
        /// <param name="row_Max"></param>
        /// <param name="column_Max"></param>
        protected void GenerateGridOnPie(DataGridViewSelectedCellCollection cells, int row_Min, int column_Min, int row_Max, int column_Max)
        {
            System.Data.DataTable pieChart = new System.Data.DataTable();
            string[] pathTree = selectedNode.FullPath.Split(new char[] { '\\' });
            pieChart.TableName = norronorDataGrid1.Rows[row_Max].Cells[0].FormattedValue.ToString() + pathTree[pathTree.Length - 2] + "-" + pathTree[pathTree.Length - 1];
            System.Data.DataRow newRow = null;
            if (!pieChart.Columns.Contains("时间"))
            {
                pieChart.Columns.Add("时间", typeof(string));
            }
            List<int> lists = (from d in cells.Cast<DataGridViewCell>() select d.ColumnIndex).Distinct().ToList();
            for (int n = row_Min; n <= row_Max; n++)
            {
                newRow = pieChart.NewRow();
                newRow[0] = norronorDataGrid1.Rows[row_Max].Cells[0].FormattedValue.ToString();
                foreach (int c in lists)
                {
                    if (!norronorDataGrid1.Rows[n].Cells[c].Value.Equals(DBNull.Value) && !norronorDataGrid1.Rows[n].Cells[c].Value.Equals(float.NaN) && Convert.ToDouble(norronorDataGrid1.Rows[n].Cells[c].Value) > 0)
                    {
                        if (!pieChart.Columns.Contains(norronorDataGrid1.Columns[c].Name) && norronorDataGrid1.Columns[c].Visible)
                        {
                            pieChart.Columns.Add(norronorDataGrid1.Columns[c].Name);
                        }
                        if (norronorDataGrid1.Columns[c].Visible)
                        {
                            newRow[norronorDataGrid1.Columns[c].Name] = norronorDataGrid1.Rows[n].Cells[c].Value;
                        }
                    }
                }
                pieChart.Rows.Add(newRow);
            }

            if (onGenerateChartByControl != null) {
                GalnoLin.Analysis.AnalysisChart ac_instance = GalnoLin.Analysis.AnalysisChart.GetInstance();
                if (hasGroupStatisticsData)
                {
                    pieChart.TableName += GroupStatisticsDataName;
                }
                onGenerateChartByControl(this, new GalnoLin.Analysis.MyChart.CustomEventArgs<DataSearchUserControl.SelectData>
                {
                    EventParameter = new DataSearchUserControl.SelectData
                    {
                        data = pieChart,
                        Unit = rti.TableInfo.Unit,
                        Source = dataSourcetextBox7.Text,
                        mode = GalnoLin.Analysis.MyChartForm.ChartMode.Pie,
                        id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)selectedNode.Tag).meta_id //tablemeta的id,用来取用户自定义的excel单元格内容以完成表格多功能显示
                    }
                });
                this.showAnalysisForm("1", new EventArgs());
            }
        }
        /// <summary>
        /// 为趋势图准备制图数据
        /// </summary>
        /// <param name="cells"></param>
        /// <param name="row_Min"></param>
        /// <param name="column_Min"></param>
        /// <param name="row_Max"></param>
        /// <param name="column_Max"></param>
        protected void GenerateGridOnNormal(DataGridViewSelectedCellCollection cells, int row_Min, int column_Min, int row_Max, int column_Max)
        {
            System.Data.DataTable data = new System.Data.DataTable();
            string[] pathTree = selectedNode.FullPath.Split(new char[] { '\\' });
            data.TableName = pathTree[pathTree.Length - 2] + "-" + pathTree[pathTree.Length - 1];
            System.Data.DataRow newRow = null;
            if (!data.Columns.Contains("时间"))
            {
                data.Columns.Add("时间", typeof(string));
            }
            List<int> lists = (from d in cells.Cast<DataGridViewCell>() select d.ColumnIndex).Distinct().ToList();

            // The grid's rows, statistics or not, so the selected row indices fit them.
            System.Data.DataTable dt = (norronorDataGrid1.DataSource as System.Data.DataTable).Copy();
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                newRow = data.NewRow();
                foreach (int c in lists)
                {
                    if (!data.Columns.Contains(norronorDataGrid1.Columns[c].Name) && norronorDataGrid1.Columns[c].Visible)
                    {
                        data.Columns.Add(norronorDataGrid1.Columns[c].Name);
                    }
                    if (norronorDataGrid1.Columns[c].Visible)
                    {
                        newRow[norronorDataGrid1.Columns[c].Name] = dt.Rows[i][c];
                    }
                }
                newRow["时间"] = dt.Rows[i][0].ToString();
                data.Rows.Add(newRow);
            }
            if (data.Columns.Count > 16)
            {
                MessageBox.Show("最多只能显示15组数据，请重新选取！");
            }
            else
            {
                if (onGenerateChartByControl != null) {
                    GalnoLin.Analysis.AnalysisChart ac_instance = GalnoLin.Analysis.AnalysisChart.GetInstance();
                    string beginTime = data.Rows[row_Min][0].ToString();
                    string endTime = data.Rows[row_Max][0].ToString();
                    if (int.Parse(beginTime) > int.Parse(endTime)) {
                        string tempTime = endTime;
                        endTime = beginTime;
                        beginTime = tempTime;
                    }
                    switch (beginTime.Length) {
                        case 4:
                             beginTime += "0101";
                             endTime += "0101";
                             break;
                        case 6:
                             beginTime += "01";
                             endTime += "01";
                             break;
                    }

                    ac_instance.ChartForm.BeginTime = DateTime.ParseExact(beginTime, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    ac_instance.ChartForm.EndTime = DateTime.ParseExact(endTime, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    GetTimeType.GetInstance().Timeupdate = timeUpdate;
                    while (data.Columns.Count > 1) {
                        System.Data.DataTable insertTable = new System.Data.DataTable();
                        insertTable.TableName =selectedNode.Parent.Text + selectedNode.Text + "["+ data.Columns[1].ColumnName +"]";
                        if (hasGroupStatisticsData)   {
                            insertTable.TableName += GroupStatisticsDataName;
                        }
                        insertTable.Columns.Add("时间", typeof(string));
                        insertTable.Columns.Add(data.Columns[1].ColumnName);
                        insertTable.Columns[1].DataType = Type.GetType("System.Double");
                        insertTable.PrimaryKey = new System.Data.DataColumn[] { insertTable.Columns["时间"] };
                        System.Data.DataRow dt_row = null;
                        var res = from d in data.AsEnumerable()
                                  orderby d["时间"] ascending
                                  select new {
                                      time = d[0],
                                      val = d[1]
                                  };
                        if (res != null) {
                            var t = res.ToList();


                            t.ForEach(m => {
                                dt_row = insertTable.NewRow();
                                dt_row["时间"] = m.time;
                                dt_row[1] = m.val;
                                insertTable.Rows.Add(dt_row);
                            } );


                            onGenerateChartByControl(this, new GalnoLin.Analysis.MyChart.CustomEventArgs<DataSearchUserControl.SelectData>
                            {
                                EventParameter = new DataSearchUserControl.SelectData
                                {
                                    data = insertTable,
                                    Unit = rti.TableInfo.Unit,
                                    Source = dataSourcetextBox7.Text,
                                    mode = hasYearOnYearData ? GalnoLin.Analysis.MyChartForm.ChartMode.YearOnYearBasis : GalnoLin.Analysis.MyChartForm.ChartMode.Normal,
                                    column_name = insertTable.Columns[1].ColumnName,
                                    id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)selectedNode.Tag).meta_id //tablemeta的id,用来取用户自定义的excel单元格内容以完成表格多功能显示
                                }
                            });
                        }
                        data.Columns.Remove(data.Columns[1]);
                    }
                    this.showAnalysisForm("1", new EventArgs());
                }

            }
        }
        private void shareButton_Click(Object sender, EventArgs e)
        {
            if (!bSelectedNodePermissionJust)
            {
                MessageBox.Show("对不起！您没有查看该表的权限。\n如需帮助，请联系右上角的客服人员。 ");
                return;
            }

            if (selectedNode != null)
            {
                share.Visible = !share.Visible;
                share.BringToFront();
                if (share.Visible)
                {
                    share.Focus();
                    string url = GalnoLin.entity.RemoteServices.QRcode;
                    string[] str = selectedNode.FullPath.Split(new char[] { '\\' });
                    if (str.Length == 3)
                    {
                        url = url.Replace("<indName>", Norronor.Core.Utils.CodeEscape.UrlEncode(""));
                        url = url.Replace("<vName>", Norronor.Core.Utils.CodeEscape.UrlEncode(str[1]));
                        url = url.Replace("<cnName>", Norronor.Core.Utils.CodeEscape.UrlEncode(str[2]));
                    }
                    else
                    {
                        url = url.Replace("<indName>", Norronor.Core.Utils.CodeEscape.UrlEncode(str[0]));
                        url = url.Replace("<vName>", Norronor.Core.Utils.CodeEscape.UrlEncode(str[2]));
                        url = url.Replace("<cnName>", Norronor.Core.Utils.CodeEscape.UrlEncode(str[3]));
                    }
                    System.Drawing.Image img = Norronor.Core.Utils.CodeEscape.createQRCode(url);
                    sharepictureBox1.Image = img;
                }
                else
                {
                    if (sharepictureBox1.Image != null)
                    {
                        sharepictureBox1.Image.Dispose();
                    }
                }
            }
        }

        private void label10_Click(object sender, EventArgs e)
        {
            share.Visible = false;
        }

        private void share_Leave(object sender, EventArgs e)
        {
            share.Visible = false;
        }

        private void norronorDataGrid1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            //判断是否是实际用来排序的字段
            if (norronorDataGrid1.Columns[e.ColumnIndex].Width - e.X < 20 || norronorDataGrid1.Columns[e.ColumnIndex].Name == "时间")
            {
                System.ComponentModel.ListSortDirection sortType;
                if (norronorDataGrid1.SortedColumn != null)
                {
                    if (norronorDataGrid1.SortedColumn == norronorDataGrid1.Columns[e.ColumnIndex])
                    {
                        //相等，反相排序
                        if (norronorDataGrid1.SortOrder == SortOrder.Ascending)
                        {
                            sortType = System.ComponentModel.ListSortDirection.Descending;
                        }
                        else
                        {
                            sortType = System.ComponentModel.ListSortDirection.Ascending;
                        }
                    }
                    else
                    {
                        sortType = System.ComponentModel.ListSortDirection.Descending;
                    }
                }
                else
                {
                    sortType = System.ComponentModel.ListSortDirection.Descending;
                }
                norronorDataGrid1.Sort(norronorDataGrid1.Columns[e.ColumnIndex], sortType);
                norronorDataGrid1.ClearSelection();
            }
            else
            {
                SelectHollColumn(e.ColumnIndex);
                norronorDataGrid1_CurrentCellChanged(null, null);
            }
        }

        private void reloadButton_Click(object sender, EventArgs e)
        {
            if (bSelectedNodePermissionJust)
            {
                if (norronorDataGrid1.Rows.Count > 0)
                {
                    BindingDatatable(dataTable);
                }
            }
        }

        /// <summary>
        /// datagrid显示面板边框的显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            Panel p = (Panel)sender;
            Rectangle bounds = new Rectangle(1, 1, p.Width - 2, p.Height - 2);
            ControlPaint.DrawBorder(e.Graphics, bounds, Color.LightGray, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// tootip提示符自动换行
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string ToolTipTpyeSet(string s)
        {
            int rerurnLength = 300;
            StringBuilder sb = new StringBuilder();
            using (var graphics = this.CreateGraphics())
            {
                for (int i = 0, startIndex = 0; i < s.Length; i++)
                {
                    sb.Append(s[i]);
                    if (graphics.MeasureString(s.Substring(startIndex, i - startIndex + 1), this.Font).Width >= rerurnLength)
                    {
                        sb.AppendLine();
                        startIndex = i + 1;
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 通过在datagridview中选择不同区域的数据获取数据选取范围内的数据对应的最大值、最小值以及增长率和复合增长率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void norronorDataGrid1_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGridViewSelectedCellCollection selectedCells = norronorDataGrid1.SelectedCells();
            if (selectedCells != null && selectedCells.Count >= 1)
            {
                double sum = 0;
                System.Collections.Generic.List<double> listSum = new System.Collections.Generic.List<double>();
                int column_Index = selectedCells[0].ColumnIndex;
                int column_Min = selectedCells[0].ColumnIndex;
                int column_Max = selectedCells[selectedCells.Count - 1].ColumnIndex;
                int row_Min = selectedCells[0].RowIndex;
                int row_Max = selectedCells[selectedCells.Count - 1].RowIndex;
                foreach (DataGridViewCell i in selectedCells)
                {
                    double sumValue = double.NaN;
                    if (double.TryParse(i.Value.ToString(), out sumValue))
                    {
                        listSum.Add(sumValue);
                    }
                    if (i.RowIndex < row_Min)
                    {
                        row_Min = i.RowIndex;
                    }
                    if (i.ColumnIndex < column_Min)
                    {
                        column_Min = i.ColumnIndex;
                    }
                    if (i.RowIndex > row_Max)
                    {
                        row_Max = i.RowIndex;
                    }
                    if (i.ColumnIndex > column_Max)
                    {
                        column_Max = i.ColumnIndex;
                    }
                }
                if (listSum.Count > 0)
                {
                    sum = listSum.Sum();
                }
                string max = listSum.Count > 0 ? listSum.Max().ToString("f2") : "-";
                string min = listSum.Count > 0 ? listSum.Min().ToString("f2") : "-";
                string isTip = "计数：" + selectedCells.Count + "\n和：" + sum.ToString("f2") + "\n最大值：" + max + "\n最小值：" + min + "\n平均值：" + (sum / selectedCells.Count).ToString("f2");

                if ((column_Max - column_Min == 0) && (norronorDataGrid1.SortedColumn == norronorDataGrid1.Columns[0]))
                {
                    double tc = 0;
                    double tc1 = 0;
                    double qushilv = 0;
                    if (norronorDataGrid1.SortedColumn != null && norronorDataGrid1.SortedColumn.Index == 0)
                    {
                        if (!(norronorDataGrid1.Rows[row_Max].Cells[column_Index].Value.Equals(DBNull.Value) || norronorDataGrid1.Rows[row_Min].Cells[column_Index].Value.Equals(DBNull.Value) ||
                            Convert.ToDouble(norronorDataGrid1.Rows[row_Max].Cells[column_Index].Value) == 0 || Convert.ToDouble(norronorDataGrid1.Rows[row_Min].Cells[column_Index].Value) == 0) && selectedCells.Count > 1)
                        {
                            if (norronorDataGrid1.SortOrder == SortOrder.Ascending)
                            {
                                tc = (Convert.ToDouble(norronorDataGrid1.Rows[row_Max].Cells[column_Index].Value)) / (Convert.ToDouble(norronorDataGrid1.Rows[row_Min].Cells[column_Index].Value));
                            }
                            else
                            {
                                tc = (Convert.ToDouble(norronorDataGrid1.Rows[row_Min].Cells[column_Index].Value)) / (Convert.ToDouble(norronorDataGrid1.Rows[row_Max].Cells[column_Index].Value));
                            }
                            tc1 = 1 / ((double)(selectedCells.Count - 1));
                            qushilv = ((Math.Pow(tc, tc1) - 1) * 100);
                            tc = (tc - 1) * 100;
                        }
                        isTip += "\n增长率：" + tc.ToString("f2") + "%";
                        isTip += "\n复合增长率：" + (qushilv).ToString("f2") + "%";
                    }
                }
                norronorDataGrid1.TipText = isTip;
            }

        }

        private void norronorDataGrid1_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawRectangle(Pens.LightGray, new System.Drawing.Rectangle(0, 0, norronorDataGrid1.Width - 1, norronorDataGrid1.Height - 1));
        }

        private void Button_MouseMove(object sender, MouseEventArgs e)
        {
            System.Windows.Forms.Button B = (System.Windows.Forms.Button)sender;
            B.BackgroundImage = null;
        }

        private void Button_MouseLeave(object sender, EventArgs e)
        {
            System.Windows.Forms.Button B = (System.Windows.Forms.Button)sender;
            B.BackgroundImage = global::GalnoLin.Properties.Resources.表格上方标题背景;
        }

        /// <summary>
        /// 重置面板状态
        /// </summary>
        private void DataSearchForm_Clear()
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                just = false;
                updateTimetextBox4.Text = "";
                dataSourcetextBox7.Text = "";
                explaintextBox1.Text = "";
                timetypetextBox5.Text = "";
                tableNameLabel.Text = "";
                dateTimePicker1.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                dateTimePicker2.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                checkBoxComboBox1.Items.Clear();
                checkBoxComboBox1.CheckBoxItems.Clear();
                checkBoxComboBox1.Text = string.Empty;
                norronorDataGrid1.Clear();
                norronorDataGrid1.Columns.Clear();
                if (dataTable != null)
                {
                    dataTable.Clear();
                }
                ClearGroupStatisticsData();
                isLoading = false;
                just = true;
            }));

        }

        /// <summary>
        /// 设置数据分析面板的信息
        /// </summary>
        private void SetDataSearchExplanarea()
        {
            if (rti != null)
            {
                tableNameLabel.Text = selectedNode.FullPath.Replace("\\", "-") + "（单位：" + rti.TableInfo.Unit + "）";
                updateTimetextBox4.Text = rti.TableInfo.UpdateTime.ToString("yyyy-MM-dd");
                dataSourcetextBox7.Text = rti.TableInfo.Source;
                explaintextBox1.Text = rti.TableInfo.Info;
                toolTip1.SetToolTip(explaintextBox1, ToolTipTpyeSet(rti.TableInfo.Info));
                toolTip1.SetToolTip(updateTimetextBox4, ToolTipTpyeSet(rti.TableInfo.UpdateTime.ToString("yyyy-MM-dd")));
                toolTip1.SetToolTip(dataSourcetextBox7, ToolTipTpyeSet(rti.TableInfo.Source));
                switch (rti.TableInfo.UpdateFreq)
                {
                    case 1:
                        timetypetextBox5.Text = "年度";
                        break;
                    case 2:
                        timetypetextBox5.Text = "月度";
                        break;
                    case 3:
                        timetypetextBox5.Text = "周度";
                        break;
                    case 4:
                        timetypetextBox5.Text = "日度";
                        break;
                    case 5:
                        timetypetextBox5.Text = "季度";
                        break;

                    default:
                        timetypetextBox5.Text = "视具体情况";
                        break;
                }
                switch (rti.TableInfo.TimeType)
                {

                    case 1:
                        timeUpdate = TimeUpdate.Year;
                        break;
                    case 2:
                        timeUpdate = TimeUpdate.Month;
                        break;
                    case 3:
                        timeUpdate = TimeUpdate.Day;
                        break;
                    case 4:
                        timeUpdate = TimeUpdate.Day;
                        break;
                    case 5:
                        timeUpdate = TimeUpdate.Month;
                        break;
                    default:
                        timeUpdate = TimeUpdate.Day;
                        break;

                }

                toolTip1.SetToolTip(timetypetextBox5, ToolTipTpyeSet(timetypetextBox5.Text));

            }
        }

        private void BindingDatatable(System.Data.DataTable dataBindingTable)
        {
            just = false;
            norronorDataGrid1.SetData(dataBindingTable);
            if (dataBindingTable != null && dataBindingTable.Rows.Count > 0)
            {
                string minDate = Convert.ToString(dataBindingTable.Compute("Min([" + dataBindingTable.Columns[0].ColumnName + "])", ""));

                switch (minDate.Length)
                {
                    case 4:
                        minDate = minDate + "0101";
                        break;

                    case 6:
                        minDate = minDate + "01";
                        break;
                }
                dateTimePicker1.Text = DateTime.ParseExact(minDate,
                                  "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy-MM-dd");
            }
            else
            {
                dateTimePicker1.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            }
            dateTimePicker2.Text = System.DateTime.Now.ToString("yyyy-MM-dd");

            SetCheckCombobox(dataBindingTable);
            SetDataSearchExplanarea();
            SetGroupStatistics();
            just = true;
        }

        private void SendErrorMessageToServer(Object sender, EventArgs e)
        {
            if (norronorDataGrid1.SortedColumn != null && norronorDataGrid1.SortedColumn.Index > 0)
            {
                MessageBox.Show("当前处于列排序状态，无法提交报错信息！");
                return;
            }
            else
            {
                if (selectedNode != null && selectedNode.Parent != null)
                {
                    DataGridViewSelectedCellCollection selectedCells = norronorDataGrid1.SelectedCells();
                    SendErrorMessageToServerForm send_form = new SendErrorMessageToServerForm();
                    string sendUrl = GalnoLin.entity.RemoteServices.DataSearchSendErrorMessageToServerUrl;
                    sendUrl = sendUrl.Replace("<position>", Norronor.Core.Utils.CodeEscape.UrlEncode(Norronor.Core.Utils.CodeEscape.UrlEncode(selectedNode.FullPath.Replace("\\", "-"))));
                    sendUrl = sendUrl.Replace("<metaId>", ((GalnoLin.Common.NorronorTreeView.TreeItemTag)selectedNode.Tag).meta_id.ToString());
                    sendUrl = sendUrl.Replace("<source>", Norronor.Core.Utils.CodeEscape.UrlEncode(Norronor.Core.Utils.CodeEscape.UrlEncode(dataSourcetextBox7.Text)));
                    sendUrl = sendUrl.Replace("<account>", account);
                    StringBuilder areaString = new StringBuilder();
                    if (selectedCells.Count <= 0)
                    {
                        sendUrl = sendUrl.Replace("<area>", Norronor.Core.Utils.CodeEscape.UrlEncode(Norronor.Core.Utils.CodeEscape.UrlEncode(areaString.ToString())));
                    }
                    else if (selectedCells.Count > 0 && selectedCells.Count < 11)
                    {
                        foreach (DataGridViewCell item in selectedCells)
                        {
                            areaString.Append("[");
                            areaString.Append(item.OwningRow.Cells[0].FormattedValue.ToString());
                            areaString.Append(",");
                            areaString.Append(item.OwningColumn.Name);
                            areaString.Append("],");
                        }
                        sendUrl = sendUrl.Replace("<area>", Norronor.Core.Utils.CodeEscape.UrlEncode(Norronor.Core.Utils.CodeEscape.UrlEncode(areaString.ToString().TrimEnd(new char[] { ',' }))));
                    }
                    else
                    {
                        int column_Min = selectedCells[0].ColumnIndex;
                        int column_Max = selectedCells[0].ColumnIndex;
                        int row_Min = selectedCells[0].RowIndex;
                        int row_Max = selectedCells[selectedCells.Count - 1].RowIndex;
                        foreach (DataGridViewCell i in selectedCells)
                        {
                            if (i.RowIndex < row_Min)
                            {
                                row_Min = i.RowIndex;
                            }
                            if (i.ColumnIndex < column_Min)
                            {
                                column_Min = i.ColumnIndex;
                            }
                            if (i.RowIndex > row_Max)
                            {
                                row_Max = i.RowIndex;
                            }
                            if (i.ColumnIndex > column_Max)
                            {
                                column_Max = i.ColumnIndex;
                            }
                        }
                        areaString.Append("{");
                        for (int i = column_Min; i <= column_Max; i++)
                        {
                            int? columnMinRow = null;
                            int? columnMaxRow = null;
                            if ((from d in selectedCells.Cast<DataGridViewCell>() where d.ColumnIndex == i select d.RowIndex).Count() > 0)
                            {
                                columnMinRow = (from d in selectedCells.Cast<DataGridViewCell>() where d.ColumnIndex == i select d.RowIndex).Min();
                                columnMaxRow = (from d in selectedCells.Cast<DataGridViewCell>() where d.ColumnIndex == i select d.RowIndex).Max();
                            }
                            if (columnMinRow.HasValue)
                            {
                                areaString.Append("[");
                                areaString.Append(norronorDataGrid1.Rows[columnMinRow.Value].Cells[0].FormattedValue.ToString());
                                areaString.Append(",");
                                areaString.Append(norronorDataGrid1.Rows[columnMaxRow.Value].Cells[0].FormattedValue.ToString());
                                areaString.Append(",");
                                areaString.Append(norronorDataGrid1.Columns[i].Name);
                                areaString.Append("],");
                            }
                        }
                        areaString.Remove(areaString.Length - 1, 1);
                        areaString.Append("}");
                        sendUrl = sendUrl.Replace("<area>", Norronor.Core.Utils.CodeEscape.UrlEncode(Norronor.Core.Utils.CodeEscape.UrlEncode(areaString.ToString())));
                    }
                    send_form.SetUrl(sendUrl);
                    send_form.ShowDialog();
                    send_form.Dispose();
                }
            }
        }


        private void SendExcelDataToService(string table_meta_id)
        {
            string sandExcelRequestUrl = GalnoLin.entity.RemoteServices.SendExcelDataToServerURL.Replace("<account>", GalnoLin.entity.RemoteUser.account).Replace("<table_meta_id>", table_meta_id);
            string mac = Norronor.Core.Utils.MachineInfo.GetMacByNetworkInterface();
            sandExcelRequestUrl = sandExcelRequestUrl.Replace("<mac>", mac);
            string requestResultValue = "";
            GalnoLin.IO.HttpData httpdata = new GalnoLin.IO.HttpData();
            requestResultValue = httpdata.ReadUrl(sandExcelRequestUrl);
            if (requestResultValue != null && Int32.Parse(requestResultValue) > 0) { return; }
            requestResultValue = httpdata.ReadUrl(sandExcelRequestUrl);
        }

        private void button_option_MouseDown(object sender, MouseEventArgs e)
        {
            if (norronorDataGrid1.DataSource != null)
            {
                contextMenuStrip_statisticaldata.Show(button_option.Parent, new System.Drawing.Point(button_option.Location.X, button_option.Location.Y + button_option.Height));

            }
        }

        private void ClearGroupStatisticsData()
        {
            dataTable_GroupStatistics.Clear();
            hasGroupStatisticsData = false;
            GroupStatisticsDataName = string.Empty;
            InitializationToolStripMentItem(contextMenuStrip_NorronorDataGrid);
            InitializationToolStripMentItem(contextMenuStrip_statisticaldata);
            // Disposed, not only removed: Mono's finalizer of a left-over ToolStripTextBox ends the program.
            while (contextMenuStrip_statisticaldata.Items.Count > 0)
            {
                contextMenuStrip_statisticaldata.Items[0].Dispose();
            }
            hasYearOnYearData = false;
        }

        /// <summary>
        /// 设置数据加工菜单
        /// </summary>
        private void SetGroupStatistics()
        {
            ClearGroupStatisticsData();
            int BirTableTimeTypeIndex = Sortedtimetype.FindIndex(o => o.Key.Equals(rti.TableInfo.TimeType));
            System.Windows.Forms.ToolStripMenuItem toolstripmenuitem;
            foreach (string groupStatistics_Key in groupStatistics_option.Keys)
            {
                toolstripmenuitem = new ToolStripMenuItem();
                toolstripmenuitem.Name = toolstripmenuitem.Text = groupStatistics_Key;
                toolstripmenuitem.Enabled = false;
                if (BirTableTimeTypeIndex >= 0)
                {
                    for (int i = BirTableTimeTypeIndex; i < Sortedtimetype.Count; i++)
                    {
                        ToolStripMenuItem subToolStripmenu = new ToolStripMenuItem();
                        subToolStripmenu.Text = Sortedtimetype[i].Value;
                        subToolStripmenu.Click += toolStripMenuItem_Click;
                        toolstripmenuitem.DropDownItems.Add(subToolStripmenu);
                    }
                    toolstripmenuitem.Enabled = true;
                }
                contextMenuStrip_statisticaldata.Items.Add(toolstripmenuitem);
            }
            SetYearOnYearData();
        }

        /// <summary>
        /// 数据加工菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_Click(Object sender, EventArgs e)
        {
            if (hasYearOnYearData)
            {
                return;
            }
            InitializationToolStripMentItem(contextMenuStrip_statisticaldata);
            InitializationToolStripMentItem(contextMenuStrip_NorronorDataGrid);
            GroupStatistics groupStatistics = new GroupStatistics();
            ToolStripMenuItem toolstripmenuitem_parent = (sender as ToolStripMenuItem).OwnerItem as ToolStripMenuItem;
            groupStatistics = groupStatistics_option[toolstripmenuitem_parent.Text];
            DateTime dtime;
            Norronor.Core.Query.Group.GroupType gctype = Norronor.Core.Query.Group.GroupType.None;
            just = false;
            switch (sender.ToString())
            {
                case "周":
                    gctype = Norronor.Core.Query.Group.GroupType.Week;
                    timeUpdate = TimeUpdate.Day;
                    if (dateTimePicker1.Value.Date.DayOfWeek != DayOfWeek.Sunday)
                    {
                        dtime = dateTimePicker1.Value.Date.AddDays(1 - (System.Convert.ToInt32(dateTimePicker1.Value.Date.DayOfWeek)));
                    }
                    else
                    {
                        dtime = dateTimePicker1.Value.Date.AddDays(-6);
                    }
                    break;
                case "月":
                    gctype = Norronor.Core.Query.Group.GroupType.Month;
                    timeUpdate = TimeUpdate.Month;
                    dtime = new DateTime(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month, 1);
                    break;
                case "季度":
                    gctype = Norronor.Core.Query.Group.GroupType.Quarter;
                    timeUpdate = TimeUpdate.Month;
                    dtime = new DateTime(dateTimePicker1.Value.Year, ((dateTimePicker1.Value.Month - 1) / 3) * 3 + 1, 1);
                    break;
                case "年":
                    gctype = Norronor.Core.Query.Group.GroupType.Year;
                    timeUpdate = TimeUpdate.Year;
                    dtime = new DateTime(dateTimePicker1.Value.Year, 1, 1);
                    break;
                default:
                    dtime = dateTimePicker1.Value.Date;
                    break;
            }
            dateTimePicker1.Value = dtime;
            just = true;
            dataTable_GroupStatistics = groupStatistics.GroupStatisticsOfDate(dataTable, gctype);

            System.Data.DataTable dt = GalnoLin.Data.NorronorTableData.GetDataTableFromDateTime(dateTimePicker1.Value.Date, dateTimePicker2.Value.Date, dataTable_GroupStatistics, dataTable_GroupStatistics.Columns[0].ColumnName + " Desc");
            norronorDataGrid1.SetData(dt);
            SetCheckCombobox(dt);
            (sender as ToolStripMenuItem).Checked = true;
            toolstripmenuitem_parent.Checked = true;
            hasGroupStatisticsData = true;
            GroupStatisticsDataName = "（" + sender.ToString() + toolstripmenuitem_parent.Text + "）";
            switch (sender.ToString())
            {
                case "周":
                    timeUpdate = TimeUpdate.Day;
                    break;
                case "月":
                    timeUpdate = TimeUpdate.Month;
                    break;
                case "季度":
                    timeUpdate = TimeUpdate.Month;
                    break;
                case "年":
                    timeUpdate = TimeUpdate.Year;
                    break;
                default:
                    timeUpdate = TimeUpdate.Day;
                    break;
            }
        }

        private void InitializationToolStripMentItem(ContextMenuStrip contextmenu)
        {
            foreach (ToolStripMenuItem item in contextmenu.Items)
            {
                item.Checked = false;
                if (groupStatistics_option.Keys.Contains(item.Text))
                {
                    foreach (ToolStripMenuItem subitem in item.DropDownItems)
                    {
                        subitem.Checked = false;
                    }
                }
            }
        }

        private void ResetImageList()
        {
            collectImageList1.Images.Clear();
            collectImageList1.Images.Add(global::GalnoLin.Properties.Resources.收藏默认);
            collectImageList1.Images.Add(global::GalnoLin.Properties.Resources.已关注);
        }

        /// <summary>
        /// 同比、环比数据拆分
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetYearOnYearBasisData(object sender, EventArgs e)
        {
            if (!hasGroupStatisticsData)
            {
                if (norronorDataGrid1.SortedColumn.Index > 0)
                {
                    MessageBox.Show("请将时间列排序后再操作！");
                    return;
                }
                DataGridViewSelectedCellCollection selectedCells = norronorDataGrid1.SelectedCells();
                if (selectedCells.Count <= 0)
                {
                    MessageBox.Show("只能拆分一列！");
                    return;
                }
                System.Data.DataTable dtt = new System.Data.DataTable();
                dtt = (norronorDataGrid1.DataSource as System.Data.DataTable).Copy();
                List<int> lists = (from d in selectedCells.Cast<DataGridViewCell>() select d.ColumnIndex).Distinct().ToList();

                if (lists.Count == 1)
                {
                    for (int i = dtt.Columns.Count - 1; i >= 1; i--)
                    {
                        if (dtt.Columns[i].ColumnName != norronorDataGrid1.Columns[lists[0]].Name)
                        {
                            dtt.Columns.RemoveAt(i);
                        }
                    }

                    string rowdatamin = string.Empty;
                    string rowdatamax = string.Empty;
                    var row = from d in selectedCells.Cast<DataGridViewCell>() select d.RowIndex;
                    if (row.Count() > 0)
                    {
                        rowdatamin = norronorDataGrid1.Rows[row.Min()].Cells[0].Value.ToString();
                        rowdatamax = norronorDataGrid1.Rows[row.Max()].Cells[0].Value.ToString();
                        if (int.Parse(rowdatamin) > int.Parse(rowdatamax))
                        {
                            string tep_r = rowdatamax;
                            rowdatamax = rowdatamin;
                            rowdatamin = tep_r;
                        }
                    }
                    if (!string.IsNullOrEmpty(rowdatamin))
                    {
                        dtt = GalnoLin.Data.NorronorTableData.GetDataTableFromDateTime(rowdatamin, rowdatamax, dtt, dtt.Columns[0].ColumnName + " Desc");
                    }
                    ToolStripMenuItem toolstriptextboxmenuitem = (ToolStripMenuItem)sender;
                    if (toolstriptextboxmenuitem.Checked)
                    {
                        return;
                    }
                    else
                    {
                        string d = toolstriptextboxmenuitem.Tag == null ? ("0101") : toolstriptextboxmenuitem.Tag.ToString();
                        string datejust = d;
                        datejust = d;
                        if (!JustDate(datejust, true, 4))
                        {
                            datejust = "0101";
                        }
                        if (rti.TableInfo.TimeType == 2 || rti.TableInfo.TimeType == 5)
                        {
                            dtt = GalnoLin.Data.NorronorTableData.FillDataTable(dtt);
                        }
                        GroupStatistics groupStatisticsOfTotal = new GroupStatistics();
                        dataTable_GroupStatistics = groupStatisticsOfTotal.GroupYearOnYearBasis(dtt, datejust);
                        hasYearOnYearData = true;
                        hasGroupStatisticsData = true;
                        norronorDataGrid1.SetData(dataTable_GroupStatistics);
                        SetCheckCombobox(dataTable_GroupStatistics);
                        toolstriptextboxmenuitem.Checked = true;
                        GroupStatisticsDataName = "（" + toolstriptextboxmenuitem.Text + "）";
                    }
                }
            }
        }

        /// <summary>
        /// 设置同比、环比菜单
        /// </summary>
        private void SetYearOnYearData()
        {
            if (rti.TableInfo.TimeType == 2 || rti.TableInfo.TimeType == 3 || rti.TableInfo.TimeType == 4)//月度、周度、日度
            {
                ToolStripMenuItem toolstrip_parenttextboxmenuitem = new ToolStripMenuItem();
                toolstrip_parenttextboxmenuitem.Name = toolstrip_parenttextboxmenuitem.Text = "数据拆分";
                toolstrip_parenttextboxmenuitem.Click += SetYearOnYearBasisData;
                ToolStripTextBox toolstriptextboxmenuitem = new ToolStripTextBox();
                toolstriptextboxmenuitem.Text = "0101";
                toolstriptextboxmenuitem.TextChanged += ToolStripText_TextChanged;
                toolstriptextboxmenuitem.KeyDown += ToolStripText_KeyDown;
                toolstriptextboxmenuitem.ForeColor = Color.FromArgb(102, 102, 102);
                toolstriptextboxmenuitem.Width = 60;
                toolstriptextboxmenuitem.TextBox.Width = 40;
                toolstriptextboxmenuitem.MaxLength = 4;
                toolstriptextboxmenuitem.GotFocus += delegate(object sender, EventArgs e)
                {
                    toolstriptextboxmenuitem.Text = "";
                };

                toolstriptextboxmenuitem.LostFocus += delegate(object sender1, EventArgs e1)
                {
                    if (toolstriptextboxmenuitem.Text == "" || toolstriptextboxmenuitem.ForeColor == Color.Red)
                    {
                        toolstriptextboxmenuitem.Text = "0101";
                    }
                    toolTip1.Hide(this);
                };

                toolstriptextboxmenuitem.KeyPress += delegate(object sender3, KeyPressEventArgs e3)
                {
                    e3.Handled = (e3.KeyChar != (char)System.Windows.Forms.Keys.Back && !(e3.KeyChar >= 48 && e3.KeyChar < 58)
                        && !(e3.KeyChar == 45));
                };
                toolstrip_parenttextboxmenuitem.DropDownItems.Add(toolstriptextboxmenuitem);

                contextMenuStrip_statisticaldata.Items.Add(toolstrip_parenttextboxmenuitem);
            }
        }

        private void ToolStripText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && (sender as ToolStripTextBox).ForeColor != Color.Red)
            {
                ToolStripTextBox toolchxtbox = sender as ToolStripTextBox;
                (toolchxtbox.OwnerItem).Tag = toolchxtbox.Text;
                SetYearOnYearBasisData(toolchxtbox.OwnerItem, new System.EventArgs());
            }
        }

        private void ToolStripText_TextChanged(object sender, EventArgs e)
        {
            ToolStripTextBox toolchxtbox = (ToolStripTextBox)sender;
            if (!JustDate(toolchxtbox.Text, true, 4))
            {
                toolchxtbox.ForeColor = Color.Red;
                // Shown on this control: Mono's ToolTip throws for a window inside a drop-down menu.
                toolTip1.Show("例：1月1日请输入0101", this, PointToClient(toolchxtbox.TextBox.PointToScreen(new Point(0, toolchxtbox.TextBox.Height))));
            }
            else
            {
                toolchxtbox.ForeColor = Color.FromArgb(102, 102, 102);
                (toolchxtbox.OwnerItem).Tag = toolchxtbox.Text;
                toolTip1.Hide(this);
            }
        }

        private bool JustDate(string date, bool leftorright, int digit)
        {
            DateTime result;

            string[] formats = { "yyyyMMdd" };
            if (leftorright == true)
            {
                date = "2016" + date;
            }
            else
            {
                date = date.PadRight(8, 'a').Replace("aa", "01");
            }
            return DateTime.TryParseExact(date, formats, System.Globalization.CultureInfo.InvariantCulture,
                                          System.Globalization.DateTimeStyles.None, out result);
        }

        /// <summary>
        /// 选择整列数据并添加到选中数据集合
        /// </summary>
        /// <param name="columnindex"></param>
        private void SelectHollColumn(int columnindex)
        {
            if (System.Windows.Forms.Control.ModifierKeys != Keys.Control && System.Windows.Forms.Control.ModifierKeys != Keys.Shift)
            {
                norronorDataGrid1.ClearSelection();
            }
            foreach (DataGridViewRow dgr in norronorDataGrid1.Rows)
            {
                dgr.Cells[columnindex].Selected = true;
            }
        }

        private void DataSearchUserControl_Load(object sender, EventArgs e)
        {
            System.Threading.Thread thread = new System.Threading.Thread(LoadData);
            thread.Start();
        }

        private void LoadData()
        {
            if (bSelectedNodePermissionJust) {
                LoadTableData();
            } else {
                LoadHeaderData();
            }
        }

        private void LoadTableData()
        {
            isLoading = true;
            try {
                GalnoLin.Common.NorronorTreeView.TreeItemTag titem = (GalnoLin.Common.NorronorTreeView.TreeItemTag)selectedNode.Tag;
                rti = GalnoLin.IO.RemoteTableInfo.GetFromID(titem.meta_id);
                int begin = 0, end = 0;
                dataTable = GalnoLin.IO.ClientDB.GetInstance().RequestTable(titem.meta_id, begin, end);
                this.BeginInvoke(new MethodInvoker(() => {
                    BindingDatatable(dataTable);
                    isLoading = false;
                }));
            }  catch (Exception) {
                MessageBox.Show("读取表格出现异常，请检查您的网络是否正常。");
                DataSearchForm_Clear();
            }  finally {
                isLoading = false;
            }
        }

        private void LoadHeaderData()
        {
            isLoading = true;
            try
            {
                GalnoLin.Common.NorronorTreeView.TreeItemTag titem = (GalnoLin.Common.NorronorTreeView.TreeItemTag)selectedNode.Tag;
                var table_column_set = GalnoLin.IO.ClientDB.GetInstance().RequestColumnByTableID(titem.meta_id);
                rti = GalnoLin.IO.RemoteTableInfo.GetFromID(titem.meta_id);
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    SetDataSearchExplanarea();
                    ClearGroupStatisticsData();
                    if (table_column_set != null)
                    {
                        norronorDataGrid1.SetTableHeaders(table_column_set);
                        checkBoxComboBox1.Items.Clear();
                        checkBoxComboBox1.CheckBoxItems.Clear();
                        checkBoxComboBox1.Text = string.Empty;
                        checkBoxComboBox1.Items.Add("全部");
                        checkBoxComboBox1.Items.AddRange(table_column_set);
                    }
                    norronorDataGrid1.Dock = DockStyle.Fill;
                    norronorDataGrid1.BringToFront();
                }));
                isLoading = false;
            }
            catch (Exception)
            {
                MessageBox.Show("读取表格出现异常，请检查您的网络是否正常。");
                DataSearchForm_Clear();
                isLoading = false;
            }
        }

        private void toolStripMenuItem3_Click(Object sender, EventArgs e)
        {
            DataGridViewSelectedCellCollection selectedCells = norronorDataGrid1.SelectedCells();
            ChangeErrorDataForm cedf = new ChangeErrorDataForm(tableNameLabel.Text, ((GalnoLin.Common.NorronorTreeView.TreeItemTag)selectedNode.Tag).meta_id.ToString(), selectedCells[0].OwningColumn.Name, selectedCells[0].OwningRow.Cells[0].Value.ToString(), selectedCells[0].Value.ToString());
            cedf.ShowDialog();
        }

        private void AddToolStripMenuItem(ContextMenuStrip contMenu_add, ContextMenuStrip contMenu_remove)
        {
            foreach (string itemname in groupStatistics_option.Keys)
            {
                contMenu_add.Items.Add(contMenu_remove.Items.Cast<ToolStripMenuItem>().First(o => o.Text == itemname));
            }
        }

        private void ClearNorronorDataGridContextMenuStripItems()
        {
            for (int i = contextMenuStrip_NorronorDataGrid.Items.Count - 1; i > 1; i--)
            {
                contextMenuStrip_NorronorDataGrid.Items.RemoveAt(i);
            }
        }

        public event GalnoLin.DataSearch.DataSearchUserControl.ShowMakeAnalysisForm showAnalysisForm;
        public event EventHandler<GalnoLin.Analysis.MyChart.CustomEventArgs<SelectData>> onGenerateChartByControl;
        public event EventHandler<CollectTreeEventArgs> onDisCollectNode;
        public event EventHandler<CollectTreeEventArgs> onCollectNode;

        public bool IsCollectedTreeNode {
            get {
                return addCollectionButton.ImageIndex == 1;
            }
            set
            {
                if (value == true)
                {
                    addCollectionButton.ImageIndex = 1;
                    toolTip1.SetToolTip(addCollectionButton, "取消收藏");

                }
                else
                {
                    addCollectionButton.ImageIndex = 0;
                    toolTip1.SetToolTip(addCollectionButton, "收藏");
                }
            }
        }

        public string norronorDataGridViewSortOrder
        {
            get
            {
                SortOrder s = norronorDataGrid1.SortOrder;
                if (s == SortOrder.Ascending)
                {
                    return "Asc";
                }
                return "Desc";
            }
        }
        public string GroupStatisticsDataName
        {
            get
            {
                return groupStatisticsDataName;
            }
            set
            {
                groupStatisticsDataName = label_GroupStatisticsDataName.Text = value;
                label_GroupStatisticsDataName.Location = new Point(tableNameLabel.Location.X + tableNameLabel.Width, label_GroupStatisticsDataName.Location.Y);
            }
        }

        public System.Data.DataTable BindData
        {
            get { return dataTable; }
        }

        public System.Windows.Forms.TreeNode SelectedTreeNode
        {
            get { return selectedNode; }
            set { selectedNode = value; }
        }

        public bool HasPermission
        {
            get { return bSelectedNodePermissionJust; }
            set { bSelectedNodePermissionJust = value; }
        }

        [System.Runtime.InteropServices.DllImport("User32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);
        protected GalnoLin.IO.RemoteTableInfo rti;
        protected System.Data.DataTable dataTable;
        private bool just = true;
        protected System.Windows.Forms.TreeNode selectedNode = null;
        protected bool bSelectedNodePermissionJust = false;
        protected string account = GalnoLin.entity.RemoteUser.account;
        private GalnoLin.TimeUpdate timeUpdate = GalnoLin.TimeUpdate.None;
        protected bool bFormatFlag = true;
        protected bool hasGroupStatisticsData = false;
        protected bool hasYearOnYearData = false;
        protected bool isLoading = true;
        protected System.Data.DataTable dataTable_GroupStatistics = new System.Data.DataTable();

        protected List<KeyValuePair<int, string>> Sortedtimetype = new List<KeyValuePair<int, string>>() { new KeyValuePair<int, string>(4, "周"), new KeyValuePair<int, string>(3, "月"), new KeyValuePair<int, string>(2, "季度"), new KeyValuePair<int, string>(5, "年") };
        protected Dictionary<string, GroupStatistics> groupStatistics_option = new Dictionary<string, GroupStatistics>() { { "平均值", new GroupStatisticsOfAverage() }, { "加和值", new GroupStatisticsOfTotal() }, { "最大值", new GroupStatisticsOfMax() }, { "最小值", new GroupStatisticsOfMin() }, { "中位数", new GroupStatisticsOfMiddle() }, { "众数", new GroupStatisticsOfMode() }, { "波动区间", new GroupStatisticsOfWaveInterval() } };
        protected string groupStatisticsDataName = string.Empty;
        public DataSearchUserControl()
        {
            InitializeComponent();
            ResetImageList();
        }

        public struct SelectData
        {
            public System.Data.DataTable data;
            public string Unit;
            public string Source;
            public GalnoLin.Analysis.MyChartForm.ChartMode mode;
            public long id;
            public string column_name;
        }

        public class ChartDataEventArgs : EventArgs
        {
            protected GalnoLin.Analysis.Interfaces.IComputObject ico = null;
            public ChartDataEventArgs() : base() { }

            public GalnoLin.Analysis.Interfaces.IComputObject ComputObject
            {
                get
                {
                    return ico;
                }
                set
                {
                    ico = value;
                }
            }
        }

        public class CollectTreeEventArgs : EventArgs
        {
            protected TreeNode _tree;
            public CollectTreeEventArgs() : base() { }

            public TreeNode CollectedTree
            {
                get { return _tree; }
                set { _tree = value; }
            }
        }

        public delegate void ShowMakeAnalysisForm(string enddraw, EventArgs e);
    }
}
