using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Linq;

namespace Common
{
    /// <summary>
    /// JSON 转换（JavaScriptSerializer：数组为 ArrayList，对象为 Dictionary&lt;string, object&gt;）
    /// </summary>
    public static class JsonToDictionary
    {
        /// <summary>
        /// The serializer's default limit of 2,097,152 characters is raised so large task lists and
        /// histories still serialize.
        /// </summary>
        static readonly JavaScriptSerializer Serializer = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

        public static T JsonToObject<T>(string json)
        {
            return Serializer.Deserialize<T>(json);
        }

        public static string ObjectToJson(object obj)
        {
            return Serializer.Serialize(obj);
        }

        /// <summary>
        /// JSON 转 XML：对象为元素，数组的每一项为同名元素，根元素为 root
        /// </summary>
        public static string Json2Xml(string json)
        {
            return string.Concat(ToXml("root", Serializer.DeserializeObject(json)));
        }

        static IEnumerable<XElement> ToXml(string name, object value)
        {
            if (value is IDictionary<string, object> dic)
                return new[] { new XElement(XmlConvert.EncodeLocalName(name), dic.SelectMany(o => ToXml(o.Key, o.Value))) };
            // Strings are excluded so they become element text, not one element per character.
            if (value is IEnumerable list && !(value is string))
                return list.Cast<object>().SelectMany(o => ToXml(name, o));
            return new[] { new XElement(XmlConvert.EncodeLocalName(name), value) };
        }
    }
}
