/*
 * Round-trips lists through Serializer's XML save and load. One test saves an update list with
 * 32-bit and 64-bit program arrays, checks the element names and their order in the written file,
 * and reads the values back. The other loads a typed program list and checks item order, indexing,
 * copying and clearing. Each test writes to its own file from Path.GetTempFileName.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using RenleLia;
using Xunit;

namespace RenleLia.Tests {
    /// <summary>
    /// Load&lt;T&gt; needs a type deriving from Serializer, so the test closes
    /// Collection&lt;ProgramItem&gt; into this concrete type.
    /// </summary>
    public class Programs : Collection<ProgramItem> {
    }

    public class ListTests {
        private static ProgramItem Item(string name, string version) {
            return new ProgramItem { Name = name, Version = version };
        }

        [Fact]
        public void UpdateListIsSavedAsTheDocumentItsAttributesNameAndLoadedBack() {
            // GetTempFileName creates an empty file, and Save's StreamWriter then overwrites it.
            string path = Path.GetTempFileName();
            UpdateManager list = new UpdateManager {
                Count = 2,
                ProgramArray32 = new[] { Item("Editor", "1.2"), Item("Viewer", "3.0") },
                Count64 = 1,
                ProgramArray64 = new[] { Item("Editor64", "1.3") }
            };
            list.Save(path);

            XElement root = XDocument.Load(path).Root;
            Assert.Equal("Update", root.Name.LocalName);
            // The root's children must come in this order, with each count written before its
            // array.
            Assert.Equal(new[] { "TotalCount", "ProgramsCollection", "TotalCount64", "ProgramsCollection64" },
                root.Elements().Select(e => e.Name.LocalName));
            // Last() checks that the second 32-bit item kept its place in the written array.
            Assert.Equal("Viewer", root.Element("ProgramsCollection").Elements("ProgramItem").Last().Element("Name").Value);

            UpdateManager loaded = Serializer.Load<UpdateManager>(path);
            Assert.Equal(2, loaded.Count);
            Assert.Equal(1, loaded.Count64);
            Assert.Equal(new[] { "Editor:1.2", "Viewer:3.0" }, loaded.ProgramArray32.Select(p => p.Name + ":" + p.Version));
            Assert.Equal("Editor64:1.3", loaded.ProgramArray64[0].Name + ":" + loaded.ProgramArray64[0].Version);
        }

        [Fact]
        public void TypedListKeepsItsItemsInOrderThroughXml() {
            string path = Path.GetTempFileName();
            Programs list = new Programs();
            list.Add(Item("a", "1"));
            list.Add(Item("b", "2"));
            list.Add(Item("c", "3"));
            list.Save(path);

            Programs loaded = Serializer.Load<Programs>(path);
            Assert.Equal(3, loaded.Count);
            Assert.Equal("b", loaded[1].Name);
            Assert.Equal(new[] { "a", "b", "c" }, loaded.Cast<ProgramItem>().Select(p => p.Name));
            // The non-generic ICollection.CopyTo at offset 0 must put the third item at index 2.
            ProgramItem[] copy = new ProgramItem[3];
            ((System.Collections.ICollection)loaded).CopyTo(copy, 0);
            Assert.Equal("c", copy[2].Name);
            // Clear must empty the loaded list.
            loaded.Clear();
            Assert.Empty(loaded);
        }
    }
}
