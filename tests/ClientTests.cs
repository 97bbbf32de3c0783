/*
 * ClientSession, built once as the fixture of the "Windows" collection, resets the client's local
 * files and environment, starts the client's application context on its own STA thread, and then
 * drives the login form by reflection through an empty name, a wrong password, the register and
 * password links and a login that saves the password. Each step's result is kept in a readonly
 * field, and the data search and web page runs are built on the main window before it is closed. A
 * timer answers message boxes as they appear and records their text in Answered, which ChartRun
 * also reads. ClientTests checks those fields, plus files and server logs the run left; the
 * industry tree theory replaces Context.TREEVIEW and RemoteUser state.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GalnoLin;
using GalnoLin.Common;
using GalnoLin.entity;
using GalnoLin.IO;
using GalnoLin.tools;
using Norronor.Core.Service;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One run of the client as Program.Main starts it, on its own UI thread, against the local
    /// servers: splash, failed logins, links, a login that saves the password, the main window,
    /// closing it. The tests check what each step left behind.
    /// </summary>
    public class ClientSession
    {
        internal readonly Program.GalnoLinlicationContext Context;
        public readonly string[] TreeAfterSplash;
        /// <summary>
        /// meta_id of the node four levels down the first branch of the tree built at splash; the
        /// test expects 101.
        /// </summary>
        public readonly long LeafMetaId;
        /// <summary>
        /// What the user name box holds after a login with an empty name; the test expects 输入用户名.
        /// </summary>
        public readonly string NameAfterEmptyLogin;
        public readonly bool LoggedInAfterWrongPassword;
        public readonly string[] OpenedUrls;
        public readonly string MainWindowText;
        public readonly string Account;
        public readonly string Privilege;
        public readonly string[] TreeAfterLogin;
        /// <summary>
        /// exit.do lines in the server log just before the main window closes; the test expects
        /// exactly one more afterwards.
        /// </summary>
        public readonly int LogLinesBeforeClose;
        /// <summary>
        /// The last server log line for collection.action written after the real login.
        /// </summary>
        public readonly string DeviceReport;
        public readonly DataSearchRun DataSearch;
        public readonly WebPageRun WebPages;
        /// <summary>
        /// Message texts in the order they were answered; appended under its own lock from the UI
        /// thread, read by ChartRun to wait for export messages.
        /// </summary>
        internal static readonly List<string> Answered = new List<string>();

        /// <summary>
        /// Files and environment are set before the UI thread starts, so the client sees them from
        /// its first step. MyChartData.xml is reset to an empty ChartData element so ChartRun's
        /// gallery counts start from zero, and userInfo.dat is deleted so no saved user fills the
        /// first login; the saving login writes it again.
        /// </summary>
        public ClientSession()
        {
            File.Delete("userInfo.dat");
            // Exports into this folder are listed for the update check.
            new System.Xml.Linq.XElement("ChartData").Save(Path.Combine(Application.StartupPath, "Data", "MyChartData.xml"));
            // The export folder is deleted and created again so each run starts with it empty.
            if (Directory.Exists(TableTabRun.ExportFolder)) Directory.Delete(TableTabRun.ExportFolder, true);
            Directory.CreateDirectory(TableTabRun.ExportFolder);
            // DefaultPath points the client's exports at that folder; ConfirmUpdate is set to
            // "Yes".
            new System.Xml.Linq.XElement("Configure", new System.Xml.Linq.XAttribute("DefaultPath", TableTabRun.ExportFolder), new System.Xml.Linq.XAttribute("ConfirmUpdate", "Yes"))
                .Save(Path.Combine(Application.StartupPath, "Data", "MyExcelData.xml"));
            var opened = Path.Combine(Path.GetTempPath(), "client_opened.txt");
            File.Delete(opened);
            // The two link clicks below must leave two lines in this file; the opener folder is
            // put first on PATH, joined with ':' as on Unix.
            Environment.SetEnvironmentVariable("OPENED_URLS", opened);
            Environment.SetEnvironmentVariable("EXCEL_STANDIN_LOG", ChartRun.ExcelLog);
            Environment.SetEnvironmentVariable("PATH", Path.Combine(CoreServerFixture.Work, "..", "opener") + ":" + Environment.GetEnvironmentVariable("PATH"));

            // Application.Run needs an STA thread; IsBackground keeps this thread from holding the
            // process open if it never ends.
            var ui = new Thread(() => Application.Run(Program.GalnoLinlicationContext.GetInstance()));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            // Polls Application.OpenForms from the test thread until the login form exists, then
            // reads the tree the splash built.
            var login = WaitFor(() => Application.OpenForms.OfType<LoginForm>().FirstOrDefault());
            Context = Program.GalnoLinlicationContext.GetInstance();
            TreeAfterSplash = Names(Context.TREEVIEW);
            LeafMetaId = ((NorronorTreeView.TreeItemTag)Context.TREEVIEW.Nodes[0].Nodes[0].Nodes[0].Nodes[0].Tag).meta_id;

            // Message boxes are answered as a user would.
            var answer = new System.Threading.Timer(_ =>
            {
                // Starts after 500 ms and runs every 300 ms. The ToList snapshot holds the open
                // forms whose type is declared inside MessageBox, and each one is answered on its
                // own thread through BeginInvoke, reading its text from the private msgbox_text
                // field.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().DeclaringType == typeof(MessageBox)).ToList())
                    box.BeginInvoke(new Action(() =>
                    {
                        lock (Answered) Answered.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        // OK or Yes where the box offers it.
                        var yes = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK" || b.Text == "Yes");
                        // Boxes with neither OK nor Yes are closed instead.
                        if (yes != null) yes.PerformClick(); else box.Close();
                    }));
            }, null, 500, 300);

            Set(login, "userName", "");
            Set(login, "passWord", "demo123");
            Call(login, "login");
            NameAfterEmptyLogin = Get<TextBox>(login, "userName").Text;

            Set(login, "userName", "demo");
            Set(login, "passWord", "wrong");
            Call(login, "login");
            // A refused login leaves RemoteUser.account null.
            LoggedInAfterWrongPassword = RemoteUser.account != null;

            Call(login, "regLink_LinkClicked", null, null);
            Call(login, "forgetPass_LinkClicked", null, null);
            // The opener runs on its own; wait for both addresses.
            OpenedUrls = WaitFor(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 2 ? File.ReadAllLines(opened) : null);

            // Log counts taken before the real login, so the waits below see lines that login
            // caused.
            var heartBeats = CoreServerFixture.LogLines("/heartbeat/notify.do");
            var reports = CoreServerFixture.LogLines("/clientInfoCollectionAction/collection.action");
            Set(login, "passWord", "demo123");
            // The check box belongs to the UI thread, so it is set through Invoke; checking it
            // makes the login write userInfo.dat.
            login.Invoke(new Action(() => Get<CheckBox>(login, "savePassCheckedButton").Checked = true));
            Call(login, "login");
            var main = WaitFor(() => Application.OpenForms.OfType<MainForm>().FirstOrDefault());
            // The text of the main window's top-level controls joined with spaces; the test looks
            // for the user's name, an end date and a phone number in it.
            MainWindowText = (string)main.Invoke(new Func<string>(() => string.Join(" ", main.Controls.Cast<Control>().Select(x => x.Text))));
            TreeAfterLogin = Names(Context.TREEVIEW);
            Account = RemoteUser.account;
            Privilege = RemoteUser.privilege;
            // Waits for a heartbeat line newer than the count taken before login.
            WaitFor(() => CoreServerFixture.LogLines("/heartbeat/notify.do") > heartBeats ? "sent" : null);
            DeviceReport = WaitFor(() => CoreServerFixture.LogLines("/clientInfoCollectionAction/collection.action") > reports
                ? File.ReadAllLines(Path.Combine(CoreServerFixture.Work, "server.log")).Last(x => x.Contains("/clientInfoCollectionAction/collection.action")) : null);
            DataSearch = new DataSearchRun(main);
            WebPages = new WebPageRun(main, DataSearch);

            // Counted just before closing so the login test can expect one exit.do more.
            LogLinesBeforeClose = CoreServerFixture.LogLines("/login/exit.do");
            main.Invoke(new Action(main.Close));
            // Waits up to 10 seconds for the UI thread to end; the constructor goes on either way.
            ui.Join(10000);
            // Disposed only after DataSearchRun and WebPageRun, whose steps rely on message boxes
            // being answered.
            answer.Dispose();
        }

        static string[] Names(TreeView tree)
        {
            return tree.Nodes.Cast<TreeNode>().Select(x => x.Text).ToArray();
        }

        /// <summary>
        /// Tries 300 times 100 ms apart, about 30 seconds; a null result means not yet, and on
        /// timeout the exception lists the types of the forms still open.
        /// </summary>
        public static T WaitFor<T>(Func<T> probe) where T : class
        {
            for (int i = 0; i < 300; i++)
            {
                var found = probe();
                if (found != null) return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException(string.Join(",", Application.OpenForms.Cast<Form>().Select(x => x.GetType().Name)));
        }

        static T Get<T>(Form form, string field)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null and
            // the call throw NullReferenceException.
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Set(Form form, string box, string text)
        {
            // The test thread isn't the form's thread, so the text is set through Invoke.
            form.Invoke(new Action(() => Get<TextBox>(form, box).Text = text));
        }

        static void Call(Form form, string method, params object[] args)
        {
            // Event handlers are called with null sender and arguments as given.
            form.Invoke(new Action(() => form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args)));
        }
    }

    /// <summary>
    /// Under Mono a thread's window timers stop ticking once another thread has made windows, so
    /// the client session, on its own thread, runs before the other tests that make windows.
    /// </summary>
    [CollectionDefinition("Windows")]
    public class WindowsCollection : ICollectionFixture<ClientSession>
    {
    }

    [Collection("Windows")]
    public class ClientTests
    {
        readonly ClientSession session;

        public ClientTests(ClientSession session)
        {
            this.session = session;
        }

        [Fact]
        public void TheSplashFetchesTheTypeTreeAndBuildsTheIndustryTree()
        {
            // The type tree file is named by the local cache config and sits in the data folder.
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "data", CacheConfig.GetLocalConfig().TYPE_TREE_NAME)));
            Assert.Equal(new[] { "种植业", "畜牧业", "水产业" }, session.TreeAfterSplash);
            Assert.Equal(101L, session.LeafMetaId);
            // table.db is the SQLite file the splash fills; the menu table must hold 10 rows.
            using (var conn = new SQLiteConnection("Data Source=table.db"))
            {
                conn.Open();
                Assert.Equal(10L, new SQLiteCommand("select count(*) from cft_table_menu_cyl_new", conn).ExecuteScalar());
            }
        }

        [Fact]
        public void TheIndustryTreeArchiveIsFetchedFromWhereTheServerSays()
        {
            var tree = CacheTree.Get();
            Assert.StartsWith("ftp://127.0.0.1:2121/industrytree", tree.FTP);
            Assert.True(File.Exists(tree.UNZIP_FILEPATH));
        }

        [Fact]
        public void LoginRefusesAnEmptyNameAndAWrongPasswordThenOpensTheMainWindow()
        {
            Assert.Equal("输入用户名", session.NameAfterEmptyLogin);
            Assert.False(session.LoggedInAfterWrongPassword);
            Assert.Equal("demo", session.Account);
            // "110" is the privilege string the demo login leaves in RemoteUser.privilege.
            Assert.Equal("110", session.Privilege);
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "Data", "MyExcelData.xml")));
            Assert.Contains("演示用户", session.MainWindowText);
            Assert.Contains("2027-12-31", session.MainWindowText);
            Assert.Contains("010-88886666", session.MainWindowText);
            // 水产业 is refused, not hidden: its tables show headers only.
            Assert.Equal(new[] { "种植业", "畜牧业", "水产业" }, session.TreeAfterLogin);
            Assert.Equal(session.LogLinesBeforeClose + 1, CoreServerFixture.LogLines("/login/exit.do"));
        }

        [Fact]
        public void TheMainWindowReportsTheAccountAndTheScreen()
        {
            Assert.Contains("account=demo&", session.DeviceReport);
            Assert.Contains(string.Format("screenResolution={0}*{1}&", Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height), session.DeviceReport);
        }

        [Fact]
        public void TheLinksOpenTheRegisterAndPasswordPages()
        {
            // OrderBy sorts the opened addresses, since the two link handlers may finish in either
            // order.
            Assert.Equal(new[] { RemoteServices.RetrievePasswordURL, RemoteServices.RegisterAccountURL }, session.OpenedUrls.OrderBy(x => x));
        }

        [Fact]
        public void TheSavedUserKeepsTheEncryptedPasswordAndFillsTheNextLogin()
        {
            using (var stream = File.OpenRead("userInfo.dat"))
            {
                var saved = (LocalSavedUser)new DataContractSerializer(typeof(LocalSavedUser)).ReadObject(stream);
                // Read back through DataContractSerializer, the saved password is demo123, while
                // the raw file text below must not contain it.
                Assert.Equal("demo123", saved.LoingPassword);
            }
            Assert.DoesNotContain("demo123", File.ReadAllText("userInfo.dat"));
            // A fresh LoginForm must fill both boxes from userInfo.dat.
            using (var next = new LoginForm())
            {
                Assert.Equal("demo", next.Controls.Find("userName", true)[0].Text);
                Assert.Equal("demo123", next.Controls.Find("passWord", true)[0].Text);
            }
        }

        [Theory]
        [InlineData("{\"种植业\":true,\"水产业\":false}", "种植业,水产业", "10")]
        [InlineData("{\"2\":true,\"3\":true}", "畜牧业,水产业", "11")]
        public void HideIndustryTreeKeepsTheIndustriesNamedByNameOrId(string permission, string kept, string privilege)
        {
            // A new tree built from local data replaces Context.TREEVIEW, so HideIndustryTree
            // prunes this tree and not the one the session built.
            var tree = new NorronorTreeView();
            new GalnoLin.Data.IndustryData { Source = new LocalDataService().GetInustryTreeDataTable() }.InitializeTreeView(tree);
            session.Context.TREEVIEW = tree;
            RemoteUser.industryPermission = JsonAnalysis.ParseIndustryPermission(permission);
            // privilege and PriviegeMap are emptied so HideIndustryTree builds them only from the
            // permission just parsed.
            RemoteUser.privilege = "";
            RemoteUser.PriviegeMap.Clear();
            session.Context.HideIndustryTree();
            Assert.Equal(kept, string.Join(",", tree.Nodes.Cast<TreeNode>().Select(x => x.Text)));
            Assert.Equal(privilege, RemoteUser.privilege);
        }

        [Fact]
        public void JsonAnalysisReadsTheServersPrivileges()
        {
            var reply = new XmlDocument();
            // LoginURL holds <userName> and <passWord> placeholders; the reply is XML whose
            // privilegeJson node holds the permission JSON.
            reply.LoadXml(new HttpData().ReadUrl(RemoteServices.LoginURL.Replace("<userName>", "demo").Replace("<passWord>", "demo123")));
            var permission = JsonAnalysis.ParseIndustryPermission(reply.SelectSingleNode("result/privilegeJson").InnerText);
            Assert.Equal(new Dictionary<string, bool> { { "种植业", true }, { "畜牧业", true }, { "水产业", false } }, permission);
        }
    }
}
