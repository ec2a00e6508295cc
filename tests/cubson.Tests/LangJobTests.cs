/*
 * Checks addlang, rmlang and renamelang against the catalogs of a fresh module news, and also the
 * interactive prompt. Keys are given as a type and a name, which become constants such as
 * _MD_NEWS_LANG_TITLE. With no switch the main catalog is used, -a selects admin and -i selects
 * modinfo. Each change is checked in the english files and in the EUC-JP japanese files.
 */
using System;
using System.IO;
using Xunit;

namespace cubson.Tests
{
    public class LangJobTests : JobTest
    {
        public LangJobTests()
        {
            Run("makeproject", "news");
        }

        [Fact]
        public void AddLangWritesToTheMainAndTheSwitchedCatalog()
        {
            // The same type and name are added twice, first to main and then with -a to admin.
            Run("addlang", "lang", "title");
            Run("addlang", "-a", "lang", "title");

            Assert.Contains("define('_MD_NEWS_LANG_TITLE', \"TITLE\");", Read("language/english/main.php"));
            // The skeleton's own keys survive the rewrite of main.php.
            Assert.Contains("_MD_NEWS_ERROR_REQUIRED", Read("language/english/main.php"));
            // The japanese admin catalog also gets the key, with the upper-case name as its text.
            Assert.Contains("define('_AD_NEWS_LANG_TITLE', \"TITLE\");", Read("language/japanese/admin.php"));
        }

        [Fact]
        public void RmLangRemovesFromTheMainAndTheSwitchedCatalog()
        {
            Run("rmlang", "error", "required");
            // Only the exact key goes: LANG_NEWS is removed from modinfo while DESC_NEWS stays.
            Run("rmlang", "-i", "lang", "news");

            Assert.DoesNotContain("_MD_NEWS_ERROR_REQUIRED", Read("language/english/main.php"));
            Assert.Contains("_MD_NEWS_ERROR_EMAIL", Read("language/english/main.php"));
            Assert.DoesNotContain("_MI_NEWS_LANG_NEWS", Read("language/english/modinfo.php"));
            Assert.Contains("_MI_NEWS_DESC_NEWS", Read("language/english/modinfo.php"));
        }

        [Fact]
        public void RenameLangKeepsTheTranslations()
        {
            // Type and name are given twice, old then new; the japanese translation moves to the
            // new key.
            Run("renamelang", "error", "email", "error", "mail");
            // The type can change too, here from desc to lang inside modinfo.
            Run("renamelang", "-i", "desc", "news", "lang", "summary");

            string main = ReadEucJp("language/japanese/main.php");
            Assert.Contains("define('_MD_NEWS_ERROR_MAIL', \"{0}は不正なメールアドレスです\");", main);
            Assert.DoesNotContain("_MD_NEWS_ERROR_EMAIL", main);
            Assert.Contains("_MI_NEWS_LANG_SUMMARY", Read("language/english/modinfo.php"));
        }

        [Fact]
        public void AddLangKeepsWhatTheCatalogHolds()
        {
            // Adds a single-quoted define that holds double quotes, a $ and an escaped apostrophe,
            // and a define split over two lines.
            File.WriteAllText(ModulePath("language/english/main.php"), Read("language/english/main.php").Replace("?>",
                "define('_MD_NEWS_LANG_QUOTE', 'Say \"hi\" to $name, it\\'s');\ndefine(\n'_MD_NEWS_LANG_SPLIT', \"x\");\n?>"));

            Run("addlang", "lang", "title");

            string main = Read("language/english/main.php");
            // Once rewritten as a double-quoted string, the quotes and $ are escaped and the
            // apostrophe loses its backslash.
            Assert.Contains("define('_MD_NEWS_LANG_QUOTE', \"Say \\\"hi\\\" to \\$name, it's\");", main);
            Assert.Contains("_MD_NEWS_LANG_TITLE", main);

            // A dirname with an underscore: the messages saved before are read back.
            Run("makeproject", "my_news");
            // The second addlang must read back both the first key and the skeleton's keys, even
            // though the dirname contains an underscore.
            Run("addlang", "lang", "alpha");
            Run("addlang", "lang", "beta");
            string myNews = File.ReadAllText(Path.Combine(Root, "modules", "my_news", "language", "english", "main.php"));
            Assert.Contains("define('_MD_MY_NEWS_LANG_ALPHA', \"ALPHA\");", myNews);
            Assert.Contains("define('_MD_MY_NEWS_ERROR_REQUIRED', \"{0} is required.\");", myNews);
        }

        [Fact]
        public void TwoSwitchesShowTheHelpAndChangeNothing()
        {
            string before = Read("language/english/main.php");

            // -a together with -b names two catalogs at once.
            string output = Run("addlang", "-a", "-b", "lang", "title");

            // The usage line is printed instead, and no catalog file is written or created.
            Assert.Contains("cubson addlang [-a] [-i] [-b] [type] [name]", output);
            Assert.Equal(before, Read("language/english/main.php"));
            Assert.False(File.Exists(ModulePath("language/english/admin.php")));
            Assert.False(File.Exists(ModulePath("language/english/block.php")));
        }

        [Fact]
        public void PromptSetsTheModuleForTheNextCommands()
        {
            Environment.SetEnvironmentVariable("MODULE_NAME", null);
            TextReader old = Console.In;
            // Three prompt lines: choose the module, add a key, leave.
            Console.SetIn(new StringReader("modulename news\naddlang lang hello\nexit\n"));
            string output;
            try {
                // With no arguments, Run enters the prompt and reads its lines from Console.In.
                output = Run();
            } finally {
                Console.SetIn(old);
            }

            // The prompt text shows up in the captured output.
            Assert.Contains("cubson> ", output);
            Assert.Contains("_MD_NEWS_LANG_HELLO", Read("language/english/main.php"));

            // The end of the input leaves the prompt as exit does.
            Console.SetIn(new StringReader("addlang lang bye\n"));
            // There is no modulename line this time; the module chosen in the first session is
            // still in force.
            try {
                Run();
            } finally {
                Console.SetIn(old);
            }
            Assert.Contains("_MD_NEWS_LANG_BYE", Read("language/english/main.php"));
        }
    }
}
