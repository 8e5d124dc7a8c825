/*
 * Prints program messages to the console and mirrors each one into the shared log from
 * Program.Logger. Version text comes from the file version resource of the entry assembly. The
 * usage text is built line by line and written out as one string.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Reflection;

using torneTec.SessionManager;
using torneTec.SessionManager.Logging;

namespace torneTec.InstallationReporter
{
    static class ConsoleWriter
    {
        static string FileVersion
        {
            get
            {
                // Both version properties read the entry assembly file's version resource on every
                // access; nothing is cached.
                var location = Assembly.GetEntryAssembly().Location;
                var fileVersion = FileVersionInfo.GetVersionInfo(location);
                return fileVersion.FileVersion;
            }
        }

        static string ProductVersion
        {
            get
            {
                var location = Assembly.GetEntryAssembly().Location;
                var fileVersion = FileVersionInfo.GetVersionInfo(location);
                return fileVersion.ProductVersion;
            }
        }

        internal static void WriteConsole(String str)
        {
            // Unlike WriteAndLog, this records the text at error level, which is why Program sends
            // parse errors and the syntax-error banner through it.
            Program.Logger.LogError(str);
            Console.WriteLine(str);
        }

        internal static void WriteVersion()
        {
            var versionStr = string.Format("{0}",
                FileVersion
                );
            // The format wraps the file version alone, so the console shows just that string with
            // no product name.
            WriteAndLog(versionStr);
        }

        //Console string length of max 80
        //  80 chars       "                                          10        20        30        40
        //                  01234567890123456789012345678901234567890123456789012345678901234567890123456789
        internal static void WriteUsage()
        {
            // Each usage line stays within the 80-column width marked above. AppendLine ends every
            // line with Environment.NewLine, and Console.WriteLine adds one more line break after
            // the final blank line.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine();
            builder.AppendLine("SYNTAX:");
            builder.AppendLine();
            builder.AppendLine("    INSTALLATIONREPORTER [-Output:<fully qualified path to report file>]");
            builder.AppendLine("                         [-Version]");
            builder.AppendLine("                         [-Help]");
            builder.AppendLine();
            builder.AppendLine("RETURN VALUES:");
            builder.AppendLine("     '0', if the report file was successfully created.");
            builder.AppendLine("     Otherwise an error occurred.");
            builder.AppendLine();
            builder.AppendLine("EXAMPLES:");
            builder.AppendLine("    # create the report file at c:\\torneTec\\MyReport.xml");
            builder.AppendLine("    InstallationReporter -Output:\"c:\\torneTec\\MyReport.xml\"");
            builder.AppendLine("    # write the version string to console");
            builder.AppendLine("    InstallationReporter -Version");
            builder.AppendLine();
            builder.AppendLine("NOTES:");
            builder.AppendLine("    You can specify either '-Output', '-Help' or '-Version' exclusively.");
            builder.AppendLine();
            String usage = builder.ToString();
            WriteAndLog(usage);
        }

        private static void WriteAndLog(String str)
        {
            Program.Logger.LogInfo(str);
            Console.WriteLine(str);
        }
    }
}
