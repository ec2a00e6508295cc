/*
 * Base for the older style of command: run reads XOOPS_ROOT_PATH, calls the subclass's main, then
 * prints the logged errors or reports. Subclasses declare their flags and argument counts through
 * the virtual getters, and parseArguments fills mArgs, mBoolFlag and mOptions from them, so main
 * must call it before those fields are read. SetCUI and SetLogger do nothing here, and
 * IsPrecondition always returns true.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.CUIFramework;
using ZendeNo.ExtoolsD.Object;

namespace cubson {
    class CubsonCommand : ICommand {
        protected List<String> mArgs;
        /// <summary>
        /// Taken from CommandLog.getSingleton; after main, run decides from this log whether to
        /// print errors or reports.
        /// </summary>
        protected CommandLog mLog;
        protected string mModuleName;
        public string ModuleName {
            get { return mModuleName; }
        }

        protected List<CommandOption> mOptions;
        protected string mXoopsRootPath;
        public string XoopsRootPath {
            get { return mXoopsRootPath; }
        }

        /// <summary>
        /// Collects each bool flag letter as it is seen; isBoolFlag tests by substring, so after -r
        /// the string is "r".
        /// </summary>
        protected String mBoolFlag = "";

        public CubsonCommand() {
            mXoopsRootPath = null;
            mOptions = new List<CommandOption>();
            mLog = CommandLog.getSingleton();
            mArgs = new List<string>();
        }

        /// <summary>
        /// Returns null when MODULE_NAME is not set in the environment.
        /// </summary>
        protected string getModuleNameConfig() {
            return Environment.GetEnvironmentVariable("MODULE_NAME");
        }

        protected virtual string getBoolFlagParams() {
            return "";
        }

        protected bool isBoolFlag(string flag) {
            return mBoolFlag.Contains(flag);
        }

        protected virtual string getOptionFlagParams() {
            return "";
        }

        protected bool isOptionFlag(string flag) {
            foreach (CommandOption option in this.mOptions) {
                if (option.Name == flag) {
                    return true;
                }
            }
            return false;
        }

        protected string getOptionFlagValue(string flag) {
            foreach (CommandOption option in this.mOptions) {
                if (option.Name == flag) {
                    return option.Value;
                }
            }
            return null;
        }

        protected virtual int getMinArgCount() {
            return 0;
        }

        protected virtual int getMaxArgCount() {
            return 0;
        }

        protected virtual bool isModule() {
            return false;
        }

        public virtual void Help() {
        }

        public virtual bool main(string[] args) {
            return true;
        }

        public void SetCUI(CUI cui) {
        }

        public void SetLogger(Logger logger) {
        }

        public bool IsPrecondition() {
            return true;
        }

        public void Run(string[] args) {
            run(args);
        }

        public bool run(string args) {
            // Repeated spaces separate arguments the same as one space.
            return run(args.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Returns before main when XOOPS_ROOT_PATH is missing or empty, so subclasses can rely on
        /// mXoopsRootPath being set. Any error logged during main makes the result false even if
        /// main returned true.
        /// </summary>
        public bool run(string[] args) {

            mXoopsRootPath = Environment.GetEnvironmentVariable("XOOPS_ROOT_PATH");
            if (mXoopsRootPath == null || mXoopsRootPath.Length <= 0) {
                mLog.Add(new CommandErrorMessage(CubStrings.Error_YouHaveToSetXOOPS_ROOT_PATH));
                mLog.displayError();
                return false;
            }

            bool ret = this.main(args);

            if (mLog.hasError()) {
                mLog.displayError();
                return false;
            }

            if (mLog.hasReport()) {
                mLog.displayReport();
            }

            return ret;
        }

        /// <summary>
        /// Walks the tokens once: a two-character token such as -r either sets a bool flag or marks
        /// an option flag whose value is the next plain token, and every other plain token becomes
        /// a positional argument. With bool flag r, "-r vp2005 a.xml" gives mBoolFlag "r" and mArgs
        /// [vp2005, a.xml].
        /// </summary>
        protected bool parseArguments(string[] args) {
            bool errFlag = false;

            if (args != null) {
                string optionFlag = null;
                foreach (string arg in args) {
                    if (arg.StartsWith("-")) {
                        optionFlag = null;
                        // Tokens such as -rx or a lone - fail the parse, and so does -h, which
                        // therefore ends in the same failure path that shows help.
                        if (arg.Length != 2) {
                            errFlag = true;
                            continue;
                        }
                        string flag = arg.Substring(1, 1);
                        if (flag == "h") {
                            errFlag = true;
                            continue;
                        }
                        // A letter in neither list is ignored without error; a flag seen while an
                        // option is still waiting for its value cancels that option.
                        if (getBoolFlagParams().Contains(flag)) {
                            mBoolFlag += flag;
                            optionFlag = null;
                        } else if (this.getOptionFlagParams().Contains(flag)) {
                            optionFlag = flag;
                        }
                    } else if (optionFlag != null) {
                        CommandOption option = new CommandOption(optionFlag, arg);
                        mOptions.Add(option);
                        optionFlag = null;
                    } else {
                        mArgs.Add(arg);
                    }
                }
            }

            // Counts are checked only after the loop, so with both getters left at their default
            // of zero, any positional argument fails.
            if (mArgs.Count < getMinArgCount() || mArgs.Count > getMaxArgCount()) {
                errFlag = true;
            }

            if (errFlag) {
                return false;
            }
            return true;
        }

        protected void ModuleNameError() {
            mLog.Add(new CommandErrorMessage(CubStrings.Error_YouHaveToSetMODULE_NAME));
        }
    }
}
