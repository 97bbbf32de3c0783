namespace MivoFen
{
    partial class UpdateForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateForm));
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.updateProgressBar = new GalnoLin.Controls.NorronorPrograssBar();
            this.closebutton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // closebutton
            // 
            this.closebutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closebutton.BackColor = System.Drawing.Color.Transparent;
            this.closebutton.FlatAppearance.BorderSize = 0;
            this.closebutton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closebutton.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.closebutton.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.closebutton.ImageIndex = 3;
            this.closebutton.Location = new System.Drawing.Point(515, 215);
            this.closebutton.Name = "closebutton";
            this.closebutton.Size = new System.Drawing.Size(47, 21);
            this.closebutton.TabIndex = 4;
            this.closebutton.Text = "取消";
            this.closebutton.UseVisualStyleBackColor = false;
            this.closebutton.Visible = false;
            this.closebutton.Click += new System.EventHandler(this.closebutton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::MivoFen.Properties.Resources.默认广告栏;
            this.pictureBox1.Location = new System.Drawing.Point(10, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(538, 264);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.updateProgressBar);
            this.panel1.Location = new System.Drawing.Point(10, 284);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(538, 24);
            this.panel1.TabIndex = 5;
            // 
            // updateProgressBar
            // 
            this.updateProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.updateProgressBar.Location = new System.Drawing.Point(0, 0);
            this.updateProgressBar.Margin = new System.Windows.Forms.Padding(0);
            this.updateProgressBar.Name = "updateProgressBar";
            this.updateProgressBar.Size = new System.Drawing.Size(538, 24);
            this.updateProgressBar.TabIndex = 3;
            this.updateProgressBar.Text = "正在为您更新数据，请稍候。。。";
            this.updateProgressBar.TextColor = System.Drawing.Color.Red;
            this.updateProgressBar.TextFont = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            // 
            // UpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(558, 318);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.closebutton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UpdateForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自动更新";
            this.Shown += new System.EventHandler(this.UpdateForm_Shown_1);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UpdateForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private GalnoLin.Controls.NorronorPrograssBar updateProgressBar;
        private System.Windows.Forms.Button closebutton;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
    }
}
