// Stand-in for the maker's session manager logging: appends timestamped lines to one log file
// per program in Folders.Logs; it never writes to the console.
using System;
using System.IO;
using System.Reflection;

using torneTec.SessionManager.Settings;
using torneTec.SessionManagerInterfaces;

namespace torneTec.SessionManager.Logging
{
    public class LogItemServer : ILogging
    {
        private static LogItemServer instance;

        private LogItemServer()
        {
            Directory.CreateDirectory(Folders.Logs);
            LogFilePath = Path.Combine(Folders.Logs, Assembly.GetEntryAssembly().GetName().Name + ".log");
        }

        public static LogItemServer GetInstance()
        {
            if (instance == null)
            { instance = new LogItemServer(); }
            return instance;
        }

        public string LogFilePath { get; }

        public void LogInfo(string message)
        {
            Write("INFO", message);
        }

        public void LogError(string message)
        {
            Write("ERROR", message);
        }

        public void LogException(bool writeToFile, string message, Exception ex)
        {
            if (writeToFile)
            { Write("EXCEPTION", message + " " + ex); }
        }

        private void Write(string level, string message)
        {
            File.AppendAllText(LogFilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}{3}", DateTime.Now, level, message, Environment.NewLine));
        }
    }
}
