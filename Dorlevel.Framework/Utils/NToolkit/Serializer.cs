using System;
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Dorlevel.Framework.Utils.NToolkit
{
    public static class Serializer
    {
        public static string XmlSerialize(object obj)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Writes the object to the file, replacing what it held.
        /// </summary>
        public static void XmlSerialize<T>(string filePath, T obj, Type[] extraTypes)
        {
            using (var stream = File.Create(filePath))
            {
                new XmlSerializer(typeof(T), extraTypes).Serialize(stream, obj);
            }
        }

        public static T XmlDeserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static T XmlDeserialize<T>(Stream stream, Type[] extraTypes)
        {
            return (T)new XmlSerializer(typeof(T), extraTypes).Deserialize(stream);
        }

        public static class JSON
        {
            /// <summary>
            /// With typeNames, a "$type" member names the concrete class of an object declared by
            /// an abstract type.
            /// </summary>
            public static T Deserialize<T>(string json, bool typeNames)
            {
                var settings = new JsonSerializerSettings
                {
                    TypeNameHandling = typeNames ? TypeNameHandling.Auto : TypeNameHandling.None
                };
                return JsonConvert.DeserializeObject<T>(json, settings);
            }
        }
    }
}
