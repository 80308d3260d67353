/*
 * Checks a remote XML version list for a newer build and, if the user agrees, downloads and starts
 * the installer. CheckForUpdates begins an asynchronous read, and its completion handler passes
 * the stream to ParseUpdateXml. The parser looks for the entry whose version attribute equals the
 * running version and stores its tag, uri, released and supported values in fields. If the tag
 * differs from the running version, the user is asked, and Update downloads the setup file into
 * local application data. Once the download completes, another confirmation starts it elevated and
 * exits the application. The m_performed flag is set only when a matching entry is found, and it
 * gates the status getters and Update.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using App.Contracts;
using App.Events;
using App.Resources;

namespace App.Processing
{
    class AutoUpdater : ManagerBase, IUpdater, IUpdateStatus
    {
        private bool m_performed = false;

        /// <summary>
        /// Guards UpdateVersion, IsSupported, IsReleased and Update, so none of them returns stale
        /// or default data before a matching entry has been parsed.
        /// </summary>
        private void CheckPerformed()
        {
            if (!m_performed)
                throw new InvalidSettingException("An update check was not performed.", "");
        }

        #region private methods
        /// <summary>
        /// Walks every node of the document and stops at the first element whose version attribute
        /// equals CurrentVersion. ReadAttributeValue moves onto the attribute's text node, and
        /// Value gives that text. Any exception is reported and swallowed, and the result is then
        /// computed from whatever the fields hold.
        /// </summary>
        public bool ParseUpdateXml(Stream dataStream)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading the document does not fetch external entities or DTDs.
                doc.XmlResolver = null;
                doc.Load(dataStream);
                using (XmlNodeReader docReader = new XmlNodeReader(doc))
                {
                    while (docReader.Read())
                    {
                        docReader.MoveToContent();
                        if (docReader.HasAttributes
                            && docReader.MoveToAttribute("version")
                            && docReader.ReadAttributeValue()
                            && docReader.Value == this.CurrentVersion)
                        {
                            if (docReader.MoveToAttribute("tag")
                                && docReader.ReadAttributeValue())
                            {
                                // The tag holds the newer version; uri, when present, replaces the
                                // default setup URL from settings.
                                m_updateVersion = docReader.Value;
                                if (docReader.MoveToAttribute("uri")
                                    && docReader.ReadAttributeValue())
                                    m_url = docReader.Value;
                                if (docReader.MoveToAttribute("released")
                                    && docReader.ReadAttributeValue())
                                    m_isReleased = docReader.ReadContentAsBoolean();
                                if (docReader.MoveToAttribute("supported")
                                    && docReader.ReadAttributeValue())
                                    m_isSupported = docReader.ReadContentAsBoolean();
                            }

                            // A matching version entry marks the check as performed even if it has
                            // no tag, which means there is no newer version.
                            m_performed = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception e) { AppServices.NotifyManager.NotifyError("Error checking update: " + e.Message); }

            // For example, a running version 1.2 with tag 1.3 returns true, and tag 1.2 returns
            // false. If no entry matches, the tag stays empty and the result is false.
            if (m_updateVersion != string.Empty && CurrentVersion != m_updateVersion)
                return true;
            return false;
        }
        private bool RunInstaller()
        {
            bool success = false;

            if (m_setupPath != null && m_setupPath != string.Empty)
            {
                try
                {
                    ProcessStartInfo procInfo = new ProcessStartInfo(m_setupPath);
                    procInfo.UseShellExecute = true;
                    // With shell execution, the runas verb asks Windows to start the installer
                    // elevated; if the start fails or is refused, the exception is reported and
                    // false is returned.
                    procInfo.Verb = "runas";
                    Process p = Process.Start(procInfo);
                    // Only the process handle is released; the installer keeps running.
                    if (p != null)
                        p.Dispose();
                    success = true;
                }
                catch (Exception e)
                {
                    AppServices.NotifyManager.NotifyError("An error was occurred while updating: " + e.Message);
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// Handles completion of the asynchronous read started by CheckForUpdates.
        /// </summary>
        private void ReadVersionInfoCompletedHandler(object sender, OpenReadCompletedEventArgs e)
        {
            Stream streamData = null; try {
                // Result throws if the read failed, wrapping the real error; the catch below
                // prefers the inner exception's message for that reason.
                streamData = e.Result;
                if (ParseUpdateXml(streamData))
                {
                    if (AppServices.NotifyManager.NotifyComplex("Found a newer version: " + AppServices.UpdateManager.UpdateVersion))
                        Update();
                }
                else
                {
                    // A performed check with a false result means the current version was listed
                    // with no newer tag; a check that was not performed means no entry matched or
                    // parsing failed.
                    if (AppServices.UpdateManager.IsCheckPerformed)
                        AppServices.NotifyManager.Notify("No updates available");
                    else
                        AppServices.NotifyManager.NotifyError("Cannot get version information");
                }
            }
            catch (Exception e1) {
                AppServices.NotifyManager.NotifyError("Cannot get version information: " + (e1.InnerException != null ? e1.InnerException.Message : e1.Message));
            }
            finally
            {
                // The response stream is closed whether parsing succeeded or failed.
                if (streamData != null)
                    streamData.Close();
            }
        }
        private void DownloadCompletedHandler(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                AppServices.NotifyManager.NotifyError("An error was occurred while updating: " + e.Error.Message);
                return;
            }
            // The application exits only if the user confirms and the installer process actually
            // starts.
            if (AppServices.NotifyManager.NotifyComplex("Download completed."))
                if (RunInstaller())
                    Application.Exit();
        }
        private void DownloadMobileSetupCompletedHandler(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
                AppServices.NotifyManager.NotifyError("An error was occurred while updating: " + e.Error.Message);
            else
                AppServices.NotifyManager.Notify("Download completed.");
        }
        #endregion private methods

        #region members
        /// <summary>
        /// Filled lazily by CurrentVersion.
        /// </summary>
        string m_currentVersion = string.Empty;
        string m_updateVersion = string.Empty;
        /// <summary>
        /// Both flags default to true until a matching entry's attributes override them.
        /// </summary>
        bool m_isSupported = true;
        bool m_isReleased = true;
        /// <summary>
        /// Starts as the configured setup URL; ParseUpdateXml replaces it when the matching entry
        /// has a uri.
        /// </summary>
        private string m_url = AppSettings.Default.SetupURL;
        /// <summary>
        /// Set by Update and read by RunInstaller; it stays empty until a download has been
        /// started.
        /// </summary>
        private string m_setupPath = string.Empty;
        #endregion members

        #region constructors
        public AutoUpdater() { }
        #endregion constructors

        #region IUpdateStatus members

        public bool IsCheckPerformed
        {
            get { return m_performed; }
        }
        /// <summary>
        /// Caches the version from AppServices and throws if it is still empty. When this getter is
        /// called during parsing, that exception is caught there and reported.
        /// </summary>
        public string CurrentVersion
        {
            get {
                if(m_currentVersion == string.Empty)
                    m_currentVersion = AppServices.GetVersion();
                if(m_currentVersion == string.Empty)
                    throw new MissingFieldException("Current version unknown");
                return m_currentVersion;
            }
        }
        public string UpdateVersion
        {
            get
            {
                CheckPerformed();
                return m_updateVersion;
            }
        }
        public string SetupURL
        {
            get { return m_url; }
        }
        public bool IsSupported
        {
            get
            {
                CheckPerformed();
                return m_isSupported;
            }
        }
        public bool IsReleased
        {
            get
            {
                CheckPerformed();
                return m_isReleased;
            }
        }
        #endregion IUpdateStatus members
        #region IUpdater members
        /// <summary>
        /// Clears m_performed first so the status getters throw until a new result is parsed.
        /// Returning true means only that the request started; the outcome arrives later in
        /// ReadVersionInfoCompletedHandler.
        /// </summary>
        public bool CheckForUpdates()
        {
            m_performed = false;
            try
            {
                WebClient webClient = new WebClient();
                webClient.OpenReadCompleted += new OpenReadCompletedEventHandler(ReadVersionInfoCompletedHandler);
                webClient.OpenReadAsync(new Uri(AppSettings.Default.AutoupdateURL));
            }
            catch (Exception e)
            {
                AppServices.NotifyManager.NotifyError("Cannot get version information: " + e.Message);
                return false;
            }
            return true;
        }
        public void Update()
        {
            CheckPerformed();
            try
            {
                WebClient webClient = new WebClient();
                webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadCompletedHandler);
                // The capacity of 60 only pre-sizes the builder; longer paths still grow it.
                StringBuilder path = new StringBuilder(
                		Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    , 60);
                path.Append('\\').Append(AppSettings.Default.SetupFileName);
                m_setupPath = path.ToString();
                // Any earlier setup file at the same path is deleted before the new download is
                // written there.
                if (File.Exists(m_setupPath))
                    File.Delete(m_setupPath);

                webClient.DownloadFileAsync(new Uri(m_url), m_setupPath);
            }
            catch (Exception e)
            {
                AppServices.NotifyManager.NotifyError("An error was occurred while updating: " + e.Message);
            }
        }
        /// <summary>
        /// Downloads to the path the caller gives, without needing a prior update check; the
        /// handler only reports success or the error.
        /// </summary>
        public void GetMobileSetup(string path)
        {
            try
            {
                WebClient webClient = new WebClient();
                webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadMobileSetupCompletedHandler);
                webClient.DownloadFileAsync(new Uri(AppSettings.Default.MobileSetupURL), path);
            }
            catch (Exception e)
            {
                AppServices.NotifyManager.NotifyError("An error was occurred while updating: " + e.Message);
            }
        }
        #endregion IUpdater members
    }
}
