/*
 * Runs the jobs that read module news's tables through DSN xcube and checks the mapping XML, PHP
 * classes, forms, actions and templates they produce. Every test first rebuilds the two tables and
 * the module skeleton. Many tests run makeobjectxml first because later jobs read its mapping from
 * .xml/data, and one test shows makeobject reading the table when no mapping exists. The last test
 * calls the MySQL library classes directly, many times in a row.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Xunit;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Mysql;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Tests
{
    /// <summary>
    /// The jobs that read module news's tables xoops_news_item and xoops_news_category.
    /// </summary>
    public class TableJobTests : JobTest
    {
        public TableJobTests()
        {
            CreateNewsTables();
            Run("makeproject", "news");
        }

        /// <summary>
        /// Loads .xml/data/&lt;table&gt;.cbs.xml and returns the class element under the
        /// cubson-mapping root; a missing file throws from Load.
        /// </summary>
        private XmlElement Mapping(string table)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(ModulePath(".xml/data/" + table + ".cbs.xml"));
            return (XmlElement)doc.SelectSingleNode("/cubson-mapping/class");
        }

        [Fact]
        public void CheckSetupIsGreen()
        {
            Assert.Contains("All checks are green. Enjoy development!", Run("check-setup"));

            // The prefix is still read when a space stands before the closing parenthesis.
            File.WriteAllText(Path.Combine(Root, "mainfile.php"), "<?php\ndefine('XOOPS_DB_PREFIX', 'xoops' );\n");
            Assert.Contains("All checks are green. Enjoy development!", Run("check-setup"));
        }

        [Fact]
        public void CheckSetupFailsWithoutMainfile()
        {
            // Without mainfile.php that check fails, and the closing green line is not printed.
            File.Delete(Path.Combine(Root, "mainfile.php"));

            string output = Run("check-setup");

            Assert.Contains("Looking at mainfile.php ... [FAIL]", output);
            Assert.DoesNotContain("All checks are green", output);
        }

        [Fact]
        public void MakeObjectXmlMapsColumnsAndRelations()
        {
            Run("makeobjectxml", "item");
            Run("makeobjectxml", "category");

            XmlElement item = Mapping("item");
            Assert.Equal("item_id", item.SelectSingleNode("id/@name").Value);
            XmlElement title = (XmlElement)item.SelectSingleNode("property[@name='title']");
            // varchar(128) NOT NULL maps to XOBJ_DTYPE_STRING with length 128 and not-null true.
            Assert.Equal("XOBJ_DTYPE_STRING", title.GetAttribute("type"));
            Assert.Equal("128", title.GetAttribute("length"));
            Assert.Equal("true", title.GetAttribute("not-null"));
            XmlElement body = (XmlElement)item.SelectSingleNode("property[@name='body']");
            // A nullable text column maps to XOBJ_DTYPE_TEXT with not-null false.
            Assert.Equal("XOBJ_DTYPE_TEXT", body.GetAttribute("type"));
            Assert.Equal("false", body.GetAttribute("not-null"));
            // category_id, the key of the category table, becomes the many-to-one relation
            // mCategory.
            Assert.Equal("category_id", item.SelectSingleNode("many-to-one[@name='mCategory']/@column").Value);

            XmlElement category = Mapping("category");
            // The category side gets the reverse relation: a set mItem of one-to-many Entity.item.
            Assert.Equal("Entity.item", category.SelectSingleNode("set[@name='mItem']/one-to-many/@class").Value);
        }

        [Fact]
        public void MakeObjectReadsTheMappingFirst()
        {
            Run("makeobjectxml", "item");
            // With the table gone, makeobject can only work from the mapping.
            Sql("DROP TABLE xoops_news_item");

            Run("makeobject", "item");

            string handler = Read("class/handler/Item.class.php");
            Assert.Contains("$this->initVar('title', XOBJ_DTYPE_STRING, '', true, 128);", handler);
            // The table is named without the xoops prefix.
            Assert.Contains("var $mTable = 'news_item';", handler);
        }

        [Fact]
        public void MakeObjectReadsTheTableWithoutMapping()
        {
            // An enum column is added so that makeobject meets a type beyond int, varchar and
            // text.
            Sql("ALTER TABLE xoops_news_item ADD status enum('draft','live') NOT NULL default 'draft'");
            Run("makeobject", "item");

            string handler = Read("class/handler/Item.class.php");
            // The class name joins the capitalised dirname and table name.
            Assert.Contains("class News_ItemObject extends XoopsSimpleObject", handler);
            Assert.Contains("$this->initVar('body', XOBJ_DTYPE_TEXT, '', false);", handler);
            Assert.Contains("var $mPrimary = 'item_id';", handler);
        }

        [Fact]
        public void MakeObjectOnAMissingTablePrintsTheDatabaseError()
        {
            // The MySQL error text for the missing table is printed, and no handler is written.
            string output = Run("makeobject", "nosuch");

            Assert.Contains("xoops_news_nosuch' doesn't exist", output);
            Assert.False(File.Exists(ModulePath("class/handler/Nosuch.class.php")));
        }

        [Fact]
        public void MakeActionWritesEachPattern()
        {
            foreach (string pattern in new[] { "list", "edit", "delete", "view" }) {
                Run("makeaction", pattern, "item");
            }
            Assert.Contains("class News_ItemListAction extends News_AbstractListAction", Read("actions/ItemListAction.class.php"));
            Assert.Contains("class News_ItemEditAction extends News_AbstractEditAction", Read("actions/ItemEditAction.class.php"));
            // The delete action reads the table's primary key from the request.
            Assert.Contains("return xoops_getrequest('item_id');", Read("actions/ItemDeleteAction.class.php"));
            Assert.True(File.Exists(ModulePath("actions/ItemViewAction.class.php")));

            // An unknown pattern gets this message.
            Assert.Contains("The pattern you specified is a wrong. See the help.", Run("makeaction", "bogus", "item"));
        }

        [Fact]
        public void MakeActionForAdminAddsTheMenuEntry()
        {
            Run("makeaction", "-a", "list", "item");

            Assert.True(File.Exists(ModulePath("admin/actions/ItemListAction.class.php")));
            // The first admin menu entry gets index 0 and a link to action ItemList; modinfo gets
            // a label constant for it.
            Assert.Contains("$adminmenu[0]['link'] = 'admin/index.php?action=ItemList';", Read("admin/menu.php"));
            Assert.Contains("_MI_NEWS_LANG_ITEM_LIST", Read("language/english/modinfo.php"));
        }

        [Fact]
        public void MakeTemplateRegistersTheTemplate()
        {
            Run("maketemplate", "list", "item");

            Assert.True(File.Exists(ModulePath("templates/news_item_list.html")));
            // The entry is written between the templates markers, with index 0.
            Assert.Contains("##[cubson:templates]\n$modversion['templates'][0]['file'] = 'news_item_list.html';\n##[/cubson:templates]",
                Read("xoops_version.php").Replace("\r\n", "\n"));
        }

        [Fact]
        public void FilterAndFormsNameTheModule()
        {
            Run("makeobjectxml", "item");
            Run("makefilter", "item");
            Run("makeformxml", "edit", "item");
            Run("makeformxml", "delete", "item");
            // makeform reads .xml/item_edit.xml, the file makeformxml edit item wrote.
            Run("makeform", "-l", "-u", "item_edit");

            Assert.Contains("class News_ItemFilterForm", Read("forms/ItemFilterForm.class.php"));
            Assert.True(File.Exists(ModulePath(".xml/item_delete.xml")));
            // The module value is the dirname in the XML and in the PHP form, and no {dirname}
            // placeholder is left.
            Assert.Contains("<var name=\"module\" value=\"news\" />", Read(".xml/item_edit.xml"));
            string form = Read("forms/ItemEditForm.class.php");
            Assert.Contains("addVar('module', 'news')", form);
            Assert.DoesNotContain("{dirname}", form);
        }

        [Fact]
        public void FormsCheckStringKeysAndRelations()
        {
            Sql("DROP TABLE IF EXISTS xoops_news_tag");
            // A table whose primary key is a string.
            Sql("CREATE TABLE xoops_news_tag (tag_code varchar(16) primary key)");
            // The item table gets a tag_code column named like tag's key, so the mapping sees a
            // relation to tag.
            Sql("ALTER TABLE xoops_news_item ADD tag_code varchar(16)");
            Run("makeobjectxml", "item");

            Run("makeformxml", "edit", "item");
            Run("makeformxml", "delete", "tag");

            // The string relation is checked for its varchar length and for the related object
            // existing.
            Assert.Contains("<field property=\"tag_code\" depends=\"maxlength,objectExist\">", Read(".xml/item_edit.xml"));
            // The delete form for tag checks the string key against its length of 16.
            Assert.Contains("<var name=\"maxlength\" value=\"16\" />", Read(".xml/tag_delete.xml"));
            Assert.Contains("The pattern you specified is a wrong. See the help.", Run("makeformxml", "bogus", "item"));

            // A form-property without a type gives no code.
            File.WriteAllText(ModulePath(".xml/item_edit.xml"), Read(".xml/item_edit.xml").Replace("</form-bean>", "<form-property name=\"memo\" /></form-bean>"));
            // The form is regenerated from the edited XML.
            Run("makeform", "-l", "-u", "item_edit");
            Assert.DoesNotContain("memo", Read("forms/ItemEditForm.class.php"));
        }

        [Fact]
        public void WizardRunsTheWholeChain()
        {
            Run("makeobjectxml", "item");
            Run("makeobjectxml", "category");
            // wizard chains the object, filter, form, action and template jobs; with -a it writes
            // the category files under admin.
            Run("wizard", "item");
            Run("wizard", "-a", "category");

            foreach (string file in new[] {
                "class/handler/Item.class.php", "forms/ItemFilterForm.class.php",
                "forms/ItemEditForm.class.php", "forms/ItemDeleteForm.class.php",
                "actions/ItemListAction.class.php", "actions/ItemEditAction.class.php",
                "actions/ItemDeleteAction.class.php", "actions/ItemViewAction.class.php",
                "templates/news_item_view.html" }) {
                Assert.True(File.Exists(ModulePath(file)), file);
            }
            Assert.Contains("'news_item_delete.html'", Read("xoops_version.php"));

            // Only the non-admin action keeps its markers.
            Assert.Contains("#cubson::entity_assign('category')", Read("actions/ItemEditAction.class.php"));
            Assert.DoesNotContain("#cubson::", Read("admin/actions/CategoryEditAction.class.php"));
            // The list action builds its filter as list_item.
            Assert.Contains("create('filter', \"list_item\")", Read("actions/ItemListAction.class.php"));
            // category_id is NOT NULL and a relation, so it gets required and objectExist.
            Assert.Contains("<field property=\"category_id\" depends=\"required,objectExist\">", Read(".xml/item_edit.xml"));
            // category has no many-to-one relation, so its admin edit form has no objectExist.
            Assert.DoesNotContain("objectExist", Read("admin/.xml/category_edit.xml"));
            // summary is varchar(64), so the maxlength message carries 64.
            Assert.Contains("addMessage('maxlength', _MD_NEWS_ERROR_MAXLENGTH, _MD_NEWS_LANG_SUMMARY, '64')", Read("forms/ItemEditForm.class.php"));

            // Every catalog constant that a generated file reads is defined in its catalog.
            Dictionary<string, string> catalogs = new Dictionary<string, string> {
                { "MD", Read("language/english/main.php") }, { "AD", Read("language/english/admin.php") }, { "MI", Read("language/english/modinfo.php") } };
            // Scans every file of the module except the catalogs and looks up each _MD, _AD or _MI
            // news constant in the english catalog that matches its prefix.
            foreach (string file in Directory.GetFiles(ModulePath(""), "*.*", SearchOption.AllDirectories)) {
                // Any path containing language is skipped, which leaves out the catalogs
                // themselves.
                if (file.Contains("language")) {
                    continue;
                }
                foreach (Match constant in Regex.Matches(File.ReadAllText(file), "_(MD|AD|MI)_NEWS_[A-Z0-9_]+")) {
                    Assert.True(catalogs[constant.Groups[1].Value].Contains("define('" + constant.Value + "'"), file + ": " + constant.Value);
                }
            }
        }

        [Fact]
        public void OptimizeTemplateListFollowsTheTemplateFiles()
        {
            Run("maketemplate", "list", "item");
            Run("maketemplate", "view", "item");
            // One registered template is deleted and one unregistered file is added.
            File.Delete(ModulePath("templates/news_item_view.html"));
            File.WriteAllText(ModulePath("templates/news_extra.html"), "");

            // The list is rebuilt from the template files on disk.
            Run("optimize-template-list");

            string version = Read("xoops_version.php");
            Assert.Contains("'news_item_list.html'", version);
            Assert.Contains("'news_extra.html'", version);
            Assert.DoesNotContain("news_item_view.html", version);
        }

        [Fact]
        public void LibraryReadsTheTableAndTheTableList()
        {
            // Takes the prefix, the dirname and the table name, which together make
            // xoops_news_item.
            MySQLTableParser parser = new MySQLTableParser("xoops", "news", "item");
            Assert.True(parser.Parse());
            DataModelAttribute title = parser.getDataModel().Attributes.Single(a => a.Name == "title");
            Assert.Equal(128, title.Length);
            Assert.False(title.NullAllow);
            Assert.True(parser.getDataModel().Attributes.Single(a => a.Name == "item_id").Primary);

            // Returns table names with their prefix.
            string[] tables = MySQLUtils.getTables();
            Assert.Contains("xoops_news_item", tables);
            Assert.Contains("xoops_news_category", tables);

            MySQLTableParser missing = new MySQLTableParser("xoops", "news", "nosuch");
            // For a missing table, Parse returns false and keeps the MySQL error text.
            Assert.False(missing.Parse());
            Assert.Contains("doesn't exist", missing.ErrorMessages[0]);

            // Each call gives its connection back, so many calls in a row all succeed.
            for (int i = 0; i < 300; i++) {
                Assert.NotNull(MySQLUtils.getTables());
                Assert.NotNull(MySQLParser.GetTables());
                Assert.NotNull(new MySQLParser("xoops", "news", "item").Parse());
                Assert.True(new MySQLTableParser("xoops", "news", "item").Parse());
            }
        }
    }
}
