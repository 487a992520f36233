// Stand-in for the phone's application settings: a dictionary that Save() writes with the
// DataContractSerializer to a file in the application's isolated store, where the next process
// reads it back. The file's first line names the types of the values, which the serializer needs.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static readonly object creation = new object();
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
            var store = IsolatedStorageFile.GetUserStoreForApplication();
            if (!store.FileExists(FileName))
                return;
            using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open, FileAccess.Read)))
            {
                var types = reader.ReadLine().Split('\t', StringSplitOptions.RemoveEmptyEntries).Select(name => Type.GetType(name, true));
                var serializer = new DataContractSerializer(typeof(Dictionary<string, object>), types);
                values = (Dictionary<string, object>)serializer.ReadObject(XmlReader.Create(reader));
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                lock (creation)
                {
                    return applicationSettings ?? (applicationSettings = new IsolatedStorageSettings());
                }
            }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public void Save()
        {
            var types = values.Values.Where(value => value != null).Select(value => value.GetType()).Distinct().ToList();
            var store = IsolatedStorageFile.GetUserStoreForApplication();
            using (var writer = new StreamWriter(store.CreateFile(FileName)))
            {
                writer.WriteLine(string.Join("\t", types.Select(type => type.AssemblyQualifiedName)));
                using (var xml = XmlWriter.Create(writer))
                {
                    new DataContractSerializer(typeof(Dictionary<string, object>), types).WriteObject(xml, values);
                }
            }
        }
    }
}
