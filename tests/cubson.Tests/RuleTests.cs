/*
 * Checks the guards that stop a command before it writes anything: a missing MODULE_NAME, a
 * missing XOOPS_ROOT_PATH and a wrong parameter count, each reported in the captured output. It
 * also tests library parts directly: the Logger mode stack, option parsing in a small CUICommand
 * subclass, and removing a message from a language file that has no module.
 */
using System;
using System.IO;
using Xunit;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.CUIFramework;
using ZendeNo.ExtoolsD.Language;

namespace cubson.Tests
{
    /// <summary>
    /// The checks every job passes through before it writes anything.
    /// </summary>
    public class RuleTests : JobTest
    {
        [Fact]
        public void ModuleCommandsStopWithoutModuleName()
        {
            // No makeproject ran and the base constructor cleared MODULE_NAME, so no module is
            // set.
            string output = Run("addlang", "lang", "title");

            Assert.Contains("MODULE_NAMEを設定してください。", output);
            // Not even the modules folder is made.
            Assert.False(Directory.Exists(Path.Combine(Root, "modules")));
        }

        [Fact]
        public void OlderCommandsStopWithoutXoopsRootPath()
        {
            // Only the root is missing here; the module is set.
            Environment.SetEnvironmentVariable("XOOPS_ROOT_PATH", null);
            Environment.SetEnvironmentVariable("MODULE_NAME", "news");

            string output = Run("exportlang");

            Assert.Contains("XOOPS_ROOT_PATHを設定してください。", output);
        }

        [Fact]
        public void AWrongParameterCountShowsTheHelp()
        {
            Run("makeproject", "news");

            // makeaction takes a type and a table, so a third parameter is one too many.
            string output = Run("makeaction", "list", "item", "extra");

            Assert.Contains("make-action [-s] [-a] [type] [table]", output);
            Assert.False(File.Exists(ModulePath("actions/ItemListAction.class.php")));
        }

        [Fact]
        public void LoggerModesNest()
        {
            // Pushing DEFAULT over INVISIBLE_ERROR and popping it brings back the invisible mode,
            // so "hidden" is dropped; the second pop returns to the starting mode, so "shown" is
            // kept.
            Logger logger = new Logger();
            logger.PushMode(LoggerMode.INVISIBLE_ERROR);
            logger.PushMode(LoggerMode.DEFAULT);
            logger.PopMode();
            logger.AddError("hidden");
            logger.PopMode();
            logger.AddError("shown");

            Assert.Equal(new[] { "shown" }, logger.Messages);
        }

        /// <summary>
        /// Declares one option, name, and at most one parameter, and records what it received.
        /// </summary>
        private class OptionCommand : CUICommand
        {
            public string Seen;
            public OptionCommand() { SetOptionNames("name"); SetMaxParamNumber(1); }
            public override bool IsPrecondition() { return true; }
            protected override bool EnableRunCommand() { return true; }
            protected override string[] GetHelp() { return new string[0]; }
            protected override void RunCommand() { Seen = GetOptionValue("name") + "|" + string.Join(",", Parameters); }
        }

        [Fact]
        public void AnOptionTakesOneValueAndTheNextArgumentIsAParameter()
        {
            OptionCommand command = new OptionCommand();
            command.SetLogger(new Logger());

            // -name takes news as its value, which leaves item as the single parameter.
            command.Run(new[] { "-name", "news", "item" });

            Assert.Equal("news|item", command.Seen);
        }

        [Fact]
        public void ALanguageFileWithoutModuleRemovesWhatItAdded()
        {
            // Built with a language only, with no module dirname.
            XoopsMainLanguageFile file = new XoopsMainLanguageFile("english");
            file.AddMessage("lang", "title");

            Assert.True(file.RemoveMessage("lang", "title"));
        }
    }
}
