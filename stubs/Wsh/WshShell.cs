// Stand-in for IWshRuntimeLibrary (the COM "Windows Script Host Object Model"): the Windows shell
// host can't be had here, so the shortcut that WshShell.CreateShortcut hands back writes what it
// is given (target, working folder, window style, description, icon) as lines of text to the
// shortcut's own path when it is saved.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        int WindowStyle { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink) { return new WshShortcut(PathLink); }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string fullName;

        internal WshShortcut(string fullName) { this.fullName = fullName; }

        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public int WindowStyle { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }

        public void Save()
        {
            File.WriteAllLines(fullName, new[] { "TargetPath=" + TargetPath, "WorkingDirectory=" + WorkingDirectory,
                "WindowStyle=" + WindowStyle, "Description=" + Description, "IconLocation=" + IconLocation });
        }
    }
}
