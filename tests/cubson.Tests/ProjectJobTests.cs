/*
 * Checks that makeproject writes the module skeleton, which includes the version file with its
 * templates marker, the english and japanese catalogs, images, the admin menu and class files. It
 * also checks that help prints the program name and version.
 */
using System;
using System.IO;
using Xunit;

namespace cubson.Tests
{
    public class ProjectJobTests : JobTest
    {
        [Fact]
        public void MakeProjectWritesTheModuleSkeleton()
        {
            Run("makeproject", "news");

            Assert.Contains("##[cubson:templates]", Read("xoops_version.php"));
            Assert.Contains("define('_MD_NEWS_ERROR_REQUIRED', \"{0} is required.\");", Read("language/english/main.php"));
            Assert.Contains("define('_MD_NEWS_ERROR_REQUIRED', \"{0}は必ず入力して下さい\");", ReadEucJp("language/japanese/main.php"));
            Assert.Contains("_MI_NEWS_LANG_NEWS", Read("language/english/modinfo.php"));
            Assert.True(File.Exists(ModulePath("images/up.gif")));
            Assert.Contains("##[cubson:adminmenu]", Read("admin/menu.php"));
            Assert.True(File.Exists(ModulePath("class/AssetManager.class.php")));
            // The constant prefix is the dirname in upper case.
            Assert.Contains("return NEWS_FRAME_VIEW_NONE;", Read("class/AbstractAction.class.php"));

            // A mixed-case dirname is kept as written in the event names.
            Run("makeproject", "sampleNews");
            string sample = Path.Combine(Root, "modules", "sampleNews");
            Assert.Contains("call('Module.sampleNews.Event.GetAssetManager'", File.ReadAllText(Path.Combine(sample, "class/Module.class.php")));
            Assert.Contains("register('Module.sampleNews.Event.GetAssetManager')", File.ReadAllText(Path.Combine(sample, "preload/AssetPreload.class.php")));
        }

        [Fact]
        public void HelpShowsNameAndVersion()
        {
            Assert.Contains("cubson 1.00", Run("help"));
        }
    }
}
