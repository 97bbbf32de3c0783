/*
 * Fetches a user's collection tags from a remote service and turns the JSON reply into
 * MyCollectTag objects. GetCollectTaglist appends "username=" and the raw, unescaped name to the
 * configured base URL, reads the reply over HTTP and passes the text to _deseralizer.
 */
using GalnoLin.entity;
using GalnoLin.IO;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace GalnoLin.DataSearch
{
    [DataContract]
    public class MyCollectTag
    {
       [DataMember]
       public long tag_id { get; set; }
       [DataMember]
       public string tag_name { get; set; }
       [DataMember]
       public int state { get; set; }
       [DataMember]
       public long update_time { get; set; }
       [DataMember]
       public string image { get; set; }

        public static List<MyCollectTag> GetCollectTaglist(string username)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(RemoteServices.CollectionTreeTagURL);
            sb.Append("username=" + username + "");
            HttpData http = new HttpData();
            string html = http.ReadUrl(sb.ToString());
            return _deseralizer(html);
        }
        
        private static List<MyCollectTag> _deseralizer(string str)
        {
            // The text is re-encoded as UTF-16 bytes, which DataContractJsonSerializer detects.
            // The reply must be a JSON array whose keys match the DataMember property names;
            // malformed text throws from ReadObject.
            using (System.IO.MemoryStream stream1 = new System.IO.MemoryStream(Encoding.Unicode.GetBytes(str)))
            {
                // 反序列化
                List<MyCollectTag> data = new List<MyCollectTag>();
                System.Runtime.Serialization.Json.DataContractJsonSerializer ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(List<MyCollectTag>));
                data = ser.ReadObject(stream1) as List<MyCollectTag>;
                return data;
            }
        }
    }
}
