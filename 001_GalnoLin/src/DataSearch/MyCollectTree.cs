/*
 * Fetches, for one user, a list of records that each carry an update count and two ids, and
 * deserialises the JSON reply into MyCollectTree objects. GetResourceUrl fills the configured URL
 * format, reads it over HTTP and passes the text to _deseralizer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using GalnoLin.entity;
using GalnoLin.IO;

namespace GalnoLin.DataSearch
{
    [DataContract]
    public class MyCollectTree
    {

        [DataMember]
        public long updatenum
        {
            get;
            set;
        }

        [DataMember]
        public long cyl_news_id { get; set; }
        [DataMember]
        public long table_meta_id { get; set; }

        public static List<MyCollectTree> GetResourceUrl(string username)
        {
            // The username fills the {0} placeholder of the format as is, without escaping.
            string url = string.Format(RemoteServices.CollectionTreeRateURL, username);
            //通过http获取tree中远程节点的URL值
            HttpData http = new HttpData();
            string html = http.ReadUrl(url);
            //对html进行反序列化
            return _deseralizer(html);
        }

        private static List<MyCollectTree> _deseralizer(string str)
        {
            // The JSON array's keys must match updatenum, cyl_news_id and table_meta_id; malformed
            // text throws from ReadObject.
            using (System.IO.MemoryStream stream1 = new System.IO.MemoryStream(Encoding.Unicode.GetBytes(str)))
            {
                // 反序列化
                List<MyCollectTree> data = new List<MyCollectTree>();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<MyCollectTree>));
                data = ser.ReadObject(stream1) as List<MyCollectTree>;
                return data;
            }
        }
    }
}
