using System.IO;
using System.Xml.Serialization;

namespace RenleLia {
    /// <summary>
    /// Base of the classes that are kept as XML files: saves an object of its derived type with
    /// XmlSerializer and loads one back.
    /// </summary>
    public abstract class Serializer {
        /// <summary>
        /// Saves this object to the XML file at path.
        /// </summary>
        public void Save(string path) {
            using (StreamWriter writer = new StreamWriter(path)) {
                new XmlSerializer(GetType()).Serialize(writer, this);
            }
        }

        /// <summary>
        /// Loads an object of type T from the XML file at path.
        /// </summary>
        public static T Load<T>(string path) where T : Serializer {
            using (StreamReader reader = new StreamReader(path)) {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
