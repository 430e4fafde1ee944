/*
 * Runs Updater against local version files set through VersionUrl. It checks which event fires,
 * the version read, ReadyForUpdate, and that an installer URL that is not HTTPS is not downloaded.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace CalveLix.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// The events come from the updater's thread, so a ManualResetEvent waits up to 15 seconds.
        /// False means the expected event never came.
        /// </summary>
        private static bool Check(Updater updater, bool available)
        {
            var raised = new ManualResetEvent(false);
            if (available)
                updater.UpdateAvailable += sender => raised.Set();
            else
                updater.UpdateUnavailable += sender => raised.Set();
            updater.CheckForUpdate();
            return raised.WaitOne(TimeSpan.FromSeconds(15));
        }

        [Fact]
        public void NewerVersionIsAvailable()
        {
            string path = Path.Combine(Path.GetTempPath(), "calvelix-version.xml");
            File.WriteAllText(path, "<versions><CalveLix version=\"99.1.0.0\" url=\"installer.msi\" /></versions>");
            var updater = new Updater();
            updater.VersionUrl = path;

            Assert.True(Check(updater, true));
            Assert.Equal(new Version(99, 1, 0, 0), updater.Available);
            Assert.True(updater.ReadyForUpdate);
        }

        [Fact]
        public void MissingFileIsUnavailable()
        {
            var updater = new Updater();
            // A path in a folder that does not exist must end in UpdateUnavailable rather than an
            // unhandled error.
            updater.VersionUrl = Path.Combine(Path.GetTempPath(), "calvelix-missing", "version.xml");

            Assert.True(Check(updater, false));
            Assert.False(updater.ReadyForUpdate);
        }

        [Fact]
        public void InstallerIsOnlyDownloadedOverHttps()
        {
            string installer = Path.Combine(Path.GetTempPath(), "calvelix-installer.msi");
            File.WriteAllText(installer, "installer");
            string path = Path.Combine(Path.GetTempPath(), "calvelix-local-version.xml");
            // The installer URL is a file: URI pointing at an existing local file.
            File.WriteAllText(path, "<versions><CalveLix version=\"99.1.0.0\" url=\"" + new Uri(installer).AbsoluteUri + "\" /></versions>");
            string downloaded = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CalveLixInstaller.msi");
            Directory.CreateDirectory(Path.GetDirectoryName(downloaded));
            // The file is deleted first, so its absence after the failed call shows nothing was
            // saved to the download location.
            File.Delete(downloaded);
            var updater = new Updater();
            updater.VersionUrl = path;

            Assert.True(Check(updater, true));
            Assert.ThrowsAny<Exception>(() => updater.DownloadAndInstall());
            Assert.False(File.Exists(downloaded));
        }
    }
}
