#pragma warning disable 1591

namespace GalnoLin.Analysis
{
    partial class AnalysisChart
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisChart));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.analysisTabCard1 = new GalnoLin.Analysis.AnalysisTabCard();
			this.panel2 = new System.Windows.Forms.Panel();
			this.myChartForm1 = new GalnoLin.Analysis.MyChartForm();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(8, 10, 8, 10);
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47.56757F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.43243F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 402F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1004, 559);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.analysisTabCard1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(9, 11);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.tableLayoutPanel1.SetRowSpan(this.panel1, 3);
			this.panel1.Size = new System.Drawing.Size(200, 537);
			this.panel1.TabIndex = 0;
			// 
			// analysisTabCard1
			// 
			this.analysisTabCard1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(77)))), ((int)(((byte)(111)))));
			this.analysisTabCard1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.analysisTabCard1.Location = new System.Drawing.Point(0, 0);
			this.analysisTabCard1.Margin = new System.Windows.Forms.Padding(0);
			this.analysisTabCard1.Name = "analysisTabCard1";
			this.analysisTabCard1.Size = new System.Drawing.Size(200, 537);
			this.analysisTabCard1.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.myChartForm1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(210, 11);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.tableLayoutPanel1.SetRowSpan(this.panel2, 3);
			this.panel2.Size = new System.Drawing.Size(785, 537);
			this.panel2.TabIndex = 1;
			// 
			// myChartForm1
			// 
			this.myChartForm1.AutomaticallyUpdateMyChatData = false;
			this.myChartForm1.BackColor = System.Drawing.Color.White;
			this.myChartForm1.BeginTime = new System.DateTime(1949, 1, 1, 0, 0, 0, 0);
			this.myChartForm1.ChartName = "";
			this.myChartForm1.ChartSource = "";
			this.myChartForm1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myChartForm1.drawColor = System.Drawing.Color.Red;
			this.myChartForm1.EnableChartCrossLine = true;
			this.myChartForm1.EndTime = new System.DateTime(2016, 11, 1, 14, 43, 59, 598);
			this.myChartForm1.LeftAxisUnit = "";
			this.myChartForm1.Location = new System.Drawing.Point(0, 0);
			this.myChartForm1.Mode = GalnoLin.Analysis.MyChartForm.ChartMode.Normal;
			this.myChartForm1.MyChartCrossLineColor = System.Drawing.Color.Red;
			this.myChartForm1.Name = "myChartForm1";
			this.myChartForm1.RightAxisUnit = "";
			this.myChartForm1.LegendLocation = "左侧内部";
			this.myChartForm1.Size = new System.Drawing.Size(785, 537);
			this.myChartForm1.StackedChartCount = 0;
			this.myChartForm1.TabIndex = 0;
			this.myChartForm1.TimeType = GalnoLin.TimeUpdate.None;
			// 
			// AnalysisChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
			this.ClientSize = new System.Drawing.Size(1004, 559);
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AnalysisChart";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "星河图表生成器";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AnalysisChart_FormClosing);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private AnalysisTabCard analysisTabCard1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private MyChartForm myChartForm1;
    }
}
#pragma warning restore 1591
