/*
 * Runs the older catalog, object-setting, snippet and profile commands end to end against a module
 * news made fresh for each test, then checks the files they leave. Each test starts from the
 * skeleton that makeproject writes. Where a case needs unusual input, the test edits module files
 * directly, then runs one or more commands through Run and reads the results back. The japanese
 * catalogs are read with ReadEucJp because they are stored in EUC-JP. The snippet tests build the
 * database tables and the item mapping first, so the markers have the item entity and its category
 * relation to work from.
 */
using System.IO;
using System.Text;
using Xunit;

namespace cubson.Tests
{
    /// <summary>
    /// The commands on the older CubsonCommand base: catalogs, object settings, snippets, profiles.
    /// </summary>
    public class CatalogAndSnippetJobTests : JobTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, and the base constructor runs first, so each
        /// test gets this skeleton in its own root.
        /// </summary>
        public CatalogAndSnippetJobTests()
        {
            Run("makeproject", "news");
        }

        [Fact]
        public void ExportLangThenImportLangCarriesEditedTexts()
        {
            // Puts _AD_NEWS_LANG_TITLE into an admin catalog, so the export has admin texts and
            // the import must write admin.php back.
            Run("addlang", "-a", "lang", "title");
            // A define split over two lines is passed over.
            File.WriteAllText(ModulePath("language/english/main.php"),
                Read("language/english/main.php").Replace("{0} is an incorrect email address.", "A & B <b>{0}</b>").Replace("?>", "define(\n'_MD_NEWS_LANG_SPLIT', \"x\");\n?>"));
            // The japanese translation gets markup and a bare ampersand, and is written back in
            // EUC-JP so the catalog stays readable to the commands.
            File.WriteAllText(ModulePath("language/japanese/main.php"),
                ReadEucJp("language/japanese/main.php").Replace("{0}は不正なメールアドレスです", "{0}は<b>&</b>です"), Encoding.GetEncoding("EUC-JP"));
            // exportlang gathers the catalogs into language/language.xml, with one catalog element
            // per catalog type and a trans element per language.
            Run("exportlang");
            string xml = Read("language/language.xml");
            Assert.Contains("<catalog type=\"modinfo\">", xml);
            // No block catalog file exists yet, and the export still writes its element, empty.
            Assert.Contains("<catalog type=\"block\" />", xml);
            Assert.Contains("<trans lang=\"japanese\">{0}は必ず入力して下さい</trans>", xml);
            // Changes one japanese translation and puts a double quote and a dollar sign into an
            // english text, so importlang has characters to escape for a PHP double-quoted string.
            File.WriteAllText(ModulePath("language/language.xml"), xml.Replace("{0}は必ず入力して下さい", "{0}を入力して下さい").Replace("Are you sure to delete?", "Delete \"{0}\" for $5?"));

            Run("importlang");

            // The define is kept and its text replaced, and the japanese file keeps its encoding.
            Assert.Contains("define('_MD_NEWS_ERROR_REQUIRED', \"{0}を入力して下さい\");", ReadEucJp("language/japanese/main.php"));
            Assert.Contains("define('_MD_NEWS_ERROR_EMAIL', \"{0}は<b>&</b>です\");", ReadEucJp("language/japanese/main.php"));
            Assert.Contains("define('_MD_NEWS_ERROR_EMAIL', \"A & B <b>{0}</b>\");", Read("language/english/main.php"));
            // The quote becomes \" and $5 becomes \$5, as a double-quoted PHP string needs.
            Assert.Contains("define('_MD_NEWS_MESSAGE_CONFIRM_DELETE', \"Delete \\\"{0}\\\" for \\$5?\");", Read("language/english/main.php"));
            Assert.Contains("_AD_NEWS_LANG_TITLE", Read("language/english/admin.php"));
            // An empty block catalog does not make importlang write a block.php.
            Assert.False(File.Exists(ModulePath("language/english/block.php")));

            // A file name that does not exist is reported in the output, and no exception text is
            // printed.
            string output = Run("importlang", "nosuch.xml");
            Assert.Contains("nosuch.xml ... 見つかりません:", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void CheckCatalogReportsKeysInBothAdminAndMain()
        {
            // Adds error/required to the admin catalog as well, so the key NEWS_ERROR_REQUIRED now
            // stands in both main and admin.
            Run("addlang", "-a", "error", "required");

            // checkcatalog writes its report as news.csv in the XOOPS root, not inside the module.
            Run("checkcatalog");

            string csv = File.ReadAllText(Path.Combine(Root, "news.csv"));
            // The row names the key without its MD or AD prefix, then the language, the short
            // name, the english text and a differences column; EMAIL, found only in main, gets no
            // row.
            Assert.Contains("\"NEWS_ERROR_REQUIRED\",\"english\",\"REQUIRED\",\"{0} is required.\",\"相違点:\"", csv);
            Assert.DoesNotContain("EMAIL", csv);
        }

        [Fact]
        public void CheckActiveCatalogCountsTheLinesUsingEachKey()
        {
            // One constant used on two separate lines of a new action file.
            File.WriteAllText(ModulePath("actions/Foo.php"), "<?php\necho _MD_NEWS_ERROR_EMAIL;\necho _MD_NEWS_ERROR_EMAIL;\n");

            Run("checkactivecatalog");

            string csv = File.ReadAllText(Path.Combine(Root, "news_count.csv"));
            // EMAIL, echoed on two lines, counts 2; MAX, which Foo.php never uses, counts 0.
            Assert.Contains("\"_MD_NEWS_ERROR_EMAIL\",\"2\"", csv);
            Assert.Contains("\"_MD_NEWS_ERROR_MAX\",\"0\"", csv);
        }

        [Fact]
        public void ExtractObjectRegistersTheTable()
        {
            Run("extractobject", "item");
            // A second run on the same table must not register it again.
            Run("extractobject", "item");

            string xml = Read(".xml/abstract_object.cbs.xml");
            Assert.Contains("<entity table=\"item\" />", xml);
            // The first and last positions of <entity match only when a single entity element was
            // written.
            Assert.Equal(xml.IndexOf("<entity"), xml.LastIndexOf("<entity"));
        }

        [Fact]
        public void CodeSnippetExpandsTheMarkers()
        {
            // The mapping built next reads these tables, and it supplies the category relation
            // that the expanded loop calls loadCategory for.
            CreateNewsTables();
            Run("makeobjectxml", "item");
            Run("makeaction", "list", "item");
            Run("maketemplate", "edit", "item");
            // The marker's first argument is a nested call with its own commas.
            File.AppendAllText(ModulePath("actions/ItemListAction.class.php"), "#cubson::array_walk_method(array_slice($this->mObjects, 0, 2), 'load')\n");
            // One marker for a known relation and one naming an entity nosuch that has no mapping.
            File.AppendAllText(ModulePath("templates/news_item_edit.html"),
                "#cubson::html_checkbox_array(ids, 'category', $categoryArr)\n#cubson::html_options('nosuch', $arr, 1)\n");

            Run("code-snippet");

            string action = Read("actions/ItemListAction.class.php");
            // Each expanded marker is kept as a PHP comment, and the code it produced is written
            // below it.
            Assert.Contains("// cubson::lazy_load_array('item', $this->mObjects);", action);
            // Line endings are normalised so the tab-indented loop compares the same whichever
            // newline the files use.
            Assert.Contains("\t\tforeach (array_keys($this->mObjects) as $key) {\n\t\t\t$this->mObjects[$key]->loadCategory();", action.Replace("\r\n", "\n"));
            // A comma inside a nested call stays in its parameter.
            Assert.Contains("foreach (array_keys(array_slice($this->mObjects, 0, 2)) as $key) {", action);
            string template = Read("templates/news_item_edit.html");
            // The template's markers become XOOPS template tags that take their values from the
            // category table's category_id and name columns.
            Assert.Contains("<{xoops_optionsArray from=$categoryArr label=name value=category_id default=$actionForm->get('category_id')}>", template);
            Assert.Contains("<{xoops_input type=checkbox name=ids key=$child->get('category_id')}><{$child->getShow('name')}>", template);
            // A marker that gives no code, here one naming an unknown entity, stays once as it was.
            Assert.Equal(1, template.Split(new[] { "cubson::html_options('nosuch'" }, System.StringSplitOptions.None).Length - 1);
            // The unexpanded marker also keeps its leading # and stays on its own line.
            Assert.Contains("\n#cubson::html_options('nosuch', $arr, 1)", template.Replace("\r\n", "\n"));
        }

        [Fact]
        public void CodeSnippetForAdminDropsTheMarkers()
        {
            CreateNewsTables();
            Run("makeobjectxml", "item");
            // -a writes the action under admin/actions.
            Run("makeaction", "-a", "list", "item");

            // In this run on the admin files, the relation code is still written but no cubson::
            // text may remain.
            Run("code-snippet", "-a", "-r");

            string action = Read("admin/actions/ItemListAction.class.php");
            Assert.Contains("$this->mObjects[$key]->loadCategory();", action);
            Assert.DoesNotContain("cubson::", action);
        }

        [Fact]
        public void UpdateProfileRewritesFilesAndReferences()
        {
            // A minimal phpproj profile in EUC-JP that names a stale file and a stale reference,
            // both of which updateprofile must replace.
            File.WriteAllText(ModulePath("news.phpproj"),
                "\"Project\"\n\"Files\"\n{\n    \"old.php\"\n    {\n    }\n}\n\"References\"\n{\n\"UserReference\" = \"old\"\n}\n\"End\"\n",
                Encoding.GetEncoding("EUC-JP"));

            // vp2003 selects the profile layout; the file name is taken relative to the module
            // folder.
            Run("updateprofile", "vp2003", "news.phpproj");

            string profile = ReadEucJp("news.phpproj");
            // The Files block is rebuilt from the module's files, each with ProjRelPath set to T.
            Assert.Contains("\n    \"xoops_version.php\"\n    {\n    \"ProjRelPath\" = \"T\"\n    }", profile.Replace("\r\n", "\n"));
            Assert.Contains("\n    \"admin/menu.php\"\n", profile.Replace("\r\n", "\n"));
            // Paths are written relative to the module, so the temp root path never appears.
            Assert.DoesNotContain(Root, profile);
            // The reference points two folders up to mainfile.php; the backslashes are doubled in
            // the file text, and the C# literal doubles them again.
            Assert.Contains("\"UserReference\" = \"..\\\\..\\\\mainfile.php\"", profile);
            Assert.DoesNotContain("old", profile);
            // The closing brace and the End line still end the file.
            Assert.EndsWith("}\n\"End\"\n", profile.Replace("\r\n", "\n"));
        }

        [Fact]
        public void ParseLangAddsTheConstantsTheCatalogsLack()
        {
            // Names an MD key the catalog lacks, an AD key the catalog lacks, an MD key already
            // defined, and a key of another module.
            File.WriteAllText(ModulePath("actions/Foo.php"),
                "<?php\necho _MD_NEWS_LANG_HEADLINE . _AD_NEWS_BTN_SAVE_ALL . _MD_NEWS_ERROR_REQUIRED . _MD_OTHER_LANG_X;\n");

            string output = Run("parselang", "actions/Foo.php");

            // Only constants that were actually added are printed.
            Assert.Contains("_MD_NEWS_LANG_HEADLINE", output);
            Assert.DoesNotContain("_MD_NEWS_ERROR_REQUIRED", output);
            string main = Read("language/english/main.php");
            // A new constant gets its upper-case short name as placeholder text.
            Assert.Contains("define('_MD_NEWS_LANG_HEADLINE', \"HEADLINE\");", main);
            Assert.Contains("define('_MD_NEWS_ERROR_REQUIRED', \"{0} is required.\");", main);
            // A constant of another module is ignored.
            Assert.DoesNotContain("OTHER", main);
            // The AD constant goes into the admin catalogs, the japanese one included.
            Assert.Contains("define('_AD_NEWS_BTN_SAVE_ALL', \"SAVE_ALL\");", ReadEucJp("language/japanese/admin.php"));
        }
    }
}
