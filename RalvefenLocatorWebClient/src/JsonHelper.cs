/*
 * Turns JSON text into objects with DataContractJsonSerializer: the text is encoded to UTF-16
 * bytes in a memory stream, read once, and then the stream is closed.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace RalvefenLocatorWebClient
{
    public class JsonHelper
    {
        public static T Deserialize<T>(string json)
        {
            // An instance is created only to learn T's runtime type for the serializer, so T needs
            // a public parameterless constructor.
            var list = Activator.CreateInstance<T>();
            var ms = new MemoryStream(Encoding.Unicode.GetBytes(json));
            var serializer = new DataContractJsonSerializer(list.GetType());
            list = (T)serializer.ReadObject(ms);
            ms.Close();
            ms.Dispose();
            return list;
        }

        /// <summary>
        /// Reads a JSON array into T[].
        /// </summary>
        public static T[] DeserializeArray<T>(string json)
        {
            var ms = new MemoryStream(Encoding.Unicode.GetBytes(json));
            var serializer = new DataContractJsonSerializer(typeof(T[]));
            var list = (T[])serializer.ReadObject(ms);
            ms.Close();
            ms.Dispose();
            return list;
        }
    }
}
