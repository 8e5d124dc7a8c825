/*
 * Entry point that initializes the session manager, parses the command line and runs the one
 * action it selects: writing the installation report, copying the log file, printing the version
 * or printing usage. Each branch maps its failure to a distinct ReturnCode. Anything thrown
 * outside those branches is caught at the top and reported as MainEx. The resulting code is logged
 * and returned as the process exit value.
 */
using System;
using System.IO;

using torneTec.SessionManager;
using torneTec.SessionManagerInterfaces;

namespace torneTec.InstallationReporter
{
    class Program
    {
        #region enums

        /// <summary>
        /// Static main method return values.
        /// </summary>
        enum ReturnCode
        {
            /// <summary>
            /// Initial is replaced by Success as the first step in Main's try block, so Main never
            /// returns it.
            /// </summary>
            Initial = -1,
            Success = 0,
            CommandLine = 1,
            Report = 2,
            ReportEx = 3,
            LogFile = 4,
            ReportFile = 5,
            MainEx = 6
        }

        #endregion

        /// <summary>
        /// Fetches the logging singleton from LogItemServer on each access; the other classes here
        /// reach it through this property.
        /// </summary>
        public static ILogging Logger
        {
            get
            {
                return torneTec.SessionManager.Logging.LogItemServer.GetInstance();
            }
        }

        // -Output: <fully qualified path to output file to be generated>
        // -Log: <fully qualified path to log file to be generated>
        static int Main(string[] args)
        {

            ReturnCode result = ReturnCode.Initial;

            try
            {

                result = ReturnCode.Success;
                Logger.LogInfo("InstallationReporter: start.");

                // the session manager
                InstallationSetServer sessionManager = new InstallationSetServer();
                // initialize session manager and load installation sets
                sessionManager.Initialize();


                // The session manager is already initialized at this point, even for -Help or
                // -Version. An exception from Initialize lands in the outer catch as MainEx.
                var cp = new CommandLineParser(args);
                // Parse returns false only when an exception occurred while matching; unknown
                // options do not lead here.
                if (cp.Parse() == false)
                {
                    ConsoleWriter.WriteConsole(cp.ParseError);
                    result = ReturnCode.CommandLine;
                }
                else
                {
                    Logger.LogInfo(String.Format("Action: '{0}'", cp.Action.ToString()));
                    switch (cp.Action)
                    {
                        // Create main installation report
                        case CommandLineParser.ActionId.LicenseReport:
                            {
                                try
                                {
                                    // The constructor throws ArgumentNullException when -Output
                                    // was given with no path, and the catch maps that to ReportEx.
                                    // A conversion or save failure returns false instead and
                                    // becomes ReportFile.
                                    InstallationReporter reporter = new InstallationReporter(sessionManager, cp.Output, Logger);
                                    bool ok = reporter.CreateInstallationReportXML();
                                    if (ok == false)
                                    { result = ReturnCode.ReportFile; }
                                }
                                catch (Exception ex)
                                {
                                    result = ReturnCode.ReportEx;
                                    Logger.LogException(true, "failed to create report", ex);
                                }
                            }
                            break;
                         // copy log file
                        case CommandLineParser.ActionId.LogFile:
                            {
                                try
                                {
                                    // Overwrites any existing file at the target path. A missing
                                    // or empty -Log path makes File.Copy throw, giving LogFile.
                                    File.Copy(Logger.LogFilePath, cp.Log, true);
                                }
                                catch (Exception ex)
                                {
                                    result = ReturnCode.LogFile;
                                    Logger.LogException(true, "failed to copy log file", ex);
                                }
                            }
                            break;

                        // user wants to print the version string, so write it and exit
                        case CommandLineParser.ActionId.Version:
                            {
                                ConsoleWriter.WriteVersion();
                            }
                            break;

                        // print usage
                        case CommandLineParser.ActionId.Help:
                            {
                                ConsoleWriter.WriteUsage();
                            }
                            break;

                        // Reached for Undefined (no recognised option) and for Error (conflicting
                        // options); both exit with CommandLine.
                        default:
                            {
                                result = ReturnCode.CommandLine;
                                // The banner is logged at error level, before the usage text,
                                // which is logged at info level.
                                ConsoleWriter.WriteConsole("SYNTAX ERROR -->");
                                ConsoleWriter.WriteUsage();
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(/*writeToFile=*/true, "InstallationReporter: internal error.", ex);
                result = ReturnCode.MainEx;
            }

            // Logs the enum name, such as Success, rather than the number that is returned.
            Logger.LogInfo(String.Format("Shell return value: {0}", result));
            Logger.LogInfo("InstallationReporter: end.");
            return (int)result;
        }
    }
}
