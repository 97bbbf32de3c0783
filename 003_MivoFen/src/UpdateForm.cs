/*
 * Runs an FTP-based self-update before the main application starts. When the borderless form is
 * shown, it loads the banner image and starts a BackgroundWorker. On the worker thread,
 * checkForUpdate downloads the server's XML file list and compares it with the local copy. It then
 * has Downloader fetch each changed file, back up the old one and swap the new one in, reporting
 * progress to the bar. When the worker completes, the form launches the configured application
 * executable and closes. The static files, path and updateURL fields are the state that the form
 * and the nested Downloader share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using GalnoLin.IO;
namespace MivoFen
{
    public partial class UpdateForm : Form
    {
        /// <summary>
        /// Filled by checkForUpdate with the names that need downloading and read by
        /// Downloader.Start. It stays null until a server file list has been downloaded.
        /// </summary>
        protected static List<String> files = null;
        protected static String path = Application.StartupPath;
        /// <summary>
        /// Default value only; the constructor overwrites it from the local config before any
        /// download runs.
        /// </summary>
        protected static String updateURL = "http://updates.example/agridata/FxClient/";
        public UpdateForm()
        {
      
            // Turns off the WinForms cross-thread check, which lets updateProgress set
            // progress-bar values directly from the background worker thread.
            Control.CheckForIllegalCrossThreadCalls = false;
            //构造函数中添加InitializeComponent方法
            InitializeComponent();
            // XmlDocument.Load throws if config.xml is absent from the startup folder, so
            // construction fails in that case.
            String conf = Path.Combine(path, "config.xml");
            XmlDocument doc = new XmlDocument();
            doc.Load(conf);
            updateURL = CacheConfig.GetLocalConfig().UPDATE_URL.Replace("<serverAddr>", CacheConfig.GetLocalConfig().SERVER_ADDR);
            
           
        }

        /// <summary>
        /// Called through Downloader's progress event on the worker thread; it sets Maximum before
        /// Value so the new value is checked against the new range.
        /// </summary>
        private void updateProgress(int total, int value)
        {
            updateProgressBar.Maximum = total;
            updateProgressBar.Value = value;
        }
        /// <summary>
        /// 检查是否有更新
        /// </summary>
        public void checkForUpdate()
        {
            String localFile = Path.Combine(path, CacheConfig.GetLocalConfig().UPDATE_FILE);
            XmlDocument localDoc = new XmlDocument();
            // A null result means the download failed, and an error box was already shown; the
            // else branch then just closes the form.
            String serverFileContext = downloadFile(updateURL + '/' + CacheConfig.GetLocalConfig().UPDATE_FILE);
            if (serverFileContext != null)
            {
                XmlDocument serverDoc = new XmlDocument();
                serverDoc.LoadXml(serverFileContext);
                if (File.Exists(localFile))
                {
                    localDoc.Load(localFile);
                }
                else
                {
                    // With no local list, localFiles stays null below, so every file named on the
                    // server is queued.
                    localDoc = null;
                }

                files = new List<String>();
                // Only the first Files element is read, and each child must carry Name and Ver
                // attributes.
                XmlNodeList serverXmlNodes = serverDoc.GetElementsByTagName("Files")[0].ChildNodes;
                XmlNodeList localFiles = (localDoc == null) ? null : localDoc.GetElementsByTagName("Files")[0].ChildNodes;

                foreach (XmlNode serverFile in serverXmlNodes)
                {
                    String serverFileName = serverFile.Attributes["Name"].Value;
                    String serverFileVer = serverFile.Attributes["Ver"].Value;
                    if (localFiles == null)
                    {
                        files.Add(serverFileName);
                        continue;
                    }

                    //版本对比
                    String localFileVer = null;
                    // Linear search of the local list by exact, case-sensitive name; the first
                    // match wins.
                    foreach (XmlNode f in localFiles)
                    {
                        if (f.Attributes["Name"].Value.Equals(serverFileName))
                        {
                            localFileVer = f.Attributes["Ver"].Value;
                            break;
                        }
                    }
                    if (localFileVer == null)
                    {
                        files.Add(serverFileName);
                        continue;
                    }
                    // Versions are compared as plain strings, so any difference triggers a
                    // download, including an older server version. "1.10" versus "1.9" simply
                    // counts as different.
                    if (!localFileVer.Equals(serverFileVer))
                    {
                        files.Add(serverFileName);
                        continue;
                    }
                }

                if (files != null && files.Count > 0)
                {
                    // Start runs synchronously on this same worker thread, so the local list below
                    // is only saved after every file has been handled.
                    Downloader downloader = new Downloader();
                    downloader.onDownLoadProgress += new Downloader.dDownloadProgress(this.updateProgress);
                    downloader.Start();
                }
                // Saving the server list as the new local list is what marks these versions as
                // installed. If a download fails, Start calls Environment.Exit first, the save
                // never happens, and the next run compares against the old list again.
                serverDoc.Save(localFile);
            }
            else
            {
                //在UI线程中关闭窗口
                if (this.InvokeRequired) this.Invoke(new MethodInvoker(this.Close));
                else this.Close();
            }
        }

        /// <summary>
        /// 下载远程文件的方法
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static String downloadFile(String url)
        {
            // Stays null on any failure, which is the signal checkForUpdate tests.
            String documentContents = null;
            try
            {
                FtpWebRequest ftpWebRquest = (FtpWebRequest)WebRequest.Create(url);
                ftpWebRquest.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                ftpWebRquest.UseBinary = true;
                ftpWebRquest.UsePassive = true;
                // 20-second timeout for the small list file; the file overload below allows 60
                // seconds.
                ftpWebRquest.Timeout = 20000;
                ftpWebRquest.KeepAlive = false;
                ftpWebRquest.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequired;
                ftpWebRquest.Credentials = new NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                //发送请求
                FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRquest.GetResponse();
                Stream ftpResponseStream = ftpWebResponse.GetResponseStream();
                // The whole response is decoded as UTF-8 into one string, which is suitable only
                // for the XML list.
                StreamReader ftpStreamReader = new StreamReader(ftpResponseStream, Encoding.GetEncoding("utf-8"));
                documentContents = ftpStreamReader.ReadToEnd();
            }
            catch (Exception ex)
            {
                // Every exception, from connecting through reading, lands here. The method shows a
                // message box and returns null instead of rethrowing.
                MessageBox.Show("程序更新发生异常，请尝试以管理员身份重新登录", "来自布瑞克农业大数据");
            }
            return documentContents;
        }
        /// <summary>
        /// 下载远程文件保存到本地
        /// </summary>
        /// <param name="url"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Int32 downloadFile(String url,String path)
        {
            // Backslashes become slashes so LastIndexOf("/") finds the parent folder. For example,
            // "C:\app\data\a.dll" gives the folder "C:/app/data".
            path=path.Replace("\\","/");
            if (!Directory.Exists(path.Substring(0, path.LastIndexOf("/"))))
            {
                Directory.CreateDirectory(path.Substring(0,path.LastIndexOf("/")));
            }
            try
            {
                FtpWebRequest ftpWebRquest = (FtpWebRequest)WebRequest.Create(url);
                ftpWebRquest.Method =  System.Net.WebRequestMethods.Ftp.DownloadFile;
                ftpWebRquest.UseBinary = true;
                ftpWebRquest.UsePassive = true;
                ftpWebRquest.Timeout = 60000;
                ftpWebRquest.KeepAlive = false;
                ftpWebRquest.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequired;
                ftpWebRquest.Credentials = new NetworkCredential("<FTP_USER>", "<FTP_PASSWORD>");
                
                //发送请求
                using (FtpWebResponse ftpWebResponse = (FtpWebResponse)ftpWebRquest.GetResponse())
                {
                    // The target is deleted only after the server has answered, so an unreachable
                    // server leaves an existing file in place.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    using (FileStream fileSream = new FileStream(path, FileMode.Create, FileAccess.Write))
                    {
                        int bufferSize = 1024;
                        byte[] buffer = new byte[bufferSize];
                        int bytes = 0;
                        //将buffer写入fileSream
                        Stream ftpResponseStream = ftpWebResponse.GetResponseStream();
                        // Copies in 1 KB chunks until Read returns 0 at end of stream.
                        while ((bytes = ftpResponseStream.Read(buffer, 0, bufferSize)) > 0)
                        {
                            fileSream.Write(buffer, 0, bytes);
                        }
                        fileSream.Flush();
                        fileSream.Close();
                    }
                }
                // Returns 1 for success and 0 for any exception; Start treats anything above 0 as
                // success.
                return 1;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        

        /// <summary>
        /// Works only through UpdateForm's static fields, so files and updateURL must be set before
        /// Start is called.
        /// </summary>
        public class Downloader
        {
            /// <summary>
            /// 下载进度代理
            /// </summary>
            /// <param name="total"></param>
            /// <param name="current"></param>
            public delegate void dDownloadProgress(int total, int current);

            /// <summary>
            /// 下载进度事件
            /// </summary>
            public event dDownloadProgress onDownLoadProgress;


            /// <summary>
            /// 开始下载文件
            /// </summary>
            public void Start()
            {

                if (UpdateForm.files == null)
                { return; }

                // The previous copy of each replaced file is kept under backup in the startup
                // folder, keyed by the same relative name.
                String backupPath = Path.Combine(UpdateForm.path, "backup");
                String backupDataPath = Path.Combine(backupPath, "Data");

                try
                {

                    if (!Directory.Exists(backupPath))
                    {
                        Directory.CreateDirectory(backupPath);
                    }
                    if (!Directory.Exists(backupDataPath))
                    {
                        Directory.CreateDirectory(backupDataPath);
                    }

                    for (Int32 i = 0; i < UpdateForm.files.Count; i++)
                    {
                        String fileName = UpdateForm.files[i];
                        String url = Path.Combine(UpdateForm.updateURL, fileName);
                        String local = Path.Combine(UpdateForm.path, fileName);

                        // Skips names that resolve outside the application or backup folder, such
                        // as "..\x.dll", so the server list cannot write elsewhere.
                        if (!IsInsideFolder(UpdateForm.path, local) || !IsInsideFolder(backupPath, Path.Combine(backupPath, fileName)))
                        {
                            continue;
                        }

                        // Downloads go to a .tmp sibling first, so a failed transfer never
                        // replaces the working file.
                        if (File.Exists(local + ".tmp"))
                        {
                            File.Delete(local + ".tmp");
                        }
                        if (downloadFile(url, local + ".tmp") > 0)
                        {
                            //备份源文件
                            if (File.Exists(local))
                            {
                                // Only one backup per file is kept; an older backup is removed
                                // because File.Move fails if the destination exists.
                                if (File.Exists(Path.Combine(backupPath, fileName)))
                                {
                                    File.Delete(Path.Combine(backupPath, fileName));
                                }
                                File.Move(local, Path.Combine(backupPath, fileName));
                            }
                            File.Move(local + ".tmp", local);
                        }
                        else
                        {
                            MessageBox.Show("下载文件出错", "来自布瑞克农业大数据");
                            // Terminates the whole process, skipping the rest of the list, the
                            // local-list save and the application launch.
                            Environment.Exit(Environment.ExitCode);
                        }

                        // The maximum is Count + 4 and the value is the zero-based index, so the
                        // bar never fills. For example, 3 files give Maximum 7 and values 0, 1, 2.
                        // The event is raised without a null check; in this form it is subscribed
                        // before Start.
                        this.onDownLoadProgress(UpdateForm.files.Count + 4, i);
                    }
                }
                catch (Exception e1)
                {
                    // Rethrows unchanged, so any exception reaches the BackgroundWorker and its
                    // completion handler.
                    throw;
                }
            }

            /// <summary>
            /// 判断路径是否位于指定目录之内
            /// </summary>
            private static bool IsInsideFolder(String baseFolder, String candidate)
            {
                // Adds exactly one trailing separator so a sibling such as "C:\app2\x" does not
                // pass as inside "C:\app". The match ignores case, as Windows paths do.
                String root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                String full = Path.GetFullPath(candidate);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
        }
    }


    public partial class UpdateForm : Form
    {
        /// <summary>
        /// Runs on the worker thread. Closing the form inside checkForUpdate does not stop the
        /// banner update that follows.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            this.checkForUpdate();
            //更新广告栏图片资源
            UpdateAdvertisingColumn.UpdatResource();
        }

        //UpdateForm 更新窗口显示
        private void UpdateForm_Shown_1(object sender, EventArgs e)
        {
            // The image is set on the UI thread before the worker starts, so the banner shows
            // during the download.
            SetPanelBackImage();
            backgroundWorker1.RunWorkerAsync();  
        }

        //--------------------------------------------------
        //取消按钮事件
        private void closebutton_Click(object sender, EventArgs e)
        {
            this.Close(); 
        }

        /// <summary>
        /// Raised after DoWork ends, even if it threw; e.Error is not checked, so the application
        /// is launched either way.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
            start.FileName = UpdateForm.path + "/" + CacheConfig.GetLocalConfig().APP_FILE;
            start.Arguments = "";
            start.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;

            System.Diagnostics.Process p = System.Diagnostics.Process.Start(start);
            // WaitForInputIdle waits until the started process is ready for input. The extra
            // 2-second sleep keeps this form up until the login window appears.
            p.WaitForInputIdle();
            System.Threading.Thread.Sleep(2000); //等待登录页面出现
            this.Close();
        }

        /// <summary>
        /// 提取广告栏图片资源并填充
        /// </summary>
        private void SetPanelBackImage()
        {
            LocalUserCacheConfig lannezoCache = LocalUserCacheConfig.GetLocalUserCacheConfig();
            // The image name comes from the per-user cache config and is looked up under the data
            // folder beside the executable.
            String CheckFormImageFilename = Path.Combine(Application.StartupPath, "data", lannezoCache.CheckFormImageFilename);
           
            try
            {
                //如果本地文件不存在，则使用默认图片
                FileStream fs = new FileStream(CheckFormImageFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                Bitmap bmp;
                // A Bitmap built from a stream needs that stream for its whole life. Copying it
                // into a new Bitmap lets the source and the file stream be released.
                using (Bitmap src = new Bitmap(fs))
                {
                    bmp = new Bitmap(src);
                }
                this.pictureBox1.Image = bmp;
                fs.Close();
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, an unreadable image or a bad name, falls
                // back to the embedded default banner.
                this.pictureBox1.Image = global::MivoFen.Properties.Resources.默认广告栏;
            }
        }

        //画边框
        private void UpdateForm_Paint(object sender, PaintEventArgs e)
        {
            // 绘制自定义的边框
            Rectangle rc = e.ClipRectangle;
            // Draws a 2-pixel border in the same colour on all four sides of the clip rectangle.
            // When only part of the form is invalidated, the border is drawn around that area.
            ControlPaint.DrawBorder(e.Graphics, rc, Color.FromArgb(122, 157, 207), 2, ButtonBorderStyle.Solid,
                    Color.FromArgb(122, 157, 207), 2, ButtonBorderStyle.Solid,
                    Color.FromArgb(122, 157, 207), 2, ButtonBorderStyle.Solid,
                    Color.FromArgb(122, 157, 207), 2, ButtonBorderStyle.Solid);
        }

    }

}
