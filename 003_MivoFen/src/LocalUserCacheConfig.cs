/*
 * Keeps per-user settings for the CheckFormImage resource as attributes of one element in
 * User/userconfig.xml under the startup folder. GetLocalUserCacheConfig creates the folder, and a
 * file holding an empty UserConfig root, when they are missing. It then loads the file and keeps
 * both the root element and the path. Getters create any missing element or attribute with a
 * default and save it straight away, so a read can write to disk. Each setter saves the file as
 * well.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;

namespace MivoFen
{
    internal class LocalUserCacheConfig
    {
        /// <summary>
        /// 用户版本配置信息
        /// </summary>
        protected string configpath;
        /// <summary>
        /// 用户版本配置基础标签
        /// </summary>
        protected XElement Xrootelem;

        /// <summary>
        /// 构造函数
        /// </summary>
        public LocalUserCacheConfig()
        {

        }


        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns>用户版本配置</returns>
        public static LocalUserCacheConfig GetLocalUserCacheConfig()
        {
            LocalUserCacheConfig local = null;
            string path = Path.Combine(Application.StartupPath, "User");
            //创建存放用户版本配置的文件夹
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path = Path.Combine(path, "userconfig.xml");
            XDocument temp = null;
            if (!File.Exists(path))
            {
                temp = new XDocument();
                temp.Add(new XElement("UserConfig"));
                temp.Save(path);
            }
            local = new LocalUserCacheConfig();
            // The file is loaded again even right after being created, so both branches end with
            // the same freshly parsed root.
            temp = XDocument.Load(path);
            // If an existing file has a different root element, Element returns null and every
            // property then throws.
            local.Xrootelem = temp.Element("UserConfig");
            local.configpath = path;
            return local;

        }

        public string CheckFormImageVersion
        {
            set
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                }
                Xrootelem.Element("CheckFormImage").SetAttributeValue("Version", value);
                // Saves the root element as the whole file at configpath, replacing what was
                // there.
                Xrootelem.Save(configpath);
            }
            get
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                    Xrootelem.Save(configpath);
                }
                if (Xrootelem.Element("CheckFormImage").Attribute("Version") == null)
                {
                    // A missing Version defaults to 0, so a first read returns "0". UpdatResource
                    // sets "-1" instead when the image file is absent.
                    Xrootelem.Element("CheckFormImage").SetAttributeValue("Version", 0);
                    Xrootelem.Save(configpath);
                }
                return Xrootelem.Element("CheckFormImage").Attribute("Version").Value;
            }
        }

        public string CheckFormImageFilename
        {
            get
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                    Xrootelem.Save(configpath);

                }
                if (Xrootelem.Element("CheckFormImage").Attribute("Filename") == null)
                {
                    // A missing Filename defaults to an empty string. Path.Combine with it yields
                    // the data folder itself, which File.Exists reports as absent.
                    Xrootelem.Element("CheckFormImage").SetAttributeValue("Filename", string.Empty);
                    Xrootelem.Save(configpath);
                }
                return Xrootelem.Element("CheckFormImage").Attribute("Filename").Value;
            }
            set
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                }
                Xrootelem.Element("CheckFormImage").SetAttributeValue("Filename", value);
                Xrootelem.Save(configpath);
            }
        }

        public string CheckFormImageFileBasename
        {
            get
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                    Xrootelem.Save(configpath);

                }
                if (Xrootelem.Element("CheckFormImage").Attribute("FileBasename") == null)
                {
                    // This property has no setter, so the default written here stays unless the
                    // file is edited by hand.
                    Xrootelem.Element("CheckFormImage").SetAttributeValue("FileBasename", "adsimage10");
                    Xrootelem.Save(configpath);
                }
                return Xrootelem.Element("CheckFormImage").Attribute("FileBasename").Value;
            }
        }
    }
}
