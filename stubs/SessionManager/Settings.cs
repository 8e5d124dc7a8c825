// Stand-in for the maker's session manager library: the folders it works in, read from the
// environment so that a run or a test can point them anywhere.
using System;
using System.IO;

namespace torneTec.SessionManager.Settings
{
    public static class Folders
    {
        /// <summary>
        /// Folder whose subfolders each hold one InstallationSet.xml.
        /// </summary>
        public static string InstallationSets
        {
            get
            {
                return Environment.GetEnvironmentVariable("TORNETEC_INSTALLATIONSETS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "torneTec", "InstallationSets");
            }
        }

        /// <summary>
        /// Folder of the log files.
        /// </summary>
        public static string Logs
        {
            get
            {
                return Environment.GetEnvironmentVariable("TORNETEC_LOGS")
                    ?? Path.Combine(Path.GetTempPath(), "torneTec");
            }
        }
    }
}
