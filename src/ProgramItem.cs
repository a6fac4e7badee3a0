namespace RenleLia {
    /// <summary>
    /// One program of the update list.
    /// </summary>
    public class ProgramItem {
        public string Name { get; set; }

        public string Version { get; set; }
    }
}
