/*
 * Fetches a table's metadata as XML and copies it into a TableInfo. GetFromID fills the server and
 * id placeholders in the TableInfoURL template and delegates to GetFromUrl. The unit, headerid,
 * cnName, updateFreq, timeType and quality elements are required: if one is missing or empty,
 * reading FirstChild throws NullReferenceException. The datasource, dataUpdateTime and dataExplain
 * elements are optional when present but empty; an absent element still throws.
 */
using System;
using System.Xml;

namespace GalnoLin.IO
{

    /// <summary>
    /// 从远程服务器获取数据表信息
    /// </summary>
    public class RemoteTableInfo
    {
        protected TableInfo table_info=new TableInfo ();

        public RemoteTableInfo()
        { 
        }

        public static RemoteTableInfo GetFromID(long id)
        {
            string url = entity.RemoteServices.TableInfoURL.Replace(
                "<serverAddr>", CacheConfig.GetLocalConfig().SERVER_ADDR);
            url = url.Replace("<metaId>", id.ToString());
            RemoteTableInfo info = RemoteTableInfo.GetFromUrl(url, id);
            info.table_info.ID = id;
            return info;
        }

        public static RemoteTableInfo GetFromUrl(string url, long id)
        {
            RemoteTableInfo info = null;
            HttpData hd = new HttpData();
            string result = hd.ReadUrl(url);
            XmlDocument doc = new XmlDocument();
            // External DTDs and entities in the response are not fetched.
            doc.XmlResolver = null;
            info = new RemoteTableInfo();
            doc.LoadXml(result);
            info = new RemoteTableInfo();
            //ID
            info.table_info.ID = id;
            //单位
            XmlNode node = doc.SelectSingleNode("result/unit");
            info.table_info.Unit = node.FirstChild.Value;
            //数据来源
            node = doc.SelectSingleNode("result/datasource");
            if (node.FirstChild != null)
            {
                info.table_info.Source = node.FirstChild.Value;
            }
            //列ID
            node = doc.SelectSingleNode("result/headerid");
            // int.Parse throws FormatException if the text is not an integer; the same holds for
            // updateFreq, timeType and quality.
            info.table_info.ColumnID = int.Parse( node.FirstChild.Value);
            //表名
            node = doc.SelectSingleNode("result/cnName");
            info.table_info.TableName = node.FirstChild.Value;
            //数据更新时间
            node = doc.SelectSingleNode("result/dataUpdateTime");
            if (node.FirstChild != null)
            {
                // Parsed with the current culture's date format.
                info.table_info.UpdateTime = DateTime.Parse(node.FirstChild.Value);
            }
            //更新频率
            node = doc.SelectSingleNode("result/updateFreq");
             info.table_info.UpdateFreq=int.Parse( node.FirstChild.Value);
            //时间类型
             node = doc.SelectSingleNode("result/timeType");
             info.table_info.TimeType=int.Parse( node.FirstChild.Value);

            //数据质量
             node = doc.SelectSingleNode("result/quality");
             info.table_info.Quality=int.Parse( node.FirstChild.Value);
            //简介
             node = doc.SelectSingleNode("result/dataExplain");
            if (node.FirstChild != null)
            {
                info.table_info.Info = node.FirstChild.Value;
            }
             return info;
        }

        /// <summary>
        /// Exposes the TableInfo filled in by GetFromUrl.
        /// </summary>
        public TableInfo TableInfo
        {
            get { return table_info; }
            set { table_info = value; }
        }

    }
}
