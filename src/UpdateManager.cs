using System.Xml.Serialization;

namespace RenleLia {
    /// <summary>
    /// Структура xml-файла: весь документ - Update, внутри количество приложений и их список.
    /// </summary>
    [XmlRoot("Update")]
    public class UpdateManager : Serializer {
        /// <summary>
        /// The count is serialized as its own element beside the array and is not derived from the
        /// array length, so it has to be kept in step with ProgramArray32 by whoever fills it.
        /// </summary>
        [XmlElement("TotalCount")]
        public int Count { get; set; }

        [XmlArray("ProgramsCollection"), XmlArrayItem("ProgramItem")]
        public ProgramItem[] ProgramArray32 { get; set; }

        /// <summary>
        /// A second table for 64-bit systems
        /// </summary>
        [XmlElement("TotalCount64")]
        public int Count64 { get; set; }

        /// <summary>
        /// Both lists use the same item element name, so one ProgramItem type describes programs
        /// for both 32-bit and 64-bit systems.
        /// </summary>
        [XmlArray("ProgramsCollection64"), XmlArrayItem("ProgramItem")]
        public ProgramItem[] ProgramArray64 { get; set; }
    }
}
