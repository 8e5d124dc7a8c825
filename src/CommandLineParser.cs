/*
 * Turns the program's argument array into one requested action plus the option values it carries.
 * Each argument is matched against a small set of patterns that accept either '/' or '-' as the
 * prefix. A matched option stores its trailing text and folds its action into Action through
 * Update, so conflicting options end as Error. Parse must be called before Action, Output or Log
 * are read; until then they keep their default values.
 */
using System;
using System.Text.RegularExpressions;
using System.Resources;

using torneTec.SessionManagerInterfaces;

namespace torneTec.InstallationReporter
{
    class CommandLineParser
    {
        public enum ActionId
        {
            Undefined,
            Error,
            Version,
            LicenseReport,
            Help,
            LogFile
        }
       

        private string[] args;

        /// <summary>
        /// The patterns are anchored only at the start and are case-sensitive. So "-Output:x"
        /// matches, "-output:x" falls through to the unknown-option branch, and "-HelpMe" still
        /// counts as Help.
        /// </summary>
        private Regex rxOutput = new Regex("^[/-]Output:");
        private Regex rxLog = new Regex("^[/-]Log:");
        private Regex rxHelp = new Regex("^[/-]Help");
        private Regex rxQuestionMark = new Regex(@"^[/-]\?");
        private Regex rxVersion = new Regex("^[/-]Version");
        private ILogging logger = Program.Logger;

        public CommandLineParser(string[] args)
        {
            this.args = args; 
        }

        public string Schema { get; set; }
        public string Log { get; set; }
        public string Output { get; set; }
        public string Release { get; set; }
        public bool BuiltInSchema { get; set; }
        public bool Version { get; set; }
        public string ParseError { get; set; }
        public ActionId Action { get; set; }

        /// <summary>
        /// Returns false only when an exception escapes the loop. Unrecognised arguments are logged
        /// and skipped without changing the result, and an empty array leaves Action at Undefined.
        /// </summary>
        internal bool Parse()
        {
            bool result = true;
            try
            {
                foreach (var arg in args)
                {
                    if (rxOutput.IsMatch(arg))
                    {
                        // '/' and '-' are both one character, so this works for either leading
                        // the option; text after "Output:" becomes the path.
                        Output = arg.Substring("-Output:".Length);
                        Action = Update(CommandLineParser.ActionId.LicenseReport);
                    }
                    else  if (rxLog.IsMatch(arg))
                    {
                        Log = arg.Substring("-Log:".Length);
                        Action = Update(CommandLineParser.ActionId.LogFile);
                    }
                    else if (rxHelp.IsMatch(arg))
                    {
                        Log = arg.Substring("-Help".Length);
                        Action = Update(CommandLineParser.ActionId.Help);
                    }
                    else if (rxVersion.IsMatch(arg))
                    {
                        Log = arg.Substring("-Version".Length);
                        Action = Update(CommandLineParser.ActionId.Version);
                    }
                    else if (rxQuestionMark.IsMatch(arg))
                    {
                        Log = arg.Substring("-?".Length);
                        Action = Update(CommandLineParser.ActionId.Help);
                    }
                    else
                    {
                        logger.LogError(String.Format("Unknown command line option: '{0}'", arg));
                    }
                }
            }
            catch(Exception ex)
            {
                result = false;
                logger.LogException(/*writeToFile=*/true, "Failed parsing command line arguments.", ex);
            }
            return result;
        }

        /// <summary>
        /// Combining different command line elements results in an error.
        /// The same command line element (e.g. -Version -Version) is still accepted.
        /// </summary>
        private ActionId Update(ActionId actionId)
        {
            // Error is sticky: once two different actions have been seen, later arguments cannot
            // clear it. For example, "-Output:a.xml -Log:b.log" goes from Undefined to
            // LicenseReport; LicenseReport then differs from LogFile, giving Error.
            if (Action == ActionId.Undefined)
            { return actionId; }
            if (Action == ActionId.Error)
            { return ActionId.Error; }
            if(Action == actionId)
            { return actionId;}
            else
            {
                return ActionId.Error;
            }
            }
        }
}
