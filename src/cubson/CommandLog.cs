/*
 * Process-wide store of error and report messages that are printed to the console. getSingleton
 * creates the single instance on first use. The Add overloads sort messages by type into two
 * lists. displayError and displayReport each print a heading, then the messages in insertion
 * order, then clear their list, so a second call prints only the heading.
 */
using System;
using System.Collections.Generic;

namespace cubson
{
    internal class CommandLog
    {
        private List<CommandErrorMessage> mErrors;
        private List<CommandReportMessage> mReports;
        public static CommandLog instance;

        public static CommandLog getSingleton()
        {
            if (instance == null) {
                instance = new CommandLog();
            }

            return instance;
        }

        private CommandLog()
        {
            mErrors = new List<CommandErrorMessage>();
            mReports = new List<CommandReportMessage>();
        }

        public void Add(CommandErrorMessage mes)
        {
            mErrors.Add(mes);
        }

        /// <summary>
        /// CommandReportMessage derives from CommandErrorMessage, so a report argument binds to
        /// this more specific overload and goes to mReports rather than mErrors.
        /// </summary>
        public void Add(CommandReportMessage mes)
        {
            mReports.Add(mes);
        }

        public void AddError(string mes)
        {
            this.Add(new CommandErrorMessage(mes));
        }

        public void AddReport(string mes)
        {
            this.Add(new CommandReportMessage(mes));
        }

        /// <summary>
        /// True while at least one error has been added since the last displayError cleared the
        /// list.
        /// </summary>
        public bool hasError()
        {
            if (mErrors.Count > 0) {
                return true;
            }
            return false;
        }
        public void displayError()
        {
            Console.WriteLine(CubStrings.Error + ":");
            foreach (CommandErrorMessage mes in mErrors) {
                Console.WriteLine(mes.getMessage());
            }
            mErrors.Clear();
        }

        public bool hasReport()
        {
            if (mReports.Count > 0) {
                return true;
            }
            return false;
        }
        public void displayReport()
        {
            Console.WriteLine(CubStrings.Report + ":");
            foreach (CommandReportMessage mes in mReports) {
                Console.WriteLine(mes.getMessage());
            }
            mReports.Clear();
        }
    }

    internal class CommandErrorMessage
    {
        private string mMessage;

        public CommandErrorMessage(string message)
        {
            this.mMessage = message;
        }

        public string getMessage()
        {
            return mMessage;
        }
    }

    /// <summary>
    /// Adds nothing to its base; the separate type only steers which Add overload is chosen.
    /// </summary>
    internal class CommandReportMessage : CommandErrorMessage
    {
        public CommandReportMessage(string message)
            : base(message)
        {
        }
    }
}
