using System;
using System.Windows.Forms;

namespace RenleLia {
    public static class Program {
        /// <summary>
        /// Given the path of an update list file, pops up how many programs it holds; then runs
        /// the settings dialog until it closes.
        /// </summary>
        [STAThread]
        public static void Main(string[] args) {
            if (args.Length > 0) {
                UpdateManager updates = Serializer.Load<UpdateManager>(args[0]);
                QuaveNorNotifierInfo notifier = new QuaveNorNotifierInfo();
                notifier.Interval = 10;
                notifier.Pitch = 4;
                notifier.Info = "Programs: " + updates.Count + " (32-bit), " + updates.Count64 + " (64-bit)";
                notifier.ShowInfo();
            }
            Application.Run(new FormSettings());
        }
    }
}
