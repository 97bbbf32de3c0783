namespace GalnoLin.Analysis
{
    partial class MyChartForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MyChartForm));
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_line = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_arrow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_rectangle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ellipse = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_parallelline = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_verticalline = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_remark = new System.Windows.Forms.ToolStripButton();
            this.toolStripenableMyChartCrossline = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_toLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_enLarge = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_narrow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_toRight = new System.Windows.Forms.ToolStripButton();
            this.label3 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label9 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl1 = new GalnoLin.Controls.NorronorTabControlEx();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel_Date = new System.Windows.Forms.Panel();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.label_ChartAxisAttribute = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new GalnoLin.Controls.NorronorCustomCombobox(this.components);
            this.panel6 = new System.Windows.Forms.Panel();
            this.cleardataButton = new System.Windows.Forms.Button();
            this.savemychartButton = new System.Windows.Forms.Button();
            this.savechartButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.DrawLineColor = new GalnoLin.Controls.ColorPlan();
            this.chartCrossLineColor = new GalnoLin.Controls.ColorPlan();
            this.norronorCustomCombobox1 = new GalnoLin.Controls.NorronorImageCombobox(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.toolTip_fortoolstrip = new System.Windows.Forms.ToolTip(this.components);
            this.label_Y = new System.Windows.Forms.Label();
            this.label_X = new System.Windows.Forms.Label();
            this.label_Y2 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.保存到我的图库ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出为图片ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出到excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出到剪贴板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出数据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.清除所有数据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel_ChartAxisAttribute = new System.Windows.Forms.Panel();
            this.norronorChartAxisAttribute1 = new GalnoLin.Analysis.MyChart.NorronorChartAxisAttribute();
            this.textBox1 = new GalnoLin.Analysis.MyChart.NorronorTextAndLabel();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel_Date.SuspendLayout();
            this.panel6.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel_ChartAxisAttribute.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart1
            // 
            this.chart1.BackColor = System.Drawing.Color.Transparent;
            chartArea1.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.LabelAutoFitMaxFontSize = 12;
            chartArea1.AxisX.LabelAutoFitMinFontSize = 8;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("宋体", 12F);
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX2.IsStartedFromZero = false;
            chartArea1.AxisX2.LabelAutoFitMaxFontSize = 12;
            chartArea1.AxisX2.LabelAutoFitMinFontSize = 8;
            chartArea1.AxisX2.LabelStyle.Font = new System.Drawing.Font("宋体", 12F);
            chartArea1.AxisX2.MajorGrid.Enabled = false;
            chartArea1.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.LabelAutoFitMaxFontSize = 12;
            chartArea1.AxisY.LabelAutoFitMinFontSize = 8;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("宋体", 12F);
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Stacked;
            chartArea1.AxisY2.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
            chartArea1.AxisY2.IsStartedFromZero = false;
            chartArea1.AxisY2.LabelAutoFitMaxFontSize = 12;
            chartArea1.AxisY2.LabelAutoFitMinFontSize = 8;
            chartArea1.AxisY2.LabelStyle.Font = new System.Drawing.Font("宋体", 12F);
            chartArea1.AxisY2.MajorGrid.Enabled = false;
            chartArea1.AxisY2.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Stacked;
            chartArea1.BackColor = System.Drawing.Color.Transparent;
            chartArea1.CursorX.Interval = 0D;
            chartArea1.CursorY.Interval = 0D;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            legend1.Font = new System.Drawing.Font("宋体", 12F);
            legend1.IsTextAutoFit = false;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(0, 153);
            this.chart1.Name = "chart1";
            this.chart1.Size = new System.Drawing.Size(800, 240);
            this.chart1.TabIndex = 0;
            this.chart1.Text = "chart1";
            this.chart1.AnnotationPositionChanging += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.AnnotationPositionChangingEventArgs>(this.chart1_AnnotationPositionChanging);
            this.chart1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseClick);
            this.chart1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.chart1.MouseEnter += new System.EventHandler(this.chart1_MouseEnter);
            this.chart1.MouseLeave += new System.EventHandler(this.chart1_MouseLeave);
            this.chart1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            this.chart1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            // 
            // toolStrip1
            // 
            this.toolStrip1.CanOverflow = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(22, 19);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton_line,
            this.toolStripButton_arrow,
            this.toolStripButton_rectangle,
            this.toolStripButton_ellipse,
            this.toolStripButton_parallelline,
            this.toolStripButton_verticalline,
            this.toolStripButton_remark,
            this.toolStripenableMyChartCrossline,
            this.toolStripButton_toLeft,
            this.toolStripButton_enLarge,
            this.toolStripButton_narrow,
            this.toolStripButton_toRight});
            this.toolStrip1.Location = new System.Drawing.Point(0, 395);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 26);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.AutoSize = false;
            this.toolStripButton1.AutoToolTip = false;
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.MergeIndex = 1;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton1.Text = "擦除";
            this.toolStripButton1.Click += new System.EventHandler(this.OnChartSublineClick);
            this.toolStripButton1.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton1.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripButton_line
            // 
            this.toolStripButton_line.AutoSize = false;
            this.toolStripButton_line.AutoToolTip = false;
            this.toolStripButton_line.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_line.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_line.Image")));
            this.toolStripButton_line.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_line.MergeIndex = 1;
            this.toolStripButton_line.Name = "toolStripButton_line";
            this.toolStripButton_line.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_line.Text = "直线";
            this.toolStripButton_line.Click += new System.EventHandler(this.OnChartSublineClick);
            this.toolStripButton_line.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_line.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripButton_arrow
            // 
            this.toolStripButton_arrow.AutoSize = false;
            this.toolStripButton_arrow.AutoToolTip = false;
            this.toolStripButton_arrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_arrow.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_arrow.Image")));
            this.toolStripButton_arrow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_arrow.MergeIndex = 1;
            this.toolStripButton_arrow.Name = "toolStripButton_arrow";
            this.toolStripButton_arrow.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_arrow.Text = "箭头";
            this.toolStripButton_arrow.Click += new System.EventHandler(this.OnChartSublineClick);
            this.toolStripButton_arrow.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_arrow.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripButton_rectangle
            // 
            this.toolStripButton_rectangle.AutoSize = false;
            this.toolStripButton_rectangle.AutoToolTip = false;
            this.toolStripButton_rectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_rectangle.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_rectangle.Image")));
            this.toolStripButton_rectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_rectangle.MergeIndex = 1;
            this.toolStripButton_rectangle.Name = "toolStripButton_rectangle";
            this.toolStripButton_rectangle.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_rectangle.Text = "矩形";
            this.toolStripButton_rectangle.Click += new System.EventHandler(this.OnChartSublineClick);
            this.toolStripButton_rectangle.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_rectangle.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripButton_ellipse
            // 
            this.toolStripButton_ellipse.AutoSize = false;
            this.toolStripButton_ellipse.AutoToolTip = false;
            this.toolStripButton_ellipse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_ellipse.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ellipse.Image")));
            this.toolStripButton_ellipse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ellipse.MergeIndex = 1;
            this.toolStripButton_ellipse.Name = "toolStripButton_ellipse";
            this.toolStripButton_ellipse.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_ellipse.Text = "椭圆";
            this.toolStripButton_ellipse.Click += new System.EventHandler(this.OnChartSublineClick);
            this.toolStripButton_ellipse.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_ellipse.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripButton_parallelline
            // 
            this.toolStripButton_parallelline.AutoSize = false;
            this.toolStripButton_parallelline.AutoToolTip = false;
            this.toolStripButton_parallelline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_parallelline.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_parallelline.Image")));
            this.toolStripButton_parallelline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_parallelline.MergeIndex = 1;
            this.toolStripButton_parallelline.Name = "toolStripButton_parallelline";
            this.toolStripButton_parallelline.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_parallelline.Text = "水平线";
            this.toolStripButton_parallelline.Click += new System.EventHandler(this.OnChartSublineClick);
            this.toolStripButton_parallelline.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_parallelline.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripButton_verticalline
            // 
            this.toolStripButton_verticalline.AutoSize = false;
            this.toolStripButton_verticalline.AutoToolTip = false;
            this.toolStripButton_verticalline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_verticalline.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_verticalline.Image")));
            this.toolStripButton_verticalline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_verticalline.MergeIndex = 1;
            this.toolStripButton_verticalline.Name = "toolStripButton_verticalline";
            this.toolStripButton_verticalline.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_verticalline.Text = "垂直线";
            this.toolStripButton_verticalline.Click += new System.EventHandler(this.OnChartSublineClick);
            this.toolStripButton_verticalline.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_verticalline.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripButton_remark
            // 
            this.toolStripButton_remark.AutoSize = false;
            this.toolStripButton_remark.AutoToolTip = false;
            this.toolStripButton_remark.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_remark.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_remark.Image")));
            this.toolStripButton_remark.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_remark.MergeIndex = 1;
            this.toolStripButton_remark.Name = "toolStripButton_remark";
            this.toolStripButton_remark.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_remark.Text = "添加备注";
            this.toolStripButton_remark.Click += new System.EventHandler(this.OnChartSublineClick);
            this.toolStripButton_remark.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_remark.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripenableMyChartCrossline
            // 
            this.toolStripenableMyChartCrossline.AutoSize = false;
            this.toolStripenableMyChartCrossline.AutoToolTip = false;
            this.toolStripenableMyChartCrossline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripenableMyChartCrossline.Image = GalnoLinRC.十字线显示;
            this.toolStripenableMyChartCrossline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripenableMyChartCrossline.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.toolStripenableMyChartCrossline.MergeIndex = 2;
            this.toolStripenableMyChartCrossline.Name = "toolStripenableMyChartCrossline";
            this.toolStripenableMyChartCrossline.Size = new System.Drawing.Size(26, 23);
            this.toolStripenableMyChartCrossline.Text = "隐藏图表区十字线";
            this.toolStripenableMyChartCrossline.Click += new System.EventHandler(this.toolStripenableMyChartCrossline_Click);
            this.toolStripenableMyChartCrossline.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripenableMyChartCrossline.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            // 
            // toolStripButton_toLeft
            // 
            this.toolStripButton_toLeft.AutoSize = false;
            this.toolStripButton_toLeft.AutoToolTip = false;
            this.toolStripButton_toLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_toLeft.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_toLeft.Image")));
            this.toolStripButton_toLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_toLeft.Margin = new System.Windows.Forms.Padding(30, 1, 0, 2);
            this.toolStripButton_toLeft.MergeIndex = 3;
            this.toolStripButton_toLeft.Name = "toolStripButton_toLeft";
            this.toolStripButton_toLeft.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_toLeft.Text = "图表左移";
            this.toolStripButton_toLeft.Click += new System.EventHandler(this.ChartScaling_Click);
            this.toolStripButton_toLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripButton_MouseDown);
            this.toolStripButton_toLeft.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_toLeft.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            this.toolStripButton_toLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripButton_MouseUp);
            // 
            // toolStripButton_enLarge
            // 
            this.toolStripButton_enLarge.AutoSize = false;
            this.toolStripButton_enLarge.AutoToolTip = false;
            this.toolStripButton_enLarge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_enLarge.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_enLarge.Image")));
            this.toolStripButton_enLarge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_enLarge.MergeIndex = 3;
            this.toolStripButton_enLarge.Name = "toolStripButton_enLarge";
            this.toolStripButton_enLarge.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_enLarge.Text = "图表放大";
            this.toolStripButton_enLarge.Click += new System.EventHandler(this.ChartScaling_Click);
            this.toolStripButton_enLarge.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripButton_MouseDown);
            this.toolStripButton_enLarge.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_enLarge.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            this.toolStripButton_enLarge.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripButton_MouseUp);
            // 
            // toolStripButton_narrow
            // 
            this.toolStripButton_narrow.AutoSize = false;
            this.toolStripButton_narrow.AutoToolTip = false;
            this.toolStripButton_narrow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_narrow.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_narrow.Image")));
            this.toolStripButton_narrow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_narrow.MergeIndex = 3;
            this.toolStripButton_narrow.Name = "toolStripButton_narrow";
            this.toolStripButton_narrow.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_narrow.Text = "图表缩小";
            this.toolStripButton_narrow.Click += new System.EventHandler(this.ChartScaling_Click);
            this.toolStripButton_narrow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripButton_MouseDown);
            this.toolStripButton_narrow.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_narrow.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            this.toolStripButton_narrow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripButton_MouseUp);
            // 
            // toolStripButton_toRight
            // 
            this.toolStripButton_toRight.AutoSize = false;
            this.toolStripButton_toRight.AutoToolTip = false;
            this.toolStripButton_toRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_toRight.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_toRight.Image")));
            this.toolStripButton_toRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_toRight.MergeIndex = 3;
            this.toolStripButton_toRight.Name = "toolStripButton_toRight";
            this.toolStripButton_toRight.Size = new System.Drawing.Size(26, 23);
            this.toolStripButton_toRight.Text = "图表右移";
            this.toolStripButton_toRight.Click += new System.EventHandler(this.ChartScaling_Click);
            this.toolStripButton_toRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripButton_MouseDown);
            this.toolStripButton_toRight.MouseEnter += new System.EventHandler(this.toolStripButton_MouseEnter);
            this.toolStripButton_toRight.MouseLeave += new System.EventHandler(this.toolStripButton_MouseLeave);
            this.toolStripButton_toRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.toolStripButton_MouseUp);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(651, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(5, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "图表来源:";
            this.label3.Visible = false;
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(779, 40);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(10, 21);
            this.textBox3.TabIndex = 6;
            this.textBox3.Visible = false;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.label5.Image = GalnoLinRC.图例位置;
            this.label5.Location = new System.Drawing.Point(10, 14);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(15, 13);
            this.label5.TabIndex = 8;
            this.toolTip1.SetToolTip(this.label5, "图例位置");
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(763, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "开始时间:";
            this.label8.Visible = false;
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CalendarForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.dateTimePicker1.CalendarTitleForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.dateTimePicker1.CalendarTrailingForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(3, 8);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(96, 21);
            this.dateTimePicker1.TabIndex = 15;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.label9.Location = new System.Drawing.Point(101, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(12, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "-";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CalendarForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.dateTimePicker2.CalendarTitleForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.dateTimePicker2.CalendarTrailingForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(115, 8);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(96, 21);
            this.dateTimePicker2.TabIndex = 17;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBox1.Location = new System.Drawing.Point(750, 1);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(126, 16);
            this.checkBox1.TabIndex = 18;
            this.checkBox1.Text = "自动添加最近数据:";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(800, 150);
            this.tableLayoutPanel1.TabIndex = 20;
            // 
            // tabControl1
            // 
            this.tabControl1.ArrowColor = System.Drawing.Color.Black;
            this.tabControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.tabControl1.BaseColor = System.Drawing.Color.Transparent;
            this.tabControl1.BorderColor = System.Drawing.Color.Transparent;
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 41);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(800, 109);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            this.tabControl1.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Deselecting);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.panel1.Controls.Add(this.panel_Date);
            this.panel1.Controls.Add(this.label_ChartAxisAttribute);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.textBox3);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 41);
            this.panel1.TabIndex = 1;
            // 
            // panel_Date
            // 
            this.panel_Date.Controls.Add(this.dateTimePicker1);
            this.panel_Date.Controls.Add(this.label9);
            this.panel_Date.Controls.Add(this.dateTimePicker2);
            this.panel_Date.Controls.Add(this.checkBox2);
            this.panel_Date.Controls.Add(this.button3);
            this.panel_Date.Location = new System.Drawing.Point(227, 2);
            this.panel_Date.Name = "panel_Date";
            this.panel_Date.Size = new System.Drawing.Size(334, 36);
            this.panel_Date.TabIndex = 30;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.checkBox2.Location = new System.Drawing.Point(218, 11);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(72, 16);
            this.checkBox2.TabIndex = 24;
            this.checkBox2.Text = "最新数据";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.button3.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(241)))), ((int)(((byte)(241)))));
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(202)))), ((int)(((byte)(215)))), ((int)(((byte)(236)))));
            this.button3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(224)))), ((int)(((byte)(244)))));
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Image = global::GalnoLin.Properties.Resources.刷新;
            this.button3.Location = new System.Drawing.Point(299, 6);
            this.button3.Name = "button3";
            this.button3.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.button3.Size = new System.Drawing.Size(24, 24);
            this.button3.TabIndex = 20;
            this.toolTip1.SetToolTip(this.button3, "更改时间");
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label_ChartAxisAttribute
            // 
            this.label_ChartAxisAttribute.Image = global::GalnoLin.Properties.Resources.下拉箭头;
            this.label_ChartAxisAttribute.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label_ChartAxisAttribute.Location = new System.Drawing.Point(137, 11);
            this.label_ChartAxisAttribute.Name = "label_ChartAxisAttribute";
            this.label_ChartAxisAttribute.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label_ChartAxisAttribute.Size = new System.Drawing.Size(84, 20);
            this.label_ChartAxisAttribute.TabIndex = 29;
            this.label_ChartAxisAttribute.Text = "坐标轴选项  ";
            this.label_ChartAxisAttribute.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label_ChartAxisAttribute.Click += new System.EventHandler(this.label_ChartAxisAttribute_MouseEnter);
            this.label_ChartAxisAttribute.Paint += new System.Windows.Forms.PaintEventHandler(this.label_ChartAxisAttribute_Paint);
            this.label_ChartAxisAttribute.MouseEnter += new System.EventHandler(this.label_ChartAxisAttribute_MouseEnter);
            // 
            // label1
            // 
            this.label1.Image = global::GalnoLin.Properties.Resources.轴选项;
            this.label1.Location = new System.Drawing.Point(117, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 13);
            this.label1.TabIndex = 26;
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = System.Drawing.Color.White;
            this.comboBox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205)))));
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "左侧内部",
            "左侧外部",
            "右侧内部",
            "右侧外部",
            "底部"});
            this.comboBox1.Location = new System.Drawing.Point(31, 10);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(78, 20);
            this.comboBox1.TabIndex = 19;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.cleardataButton);
            this.panel6.Controls.Add(this.savemychartButton);
            this.panel6.Controls.Add(this.savechartButton);
            this.panel6.Location = new System.Drawing.Point(637, 158);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(160, 35);
            this.panel6.TabIndex = 32;
            // 
            // cleardataButton
            // 
            this.cleardataButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.cleardataButton.BackColor = System.Drawing.Color.Transparent;
            this.cleardataButton.FlatAppearance.BorderSize = 0;
            this.cleardataButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cleardataButton.Font = new System.Drawing.Font("宋体", 9F);
            this.cleardataButton.Image = global::GalnoLin.Properties.Resources.清除数据_1;
            this.cleardataButton.Location = new System.Drawing.Point(113, 6);
            this.cleardataButton.Name = "cleardataButton";
            this.cleardataButton.Size = new System.Drawing.Size(40, 22);
            this.cleardataButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.cleardataButton, "清除所有数据");
            this.cleardataButton.UseVisualStyleBackColor = false;
            this.cleardataButton.Click += new System.EventHandler(this.cleardataButton_Click);
            // 
            // savemychartButton
            // 
            this.savemychartButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.savemychartButton.BackColor = System.Drawing.Color.Transparent;
            this.savemychartButton.FlatAppearance.BorderSize = 0;
            this.savemychartButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.savemychartButton.Font = new System.Drawing.Font("宋体", 9F);
            this.savemychartButton.Image = global::GalnoLin.Properties.Resources.保存到我的图库_1;
            this.savemychartButton.Location = new System.Drawing.Point(71, 6);
            this.savemychartButton.Name = "savemychartButton";
            this.savemychartButton.Size = new System.Drawing.Size(40, 22);
            this.savemychartButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.savemychartButton, "保存到我的图库");
            this.savemychartButton.UseVisualStyleBackColor = false;
            this.savemychartButton.Click += new System.EventHandler(this.savemychartButton_Click);
            // 
            // savechartButton
            // 
            this.savechartButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.savechartButton.BackColor = System.Drawing.Color.Transparent;
            this.savechartButton.FlatAppearance.BorderSize = 0;
            this.savechartButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.savechartButton.Font = new System.Drawing.Font("宋体", 9F);
            this.savechartButton.Image = global::GalnoLin.Properties.Resources.导出默认;
            this.savechartButton.Location = new System.Drawing.Point(29, 6);
            this.savechartButton.Name = "savechartButton";
            this.savechartButton.Size = new System.Drawing.Size(40, 22);
            this.savechartButton.TabIndex = 8;
            this.toolTip1.SetToolTip(this.savechartButton, "导出数据");
            this.savechartButton.UseVisualStyleBackColor = false;
            this.savechartButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.savechartButton_MouseDown);
            // 
            // DrawLineColor
            // 
            this.DrawLineColor.BackColor = System.Drawing.Color.Red;
            this.DrawLineColor.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(157)))), ((int)(((byte)(207)))));
            this.DrawLineColor.Location = new System.Drawing.Point(666, 238);
            this.DrawLineColor.Name = "DrawLineColor";
            this.DrawLineColor.SelectedColor = System.Drawing.Color.Red;
            this.DrawLineColor.Size = new System.Drawing.Size(19, 19);
            this.DrawLineColor.TabIndex = 42;
            this.toolTip1.SetToolTip(this.DrawLineColor, "绘图线条颜色");
            // 
            // chartCrossLineColor
            // 
            this.chartCrossLineColor.BackColor = System.Drawing.Color.Red;
            this.chartCrossLineColor.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(157)))), ((int)(((byte)(207)))));
            this.chartCrossLineColor.Location = new System.Drawing.Point(701, 238);
            this.chartCrossLineColor.Name = "chartCrossLineColor";
            this.chartCrossLineColor.SelectedColor = System.Drawing.Color.Red;
            this.chartCrossLineColor.Size = new System.Drawing.Size(19, 19);
            this.chartCrossLineColor.TabIndex = 41;
            this.toolTip1.SetToolTip(this.chartCrossLineColor, "图表区十字线颜色");
            // 
            // norronorCustomCombobox1
            // 
            this.norronorCustomCombobox1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(157)))), ((int)(((byte)(207)))));
            this.norronorCustomCombobox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.norronorCustomCombobox1.DropDownImageList = this.imageList1;
            this.norronorCustomCombobox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.norronorCustomCombobox1.DropDownWidth = 90;
            this.norronorCustomCombobox1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.norronorCustomCombobox1.HollImage = GalnoLinRC.线宽;
            this.norronorCustomCombobox1.ItemHeight = 16;
            this.norronorCustomCombobox1.Location = new System.Drawing.Point(734, 238);
            this.norronorCustomCombobox1.Name = "norronorCustomCombobox1";
            this.norronorCustomCombobox1.Size = new System.Drawing.Size(34, 22);
            this.norronorCustomCombobox1.TabIndex = 40;
            this.toolTip1.SetToolTip(this.norronorCustomCombobox1, "线条宽度");
            this.norronorCustomCombobox1.SelectedIndexChanged += new System.EventHandler(this.norronorCustomCombobox1_SelectedIndexChanged);
            this.norronorCustomCombobox1.DropDownClosed += new System.EventHandler(this.norronorCustomCombobox1_DropDownClosed);
            this.norronorCustomCombobox1.MouseEnter += new System.EventHandler(this.norronorCustomCombobox1_MouseEnter);
            this.norronorCustomCombobox1.MouseLeave += new System.EventHandler(this.norronorCustomCombobox1_MouseLeave);
            this.norronorCustomCombobox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.norronorCustomCombobox1_MouseMove);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(82, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(536, 369);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(184, 16);
            this.label2.TabIndex = 34;
            this.label2.Text = "来源：布瑞克农业数据库";
            // 
            // toolTip_fortoolstrip
            // 
            this.toolTip_fortoolstrip.AutomaticDelay = 300;
            // 
            // label_Y
            // 
            this.label_Y.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Y.AutoSize = true;
            this.label_Y.BackColor = System.Drawing.Color.White;
            this.label_Y.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Y.ForeColor = System.Drawing.Color.Red;
            this.label_Y.Location = new System.Drawing.Point(635, 196);
            this.label_Y.Name = "label_Y";
            this.label_Y.Size = new System.Drawing.Size(50, 10);
            this.label_Y.TabIndex = 36;
            this.label_Y.Text = "Y_zuobiao";
            this.label_Y.Visible = false;
            // 
            // label_X
            // 
            this.label_X.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_X.AutoSize = true;
            this.label_X.BackColor = System.Drawing.Color.White;
            this.label_X.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_X.ForeColor = System.Drawing.Color.Red;
            this.label_X.Location = new System.Drawing.Point(747, 196);
            this.label_X.Name = "label_X";
            this.label_X.Size = new System.Drawing.Size(50, 10);
            this.label_X.TabIndex = 37;
            this.label_X.Text = "X_zuobiao";
            this.label_X.Visible = false;
            // 
            // label_Y2
            // 
            this.label_Y2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label_Y2.AutoSize = true;
            this.label_Y2.BackColor = System.Drawing.Color.White;
            this.label_Y2.Font = new System.Drawing.Font("宋体", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Y2.ForeColor = System.Drawing.Color.Red;
            this.label_Y2.Location = new System.Drawing.Point(686, 196);
            this.label_Y2.Name = "label_Y2";
            this.label_Y2.Size = new System.Drawing.Size(55, 10);
            this.label_Y2.TabIndex = 38;
            this.label_Y2.Text = "Y2_zuobiao";
            this.label_Y2.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.保存到我的图库ToolStripMenuItem,
            this.导出ToolStripMenuItem,
            this.清除所有数据ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(161, 70);
            // 
            // 保存到我的图库ToolStripMenuItem
            // 
            this.保存到我的图库ToolStripMenuItem.Name = "保存到我的图库ToolStripMenuItem";
            this.保存到我的图库ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.保存到我的图库ToolStripMenuItem.Text = "保存到我的图库";
            this.保存到我的图库ToolStripMenuItem.Click += new System.EventHandler(this.savemychartButton_Click);
            // 
            // 导出ToolStripMenuItem
            // 
            this.导出ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.导出为图片ToolStripMenuItem,
            this.导出到excelToolStripMenuItem,
            this.导出到剪贴板ToolStripMenuItem,
            this.导出数据ToolStripMenuItem});
            this.导出ToolStripMenuItem.Name = "导出ToolStripMenuItem";
            this.导出ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.导出ToolStripMenuItem.Text = "导出";
            // 
            // 导出为图片ToolStripMenuItem
            // 
            this.导出为图片ToolStripMenuItem.Name = "导出为图片ToolStripMenuItem";
            this.导出为图片ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.导出为图片ToolStripMenuItem.Text = "导出为图片";
            this.导出为图片ToolStripMenuItem.Click += new System.EventHandler(this.SaveChartToPicture);
            // 
            // 导出到excelToolStripMenuItem
            // 
            this.导出到excelToolStripMenuItem.Name = "导出到excelToolStripMenuItem";
            this.导出到excelToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.导出到excelToolStripMenuItem.Text = "导出到excel";
            this.导出到excelToolStripMenuItem.Click += new System.EventHandler(this.SaveChartToExcel);
            // 
            // 导出到剪贴板ToolStripMenuItem
            // 
            this.导出到剪贴板ToolStripMenuItem.Name = "导出到剪贴板ToolStripMenuItem";
            this.导出到剪贴板ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.导出到剪贴板ToolStripMenuItem.Text = "导出到剪贴板";
            this.导出到剪贴板ToolStripMenuItem.Click += new System.EventHandler(this.SaveChartToClipboard);
            // 
            // 导出数据ToolStripMenuItem
            // 
            this.导出数据ToolStripMenuItem.Name = "导出数据ToolStripMenuItem";
            this.导出数据ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.导出数据ToolStripMenuItem.Text = "导出数据";
            this.导出数据ToolStripMenuItem.Click += new System.EventHandler(this.SaveChartToExcelAsData);
            // 
            // 清除所有数据ToolStripMenuItem
            // 
            this.清除所有数据ToolStripMenuItem.Name = "清除所有数据ToolStripMenuItem";
            this.清除所有数据ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.清除所有数据ToolStripMenuItem.Text = "清除所有数据";
            this.清除所有数据ToolStripMenuItem.Click += new System.EventHandler(this.cleardataButton_Click);
            // 
            // panel_ChartAxisAttribute
            // 
            this.panel_ChartAxisAttribute.Controls.Add(this.norronorChartAxisAttribute1);
            this.panel_ChartAxisAttribute.Location = new System.Drawing.Point(541, 263);
            this.panel_ChartAxisAttribute.Name = "panel_ChartAxisAttribute";
            this.panel_ChartAxisAttribute.Size = new System.Drawing.Size(256, 185);
            this.panel_ChartAxisAttribute.TabIndex = 44;
            this.panel_ChartAxisAttribute.Visible = false;
            // 
            // norronorChartAxisAttribute1
            // 
            this.norronorChartAxisAttribute1.AxisLeftUnit = "";
            this.norronorChartAxisAttribute1.AxisLeftInterval = "";
            this.norronorChartAxisAttribute1.AxisLeftMax = "";
            this.norronorChartAxisAttribute1.AxisLeftMin = "";
            this.norronorChartAxisAttribute1.AxisRightUnit = "";
            this.norronorChartAxisAttribute1.AxisRightInterval = "";
            this.norronorChartAxisAttribute1.AxisRightMax = "";
            this.norronorChartAxisAttribute1.AxisRightMin = "";
            this.norronorChartAxisAttribute1.BackColor = System.Drawing.Color.White;
            this.norronorChartAxisAttribute1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.norronorChartAxisAttribute1.Location = new System.Drawing.Point(0, 0);
            this.norronorChartAxisAttribute1.Name = "norronorChartAxisAttribute1";
            this.norronorChartAxisAttribute1.Size = new System.Drawing.Size(256, 185);
            this.norronorChartAxisAttribute1.TabIndex = 27;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.Color.Transparent;
            this.textBox1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new System.Drawing.Point(165, 170);
            this.textBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(470, 25);
            this.textBox1.TabIndex = 2;
            this.textBox1.TitleText = "";
            // 
            // MyChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel_ChartAxisAttribute);
            this.Controls.Add(this.DrawLineColor);
            this.Controls.Add(this.chartCrossLineColor);
            this.Controls.Add(this.norronorCustomCombobox1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label_Y2);
            this.Controls.Add(this.label_X);
            this.Controls.Add(this.label_Y);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.chart1);
            this.Name = "MyChartForm";
            this.Size = new System.Drawing.Size(800, 421);
            this.Load += new System.EventHandler(this.MyChartForm_Load);
            this.SizeChanged += new System.EventHandler(this.MyChartForm_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel_Date.ResumeLayout(false);
            this.panel_Date.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel_ChartAxisAttribute.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton_line;
        private System.Windows.Forms.ToolStripButton toolStripButton_arrow;
        private System.Windows.Forms.ToolStripButton toolStripButton_rectangle;
        private GalnoLin.Controls.NorronorTabControlEx tabControl1;
        private GalnoLin.Analysis.MyChart.NorronorTextAndLabel textBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.CheckBox checkBox1;
        private GalnoLin.Controls.NorronorCustomCombobox comboBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripButton toolStripButton_ellipse;
        private System.Windows.Forms.ToolStripButton toolStripButton_parallelline;
        private System.Windows.Forms.ToolStripButton toolStripButton_verticalline;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button cleardataButton;
        private System.Windows.Forms.Button savemychartButton;
        private System.Windows.Forms.Button savechartButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripButton toolStripButton_remark;
        private System.Windows.Forms.ToolTip toolTip_fortoolstrip;
        private System.Windows.Forms.Label label_Y;
        private System.Windows.Forms.Label label_X;
        private System.Windows.Forms.Label label_Y2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 保存到我的图库ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出为图片ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出到excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出到剪贴板ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 导出数据ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 清除所有数据ToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBox2;
        private GalnoLin.Controls.NorronorImageCombobox norronorCustomCombobox1;
        private System.Windows.Forms.ImageList imageList1;
        private GalnoLin.Controls.ColorPlan chartCrossLineColor;
        private System.Windows.Forms.ToolStripButton toolStripenableMyChartCrossline;
        private GalnoLin.Controls.ColorPlan DrawLineColor;
        private System.Windows.Forms.Panel panel_ChartAxisAttribute;
        private GalnoLin.Analysis.MyChart.NorronorChartAxisAttribute norronorChartAxisAttribute1;
        private System.Windows.Forms.Label label_ChartAxisAttribute;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripButton toolStripButton_toLeft;
        private System.Windows.Forms.ToolStripButton toolStripButton_enLarge;
        private System.Windows.Forms.ToolStripButton toolStripButton_narrow;
        private System.Windows.Forms.ToolStripButton toolStripButton_toRight;
        private System.Windows.Forms.Panel panel_Date;
    }
}
