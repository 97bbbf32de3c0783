/*
 * Starts the Windows Forms application on one shared GalnoLinlicationContext and sends a logout
 * request for the signed-in account both on an unhandled UI-thread exception and on the context's
 * ThreadExit. The context owns the industry tree view and a DBNative. InitAppControls fills the
 * tree from local data, and HideIndustryTree then prunes it against RemoteUser.industryPermission
 * while recording per-node privileges in RemoteUser.
 */
using GalnoLin.Common;
using GalnoLin.entity;
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Norronor.Core.Service;

namespace GalnoLin
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Any unhandled UI-thread exception is shown to the user and logged; a logout is sent
            // if an account is set, and Environment.Exit then ends the process at once.
            Application.ThreadException += (sender, e) =>
            {
                MessageBox.Show("您好，程序发生了异常，请重新登录。");
                tools.ErrorLog.WriteErrorToLog(e.Exception.ToString());
                if (!string.IsNullOrEmpty(RemoteUser.account))
                {
                    string logoutUrl = String.Format(RemoteServices.LogoutURL, RemoteUser.account, RemoteUser.mac);
                    IO.HttpData httpData = new IO.HttpData();
                    httpData.ReadUrl(logoutUrl);
                }
                Environment.Exit(Environment.ExitCode);
                Application.Exit();
            };
            // The message loop runs until the context calls ExitThread; building the context shows
            // DataCheckForm as the first window.
            Application.Run(GalnoLinlicationContext.GetInstance());
        }

        public class GalnoLinlicationContext : ApplicationContext
        {
            protected NorronorTreeView treeView = new NorronorTreeView();
            protected IO.DBNative dbNative = new IO.DBNative();

            public delegate string GetIndustryItemNameFunction(string item);

            /// <summary>
            /// log4net.config is resolved against the working directory and watched for changes.
            /// </summary>
            public GalnoLinlicationContext()
            {
                log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo("log4net.config"));
                ThreadExit += GalnoLinlicationContext_ThreadExit;
                DataCheckForm dataCheckForm = new DataCheckForm();
                dataCheckForm.Show();
            }

            public void GalnoLinlicationContext_ThreadExit(object sender, EventArgs e)
            {
                if(string.IsNullOrEmpty(RemoteUser.account))
                {
                    return;
                }
                string logoutUrl = String.Format(RemoteServices.LogoutURL, RemoteUser.account, RemoteUser.mac);
                IO.HttpData httpData = new IO.HttpData();
                httpData.ReadUrl(logoutUrl);
            }

            /// <summary>
            /// A final root node named 全国县域数据 with no children is dropped. Any failure here,
            /// including an empty tree, shows a message and exits with code 0.
            /// </summary>
            public void InitAppControls()
            {
                try
                {
                    var dt = new LocalDataService().GetInustryTreeDataTable();
                    Data.IndustryData data = new Data.IndustryData() { Source = dt };
                    data.InitializeTreeView(treeView);

                    var node = treeView.Nodes[treeView.Nodes.Count - 1];
                    if (node.Text.Equals("全国县域数据") && node.Nodes.Count <= 0)
                    {
                        treeView.Nodes.Remove(node);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("网络异常，请重新登录");
                    Environment.Exit(0);
                }
            }

            private static volatile object syncRoot = new object();
            private static GalnoLinlicationContext gAC = null;

            /// <summary>
            /// The unlocked test skips the lock once the instance exists, and the test inside the
            /// lock stops two threads that both saw null from building two contexts.
            /// </summary>
            public static GalnoLinlicationContext GetInstance()
            {
                if (gAC == null)
                {
                    lock (syncRoot)
                    {
                        if (gAC == null)
                        {
                            gAC = new GalnoLinlicationContext();
                        }
                    }
                }
                return gAC;
            }
            public NorronorTreeView TREEVIEW { get { return treeView; } set { treeView = value; } }
            public IO.DBNative DB { get { return dbNative; } }

            public int LoginResult()
            {
                int resultFlag = 0;
                return resultFlag;
            }

            public void RegisterMainForm(Form f)
            {

            }

            protected void OnApplicationExit(object sender, EventArgs e)
            {
                ExitThread();
            }

            protected void OnLoginClose(Object sender, EventArgs e)
            {
            }

           

            /// <summary>
            /// With numeric permission keys, node text is looked up in the SQLite industry table to
            /// get its key; otherwise the text itself is the key.
            /// </summary>
            public void HideIndustryTree()
            {
                GetIndustryItemNameFunction func = null;
                IO.ClientDB db = IO.ClientDB.GetInstance();
                IO.TableIndustry tableIndustry = db.GetIndustriesFromSQLite();

                if (LoginPermissionTypeJust())
                {
                    func = new GetIndustryItemNameFunction((item) => { return tableIndustry.Industries[item]; });
                }
                else
                {
                    func = new GetIndustryItemNameFunction((item) => { return item; });
                }
               HideIndustryItemByPermission(treeView.Nodes, treeView, func);
            }

            public static void HideIndustryItemByPermission(TreeNodeCollection target, NorronorTreeView owner, GetIndustryItemNameFunction func)
            {
                if (target != null && func != null && owner != null)
                {
                    int count = target.Count;
                    // Walking backward keeps RemoveAt from shifting unvisited nodes. Each kept
                    // node prepends its digit, so privilege reads in forward order: with A allowed
                    // and B not, B gives "0" and then A gives "10".
                    for (int i = count - 1; i >= 0; i--)
                    {
                        // This node is never checked itself; only its children are filtered, and
                        // their digits join the same string.
                        if (string.Equals("全国县域数据",target[i].Text))
                        {
                            HideIndustryItemByPermission(target[i].Nodes, owner, func);
                        }
                        else
                        {
                            //该用户权限隐藏
                            if (!RemoteUser.industryPermission.Keys.Contains(func(target[i].Text)))//产业名不在用户权限中则隐藏该节点
                            {
                                target.RemoveAt(i);
                            }
                            else
                            {
                                //该用户权限包含
                                long id = (long)target[i].Tag;
                                // Tag must hold a boxed long for the cast above; the flag is
                                // recorded as 1 or 0 in both privilege and PriviegeMap.
                                int priviege = 0;
                                if (RemoteUser.industryPermission[func(target[i].Text)] == false)
                                {
                                    RemoteUser.privilege = RemoteUser.privilege.Insert(0, "0");
                                }
                                else
                                {
                                    priviege = 1;
                                    RemoteUser.privilege = RemoteUser.privilege.Insert(0, "1");
                                }
                                RemoteUser.PriviegeMap.Add(id, priviege);
                            }

                        }
                    }
                }
            }

            /// <summary>
            /// Only the first key enumerated counts: true if it parses as an int, false otherwise
            /// or when there are no keys.
            /// </summary>
            private bool LoginPermissionTypeJust()
            {
                bool res = false;
                foreach(string key in RemoteUser.industryPermission.Keys)
                {
                    int p;
                    if (int.TryParse(key, out p))
                    {
                        res = true;
                        break;
                    }
                    else
                    {
                        res = false;
                        break;
                    }
                }
                return res;
            }            
        }
    }
}
