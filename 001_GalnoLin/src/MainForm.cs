using System;
using System.Drawing;
using System.Windows.Forms;
using GalnoLin.entity;
using GalnoLin.IO;

namespace GalnoLin
{
    /// <summary>
    /// 主窗口：顶部显示用户信息，定时发送心跳；关闭即退出程序（退出时注销）。
    /// </summary>
    public class MainForm : Form
    {
        private Label userLabel = new Label { Dock = DockStyle.Top, Height = 32, TextAlign = ContentAlignment.MiddleRight, Padding = new Padding(0, 0, 12, 0) };
        private Timer heartBeatTimer = new Timer { Interval = 60000 };

        public MainForm()
        {
            Text = "示例数据终端";
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
            userLabel.Text = string.Format("{0}    有效期至：{1}（剩余{2}天）    客服：{3} {4}",
                RemoteUser.name, RemoteUser.validDate, RemoteUser.excessDays, RemoteUser.salesManager, RemoteUser.salesManagerPhone);
            Controls.Add(userLabel);
            heartBeatTimer.Tick += (sender, e) => SendHeartBeat();
            Load += (sender, e) => { SendHeartBeat(); heartBeatTimer.Start(); };
            FormClosed += (sender, e) => Program.GalnoLinlicationContext.GetInstance().ExitThread();
        }

        private void SendHeartBeat()
        {
            new HttpData().ReadUrl(RemoteServices.HeartBeatAddress.Replace("<account>", RemoteUser.account).Replace("<mac>", RemoteUser.mac));
        }
    }
}
