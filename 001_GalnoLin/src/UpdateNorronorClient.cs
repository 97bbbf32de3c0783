/*
 * Updates the installed client executable from a version manifest and an FTP server.
 * CheckForUpdate compares the version recorded in the local user cache with the manifest's. When
 * they differ, DownloadNorronorClient confirms the file is listed on the server, downloads it to a
 * .tmp file, backs up the old executable and renames the new one into place. On success, a renamed
 * executable gets fresh desktop and start-menu shortcuts, and the new name and version go back
 * into the cache. The install path, update URL and FTP credentials are static and shared.
 */
using System;
using System.Xml.XPath;
using System.IO;
using System.Windows.Forms;
using GalnoLin.entity;
using System.Net;
using IWshRuntimeLibrary;
using File = System.IO.File;
using System.Timers;
using System.Xml.Linq;

namespace GalnoLin
{
    class UpdateNorronorClient
    {
        protected static string path = Application.StartupPath;
        /// <summary>
        /// Overwritten from configuration in CheckForUpdate before any download. Because it ends
        /// with a slash, Path.Combine appends the file name directly.
        /// </summary>
        protected static string updateURL = "http://updates.example/clientdata/FxClient/";
        /// <summary>
        /// Read once from the local config when the class is first used; later config changes are
        /// not picked up.
        /// </summary>
        protected static string ftpUser = IO.CacheConfig.GetLocalConfig().NorronorFtpUserName;
        protected static string ftpPassword = IO.CacheConfig.GetLocalConfig().NorronorFtpUserPassword;

        /// <summary>
        /// Cache entry with localsoftname and version attributes; it is read at the start of each
        /// check and replaced only after a successful download.
        /// </summary>
        protected XElement localsoftElem;

