/*
 * Reads and writes application settings stored in config.xml in the startup folder, through one
 * XmlDocument that only the static GetLocalConfig loads. Each property runs an XPath query under
 * Application/Config. Getters fall back to a default or null when the node is absent. The name and
 * version setters change the node's text and save the whole document at once, and do nothing when
 * the node is missing. Some getters pass the node text through Encrypt.DecryptDES first. Instances
 * must come from GetLocalConfig, because the public constructor leaves the document null and every
 * property queries it.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Norronor.Core.Utils;

namespace GalnoLin.IO
{
    public class CacheConfig
    {
        protected string tree_name;
        protected string type_tree_name;
        protected string headers_version;
        /// <summary>
        /// Shared by all properties, so each setter's Save writes every change pending in the
        /// document, not only its own node.
        /// </summary>
        protected XmlDocument xmlDoc;

        public string TREE_VERSION
        {
            get
            {
                // Null is the result when the TreeVersion node is absent, so callers comparing
                // versions must handle null.
                string tree_version = null;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/TreeVersion");
                if (node != null)
                {
                    tree_version = node.InnerText;
                }
                return tree_version;
            }
            set
            {   
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/TreeVersion");
                // Assignment only takes effect when the node already exists; a missing node is not
                // created and the value is dropped without error.
                if (node != null)
                {
                    node.InnerText = value;
                    // Saves on every assignment, so setting several properties rewrites the file
                    // once per property.
                    xmlDoc.Save(Path.Combine(Application.StartupPath, "config.xml"));
                }
            }
        }

        public string TYPE_TREE_VERSION
        {
            get
            {
                string tree_version = null;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/TypeTreeVersion");
                if (node != null)
                {
                    tree_version = node.InnerText;
                }
                return tree_version;
            }
            set
            {
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/TypeTreeVersion");
                if (node != null)
                {
                    node.InnerText = value;
                    xmlDoc.Save(Path.Combine(Application.StartupPath, "config.xml"));
                }
            }
        }

        public string TREE_NAME
        {
            get
            {
                string tree_name = null;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/TreeName");
                if (node != null)
                {
                    tree_name = node.InnerText;
                }
                return tree_name;
            }
            set
            {
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/TreeName");
                if (node != null)
                {
                    node.InnerText = value;
                    xmlDoc.Save(Path.Combine(Application.StartupPath, "config.xml"));
                }
            }
        }

        public string TYPE_TREE_NAME
        {
            get
            {
                string tree_name = null;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/TypeTreeName");
                if (node != null)
                {
                    tree_name = node.InnerText;
                }
                return tree_name;
            }
            set
            {
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/TypeTreeName");
                if (node != null)
                {
                    node.InnerText = value;
                    xmlDoc.Save(Path.Combine(Application.StartupPath, "config.xml"));
                }
            }
        }

        public string HEADERS_NAME
        {
            get
            {
                string headers_name = null;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/HeaderName");
                if (node != null)
                {
                    headers_name = node.InnerText;
                }
                return headers_name;
            }
            set
            {
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/HeaderName");
                if (node != null)
                {
                    node.InnerText = value;
                    xmlDoc.Save(Path.Combine(Application.StartupPath, "config.xml"));
                }
            }
        }

        public string HEADERS_VERSION
        {
            get
            {
                // This getter falls back to an empty string, while the other name and version
                // getters fall back to null.
                string tree_version = string.Empty;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/HeaderVersion");
                if (node != null)
                {
                    tree_version = node.InnerText;
                }
                return tree_version;
            }
            set
            {
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/HeaderVersion");
                if (node != null)
                {
                    node.InnerText = value;
                    // The save path here comes from the directory of ExecutablePath rather than
                    // from StartupPath.
                    xmlDoc.Save(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "config.xml"));
                }
            }
        }

        public string SERVER_ADDR
        {
            get
            {
                string addr = "127.0.0.1";
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/ServerIP");
                if (node != null)
                {
                    // The element must contain text, because FirstChild.Value reads its first
                    // child node and an empty element has none.
                    addr = node.FirstChild.Value;
                }
                string port = "80";
                node = xmlDoc.SelectSingleNode("Application/Config/ServerPort");
                if (node != null)
                {
                    port = node.FirstChild.Value;
                }
                // Joins host and port with a colon. With neither node present the result is the
                // loopback default followed by :80.
                return addr + ":" + port;
            }
        }

        public string UPDATE_URL
        {
            get
            {
                string url = "127.0.0.1";
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/updateURL");
                if (node != null)
                {
                    url = node.FirstChild.Value;
                }
                return url;
            }
        }

        public string UPDATE_FILE
        {
            get
            {
                string filename = "updateList.xml";
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/updateFile");
                if (node != null)
                {
                    filename = node.FirstChild.Value;
                }
                return filename;
            }
        }

        public string APP_FILE
        {
            get
            {
                string filename = "GalnoLin.exe";
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/AppName");
                if (node != null)
                {
                    filename = node.FirstChild.Value;
                }
                return filename;
            }
        }
        public CacheConfig()
        {

        }

        /// <summary>
        /// 网站地址
        /// </summary>
        public string NorronorChina
        {
            get
            {
                string value = string.Empty;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/NorronorChina");
                if (node != null)
                {
                   // DecryptDES returns its input unchanged when the text is not Base64 or fails
                   // to decrypt, so a plain-text value stored here comes back as written.
                   value = Encrypt.DecryptDES(node.InnerText);
                }
                else
                {
                    // Used only when the node is absent; an existing node always goes through
                    // decryption.
                    value = "http://www.portal.example";
                }
                return value;
            }
        }
        /// <summary>
        /// 登陆的网络地址
        /// </summary>
        public string NorronorDpManage
        {
            get
            {
                string value = string.Empty;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/NorronorDpManage");
                if (node != null)
                {
                    value = Encrypt.DecryptDES(node.InnerText);
                }
                else
                {
                    value = "http://client.portal.example";
                }
                return value;
            }
        }
        /// <summary>
        /// 报价地址
        /// </summary>
        public string NorronorQuote
        {
            get
            {
                string value = string.Empty;
                XmlNode node = xmlDoc.SelectSingleNode("Application/Config/NorronorQuote");
                if (node != null)
                {
                    value = Encrypt.DecryptDES(node.InnerText);
                }
                else
                {
                    value = "http://quote.market.example";
                }
                return value;
            }
        }

        /// <summary>
        /// FTP account for the update and data files.
        /// </summary>
        public string NorronorFtpUserName
        {
            // There is no fallback here: a missing FtpUserName node makes SelectSingleNode return
            // null and the property throws.
            get { return xmlDoc.SelectSingleNode("Application/Config/FtpUserName").InnerText; }
        }

        public string NorronorFtpUserPassword
        {
            // Returned as stored, without the DecryptDES step the address getters apply.
            get { return xmlDoc.SelectSingleNode("Application/Config/FtpUserPassword").InnerText; }
        }

        /// <summary>
        /// Returns null when config.xml does not exist, so callers must check before use. A
        /// malformed file makes XmlDocument.Load throw out of this method.
        /// </summary>
        public static CacheConfig GetLocalConfig()
        {
            CacheConfig config = null;
            string cachepath=Path.Combine(Application.StartupPath,"config.xml");
            if(File.Exists(cachepath))
            {
                XmlDocument doc=new XmlDocument();
                doc.Load(cachepath);
                config=new CacheConfig();
                config.xmlDoc=doc;
            }
            return config;
        }
    }
}
