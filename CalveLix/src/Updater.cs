/*
 * Checks a remote XML file for a newer build of this assembly and, when one is found, downloads
 * and runs an installer. CheckForUpdate starts a thread that launches a named worker and waits up
 * to ten seconds before aborting it. The worker reads the version and url attributes of the
 * CalveLix element and compares that version with the running assembly's. When the remote version
 * is newer, it sets readyForUpdate and raises UpdateAvailable; errors raise UpdateUnavailable.
 * DownloadAndInstall acts only once that flag is set: it saves the installer, launches it and
 * shuts the WPF application down.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Net;
using System.Reflection;
using System.Diagnostics;

namespace CalveLix
{
	class Updater
	{
		/// <summary>
		/// Written only by the worker thread after a newer version is found; nothing resets it to
		/// false.
		/// </summary>
		private bool readyForUpdate = false;
		public bool ReadyForUpdate {
			get {
				return readyForUpdate;
			}
		}
		
		private Version current;
		public Version Current {
			get {
				return current;
			}
		}
		
		/// <summary>
		/// Stays null until the XML supplies a version attribute.
		/// </summary>
		private Version available;
		public Version Available {
			get {
				return available;
			}
		}

		/// <summary>
		/// Null until the first check's outer thread runs, and replaced on each check; Abort acts
		/// on the latest one.
		/// </summary>
		private Thread searchThread;

		public event EventHandler UpdateAvailable;
		public event EventHandler UpdateUnavailable;

        /// <summary>
        /// Filled from the url attribute of the CalveLix element.
        /// </summary>
        private string download = "";

        public string VersionUrl = "https://updates.example/software/calctool/version.xml";

        public Updater()
		{
			// Taken from the assembly that contains Updater, so it is this program's own version.
			current = Assembly.GetAssembly(typeof(Updater)).GetName().Version;
			Console.WriteLine("Current version: " + current.ToString());
		}
		
		/// <summary>
		/// Does nothing if no check has started yet or the worker has already stopped.
		/// </summary>
		public void Abort()
		{
			if (searchThread != null && searchThread.ThreadState != System.Threading.ThreadState.Stopped)
				searchThread.Abort();
		}
		
		/// <summary>
		/// Returns at once; results come later through the events or ReadyForUpdate, and the events
		/// are raised on the background worker, not on the caller's thread.
		/// </summary>
		public void CheckForUpdate()
		{
			Console.WriteLine("CheckForUpdate");
            Thread readThread = new Thread(SearchInternetForUpdateThread);
            readThread.Start();
		}
		
		private void SearchInternetForUpdateThread()
		{
            searchThread = new Thread(SearchInternetForUpdate);
			searchThread.Name = "Updater";
			searchThread.Start();
			// Join returns false if the worker is still running after ten seconds, and the worker
			// is then aborted.
			if (!searchThread.Join(TimeSpan.FromSeconds(10))) {
				searchThread.Abort();
				Console.WriteLine("CheckForUpdate time out - 3sec");
			}
		}
		
		private void SearchInternetForUpdate()
		{	
			Console.WriteLine("SearchInternetForUpdate");
			
			XmlTextReader reader = null;
			try {
				reader = new XmlTextReader(VersionUrl);
				// With no resolver, the reader does not fetch external DTDs or entities that the
				// file refers to.
				reader.XmlResolver = null;
				while (reader.Read()) {
					switch (reader.NodeType) {
						case XmlNodeType.Element:
							// Only attributes of elements named CalveLix are read; if several such
							// elements appear, the last one's values win.
							if (reader.Name == "CalveLix") {
								Console.Write("<" + reader.Name);
								while (reader.MoveToNextAttribute()) {
									Console.Write(" " + reader.Name + "='" + reader.Value + "'");
									if (reader.Name == "version") {
										available = new Version(reader.Value);										
									} else if (reader.Name == "url") {
										download = reader.Value;
									}
								}
								Console.WriteLine("> ");
							}
							break;
						case XmlNodeType.Text:
							break;
						case XmlNodeType.EndElement:
							break;
					}
				}
		
				if (current.CompareTo(available) < 0) {
					Console.WriteLine("Available version: " + available.ToString());
					Console.WriteLine("New version available @ " + download);
					readyForUpdate = true;
					
					if (UpdateAvailable != null)
						UpdateAvailable(this);
					
				} else {
					Console.WriteLine("Available version: " + available.ToString());
					Console.WriteLine("Program is up to date");
				}
			}
			catch (Exception e) {
				Console.WriteLine(e.Message);
				if (UpdateUnavailable != null)
					UpdateUnavailable(this);
				
			}
			finally {
				// Closing in finally releases the reader whether parsing succeeds or throws.
				if (reader != null)
					reader.Close();
			}		
		}

        /// <summary>
        /// Does nothing unless a check has found a newer version; any error is logged and then
        /// rethrown to the caller.
        /// </summary>
        public void DownloadAndInstall()
        {
            if (readyForUpdate)
            {
                // The file name is fixed, so each download overwrites the previous installer at
                // this path.
                string installerPath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CalveLixInstaller.msi");
                Console.WriteLine(installerPath);
                try
                {
                    // The installer is run as it comes, so it is only taken over HTTPS
                    if (!download.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                        throw new WebException("The installer is not served over HTTPS: " + download);
                    using (WebClient Client = new WebClient())
                    {   
                        Client.DownloadFile(download, installerPath);
                    }
                    // Runs only after DownloadFile has finished writing the file without throwing.
                    Install(installerPath);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    throw;
                }
            }
        }

        private void Install(string intallerPath)
        {
            // The .msi is opened through the shell, and the application then shuts down while the
            // installer keeps running.
            Process.Start(intallerPath);
            System.Windows.Application.Current.Shutdown();
        }
	}
}
