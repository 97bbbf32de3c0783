/*
 * Keeps one lazily created object over User/userconfig.xml in the application startup folder,
 * whose root element is UserConfig. Each property reads a child element or attribute of that root.
 * Several getters add a missing element or attribute with a default value and save at once, so
 * reading a setting can rewrite the file. Every setter changes the in-memory root and then saves
 * the whole root to configpath.
 */
using System;

using System.Xml.Linq;
using System.IO;
using System.Windows.Forms;

using GalnoLin.Common;

namespace GalnoLin.IO
{
    class LocalUserCacheConfig
    {
        private static LocalUserCacheConfig localusercacheconfig = null;
        protected String configpath;
        protected XElement Xrootelem;
        /// <summary>
        /// Creates the User folder if it is missing, and a file holding only an empty UserConfig
        /// root if that is missing too. It then loads the file into a fresh instance and stores
        /// that instance in the static field, so the caller's own instance stays unfilled. If the
        /// file's root has another name, Xrootelem ends up null.
        /// </summary>
        private void InitLocalUser()
        {
            String path = Path.Combine(Application.StartupPath, "User");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            path = Path.Combine(path, "userconfig.xml");
            XDocument dt = null;
            if (!File.Exists(path))
            {
                dt = new XDocument();
                dt.Add(new XElement("UserConfig"));
                dt.Save(path);
            }
            localusercacheconfig = new LocalUserCacheConfig();
            dt = XDocument.Load(path);
            localusercacheconfig.Xrootelem = dt.Element("UserConfig");
            localusercacheconfig.configpath = path;
        }
        /// <summary>
        /// Returns the stored instance from InitLocalUser, and on later calls returns it without
        /// rereading the file, so changes made to the file from outside are not seen.
        /// </summary>
        public static LocalUserCacheConfig GetLocalUserCacheConfig()
        {
            if (localusercacheconfig == null)
            {
                localusercacheconfig = new LocalUserCacheConfig();
                localusercacheconfig.InitLocalUser();
            }
            return localusercacheconfig;

        }
        /// <summary>
        /// An instance made with this constructor has no root element or path; only the instance
        /// from GetLocalUserCacheConfig can read or save settings.
        /// </summary>
        public LocalUserCacheConfig()
        {
        }
        public XElement LocalNorronorClientSoft
        {
            // The lookup is by the name LocalNorronorClient, so a value with any other name is
            // appended again on each set rather than replacing the old element.
            set
            {
                if (Xrootelem.Element("LocalNorronorClient") == null)
                {
                    Xrootelem.Add(value);
                }
                else
                {
                    Xrootelem.Element("LocalNorronorClient").ReplaceWith(value);
                }
                Xrootelem.Save(configpath);
            }
            get
            {
                if (Xrootelem.Element("LocalNorronorClient") != null)
                {
                    return Xrootelem.Element("LocalNorronorClient");
                }
                return null;
            }
        }
        /// <summary>
        /// Returns "1" when the element is missing; if the element is present it must carry a type
        /// attribute.
        /// </summary>
        public String TreeSpecial_treetype
        {
            get
            {
                if (Xrootelem.Element("TreeSpecial_treetype") != null)
                {
                    return Xrootelem.Element("TreeSpecial_treetype").Attribute("type").Value;
                }
                else
                {
                    return "1";
                }
            }
        }
        /// <summary>
        /// Defaults to "1". RemoteServices reads this once, when its static fields are initialized,
        /// to build TreeVersionURL.
        /// </summary>
        public String Tree_treetype
        {
            get
            {
                if (Xrootelem.Element("Tree_treetype") != null)
                {
                    return Xrootelem.Element("Tree_treetype").Attribute("type").Value;
                }
                else
                {
                    return "1";
                }
            }
        }
        /// <summary>
        /// Defaults to "2" and is read once in the same way for TypeTreeVersionURL.
        /// </summary>
        public String TypeTree_treetype
        {
            get
            {
                if (Xrootelem.Element("TypeTree_treetype") != null)
                {
                    return Xrootelem.Element("TypeTree_treetype").Attribute("type").Value;
                }
                else
                {
                    return "2";
                }
            }
        }

        public String CheckFormImageVersion
        {
            // Creates the CheckFormImage element if needed. Setting null removes the Version
            // attribute through SetAttributeValue, after which the getter writes "0" back.
            set
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                }
                Xrootelem.Element("CheckFormImage").SetAttributeValue("Version", value);
                Xrootelem.Save(configpath);
            }
            // On first read it stores Version="0", saves, and returns "0".
            get
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                    Xrootelem.Save(configpath);
                }
                if (Xrootelem.Element("CheckFormImage").Attribute("Version") == null)
                {
                    Xrootelem.Element("CheckFormImage").SetAttributeValue("Version", 0);
                    Xrootelem.Save(configpath);
                }
                return Xrootelem.Element("CheckFormImage").Attribute("Version").Value;
            }
        }
        public String CheckFormImageFilename
        {
            set
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                }
                Xrootelem.Element("CheckFormImage").SetAttributeValue("Filename", value);
                Xrootelem.Save(configpath);
            }
            // A missing Filename attribute is stored as an empty string and saved before it is
            // returned.
            get
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                    Xrootelem.Save(configpath);
                }
                if (Xrootelem.Element("CheckFormImage").Attribute("Filename") == null)
                {
                    Xrootelem.Element("CheckFormImage").SetAttributeValue("Filename", "");
                    Xrootelem.Save(configpath);
                }
                return Xrootelem.Element("CheckFormImage").Attribute("Filename").Value;
            }
        }
        //文件基名
        public String CheckFormImageFileBasename
        {
            // Read-only: a missing FileBasename attribute is filled with "adsimage10" and saved,
            // and nothing here changes it afterwards.
            get
            {
                if (Xrootelem.Element("CheckFormImage") == null)
                {
                    Xrootelem.Add(new XElement("CheckFormImage"));
                    Xrootelem.Save(configpath);
                }
                if (Xrootelem.Element("CheckFormImage").Attribute("FileBasename") == null)
                {
                    Xrootelem.Element("CheckFormImage").SetAttributeValue("FileBasename", "adsimage10");
                    Xrootelem.Save(configpath);
                }
                return Xrootelem.Element("CheckFormImage").Attribute("FileBasename").Value;
            }
            
        }

        public bool HasWatermark {
            // Stored as the element's text. A missing element is created as "yes" and saved; any
            // other text, including "Yes", reads as false.
            get
            {
                if (Xrootelem.Element("HasWatermark") == null)
                {
                    Xrootelem.Add(new XElement("HasWatermark", "yes"));
                    Xrootelem.Save(configpath);
                }
                if (string.Equals("yes", Xrootelem.Element("HasWatermark").Value))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        // Writes only "yes" or "no", then saves.
        set {
            if (Xrootelem.Element("HasWatermark") == null)
            {
                Xrootelem.Add(new XElement("HasWatermark", "yes"));
            }
            if (value)
            {
                Xrootelem.Element("HasWatermark").SetValue("yes");
            }
            else
            {
                Xrootelem.Element("HasWatermark").SetValue("no");
            }
            Xrootelem.Save(configpath);
        }

    }

    }
}
