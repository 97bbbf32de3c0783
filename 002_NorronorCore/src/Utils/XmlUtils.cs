/*
 * Converts objects of type T to and from XML with XmlSerializer: reading parses an in-memory
 * string, while writing overwrites the file at the path as UTF-8 text.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Norronor.Core.Utils
{
    public static class XmlUtils
    {
        public static T xmlDeserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static void xmlSerialize<T>(T obj, string path)
        {
            using (var writer = new StreamWriter(path, false, Encoding.UTF8))
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
        }
    }
}
