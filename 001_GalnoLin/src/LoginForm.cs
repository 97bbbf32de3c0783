/*
 * Runs a borderless login window. The constructor restores the last saved login name, password and
 * auto-login choice from userInfo.dat, and when auto-login was saved, LoginForm_Load starts a
 * one-second countdown. Focusing either field, clicking the register or forgotten-password link,
 * or changing either checkbox stops the countdown. When the countdown runs out, the login button
 * is clicked or Enter is pressed in the password box, login sends the credentials and machine
 * identifiers in a request URL, copies the XML reply into static RemoteUser fields, rewrites
 * userInfo.dat, loads the Excel settings, closes with closeType 1 and shows MainForm. Closing the
 * form any other way ends the process.
 */
using System;
using System.Windows.Forms;
using GalnoLin.entity;
using GalnoLin.tools;
using Norronor.Core.Utils;
using System.Xml;
using System.IO;
using GalnoLin.IO;
using System.Runtime.Serialization;
using System.Management;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Xml.Linq;
using System.Drawing;

namespace GalnoLin
{
    public partial class LoginForm : Form
    {
        /// <summary>
        /// 登录成功
        /// </summary>
        protected int loginCode = -1;
        /// <summary>
        /// 自动登陆等待时间
        /// </summary>
        protected int autoLoginWaitTime = 7;
        /// <summary>
        /// 保存用户账号信息的本地文件
        /// </summary>
        protected LocalSavedUser user;
        /// <summary>
        /// 根据配置文件的SERVER_ADDR 替换 登录接口
        /// </summary>
        protected string loginURL = RemoteServices.LoginURL.Replace("<serverAddr>",CacheConfig.GetLocalConfig().SERVER_ADDR);
        /// <summary>
        /// Set to 1 only just before a successful login closes the form; LoginForm_FormClosed
        /// treats any other value, including the default 0, as the user quitting.
        /// </summary>
        protected int closeType;
        /// <summary>
        /// Cursor offset inside the form, taken at mouse-down and subtracted from the screen cursor
        /// position while dragging, so the form keeps the same grip point.
        /// </summary>
        private Point mPoint = new Point();
        /// <summary>
        /// 构造方法
        /// </summary>
        public LoginForm()
        {
            // Must run first, because the saved values below are written into the controls it
            // creates.
            InitializeComponent();
            loginCode = -1;///重置登录成功重置
            //加载用户登陆（保存）信息
            try {
                // If the file is missing, user stays null and the fields stay empty; any read or
                // deserialization error is swallowed by the catch below, so the form still opens
                // with whatever was filled in before the failure.
                if (File.Exists("userInfo.dat"))
                {
                    FileStream fs = new FileStream("userInfo.dat", FileMode.Open, FileAccess.Read);
                    DataContractSerializer formaterGet = new DataContractSerializer(typeof(LocalSavedUser));
                    // The stored password is the encrypted text written by login; it is decrypted
                    // only when the LoingPassword getter is read below.
                    user = (LocalSavedUser)formaterGet.ReadObject(fs);
                    fs.Close();
                    userName.Text = user.LoginName;
                    // An empty stored password means "save password" was off at the last
                    // successful login, so the checkbox stays unchecked.
                    if ("" != user.LoingPassword)
                    {
                        // Setting Checked fires savePassCheckedButton_CheckedChanged, which
                        // enables the auto-login box before it is checked below.
                        savePassCheckedButton.Checked = true;
                        passWord.Text = user.LoingPassword;
                    }
                    bool autoLogin = user.AutoLogin;
                    if (autoLogin)
                    {
                        // This only marks the checkbox; the countdown itself starts in
                        // LoginForm_Load.
                        autoLoginCheckedButton.Checked = true;
                    }
                }
            }catch(Exception e){

            } 


            try
            {
                // Failures while loading the icon are ignored, so the form still opens.
                this.Icon = GalnoLin.Properties.Resources.logo64;

            }
            catch {
            }
        }
        /// <summary>
        /// 是否登录成功
        /// </summary>
        public bool IsLogin
        {
            get
            {
                // loginCode starts at -1 and is set to 0 only in the success branch of login, so
                // this is true only after the server accepted a login.
                return 0 == loginCode;
            }
        }
        private void OnLogin(object sender, EventArgs e)
        {
            // Also reached through loginButton.PerformClick from the countdown and from Enter in
            // the password box.
            login();
        }
        #region 初始化UI变色逻辑与逻辑
        private void LoginForm_Load(object sender, EventArgs e)
        {
            // These colours replace the ones applied by the designer resources.
            this.closebutton1.BackColor = ColorTranslator.FromHtml("#97a2b4");
            this.usernametiplable.ForeColor = ColorTranslator.FromHtml("#999999");
            this.passwordtiplabel.ForeColor = ColorTranslator.FromHtml("#999999");

         this.userName.ForeColor = ColorTranslator.FromHtml("#444444");
            this.regLink.ForeColor =  
                this.forgetPass.ForeColor =
                this.savePassCheckedButton.ForeColor =
                this.autoLoginCheckedButton.ForeColor =
                this.bottomlabel1.ForeColor =
                this.bottomlinkLabel1.ForeColor = ColorTranslator.FromHtml("#666666");

            // Hides the placeholder labels when the constructor restored text, so a hint never
            // overlaps a restored value.
            if (!string.IsNullOrEmpty(userName.Text))
            {
                usernametiplable.Visible = false;
            }
            if (!string.IsNullOrEmpty(passWord.Text))
            {
                passwordtiplabel.Visible = false;
            }
            // With autoLoginWaitTime 7 and a 1000 ms interval, the first tick shows 6 and the
            // seventh tick triggers login, about seven seconds after load.
            if (autoLoginCheckedButton.Checked)
            {
                waitTimer.Start();
            }
        }
        /// <summary>
        /// 忘记密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void forgetPass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Stops the countdown so auto-login does not fire while the user is in the browser.
            waitTimer.Stop();
            waitTime.Text = "";
            Browser.Open(RemoteServices.RetrievePasswordURL);
        }
        /// <summary>
        /// 账号注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void regLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            waitTimer.Stop();
            waitTime.Text = "";
            Browser.Open(RemoteServices.RegisterAccountURL);
        }
        /// <summary>
        /// 保存账户密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void savePassCheckedButton_CheckedChanged(object sender, EventArgs e)
        {
            waitTimer.Stop();
            waitTime.Text = "";
            // Auto-login needs a saved password, so unchecking "save" also clears and disables
            // auto-login, which in turn fires autoLoginCheckedButton_CheckedChanged.
            if (savePassCheckedButton.Checked)
            {
                autoLoginCheckedButton.Enabled = true;
            }
            else
            {
                autoLoginCheckedButton.Checked = false;
                autoLoginCheckedButton.Enabled = false;
            }
        }
        /// <summary>
        /// 自动登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void autoLoginCheckedButton_CheckedChanged(object sender, EventArgs e)
        {
            waitTimer.Stop();
            waitTime.Text = "";
        } 
        #endregion
        /// <summary>
        /// 登录业务逻辑
        /// </summary>
        private void login()
        {
            waitTimer.Stop();
            waitTime.Text = "";
            // The trimmed copies are what get sent and saved; the local name hides the userName
            // field, so the control is reached through this.userName.
            string userName = this.userName.Text.Trim();
            if ("" == userName)
            {
                // An empty name puts hint text into the box and selects it so typing replaces it;
                // no request is sent.
                this.userName.Text = "输入用户名";
                this.userName.SelectAll();
                this.userName.Focus();
                return;
            }
            string pwd = this.passWord.Text.Trim();
            if ("" == pwd)
            {
                // A password that is empty or only spaces is cleared and focused, and no request
                // is sent.
                this.passWord.Text = "";
                this.passWord.SelectAll();
                this.passWord.Focus();
                return;
            }
            try
            {
                //登录接口的请求地址赋值
                string url = loginURL.Replace("<userName>", Uri.EscapeDataString(userName)).Replace("<passWord>", Uri.EscapeDataString(pwd));
                //获取物理地址
                string mac = MachineInfo.GetMacByNetworkInterface();
                // Placeholders in the configured URL template are replaced in turn: escaped name
                // and password, then the MAC address, then the two machine identifiers, which are
                // inserted as returned.
                url = url.Replace("<mac>", mac);
                //添加UUID
                string uuid = MachineInfo.CreateMD5UniqueID();
                // guidNew is the MD5-based identifier computed from the disk drive's PNP device
                // ID; uuid comes from the parameterless overload.
                string guidOld = MachineInfo.GetDiskDrivePNPDeviceID();
                string guidNew = MachineInfo.CreateMD5UniqueID(guidOld);
                url = url.Replace("<guid>", uuid);
                url = url.Replace("<newG>", guidNew);
                //请求登录
                HttpData httpData = new HttpData();
                // LoadXml throws on a reply that is not well-formed XML, and the generic catch
                // below handles that.
                string xmlData = httpData.ReadUrl(url);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlData);
                XmlNode node = null;
                // The reply must contain result/errorCode with a text child; if it does not, the
                // dereference throws into the generic handler.
                node = xmlDoc.SelectSingleNode("result/errorCode");
                string errorCode = node.FirstChild.Value;
                node = xmlDoc.SelectSingleNode("result/description");
                string description = "";
                int eCode = -1;
                // A non-numeric code shows a message and returns with loginCode still -1.
                if (!int.TryParse(errorCode, out eCode))
                {
                    MessageBox.Show("未知错误","来自示例数据终端");
                    return;
                }
                string userType = string.Empty;

                // 0 means success; -1 and 1 to 9 show the server's own description; any other
                // number shows a generic message.
                switch (eCode)
                {
                    case 0:
                        // The account node must exist and have non-empty text; otherwise loginCode
                        // stays -1 and nothing is saved.
                        node = xmlDoc.SelectSingleNode("result/account");
                        if (node == null || "" == node.FirstChild.Value)
                        {
                            MessageBox.Show("错误的用户信息！","来自示例数据终端");
                            break;
                        }
                        RemoteUser.account = node.InnerText;
                        RemoteUser.mac = mac;
                        // name, validDate, salesManager, salesManagerPhone, userType and export
                        // are required: a missing node, or a userType or export value that is not
                        // an integer, throws into the generic handler.
                        RemoteUser.name = xmlDoc.SelectSingleNode("result/name").InnerText;
                        RemoteUser.validDate = xmlDoc.SelectSingleNode("result/validDate").InnerText;
                        RemoteUser.salesManager = xmlDoc.SelectSingleNode("result/salesManager").InnerText;
                        RemoteUser.salesManagerPhone = xmlDoc.SelectSingleNode("result/salesManagerPhone").InnerText;
                        userType = xmlDoc.SelectSingleNode("result/userType").InnerText;

                      RemoteUser.userType = int.Parse(userType);

                      RemoteUser.exportpermission= int.Parse(xmlDoc.SelectSingleNode("result/export").InnerText);

                      // excessDays is optional. If it is present but not an integer ("abc"), the
                      // value becomes 0; "12" gives 12; if it is absent, the earlier value is
                      // kept.
                      if (xmlDoc.SelectSingleNode("result/excessDays") != null && !int.TryParse(xmlDoc.SelectSingleNode("result/excessDays").InnerText, out RemoteUser.excessDays))
                      {
                          RemoteUser.excessDays = 0;
                      }
                   
                      // globalAgriculture and annual default to "0" when absent, while serverTime,
                      // privilegeJson, watermark and dataedit keep their earlier values when
                      // absent.
                      RemoteUser.globalAgriculture = xmlDoc.SelectSingleNode("result/globalAgriculture") != null ? xmlDoc.SelectSingleNode("result/globalAgriculture").InnerText : "0";
                      RemoteUser.annual = xmlDoc.SelectSingleNode("result/annual") != null ? xmlDoc.SelectSingleNode("result/annual").InnerText : "0";

                          if (xmlDoc.SelectSingleNode("result/serverTime") != null)
                          {
                              // Convert.ToDateTime parses with the current culture; text it cannot
                              // parse throws into the generic handler.
                              RemoteUser.serverTime = Convert.ToDateTime(xmlDoc.SelectSingleNode("result/serverTime").InnerText);
                          }

                          if (xmlDoc.SelectSingleNode("result/privilegeJson") != null)
                          {
                              RemoteUser.industryPermission = JsonAnalysis.ParseIndustryPermission(xmlDoc.SelectSingleNode("result/privilegeJson").InnerText); 

                          }

                          if (xmlDoc.SelectSingleNode("result/watermark") != null)
                          {
                              RemoteUser.WatermarkPermission = xmlDoc.SelectSingleNode("result/watermark").InnerText;
                          }

                          if (xmlDoc.SelectSingleNode("result/dataedit") != null)
                          {
                              RemoteUser.CanChangeErrorData = xmlDoc.SelectSingleNode("result/dataedit").InnerText;
                          }
                        // The success flag is set only after every required field was read, so an
                        // exception above leaves loginCode at -1.
                        loginCode = 0;
                        break;
                    case -1:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        // The description node is required here; if it is missing, the dereference
                        // throws into the generic handler.
                        node = xmlDoc.SelectSingleNode("result/description");
                        description = node.InnerText;
                        MessageBox.Show(description,"来自示例数据终端");
                        break;
                    default:
                        MessageBox.Show("发生未知异常", "来自示例数据终端");
                        break;
                }
                // Only a successful login saves credentials and opens the main window.
                if (loginCode == 0)
                {
                    bool autoLogin = false;
                    if (autoLoginCheckedButton.Checked)
                    {
                        autoLogin = true;
                    }
                    else
                    {
                        autoLogin = false;
                    }
                    // With "save" off, an empty password is stored, which the constructor reads as
                    // "not saved"; the checkbox handler unchecks auto-login whenever "save" is
                    // off, so autoLogin is false here as well.
                    if (!this.savePassCheckedButton.Checked)
                    {
                        user = new LocalSavedUser(userName,"",autoLogin);
                    }
                    else
                    {    
                        // The password is encrypted before storage; the LocalSavedUser getter
                        // decrypts it on the next start.
                        string encryptPwd = Encrypt.EncryptDES(pwd);
                        user = new LocalSavedUser(userName, encryptPwd, autoLogin);
                    }
                    // inital execl path and update comfirm
                    GetUserSettings();

                    Program.GalnoLinlicationContext.GetInstance().HideIndustryTree();
                    // FileMode.Create truncates any existing userInfo.dat, so only the latest
                    // login is kept.
                    FileStream fs = new FileStream("userInfo.dat", FileMode.Create, FileAccess.Write);
                    DataContractSerializer formaterSet = new DataContractSerializer(typeof(LocalSavedUser));
                    formaterSet.WriteObject(fs, user);
                    fs.Close();

                    //设置变量
                    closeType = 1;
                    // closeType must be 1 before Close, or LoginForm_FormClosed would exit the
                    // process before MainForm is shown.
                    Close();

                    //打开主窗口
                    MainForm newforms = new MainForm();
                    newforms.Show();
                }
                else return;

            }
            catch (InvalidOperationException)
            {
                // InvalidOperationException only shows a message and the form stays open; every
                // other exception is logged and handed to the application context's thread-exit
                // handler.
                MessageBox.Show("本地网络环境设置异常！","来自示例数据终端");
                
            }
            
            catch (Exception e)
            {
                
                MessageBox.Show("网络通信异常","来自示例数据终端");
                ErrorLog.WriteErrorToLog(e.ToString());
                Program.GalnoLinlicationContext.GetInstance().GalnoLinlicationContext_ThreadExit(this, new EventArgs());
            }
        }

        private void GetUserSettings()
        {
            String strPath = Application.ExecutablePath;
            // The settings file is Data/MyExcelData.xml next to the executable. On first use it is
            // created with the desktop as DefaultPath and ConfirmUpdate set to "No".
            strPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Data", "MyExcelData.xml");
            XDocument xDoc = new XDocument();
            if (!File.Exists(strPath))
            {
                xDoc.Add(new XElement("Configure",
                    new XAttribute("DefaultPath", Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)), new XAttribute("ConfirmUpdate", "No")));
                xDoc.Save(strPath);
            }
            // The file is read back even just after creation, so both paths fill UserSettings the
            // same way: DefaultPath and ConfirmUpdate are required, and EmptyDataFormat is
            // optional and left unchanged when absent.
            xDoc = XDocument.Load(strPath);
            UserSettings.execl_defaulepath = xDoc.Element("Configure").Attribute("DefaultPath").Value;
            UserSettings.excel_confirmupdate = xDoc.Element("Configure").Attribute("ConfirmUpdate").Value;
            if (xDoc.Element("Configure").Attribute("EmptyDataFormat") != null)
            {
                UserSettings.ExcelEmptyDataFormat = xDoc.Element("Configure").Attribute("EmptyDataFormat").Value;
            }
        }

        /// <summary>
        /// 自动登录倒计时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void waitTimer_Tick(object sender, EventArgs e)
        {
            // Pre-decrement: the count goes 7 to 6 on the first tick, and at 0 the timer stops
            // before login runs, so login fires only once.
            waitTime.Text = "(" + (--autoLoginWaitTime) + "秒)";
            if (autoLoginWaitTime <= 0)
            {
                waitTimer.Stop();
                // Goes through the same Click handler as a manual click.
                loginButton.PerformClick();
            }
        }

        private void LoginForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Any close other than a successful login, such as the close button, ends the whole
            // process.
            if (closeType != 1)
            {
                Environment.Exit(Environment.ExitCode);
                Application.Exit();
            }
            
        }

        private void userName_Enter(object sender, EventArgs e)
        {
            // Entering either field counts as user activity and cancels the auto-login countdown.
            this.usernametiplable.Visible = false;
            waitTimer.Stop();
            waitTime.Text = "";
        }

        private void passWord_Enter(object sender, EventArgs e)
        {
            this.passwordtiplabel.Visible = false;
            waitTimer.Stop();
            waitTime.Text = "";
        }

        private void userName_Leave(object sender, EventArgs e)
        {
            // The placeholder comes back only if the box is left empty.
            if (string.IsNullOrEmpty(this.userName.Text))
            {
                this.usernametiplable.Visible = true;
            }
        }

        private void passWord_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.passWord.Text))
            {
                this.passwordtiplabel.Visible = true;
            }
        }

        private void userName_TextChanged(object sender, EventArgs e)
        {

        }

        private void passWord_TextChanged(object sender, EventArgs e)
        {

        }

        private void closebutton1_Click(object sender, EventArgs e)
        {
            // closeType is still 0 here, so LoginForm_FormClosed exits the process.
            this.Close();
        }

        private void usernametiplable_Click(object sender, EventArgs e)
        {
            // The hint label lies over the input, so clicking it hides the hint and moves focus to
            // the box underneath.
            this.usernametiplable.Visible = false;
            this.userName.Focus();
        }

        private void passwordtiplabel_Click(object sender, EventArgs e)
        {
            this.passwordtiplabel.Visible = false;
            this.passWord.Focus();
        }

        //键盘回车登录
        private void passWord_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the password box takes the same path as clicking the login button.
            if (e.KeyCode == Keys.Enter)
            {
                loginButton.PerformClick();
            }
        }
        #region 登录按钮按下效果事件
        private void loginButton_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover image; MouseLeave restores the normal image, and MouseDown swaps in the
            // pressed image.
            loginButton.Image = GalnoLin.Properties.Resources.登录滑过按钮;
            loginButton.BackColor = System.Drawing.Color.Transparent;
        }

        private void loginButton_MouseLeave(object sender, EventArgs e)
        {
            loginButton.Image = GalnoLin.Properties.Resources.登录按钮;
        }

        private void loginButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.loginButton.Image = GalnoLin.Properties.Resources.登录按下按钮;
        }
        #endregion
        #region 鼠标拉动无边框窗体事件
        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginForm_MouseDown(object sender, MouseEventArgs e)
        {
            // e.X and e.Y are relative to the form; because the form has no border, this is also
            // the offset from its top-left corner.
            mPoint.X = e.X;
            mPoint.Y = e.Y;
        }

        /// <summary>
        /// 鼠标拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Example: with a grip at (30,10) and the cursor at screen position (530,310), the
                // form moves to (500,300).
                Point p = Control.MousePosition;
                p.Offset(-mPoint.X, -mPoint.Y);
                this.Location = p;
            }
        }

        /// <summary>
        /// 移动时图片同步移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Adds the picture box position to turn box coordinates into form coordinates, for
                // example a box at (0,40) and the cursor at (15,5) give (15,45), so dragging over
                // the images moves the form too.
                MouseEventArgs _m = new MouseEventArgs(MouseButtons.Left, 1, ((PictureBox)sender).Location.X + e.Location.X, ((PictureBox)sender).Location.Y + e.Location.Y, 1);    //构造出一个操作事件,传递出图片当前的坐标值
                LoginForm_MouseMove(this, _m);
            }
        }
        /// <summary>
        /// 插入背景图片按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox _p = sender as PictureBox;
            // The same translation at mouse-down keeps mPoint relative to the form, matching what
            // LoginForm_MouseMove subtracts.
            mPoint.X = e.X + _p.Location.X;
            mPoint.Y = e.Y + _p.Location.Y;
        } 
        #endregion

        private void bottomlinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens whatever text the label currently shows.
            Browser.Open(bottomlinkLabel1.Text);
        }
    }
}
