using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Toolbox.General.Helper
{
    /// <summary>Serialization helper functions.</summary>
    public static class SerializationHelper
    {
        /// <summary>Serializes object in the format used by Oasis Toolbox.</summary>
        /// <typeparam name="T">Type of the object.</typeparam>
        /// <param name="obj">The object.</param>
        /// <returns>String serialization of the object.</returns>
        public static string SerializeObjectToString<T>(T obj)
        {
            var serializer = new DataContractSerializer(typeof(T));
            var serializedParams = "";
            using (var sww = new StringWriter())
            {
                // The writer must be disposed before the StringWriter is read, so its buffered
                // output is flushed. Reading it inside this block could give truncated XML.
                using (XmlWriter writer = XmlWriter.Create(sww))
                {
                    serializer.WriteObject(writer, obj);
                }
                // The text starts with an XML declaration stating utf-16, because that is the
                // StringWriter's encoding.
                serializedParams = sww.ToString();
            }
            return serializedParams;
        }
        /// <summary>Loads serialized object in the format used by Oasis Toolbox.</summary>
        /// <typeparam name="T">Type of the object.</typeparam>
        /// <param name="objStr">Serialized object in the Oasis Toolbox format.</param>
        /// <returns>Deserialized object.</returns>
        public static T DeserializeObjectFromString<T>(string objStr)
        {
            var serializer = new DataContractSerializer(typeof(T));
            T? obj;
            using (var sr = new StringReader(objStr))
            {
                using (XmlReader sw = XmlReader.Create(sr))
                {
                    obj = (T?)serializer.ReadObject(sw);
                }
            }
            return obj;
        }

        /// <summary>Loads serialized object in the format used by Oasis Toolbox.</summary>
        /// <typeparam name="T">Type of the object.</typeparam>
        /// <param name="objStream">Stream serializer for the object.</param>
        /// <returns>Deserialized object.</returns>
        public static T DeserializeObjectFromStream<T>(MemoryStream objStream)
        {
            var serializer = new DataContractSerializer(typeof(T));
            T? obj;
            // This method disposes the caller's stream, so the stream cannot be used afterwards.
            // Reading begins at its current Position.
            using (objStream)
            {
                obj = (T?)serializer.ReadObject(objStream);
            }
            return obj;
        }
    }
}
