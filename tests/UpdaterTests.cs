/*
 * Runs the two update paths and the advert fetch against a local FTP server and temporary or
 * program folders. It checks which files are replaced, what goes to backup, what is recorded in
 * the version lists, and what happens when the server cannot be reached or a file is missing on
 * it. The updater form's static path and URL are shared state, so they are set up in a fixed order
 * around its constructor.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using MivoFen;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The updater against the FTP server of the README (stubs/work/ftp on port 2121): the
    /// server's update list and files are written there, the install folder is a temporary one.
    /// </summary>
    [Collection("Windows")]
    public class UpdaterTests
    {
        /// <summary>Points the updater at a test install folder and update address.</summary>
        class Updater : UpdateForm
        {
            /// <summary>
            /// path and updateURL are static, so the constructor must run while path still points
            /// at the program folder. Only then are both redirected for the following
            /// checkForUpdate.
            /// </summary>
            public static Updater For(string folder, string url)
            {
                // The constructor reads config.xml from the program's folder.
                path = Application.StartupPath;
                var updater = new Updater();
                path = folder;
                updateURL = url;
                return updater;
            }
        }

        static string Folder(string name)
        {
            var folder = Path.Combine(Path.GetTempPath(), "updater_" + name);
            // Any leftover folder from an earlier run is deleted so that every test starts empty.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            return folder;
        }

        static void WriteList(string folder, params string[] nameAndVer)
        {
            var files = new XElement("Files");
            for (int i = 0; i < nameAndVer.Length; i += 2)
                files.Add(new XElement("File", new XAttribute("Name", nameAndVer[i]), new XAttribute("Ver", nameAndVer[i + 1])));
            new XDocument(new XElement("Application", files)).Save(Path.Combine(folder, "updateList.xml"));
        }

        [Fact]
        public void ChangedFilesAreFetchedAndTheOldOnesKeptInBackup()
        {
            var server = Path.Combine(CoreServerFixture.Work, "ftp", "update_test");
            Directory.CreateDirectory(server);
            // "../outside.txt" points outside the install folder, and the fact checks that it is
            // never written into the temp folder.
            WriteList(server, "a.txt", "2", "b.txt", "1", "../outside.txt", "1");
            File.WriteAllText(Path.Combine(server, "a.txt"), "new a");
            File.WriteAllText(Path.Combine(server, "b.txt"), "server b");
            var install = Folder("install");
            WriteList(install, "a.txt", "1", "b.txt", "1");
            File.WriteAllText(Path.Combine(install, "a.txt"), "old a");
            File.WriteAllText(Path.Combine(install, "b.txt"), "local b");

            // a.txt rises from Ver 1 to 2, so it is fetched and the old one backed up. b.txt keeps
            // Ver 1, so the local copy stays even though its content differs from the server's.
            Updater.For(install, "ftp://127.0.0.1:2121/update_test").checkForUpdate();

            Assert.Equal("new a", File.ReadAllText(Path.Combine(install, "a.txt")));
            Assert.Equal("old a", File.ReadAllText(Path.Combine(install, "backup", "a.txt")));
            Assert.Equal("local b", File.ReadAllText(Path.Combine(install, "b.txt")));
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "outside.txt")));
            Assert.Equal("2", XDocument.Load(Path.Combine(install, "updateList.xml")).Descendants("File").First().Attribute("Ver").Value);
        }

        [Fact]
        public void AnUnreachableServerDownloadsNothingAndCloses()
        {
            var install = Folder("unreachable");
            var updater = Updater.For(install, "ftp://127.0.0.1:1/update");
            bool answered = false;
            // The updater tells the user with a message box; answer it.
            var answer = new System.Threading.Timer(_ =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    if (form.GetType().DeclaringType == typeof(MessageBox))
                    {
                        answered = true;
                        form.Invoke(new Action(form.Close));
                    }
            }, null, 1000, 500);
            updater.checkForUpdate();
            answer.Dispose();

            Assert.True(answered);
            Assert.True(updater.IsDisposed);
            // An unreachable server must leave the install folder without any entries.
            Assert.Empty(Directory.GetFileSystemEntries(install));
        }

        /// <summary>
        /// The update list in the program's folder names the launcher <paramref name="webname"/> at
        /// <paramref name="version"/>, the user config kept Launcher at 1 and the update folder on
        /// the FTP server holds the new exe unless <paramref name="onServer"/> is false; the client
        /// checks for its update as MainForm does.
        /// </summary>
        static string CheckClient(string webname, string version, bool onServer = true)
        {
            var folder = Application.StartupPath;
            new XDocument(new XElement("updateList", new XElement("Application", new XElement("WebNorronorClient",
                new XAttribute("version", version), new XAttribute("webname", webname))))).Save(Path.Combine(folder, "updateList.xml"));
            // The recorded local client is Launcher at version 1. A listed version of "2" counts
            // as a rise, while "1" does not.
            GalnoLin.IO.LocalUserCacheConfig.GetLocalUserCacheConfig().LocalNorronorClientSoft =
                new XElement("LocalNorronorClient", new XAttribute("localsoftname", "Launcher"), new XAttribute("version", "1"));
            File.WriteAllText(Path.Combine(folder, "Launcher.exe"), "old");
            File.Delete(Path.Combine(folder, webname + ".exe"));
            File.Delete(Path.Combine(folder, "backup", "Launcher.exe"));
            var server = Path.Combine(CoreServerFixture.Work, "ftp", "update");
            Directory.CreateDirectory(server);
            // With onServer false the exe is removed from the server, so the fetch fails and the
            // recorded version must stay at 1.
            if (onServer) File.WriteAllText(Path.Combine(server, webname + ".exe"), "new");
            else File.Delete(Path.Combine(server, webname + ".exe"));

            new GalnoLin.UpdateNorronorClient().CheckForUpdate();
            return folder;
        }

        [Fact]
        public void ARaisedClientVersionFetchesTheNewLauncherAndKeepsTheOldOneInBackup()
        {
            var folder = CheckClient("Launcher2", "2");

            Assert.Equal("new", File.ReadAllText(Path.Combine(folder, "Launcher2.exe")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "backup", "Launcher.exe")));
            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            // After the switch the desktop shortcut named after the new launcher must point at its
            // exe in the program folder.
            Assert.Contains("TargetPath=" + Path.Combine(folder, "Launcher2.exe"), File.ReadAllLines(Path.Combine(desktop, "Launcher2.lnk")));
        }

        [Fact]
        public void ARaisedClientVersionWhoseLauncherIsNotOnTheServerIsNotRecorded()
        {
            var folder = CheckClient("Launcher4", "2", false);

            Assert.False(File.Exists(Path.Combine(folder, "Launcher4.exe")));
            Assert.Equal("1", XDocument.Load(Path.Combine(folder, "User", "userconfig.xml")).Root.Element("LocalNorronorClient").Attribute("version").Value);
        }

        [Fact]
        public void AnUnchangedClientVersionFetchesNothing()
        {
            var folder = CheckClient("Launcher3", "1");

            Assert.False(File.Exists(Path.Combine(folder, "Launcher3.exe")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(folder, "Launcher.exe")));
        }

        [Fact]
        public void TheAdvertIsFetchedWhenTheServerHasAnotherVersionOnly()
        {
            var config = Path.Combine(Application.StartupPath, "User", "userconfig.xml");
            // Removing the config and the image forces the first call to fetch the advert and
            // record version 2 with its file name.
            if (File.Exists(config)) File.Delete(config);
            var image = Path.Combine(Application.StartupPath, "data", "adsimage10_2.png");
            if (File.Exists(image)) File.Delete(image);

            UpdateAdvertisingColumn.UpdatResource();
            Assert.True(File.Exists(image));
            var saved = XDocument.Load(config).Root.Element("CheckFormImage");
            Assert.Equal("2", saved.Attribute("Version").Value);
            Assert.Equal("adsimage10_2.png", saved.Attribute("Filename").Value);

            // An old write time marks the image, so if the second call rewrote it the time would
            // change. With the version unchanged, neither the file nor the config entry should
            // differ.
            File.SetLastWriteTime(image, new DateTime(2001, 1, 1));
            UpdateAdvertisingColumn.UpdatResource();
            Assert.Equal(new DateTime(2001, 1, 1), File.GetLastWriteTime(image));
            Assert.Equal(saved.ToString(), XDocument.Load(config).Root.Element("CheckFormImage").ToString());
        }
    }
}
