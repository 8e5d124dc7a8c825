/*
 * Runs the built InstallationReporter.dll through dotnet as a separate process and checks its exit
 * code, its standard output and the files it writes. Each test gets a fresh temp root, and Run
 * points the child's TORNETEC_INSTALLATIONSETS and TORNETEC_LOGS variables at folders under it, so
 * the program reads only the sets that WriteSet wrote there and logs there too. Product and
 * License build the XML pieces a test passes as a set's content. The tests expect exit code 0 on
 * success, 1 on a syntax error, 3 for an empty -Output path, 4 when a log copy cannot be written,
 * 5 when no report is written and 6 when a set cannot be read.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace torneTec.InstallationReporter.Tests
{
    /// <summary>
    /// Runs the built program as users do, as its own process, on installation sets and a log
    /// folder written to a temp folder per test.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so every test gets its own root folder, and
        /// no state carries over between tests.
        /// </summary>
        private readonly string root = Directory.CreateTempSubdirectory("InstallationReporter.Tests").FullName;

        /// <summary>
        /// Only paths; WriteSet creates the sets folder, and a test that writes no set leaves it
        /// missing, which the set loader treats as having no sets.
        /// </summary>
        private string Sets => Path.Combine(root, "sets");
        private string Logs => Path.Combine(root, "logs");
        private string Report => Path.Combine(root, "report.xml");

        public void Dispose() => Directory.Delete(root, true);

        /// <summary>
        /// ArgumentList passes each argument as given, with no shell quoting, and the environment
        /// entries override the values the child would otherwise inherit. Standard output is read
        /// to the end before WaitForExit, so the child cannot block on a full output pipe.
        /// </summary>
        private (int ExitCode, string Output) Run(params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "InstallationReporter.dll"));
            foreach (var arg in args)
            { start.ArgumentList.Add(arg); }
            start.Environment["TORNETEC_INSTALLATIONSETS"] = Sets;
            start.Environment["TORNETEC_LOGS"] = Logs;
            using var process = Process.Start(start);
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return (process.ExitCode, output);
        }

        /// <summary>
        /// The name becomes the folder name, Type, part of the GUID and part of DisplayName. The
        /// content is inserted unchecked, so a test can make the file not well-formed.
        /// </summary>
        private void WriteSet(string name, string platformType, string content)
        {
            Directory.CreateDirectory(Path.Combine(Sets, name));
            File.WriteAllText(Path.Combine(Sets, name, "InstallationSet.xml"),
                $"<InstallationSet GUID=\"guid-{name}\" Type=\"{name}\" Version=\"5.1\" Release=\"2026\" DisplayName=\"{name} Suite\" " +
                $"OperatingSystem=\"Linux\" PlatformType=\"{platformType}\">{content}</InstallationSet>");
        }

        private static string Product(string name) =>
            $"<Product UniqueName=\"{name}\" DisplayName=\"{name} App\" Version=\"5.1.2\" />";

        /// <summary>
        /// The Version attribute carries surrounding spaces so that the report can be shown to hold
        /// the trimmed "5.1". Active is always true.
        /// </summary>
        private static string License(string id, string kind, string expirationDate) =>
            $"<License IdentificationNumber=\"{id}\" Name=\"{id} name\" Version=\" 5.1 \" Kind=\"{kind}\" Type=\"Floating\" " +
            $"ExpirationDate=\"{expirationDate}\" Active=\"true\" />";

        [Fact]
        public void Report_ListsEverySetWithProductsAndLicences_ReplacingAnOlderFile()
        {
            // The licence dates straddle today, so one licence counts as expired and one does not.
            // The kinds are written in upper case, while the report is expected to hold "Full" and
            // "Demo".
            WriteSet("Alpha", "Is64Bit", Product("Editor") + Product("Viewer") + License("A-1", "FULL", "2099-12-31") + License("A-2", "DEMO", "2020-01-31"));
            WriteSet("Beta", "Is32Bit", Product("Tool") + License("B-1", "FULL", "2099-12-31"));
            // An existing file at the target shows that the report replaces it.
            File.WriteAllText(Report, "older report");

            var (exitCode, _) = Run("-Output:" + Report);

            Assert.Equal(0, exitCode);
            var report = XDocument.Load(Report).Root;
            Assert.Equal("torneTecInstallationReport", report.Name.LocalName);
            Assert.Equal("1", (string)report.Element("MajorVersion"));
            Assert.Equal("0", (string)report.Element("MinorVersion"));
            Assert.Equal(Environment.UserName, (string)report.Element("Account"));
            var sets = report.Element("InstallationSets").Elements("InstallationSet").ToList();
            // Alpha comes before Beta because the loader sorts set folders by ordinal name.
            Assert.Equal(new[] { "Alpha", "Beta" }, sets.Select(s => (string)s.Element("UniqueName")));
            Assert.Equal(new[] { "64Bit", "32Bit" }, sets.Select(s => (string)s.Element("Platform")));
            var alpha = sets[0];
            // Sets is already a full path, since root comes from FullName, so it matches the
            // loader's GetFullPath.
            Assert.Equal(Path.Combine(Sets, "Alpha"), (string)alpha.Element("InstallationSetPath"));
            Assert.Equal("guid-Alpha", (string)alpha.Element("GUID"));
            Assert.Equal("Alpha Suite", (string)alpha.Element("DisplayName"));
            Assert.Equal(new[] { "Editor App", "Viewer App" }, alpha.Descendants("Product").Select(p => (string)p.Element("DisplayName")));
            var licenses = alpha.Descendants("License").ToList();
            Assert.Equal(new[] { "A-1", "A-2" }, licenses.Select(l => (string)l.Element("LicenseID")));
            Assert.Equal(new[] { "Full", "Demo" }, licenses.Select(l => (string)l.Element("Kind")));
            Assert.Equal(new[] { "false", "true" }, licenses.Select(l => (string)l.Element("Expired")));
            Assert.Equal("5.1", (string)licenses[0].Element("Version"));
            Assert.Equal("2020-01-31", (string)licenses[1].Element("ExpirationDate"));
            Assert.Equal("B-1", (string)sets[1].Descendants("LicenseID").Single());
        }

        /// <summary>
        /// Each case breaks one input: a lower-case kind, an Undefined platform, or an output
        /// folder that does not exist.
        /// </summary>
        [Theory]
        [InlineData("Is64Bit", "full", "")]
        [InlineData("Undefined", "FULL", "")]
        [InlineData("Is64Bit", "FULL", "missing")]
        public void Report_WithUnknownKindOrPlatformOrMissingFolder_WritesNoFileAndExits5(string platformType, string kind, string folder)
        {
            WriteSet("Alpha", platformType, Product("Editor") + License("A-1", kind, "2099-12-31"));
            // Path.Combine skips the empty folder, so in the first two cases the report goes
            // straight into root.
            string report = Path.Combine(root, folder, "report.xml");

            var (exitCode, _) = Run("-Output:" + report);

            Assert.Equal(5, exitCode);
            Assert.False(File.Exists(report));
        }

        [Fact]
        public void Report_WithEmptyPath_Exits3()
        {
            Assert.Equal(3, Run("-Output:").ExitCode);
        }

        [Fact]
        public void Log_CopiesTheLogOfEarlierRuns_AndExits4WhenTheTargetCannotBeWritten()
        {
            WriteSet("Alpha", "Is64Bit", Product("Editor"));
            // This first run writes the entries that the -Log run then copies.
            Run("-Output:" + Report);
            string copy = Path.Combine(root, "copy.log");

            Assert.Equal(0, Run("-Log:" + copy).ExitCode);
            string log = File.ReadAllText(copy);
            Assert.Contains("InstallationReporter: start.", log);
            Assert.Contains("Action: 'LicenseReport'", log);
            Assert.Contains("Shell return value: Success", log);
            Assert.Contains("InstallationReporter: end.", log);
            // The copy also holds this run's own 'LogFile' action, so the line is logged before
            // the file is copied.
            Assert.Contains("Action: 'LogFile'", log);

            Assert.Equal(4, Run("-Log:" + Path.Combine(root, "missing", "copy.log")).ExitCode);
        }

        [Theory]
        [InlineData("-Version")]
        [InlineData("-Version -Version")]
        public void Version_PrintsTheFileVersion(string args)
        {
            // Splitting on spaces makes "-Version -Version" two arguments, so a repeated -Version
            // must still succeed.
            var (exitCode, output) = Run(args.Split(' '));

            Assert.Equal(0, exitCode);
            Assert.Equal("1.0.0.0", output.Trim());
        }

        [Theory]
        [InlineData("-Help")]
        [InlineData("-?")]
        public void Help_PrintsTheUsage(string arg)
        {
            var (exitCode, output) = Run(arg);

            Assert.Equal(0, exitCode);
            Assert.Contains("SYNTAX:", output);
            Assert.DoesNotContain("SYNTAX ERROR", output);
        }

        [Theory]
        [InlineData("-Help -Version")]
        [InlineData("")]
        [InlineData("-output:report.xml")]
        public void SyntaxError_PrintsTheUsageAndExits1(string args)
        {
            // RemoveEmptyEntries turns "" into no arguments at all, rather than into one empty
            // argument. The -output case differs from the accepted switch only by its case.
            var (exitCode, output) = Run(args.Split(' ', StringSplitOptions.RemoveEmptyEntries));

            Assert.Equal(1, exitCode);
            Assert.StartsWith("SYNTAX ERROR -->", output);
            Assert.Contains("SYNTAX:", output);
        }

        [Fact]
        public void StartUp_WithAnUnreadableInstallationSet_Exits6()
        {
            WriteSet("Alpha", "Is64Bit", "<Product");

            // "<Product" makes the file not well-formed, and even -Version fails with 6, so the
            // sets are loaded before the action runs.
            Assert.Equal(6, Run("-Version").ExitCode);
        }
    }
}
