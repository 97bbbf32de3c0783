namespace GalnoLin
{
    partial class LoginForm
    {
        private System.ComponentModel.IContainer components;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.userName = new System.Windows.Forms.TextBox();
            this.passWord = new System.Windows.Forms.TextBox();
            this.regLink = new System.Windows.Forms.LinkLabel();
            this.forgetPass = new System.Windows.Forms.LinkLabel();
            this.savePassCheckedButton = new System.Windows.Forms.CheckBox();
            this.autoLoginCheckedButton = new System.Windows.Forms.CheckBox();
            this.waitTimer = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.closebutton1 = new System.Windows.Forms.Button();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.waitTime = new System.Windows.Forms.Label();
            this.usernametiplable = new System.Windows.Forms.Label();
            this.passwordtiplabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.bottomlabel1 = new System.Windows.Forms.Label();
            this.bottomlinkLabel1 = new System.Windows.Forms.LinkLabel();
            this.loginButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // userName
            // 
            this.userName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.userName, "userName");
            this.userName.Name = "userName";
            this.userName.Tag = "userName";
            this.userName.TextChanged += new System.EventHandler(this.userName_TextChanged);
            this.userName.Enter += new System.EventHandler(this.userName_Enter);
            this.userName.Leave += new System.EventHandler(this.userName_Leave);
            // 
            // passWord
            // 
            this.passWord.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.passWord, "passWord");
            this.passWord.Name = "passWord";
            this.passWord.Tag = "passWord";
            this.passWord.UseSystemPasswordChar = true;
            this.passWord.TextChanged += new System.EventHandler(this.passWord_TextChanged);
            this.passWord.Enter += new System.EventHandler(this.passWord_Enter);
            this.passWord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.passWord_KeyDown);
            this.passWord.Leave += new System.EventHandler(this.passWord_Leave);
            // 
            // regLink
            // 
            resources.ApplyResources(this.regLink, "regLink");
            this.regLink.BackColor = System.Drawing.Color.Transparent;
            this.regLink.LinkColor = System.Drawing.Color.Gray;
            this.regLink.Name = "regLink";
            this.regLink.TabStop = true;
            this.regLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.regLink_LinkClicked);
            // 
            // forgetPass
            // 
            resources.ApplyResources(this.forgetPass, "forgetPass");
            this.forgetPass.BackColor = System.Drawing.Color.Transparent;
            this.forgetPass.LinkColor = System.Drawing.Color.Gray;
            this.forgetPass.Name = "forgetPass";
            this.forgetPass.TabStop = true;
            this.forgetPass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.forgetPass_LinkClicked);
            // 
            // savePassCheckedButton
            // 
            resources.ApplyResources(this.savePassCheckedButton, "savePassCheckedButton");
            this.savePassCheckedButton.BackColor = System.Drawing.Color.Transparent;
            this.savePassCheckedButton.Name = "savePassCheckedButton";
            this.savePassCheckedButton.UseVisualStyleBackColor = false;
            this.savePassCheckedButton.CheckedChanged += new System.EventHandler(this.savePassCheckedButton_CheckedChanged);
            // 
            // autoLoginCheckedButton
            // 
            resources.ApplyResources(this.autoLoginCheckedButton, "autoLoginCheckedButton");
            this.autoLoginCheckedButton.BackColor = System.Drawing.Color.Transparent;
            this.autoLoginCheckedButton.Name = "autoLoginCheckedButton";
            this.autoLoginCheckedButton.UseVisualStyleBackColor = false;
            this.autoLoginCheckedButton.CheckedChanged += new System.EventHandler(this.autoLoginCheckedButton_CheckedChanged);
            // 
            // waitTimer
            // 
            this.waitTimer.Interval = 1000;
            this.waitTimer.Tick += new System.EventHandler(this.waitTimer_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
            // 
            // closebutton1
            // 
            this.closebutton1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.closebutton1.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.closebutton1, "closebutton1");
            this.closebutton1.ForeColor = System.Drawing.Color.White;
            this.closebutton1.Image = global::GalnoLin.Properties.Resources.关闭;
            this.closebutton1.Name = "closebutton1";
            this.closebutton1.UseVisualStyleBackColor = false;
            this.closebutton1.Click += new System.EventHandler(this.closebutton1_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseDown);
            this.pictureBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox_MouseMove);
            // 
            // waitTime
            // 
            this.waitTime.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.waitTime, "waitTime");
            this.waitTime.Name = "waitTime";
            // 
            // usernametiplable
            // 
            resources.ApplyResources(this.usernametiplable, "usernametiplable");
            this.usernametiplable.BackColor = System.Drawing.Color.Transparent;
            this.usernametiplable.ForeColor = System.Drawing.Color.Gray;
            this.usernametiplable.Name = "usernametiplable";
            this.usernametiplable.Click += new System.EventHandler(this.usernametiplable_Click);
            // 
            // passwordtiplabel
            // 
            resources.ApplyResources(this.passwordtiplabel, "passwordtiplabel");
            this.passwordtiplabel.BackColor = System.Drawing.Color.Transparent;
            this.passwordtiplabel.ForeColor = System.Drawing.Color.Gray;
            this.passwordtiplabel.Name = "passwordtiplabel";
            this.passwordtiplabel.Click += new System.EventHandler(this.passwordtiplabel_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.userName);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.passwordtiplabel);
            this.panel2.Controls.Add(this.passWord);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // bottomlabel1
            // 
            resources.ApplyResources(this.bottomlabel1, "bottomlabel1");
            this.bottomlabel1.BackColor = System.Drawing.Color.Transparent;
            this.bottomlabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bottomlabel1.Name = "bottomlabel1";
            // 
            // bottomlinkLabel1
            // 
            resources.ApplyResources(this.bottomlinkLabel1, "bottomlinkLabel1");
            this.bottomlinkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.bottomlinkLabel1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bottomlinkLabel1.LinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bottomlinkLabel1.Name = "bottomlinkLabel1";
            this.bottomlinkLabel1.TabStop = true;
            this.bottomlinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.bottomlinkLabel1_LinkClicked);
            // 
            // loginButton
            // 
            this.loginButton.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.loginButton, "loginButton");
            this.loginButton.FlatAppearance.BorderSize = 0;
            this.loginButton.ForeColor = System.Drawing.Color.White;
            this.loginButton.Image = global::GalnoLin.Properties.Resources.登录按钮;
            this.loginButton.Name = "loginButton";
            this.loginButton.UseVisualStyleBackColor = false;
            this.loginButton.Click += new System.EventHandler(this.OnLogin);
            this.loginButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.loginButton_MouseDown);
            this.loginButton.MouseLeave += new System.EventHandler(this.loginButton_MouseLeave);
            this.loginButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.loginButton_MouseMove);
            // 
            // LoginForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.loginButton);
            this.Controls.Add(this.bottomlinkLabel1);
            this.Controls.Add(this.bottomlabel1);
            this.Controls.Add(this.usernametiplable);
            this.Controls.Add(this.waitTime);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.closebutton1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.autoLoginCheckedButton);
            this.Controls.Add(this.savePassCheckedButton);
            this.Controls.Add(this.forgetPass);
            this.Controls.Add(this.regLink);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoginForm_FormClosed);
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox userName;
        private System.Windows.Forms.TextBox passWord;
        private System.Windows.Forms.LinkLabel regLink;
        private System.Windows.Forms.LinkLabel forgetPass;
        private System.Windows.Forms.CheckBox savePassCheckedButton;
        private System.Windows.Forms.CheckBox autoLoginCheckedButton;
        private System.Windows.Forms.Timer waitTimer;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button closebutton1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label waitTime;
        private System.Windows.Forms.Label usernametiplable;
        private System.Windows.Forms.Label passwordtiplabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label bottomlabel1;
        private System.Windows.Forms.LinkLabel bottomlinkLabel1;
        private System.Windows.Forms.Button loginButton;
    }
}
