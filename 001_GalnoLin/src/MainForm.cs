using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalnoLin.Analysis;
using GalnoLin.DataSearch;
using GalnoLin.entity;
using GalnoLin.IO;
using Norronor.Core.Utils;

namespace GalnoLin
{
    /// <summary>
    /// 主窗口：顶部显示用户信息和各页面的按钮，下面显示当前页面；定时发送心跳；关闭即退出程序（退出时注销）。
    /// </summary>
    public class MainForm : Form
    {
        private Label userLabel = new Label { Dock = DockStyle.Top, Height = 32, TextAlign = ContentAlignment.MiddleRight, Padding = new Padding(0, 0, 12, 0) };
        private ToolStrip pageBar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private Panel pagePanel = new Panel { Dock = DockStyle.Fill };
        private Timer heartBeatTimer = new Timer { Interval = 60000 };
        private Form currentPage;
        internal DataSearch_Form dataSearchPage = new DataSearch_Form();
        internal AnalysisDefaultPage analysisPage = new AnalysisDefaultPage();

        public MainForm()
        {
            Text = "示例数据终端";
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
            // The pages are laid out for the whole screen.
            WindowState = FormWindowState.Maximized;
            userLabel.Text = string.Format("{0}    有效期至：{1}（剩余{2}天）    客服：{3} {4}",
                RemoteUser.name, RemoteUser.validDate, RemoteUser.excessDays, RemoteUser.salesManager, RemoteUser.salesManagerPhone);
            Controls.Add(pagePanel);
            Controls.Add(pageBar);
            Controls.Add(userLabel);
            // The page's trees are there once it has loaded.
            dataSearchPage.Load += (sender, e) => dataSearchPage.ITEMCHANGED = dataSearchPage.OnItemChanged;
            dataSearchPage.onGenerateChart += (sender, e) => AnalysisChart.GetInstance().OnGenerateChart(e);
            dataSearchPage.showMakeAnalysisForm += (enddraw, e) => { AnalysisChart.GetInstance().Show(); AnalysisChart.GetInstance().Activate(); };
            AddPage("数据查询", dataSearchPage);
            analysisPage.onEditChartEvent += AnalysisChart.GetInstance().OnIntoChartEdit;
            AnalysisChart.GetInstance().ReLoadMyChartData += (chartName, e) => analysisPage.ReloadNorronorMyChartData((string)chartName);
            analysisPage.LoadNorronorFx();
            analysisPage.LoadNorronorMyChartData();
            AddPage("数据分析", analysisPage);
            AddWebPage("公告", RemoteServices.notifyURL);
            AddWebPage("要闻", RemoteServices.xwzxURL);
            AddWebPage("行情播报", RemoteServices.hqbjURL);
            AddWebPage("商机讨论", RemoteServices.yjbgURL);
            AddWebPage("播种面积", RemoteServices.xysjURL);
            AddWebPage("价值曲卡", RemoteServices.jzqbURL);
            AddWebPage("换算工具", RemoteServices.toolURL);
            AddWebPage("宜商水", RemoteServices.homeURL);
            if (RemoteUser.globalAgriculture == "1")
            {
                AddWebPage("全球农业", RemoteServices.qqnyUrl);
            }
            if (RemoteUser.annual == "1")
            {
                AddWebPage("国内年鉴", RemoteServices.qgnjUrl);
            }
            AddWebPage("意见反馈", RemoteServices.FeedBackAddress);
            heartBeatTimer.Tick += (sender, e) => SendHeartBeat();
            Load += (sender, e) => { ShowPage(dataSearchPage); SendHeartBeat(); heartBeatTimer.Start(); };
            // The saved exports are refreshed once the industry tree knows the user's tables.
            Shown += (sender, e) => new UpdateExcelData().UpdateExcel();
            Shown += (sender, e) => new UpdateNorronorClient().CheckForUpdate();
            Shown += (sender, e) => SendEquipmentInformation();
            FormClosed += (sender, e) => Program.GalnoLinlicationContext.GetInstance().ExitThread();
        }

        /// <summary>
        /// A button in the page bar that shows the page.
        /// </summary>
        internal void AddPage(string name, Form page)
        {
            page.TopLevel = false;
            page.FormBorderStyle = FormBorderStyle.None;
            page.Dock = DockStyle.Fill;
            pageBar.Items.Add(name, null, (sender, e) => ShowPage(page));
        }

        /// <summary>
        /// A web page for the user's account. The page opens a table of the data search page by
        /// its path in the industry tree, or by its id, or a theme of the analysis gallery.
        /// </summary>
        private void AddWebPage(string name, string url)
        {
            WebForm page = new WebForm(url.Replace("<account>", RemoteUser.account));
            page.getWebToDatasearch += OpenTable;
            // A page asks for a variety's theme of the analysis gallery.
            page.getWebToAnalysis += (tabname, varietyname) =>
            {
                ShowPage(analysisPage);
                analysisPage.ShowItem("布瑞克分析");
                // After the gallery has shown the theme it had.
                BeginInvoke(new MethodInvoker(() => analysisPage.ShowNorronorFx(varietyname, tabname)));
            };
            page.getWebToTarget += (id, msg) =>
            {
                TreeNode node = Program.GalnoLinlicationContext.GetInstance().TREEVIEW.SearchTables(id).FirstOrDefault();
                if (node == null)
                {
                    MessageBox.Show("对不起！您没有权限查看该表。\n如需帮助，请联系右上角的客服人员。");
                    return;
                }
                OpenTable(node.FullPath);
            };
            AddPage(name, page);
        }

        private void OpenTable(string path)
        {
            ShowPage(dataSearchPage);
            dataSearchPage.ChangeTabcontrol("产业链");
            dataSearchPage.SwitchTable(Program.GalnoLinlicationContext.GetInstance().TREEVIEW, path);
        }

        /// <summary>
        /// Shows the page in place of the current one. The industry tree is shared, so the data
        /// search page gives it up when it is left and takes it back when it is shown again.
        /// </summary>
        internal void ShowPage(Form page)
        {
            if (page == currentPage)
            {
                return;
            }
            if (currentPage == dataSearchPage)
            {
                dataSearchPage.InitIndustryOnUnActivedForm();
            }
            if (currentPage != null)
            {
                currentPage.Hide();
            }
            if (page == dataSearchPage && page.Parent != null)
            {
                dataSearchPage.InitIndustryOnActivedForm();
                Program.GalnoLinlicationContext.GetInstance().TREEVIEW.Show();
            }
            page.Parent = pagePanel;
            page.Show();
            currentPage = page;
        }

        private void SendHeartBeat()
        {
            new HttpData().ReadUrl(RemoteServices.HeartBeatAddress.Replace("<account>", RemoteUser.account).Replace("<mac>", RemoteUser.mac));
        }

        /// <summary>
        /// 上报本机信息：账号、日期、操作系统、屏幕分辨率、内存。
        /// </summary>
        private void SendEquipmentInformation()
        {
            string system;
            try
            {
                system = MachineInfo.GetSystemVersion();
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI.
                system = "Unknown";
            }
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            new HttpData().ReadUrl(string.Format(RemoteServices.collectEquipmentInformation, RemoteUser.account, DateTime.Now.ToString("yyyy-MM-dd"),
                Uri.EscapeDataString(system), screen.Width + "*" + screen.Height, MachineInfo.GetTotalPhysicalMemory()));
        }
    }
}
