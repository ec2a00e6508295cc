/*
 * Console command that expands the snippet markers in a module's action, class and template files.
 * main parses the arguments, takes the module name from configuration and then runs execute.
 * execute runs the action snippet manager and then the template snippet manager, giving both the
 * same admin ("a") and remove ("r") flags.
 */
using System;
using cubson.Snippet;

namespace cubson
{
    class MacroSnippetCommand : CubsonCommand
    {
        public MacroSnippetCommand()
        {
            mModuleName = null;
        }

        /// <summary>
        /// The minimum and maximum are both zero, so the command accepts no positional arguments,
        /// only flags.
        /// </summary>
        protected override int getMinArgCount()
        {
            return 0;
        }

        protected override int getMaxArgCount()
        {
            return 0;
        }

        /// <summary>
        /// Declares "a" and "r" as the boolean flags read in execute.
        /// </summary>
        protected override string getBoolFlagParams()
        {
            return "ar";
        }

        public override bool main(string[] args)
        {
            if (!parseArguments(args))
            {
                Help();
                return false;
            }

            // Check parameters.
            mModuleName = getModuleNameConfig();
            if (mModuleName == null)
            {
                mLog.Add(new CommandErrorMessage(CubStrings.NeedModuleNameVariable));
                return false;
            }

            // Do it
            execute();
            return true;
        }

        private void execute()
        {
            // Action and class PHP files are processed before the HTML templates.
            ActionSnippetManager actionManager = new ActionSnippetManager(mXoopsRootPath, mModuleName);
            actionManager.Admin = isBoolFlag("a");
            actionManager.Remove = isBoolFlag("r");
            actionManager.execute();

            TemplateSnippetManager templateManager = new TemplateSnippetManager(mXoopsRootPath, mModuleName);
            templateManager.Admin = isBoolFlag("a");
            templateManager.Remove = isBoolFlag("r");
            templateManager.execute();
        }

        public override void Help()
        {
            Console.WriteLine("Command-line code-snippet of extoolsD");
            Console.WriteLine("");
            Console.WriteLine("code-snippet [-a][-r]");
            Console.WriteLine("");
        }
    }
}
