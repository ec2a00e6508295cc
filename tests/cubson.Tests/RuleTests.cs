using System;
using System.IO;
using Xunit;
using ZendeNo.ExtoolsD;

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
            string output = Run("addlang", "lang", "title");

            Assert.Contains("MODULE_NAMEを設定してください。", output);
            Assert.False(Directory.Exists(Path.Combine(Root, "modules")));
        }

        [Fact]
        public void OlderCommandsStopWithoutXoopsRootPath()
        {
            Environment.SetEnvironmentVariable("XOOPS_ROOT_PATH", null);
            Environment.SetEnvironmentVariable("MODULE_NAME", "news");

            string output = Run("exportlang");

            Assert.Contains("XOOPS_ROOT_PATHを設定してください。", output);
        }

        [Fact]
        public void AWrongParameterCountShowsTheHelp()
        {
            Run("makeproject", "news");

            string output = Run("makeaction", "list", "item", "extra");

            Assert.Contains("make-action [-s] [-a] [type] [table]", output);
            Assert.False(File.Exists(ModulePath("actions/ItemListAction.class.php")));
        }

        [Fact]
        public void LoggerModesNest()
        {
            Logger logger = new Logger();
            logger.PushMode(LoggerMode.INVISIBLE_ERROR);
            logger.PushMode(LoggerMode.DEFAULT);
            logger.PopMode();
            logger.AddError("hidden");
            logger.PopMode();
            logger.AddError("shown");

            Assert.Equal(new[] { "shown" }, logger.Messages);
        }
    }
}
