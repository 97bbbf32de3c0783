namespace GalnoLin.Analysis.ComputOperate
{
    partial class CustomTableControl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.treeTablePicker2 = new GalnoLin.Controls.TreeTablePicker();
            this.treeTablePicker1 = new GalnoLin.Controls.TreeTablePicker();
            this.SuspendLayout();
            // 
            // treeTablePicker2
            // 
            this.treeTablePicker2.Location = new System.Drawing.Point(5, 61);
            this.treeTablePicker2.Name = "treeTablePicker2";
            this.treeTablePicker2.Size = new System.Drawing.Size(144, 55);
            this.treeTablePicker2.TabIndex = 1;
            // 
            // treeTablePicker1
            // 
            this.treeTablePicker1.Location = new System.Drawing.Point(5, 3);
            this.treeTablePicker1.Name = "treeTablePicker1";
            this.treeTablePicker1.Size = new System.Drawing.Size(144, 55);
            this.treeTablePicker1.TabIndex = 0;
            // 
            // CustomTableControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeTablePicker2);
            this.Controls.Add(this.treeTablePicker1);
            this.Name = "CustomTableControl";
            this.Size = new System.Drawing.Size(152, 124);
            this.ResumeLayout(false);

        }

        #endregion

        private GalnoLin.Controls.TreeTablePicker treeTablePicker1;
        private GalnoLin.Controls.TreeTablePicker treeTablePicker2;
    }
}
