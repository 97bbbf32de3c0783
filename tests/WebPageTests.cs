/*
 * Drives the main window through its private fields, which DataSearchRun.Field reads, and runs
 * every window call on the UI thread via run.Ui. WebPageRun records the page bar labels, then
 * clicks two pages in turn. For each page it calls the page's callback and records the title of
 * the tab or window shown afterwards. WebPageTests takes the finished run from the shared
 * ClientSession in the "Windows" collection, so the window work runs once and the tests only
 * compare.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalnoLin;
using GalnoLin.Controls;
using GalnoLin.entity;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The web pages of the client session's main window: the page bar, and the tables a page
    /// opens through its callbacks, as a page's script calls them.
    /// </summary>
    public class WebPageRun
    {
        public readonly string[] Pages;
        public readonly string NoticeUrl, TabAfterTarget, TabAfterDataSearch;

        public WebPageRun(MainForm main, DataSearchRun run)
        {
            var bar = DataSearchRun.Field<ToolStrip>(main, "pageBar");
            var tabs = DataSearchRun.Field<NorronorTabControlEx>(main.dataSearchPage, "norronorTabControlEx1");
            Pages = run.Ui(() => bar.Items.Cast<ToolStripItem>().Select(x => x.Text).ToArray());
            // Overwritten by each open call, so it ends up holding the URL of the last page
            // opened, the notice page.
            string url = null;
            Func<string, Action<WebForm>, string> open = (name, callback) => run.Ui(() =>
            {
                bar.Items.Cast<ToolStripItem>().First(x => x.Text == name).PerformClick();
                var page = DataSearchRun.Field<WebForm>(main, "currentPage");
                url = DataSearchRun.Field<string>(page, "_webUrl");
                callback(page);
                var shown = DataSearchRun.Field<Form>(main, "currentPage");
                // If the callback left the data search page in front, the selected tab's text is
                // reported; otherwise the shown form's title is.
                return shown == main.dataSearchPage ? tabs.SelectedTab.Text : shown.Text;
            });
            // Each table has loaded before the next step, and before the window closes.
            TabAfterTarget = open("要闻", page => page.SwitchToTarget(203, "鸡蛋日度价格"));
            run.WaitForRows(run.Ui(() => tabs.SelectedTab));
            TabAfterDataSearch = open("公告", page => page.SwitchWebToDataSearch(@"畜牧业\生猪\生猪\生猪周度价格"));
            run.WaitForRows(run.Ui(() => tabs.SelectedTab));
            NoticeUrl = url;
        }
    }

    [Collection("Windows")]
    public class WebPageTests
    {
        readonly WebPageRun run;

        public WebPageTests(ClientSession session)
        {
            run = session.WebPages;
        }

        [Fact]
        public void TheMainWindowHasTheWebPagesOfTheUsersFlags()
        {
            // demo has globalAgriculture but not annual.
            Assert.Equal(new[] { "数据查询", "数据分析", "公告", "要闻", "行情播报", "商机讨论", "播种面积", "价值曲卡", "换算工具", "宜商水", "全球农业", "意见反馈" }, run.Pages);
            // The notice URL is the configured one with its account placeholder replaced by the
            // login name.
            Assert.Equal(RemoteServices.notifyURL.Replace("<account>", "demo"), run.NoticeUrl);
        }

        [Fact]
        public void APageOpensATableOfTheDataSearchPageByIdOrPath()
        {
            // A tab's text joins the table's parent node and the table name with a dash.
            Assert.Equal("鸡蛋-鸡蛋日度价格", run.TabAfterTarget);
            Assert.Equal("生猪-生猪周度价格", run.TabAfterDataSearch);
        }
    }
}
