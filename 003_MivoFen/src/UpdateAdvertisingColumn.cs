/*
 * Brings the locally cached advertising image in line with the server. UpdatResource reads the
 * stored version and file name from LocalUserCacheConfig, then asks the server through
 * RemoteResource.GetResourceAddress, whose JSON reply is deserialized into RemoteResource. When
 * the reply signals a change, the old file is deleted, the new one is downloaded by FTP into the
 * data folder, and the new version and name are stored.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using GalnoLin.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace MivoFen
{
    /// <summary>
    /// advertisementUrl is built when the class is first used. If config.xml is absent,
    /// GetLocalConfig returns null and that first use throws a TypeInitializationException.
    /// </summary>
    class UpdateAdvertisingColumn
    {
        //广告栏信息url
        public static string advertisementUrl = CacheConfig.GetLocalConfig().NorronorDpManage + "/record/getResourceVersion.do?version={0}&type=0&name={1}";

        //获取服务器端的广告栏资源，并更新本地缓存
        public static void UpdatResource()
        {
         
            string imagepath = Path.Combine(Application.StartupPath, "data");
            LocalUserCacheConfig user_config = LocalUserCacheConfig.GetLocalUserCacheConfig();
            try
            {
                //检验用户版本文件中的广告栏信息。
                if(!File.Exists(Path.Combine(imagepath,user_config.CheckFormImageFilename)))
                    user_config.CheckFormImageVersion = "-1";
                // The version was forced to -1 above when the image file is missing, so the stored
                // version is never sent for an image that is gone.
                RemoteResource remotevalue = RemoteResource.GetResourceAddress(user_config.CheckFormImageVersion, user_config.CheckFormImageFileBasename);
                //如果不一致，删除老的版本并下载新的广告栏资源。并修改配置文件
                if (remotevalue.isSame == 0)
                {
                    // isSame 0 means replace: the old file is deleted before downloading. If the
                    // download throws, the catch leaves no image on disk while the config still
                    // holds the old version and name.
                    if (File.Exists(Path.Combine(imagepath, user_config.CheckFormImageFilename)))
                        File.Delete(Path.Combine(imagepath, user_config.CheckFormImageFilename));
                    
                    string imageFileName=RemoteResource.GetResourceFromUrl(remotevalue.resourceInfo.path);
                    imagepath = Path.Combine(imagepath, imageFileName);
                    // Version and name are saved only after the download returns, and each setter
                    // rewrites the user config file.
                    user_config.CheckFormImageVersion = remotevalue.version.ToString();
                    user_config.CheckFormImageFilename = imageFileName;
                }
                else if(remotevalue.isSame ==1 || remotevalue.isSame ==9)
                {
                    // isSame 1 or 9 keeps the current file; any other value except 0 changes
                    // nothing.
                    imagepath=Path.Combine(imagepath,user_config.CheckFormImageFilename);
                }
                
            }
            catch (Exception e)
            { 
               
            }
            
        }
    }

    /// <summary>
    /// 返回数据结构
    /// </summary>
    [DataContract]
    public class RemoteResource
    {
        [DataMember]
        public int isSame { get; set; }

        [DataMember]
        public int version { get; set; }

        [DataMember]
        public ResourceInfo resourceInfo { get; set; }

        [DataContract]
        public class ResourceInfo
        {
            [DataMember]
            public String path { get; set; }
        }

        public static RemoteResource GetResourceAddress(String  version,string filename)
        {
            
            // Fills {0} with the version and {1} with the base name, so version 3 and adsimage10
            // give a query of version=3&type=0&name=adsimage10.
            string url = string.Format(UpdateAdvertisingColumn.advertisementUrl, version, filename);
            HttpData http = new HttpData();
            string str = http.ReadUrl(url);
            return _deseralizer(str);
            
        }
        public static String GetResourceFromUrl(String url)
        {
            // The saved file takes the URL's last path segment as its name, and that name is what
            // UpdatResource records in the config.
            string filename = Path.GetFileName(url);
            string datapath = Path.Combine(Application.StartupPath, "data");
            string savename = Path.Combine(datapath, filename);
            FtpFile.Download(url, new FileOStream(savename, FileMode.Create));
            return filename;
        }

        private static RemoteResource _deseralizer(string str)
        {
            // The reply string is turned into UTF-16 bytes, an encoding the JSON reader of
            // DataContractJsonSerializer accepts.
            using (MemoryStream ms = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(str)))
            {
                DataContractJsonSerializer res = new DataContractJsonSerializer(typeof(RemoteResource));
                return (RemoteResource)res.ReadObject(ms);
            }
        }
    }

}