        public void CheckForUpdate()
        {
            localsoftElem = IO.LocalUserCacheConfig.GetLocalUserCacheConfig().LocalNorronorClientSoft;
            string localsoftname=string.Empty;
            string localsoftversion = string.Empty;
            //NorronorClient没有更新到1.0.70版本时
            if (localsoftElem == null)
            {
                // Without a cache entry, the name comes from Config/SoftName in config.xml and the
                // version stays null, which forces a download below.
                XDocument configDoc = XDocument.Load(Path.Combine(path, "config.xml"));
                localsoftname = configDoc.Root.Element("Config").Element("SoftName").Value;
                localsoftversion = null;
            }
            else
            {
                localsoftname = localsoftElem.Attribute("localsoftname").Value;
                localsoftversion = localsoftElem.Attribute("version").Value;
            }
            XDocument doc = XDocument.Load(Path.Combine(path, IO.CacheConfig.GetLocalConfig().UPDATE_FILE));
            string clientNewVersion = string.Empty;
            // A manifest without a WebNorronorClient element, or with an empty version, ends the
            // check with nothing changed.
            if(doc.Root.Element("Application").Element("WebNorronorClient")!=null)
            {
                clientNewVersion = doc.Root.Element("Application").Element("WebNorronorClient").Attribute("version").Value;
            }
            else
            {
               return;
            }
            if (string.IsNullOrEmpty(clientNewVersion))
                return;
           
            //版本发生了更新，下载文件
            if (string.IsNullOrEmpty(localsoftversion) || !localsoftversion.Equals(clientNewVersion))
            {
                // Versions are compared only for string equality, so any difference, including an
                // older manifest version, triggers a download.
                string webupdatefilename = doc.Root.Element("Application").Element("WebNorronorClient").Attribute("webname").Value;
                // The configured URL's serverAddr placeholder is replaced with the configured
                // server address.
                updateURL = IO.CacheConfig.GetLocalConfig().UPDATE_URL.Replace("<serverAddr>", IO.CacheConfig.GetLocalConfig().SERVER_ADDR);
                // Both names get a .exe suffix. For example, a webname of Client2 and a local name
                // of Client downloads Client2.exe and moves Client.exe to backup.
                if (DownloadNorronorClient(webupdatefilename+".exe", localsoftname + ".exe"))
                {
                    // Shortcuts are rebuilt only when the executable name changed; the old name's
                    // shortcuts are removed, and the icon is taken from the first icon in the new
                    // exe.
                    if (!webupdatefilename.Equals(localsoftname))
                    {
                        CreateShortcutOnDesktop(webupdatefilename, Path.Combine(path, webupdatefilename + ".exe"), localsoftname, null, Path.Combine(path, webupdatefilename + ".exe") + ",0");
                    }
                    // Recorded only after success, so a failed download is retried on the next
                    // check.
                    localsoftElem = new XElement("LocalNorronorClient",
                   new XAttribute("localsoftname", webupdatefilename),
                  new XAttribute("version", clientNewVersion)
                 );
                    IO.LocalUserCacheConfig.GetLocalUserCacheConfig().LocalNorronorClientSoft = localsoftElem;
                }
            }
        }
        //远程源的URL,本地存贮目录
        public static int downloadFile(string url, string path)
        {
            // Returns 1 once the whole stream is written, and 0 after any failure, which also
            // shows a message box. Backslashes become slashes so the parent folder can be cut at
            // the last slash. The path must contain a slash, because this step runs outside the
            // try block.
            path = path.Replace("\\", "/");
            if (!Directory.Exists(path.Substring(0, path.LastIndexOf("/"))))
            {
                Directory.CreateDirectory(path.Substring(0, path.LastIndexOf("/")));
            }
            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(url);
                reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = true;
                reqFTP.Timeout = 60000;
                reqFTP.KeepAlive = false;
                reqFTP.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequired;

                reqFTP.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                //文件如果存在则先删除
                if (File.Exists(path))
                {
                    // The old file is removed only after the server has answered, so a failed
                    // request leaves it in place.
                    File.Delete(path);
                }
                //流读取
                FileStream outputStream = new FileStream(path, FileMode.Create, FileAccess.Write);
                int bufferSize = 1024;//FTP流读取的字节长度
                byte[] buffer = new byte[bufferSize];
                int readCount = 0;
                Stream ftpStream = response.GetResponseStream();
                // Copies in 1024-byte chunks until Read returns 0 at the end of the stream.
                while ((readCount = ftpStream.Read(buffer, 0, bufferSize)) > 0)
                {
                    outputStream.Write(buffer, 0, readCount);
                }
                outputStream.Flush();
               
                outputStream.Close();
               
                return 1;
            }
            catch (Exception)
            {
                MessageBox.Show("下载文件出错");
            }
            return 0;
        }  
        //判断是否自动升级，UpdateNorronorClient方法
        public bool DownloadNorronorClient(string webupdatefilename, string localupdatefileName)
        {
            // Returns true only when the file is listed, downloaded and swapped in; a missing
            // file, a failed download or any exception gives false. The old exe is touched only
            // after a full download: the .tmp is written first, then the current exe moves to
            // backup (replacing any earlier backup of that name), the existing target is deleted
            // and the .tmp is renamed.
            bool ret = false;
            string backUpDir = Path.Combine(path, "backup");
            try
            {
                if (!Directory.Exists(backUpDir))
                {
                    Directory.CreateDirectory(backUpDir);
                }
                string ftpSourceFile = Path.Combine(updateURL, webupdatefilename) ;
                string localSourceFile = Path.Combine(path,localupdatefileName);
                string localTargetFile = Path.Combine(path,  webupdatefilename);
                // Clears a leftover temp named after the local file; the download itself writes to
                // the target name plus .tmp.
                if(File.Exists(localSourceFile+".tmp"))
                {
                    File.Delete(localSourceFile+".tmp");
                }
                //判断FTP上要下载的文件是否存在
                if (fileCheckExist(ftpSourceFile, webupdatefilename))
                {
                    //下载文件到localupdatefileName.tmp
                    if (downloadFile(ftpSourceFile, localTargetFile + ".tmp") > 0)
                    {
                        //localsourcefile存在备份
                        if (File.Exists(localSourceFile))
                        {
                            // When the two names are equal, source and target are the same path;
                            // moving it to backup empties that path, so the delete below is
                            // skipped and the rename goes ahead.
                            if (File.Exists(Path.Combine(backUpDir, localupdatefileName)))
                            {
                                File.Delete(Path.Combine(backUpDir, localupdatefileName));
                            }
                            File.Move(localSourceFile, Path.Combine(backUpDir , localupdatefileName));
                        }
                        //删除原机子上的更新组件
                        if (File.Exists(localTargetFile))
                        {
                            File.Delete(localTargetFile);
                        }
                        File.Move(localTargetFile + ".tmp",
                                   localTargetFile);
                        ret = true;
                    }
                    else
                    {
                        ret = false;
                    }
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// 检查FTP是否存在指定文件
        /// </summary>
        /// <param name="ftpPath">FTP服务器路径</param>
        /// <param name="ftpName">FTP文件名(如：main.swf)</param>
        /// <returns>true存在，false不存在</returns>
        public bool fileCheckExist(string ftpPath,string ftpName)
        {
            // Sends a name-listing request for ftpPath and returns true if any returned line
            // equals ftpName exactly, case included; any error gives false. The reader and
            // response are closed in finally on every path.
            bool result = false;
            //打开这个文件，进行验证
            FtpWebRequest ftpRequest = null;
            WebResponse ftpResponse = null;
            StreamReader ftpReader = null;
            try
            {

                string path = ftpPath;
                //FTP访问地址
                ftpRequest = (FtpWebRequest)WebRequest.Create(new Uri(path));
                //设置登录用户名和密码
                ftpRequest.Credentials = new System.Net.NetworkCredential(ftpUser, ftpPassword);
                //请求类型NLIST只包含文件目录，LIST包含详细信息
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                //是否支持持续连接
                ftpRequest.KeepAlive = false;
                //发出FTP请求
                ftpResponse = ftpRequest.GetResponse();
                //获取FTP响应流
                ftpReader = new StreamReader(ftpResponse.GetResponseStream());
                string loadingFile = ftpReader.ReadLine();
                while (loadingFile != null)
                {
                    //检查文件名是否存在参数
                    if (loadingFile == ftpName)
                    {
                        result = true;
                        break;
                    }
                    loadingFile = ftpReader.ReadLine();
                }
             
            }
            catch (Exception)
            {
                result=false;
            }
            finally
            {
                if (ftpReader != null)
                {
                    ftpReader.Close();
                }
                if (ftpResponse != null)
                {
                    ftpResponse.Close();
                }
            }
            return result;
        }
        /// <summary>
        /// 快捷方式创建
        /// </summary>
        /// <param name="directory">放置于何目录</param>
        /// <param name="shortcutName">快捷方式的名字</param>
        /// <param name="targetPath">快捷方式指向目标文件路径</param>
        /// <param name="description">注释</param>
        /// <param name="iconLocation">图标位置，如“Norronor.exe, 0”，也可不指定文件路径</param>
        public static void CreateShortcut(string directory, string shortcutName, string targetPath,
            string description = null, string iconLocation = null)
        {
            // Writes name.lnk into the folder, creating the folder if needed. The shortcut points
            // at targetPath with that file's folder as its working directory, and a blank
            // iconLocation falls back to the target file.
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
            string shortcutPath = Path.Combine(directory, string.Format("{0}.lnk", shortcutName));
            WshShell shell = new WshShell(); //Assumes a reference to Interop.IWshRuntimeLibrary is made
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);
            shortcut.TargetPath = targetPath;
            shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
            shortcut.WindowStyle = 1;
            shortcut.Description = description;
            shortcut.IconLocation = string.IsNullOrWhiteSpace(iconLocation) ? targetPath : iconLocation;
            shortcut.Save();
        }
        /// <summary>
        /// 生成快捷方式放置到桌面
        /// </summary>
        /// <param name="shortcutName"></param>
        /// <param name="targetPath"></param>
        /// <param name="description"></param>
        /// <param name="iconLocation"></param>
        public static void CreateShortcutOnDesktop(string shortcutName, string targetPath,string oldshortcutName,string description = null, string iconLocation = null)
        {
            //创建快捷方式放到桌面
            string desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // Old shortcuts are deleted both with and without the .exe suffix, from the desktop
            // and the start menu root; File.Delete does not fail when a file is absent.
            string startmenu=Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
            if (!string.IsNullOrEmpty(oldshortcutName))
            {
                File.Delete(Path.Combine(desktopDir, oldshortcutName + ".lnk"));
                File.Delete(Path.Combine(desktopDir, oldshortcutName + ".exe.lnk"));
                File.Delete(Path.Combine(startmenu, oldshortcutName + ".lnk"));
                File.Delete(Path.Combine(startmenu, oldshortcutName + ".exe.lnk"));
            }
            CreateShortcut(desktopDir, shortcutName,targetPath, description, iconLocation);
            //创建快捷方式放到选项菜单菜单列表
            string dirname=path.Substring(path.LastIndexOf("\\")+1);
            startmenu = Path.Combine(startmenu, dirname);
            if (Directory.Exists(startmenu))
            {
               
                File.Delete(Path.Combine(startmenu, oldshortcutName + ".lnk"));
                File.Delete(Path.Combine(startmenu, oldshortcutName + ".exe.lnk"));
            }
            CreateShortcut(startmenu, shortcutName, targetPath, description, iconLocation);
        }
    }   
}
