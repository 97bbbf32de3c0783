/*
 * A JSON data contract describing a remote resource: an isSame flag, a version and a path.
 * GetResourceAddress fills the advertisement URL template with a version and file name, reads the
 * response over HTTP and deserializes it. GetResourceFromUrl downloads a file over FTP into the
 * data folder beside the application.
 */
using System.Data;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace GalnoLin.IO
{
    [DataContract]
    public class RemoteResource
    {
        [DataMember]
        public int isSame { get; set; }
        [DataMember]
        public ResourceInfo resourceInfo { get; set; }
        [DataMember]
        public int version { get; set; }

        [DataContract]
        public class ResourceInfo
        {
            [DataMember]
            public string path { get; set; }
        }
        public static RemoteResource GetResourceAddress(string version,string filename)
        {
            string url = string.Format(GalnoLin.entity.RemoteServices.advertisementUrl, version, filename);
            HttpData hd = new HttpData();
            string result_string = hd.ReadUrl(url);
            // Returns null if the response does not deserialize to a RemoteResource.
            return _deseralizer(result_string); 
        }

        public static string GetResourceFromUrl(string url)
        {
            //获取文件名
            string fileName = Path.GetFileName(url);

            //指向Data路径
            string resouce = Path.Combine(Application.StartupPath, "data");
            string dataPath = Path.Combine(resouce, fileName);
            // FileMode.Create overwrites any existing file of the same name.
            FtpFile.Download(url, new FileOStream(dataPath, FileMode.Create));
            // Only the bare file name is returned; callers must combine it with the data folder
            // themselves.
            return fileName;
        }
        private static RemoteResource _deseralizer(string str)
        {
            // The serializer detects UTF-16 input, so encoding the string as Unicode keeps
            // non-ASCII text intact.
            using (var str_stream = new MemoryStream(Encoding.Unicode.GetBytes(str)))
            {
                var ds = new DataContractJsonSerializer(typeof(RemoteResource));
                return (ds.ReadObject(str_stream) as RemoteResource);
            }
        }
    }
}
