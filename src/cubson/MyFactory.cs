/*
 * Maps command-line command names to command objects and defines the parselang command.
 * CreateInstance lowercases the name and accepts hyphenated and joined spellings, and returns null
 * for an unknown name. ParseLangCommand reads the configured module name and checks its arguments.
 * A scan of the whole module must be confirmed first. It then gathers .php and .xml files, finds
 * message-constant names with a regular expression, and adds the missing ones to the language
 * catalog that matches each prefix. It saves only the catalogs it loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using ZendeNo.ExtoolsD.CUIFramework;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Legacy;
using cubson.Command;
using cubson.Command.Parsing;


namespace cubson
{
    class MyFactory : ICommandFactory
    {
        public ICommand CreateInstance(String name)
        {
            // Matching is done on the lowercased name, so "AddLang", "ADD-LANG" and "addlang" all
            // give an AddLangCommand.
            switch (name.ToLower()){
            case "make-project":
            case "makeproject":
                return new MakeProjectCommand();
            case "add-lang":
            case "addlang":
                return new AddLangCommand();
            case "module-name":
            case "modulename":
                return new ModuleNameCommand();
            case "make-filter":
            case "makefilter":
                return new MakeFilterCommand();
            case "rm-lang":
            case "rmlang":
                return new RmLangCommand();
            case "rename-lang":
            case "renamelang":
                return new RenameLangCommand();
            case "make-object":
            case "makeobject":
                return new MakeObjectCommand();
            case "make-object-xml":
            case "makeobjectxml":
                return new MakeObjectXMLCommand();
            case "make-form-xml":
            case "makeformxml":
                return new MakeFormXMLCommand();
            case "make-action":
            case "makeaction":
                return new MakeActionCommand();
            case "make-template":
            case "maketemplate":
                return new MakeTemplateCommand();
            case "check-setup":
            case "checksetup":
                return new CheckSetupCommand();
            case "make-form":
            case "makeform":
                return new MakeFormCommand();
            case "wizard":
                return new WizardCommand();
            case "optimize-template-list":
            case "optimize-templatelist":
                return new OptimizeTemplateList();
            case "import-lang":
            case "importlang":
                return new ImportlangCommand();
            case "export-lang":
            case "exportlang":
                return new ExportlangCommand();
            case "check-catalog":
            case "checkcatalog":
                return new CheckCatalogCommand();
            case "check-active-catalog":
            case "checkactivecatalog":
                return new CheckActiveCatalogCommand();
            case "extract-object":
            case "extractobject":
                return new ExtractObjectCommand();
            case "code-snippet":
            case "codesnippet":
            // Three spellings, including "macro-snippet", map to MacroSnippetCommand.
            case "macro-snippet":
                return new MacroSnippetCommand();
            case "update-profile":
            case "updateprofile":
                return new UpdateProfileCommand();
            case "parse-lang":
            case "parselang":
                return new ParseLangCommand();
            // A null result means the name is not a known command. The caller must handle it.
            default:
                return null;
            }
        }
    }

    class ParseLangCommand : CubsonCommand
    {
        /// <summary>
        /// The limits allow either no arguments, meaning the whole module is scanned, or one
        /// relative file path.
        /// </summary>
        override protected int getMinArgCount() { return 0; }
        override protected int getMaxArgCount() { return 1; }

        public override bool main(string[] args)
        {
            this.mModuleName = getModuleNameConfig();

            if (!parseArguments(args) ){
                this.Help();
                return false;
            }

            if (mModuleName == null){
                this.ModuleNameError();
                return false;
            }

            // A whole-module scan needs confirmation. ReadKey repeats until Y or N is pressed, and
            // N ends the command with false before any file is read.
            if (mArgs.Count == 0){
                Console.WriteLine("モジュール " + mModuleName + " 以下の全ファイルを走査します");
                ConsoleKeyInfo cki;
                do {
                    Console.Write("本当に実行しますか？ [y/n] :");
                    cki = Console.ReadKey();
                } while (cki.Key != ConsoleKey.Y && cki.Key != ConsoleKey.N);
                if (cki.Key == ConsoleKey.N){
                    return false;
                }
            }

            // 走査するファイルを集める
            string moduleRoot = mXoopsRootPath + "/modules/" + mModuleName;
            List<string> files = new List<string>();
            if (mArgs.Count > 0){
                // The argument is taken as relative to the module root. For example,
                // "class/Foo.php" becomes <root>/modules/<module>/class/Foo.php.
                files.Add(moduleRoot + "/" + mArgs[0]);
            } else {
                foreach (string path in Directory.GetFiles(moduleRoot, "*", SearchOption.AllDirectories)){
                    // Files under the module's top-level language directory are excluded. For
                    // example, "language/ja/main.php" is cut to that relative path, which starts
                    // with "language" followed by the separator, so it is skipped.
                    if ((path.EndsWith(".php") || path.EndsWith(".xml")) && !path.Substring(moduleRoot.Length + 1).StartsWith("language" + Path.DirectorySeparatorChar)){
                        files.Add(path);
                    }
                }
            }

            // メッセージ定数をランゲージファイルに登録する (CatalogType の順: MAIN, ADMIN, BLOCK, MODINFO)
            string[] prefixes = { "_MD", "_AD", "_MB", "_MI" };
            // For module "shop", "_AD_SHOP_LANG_ADD_A_NEW_ITEM" gives group 1 "_AD", group 2
            // "LANG" (no underscores allowed) and group 3 "ADD_A_NEW_ITEM". Because of \b, a name
            // directly preceded by a letter, digit or underscore does not match.
            Regex constant = new Regex(@"\b(_MD|_AD|_MB|_MI)_" + mModuleName.ToUpper() + @"_([A-Z0-9]+)_([A-Z0-9_]+)");
            // One slot per prefix, filled only when a constant with that prefix first appears, so
            // catalogs for unused prefixes are never loaded or saved.
            LegacyMessageCollection[] collections = new LegacyMessageCollection[prefixes.Length];
            Logger logger = new Logger();
            foreach (string file in files){
                string source;
                try {
                    source = File.ReadAllText(file);
                } catch (IOException){
                    mLog.AddError(file + " ... " + CubStrings.NotFound);
                    return false;
                }
                foreach (Match m in constant.Matches(source)){
                    // The prefix's position in the array is cast to CatalogType, so the array must
                    // keep the catalog order.
                    int type = Array.IndexOf(prefixes, m.Groups[1].Value);
                    if (collections[type] == null){
                        collections[type] = LegacyMessageCollection.GetCollection(mXoopsRootPath, mModuleName, (LegacyMessageCollection.CatalogType)type, logger);
                    }
                    // A message is added and reported only when the catalog has no entry for that
                    // pair of groups yet.
                    if (collections[type].GetMessage(m.Groups[2].Value, m.Groups[3].Value) == null){
                        collections[type].AddMessage(m.Groups[2].Value, m.Groups[3].Value);
                        mLog.AddReport(m.Value + " ... " + CubStrings.Added);
                    }
                }
            }
            // Loaded catalogs are saved only after every file has been scanned. They use the local
            // logger rather than mLog.
            foreach (LegacyMessageCollection collection in collections){
                if (collection != null){
                    collection.Save(logger);
                }
            }
            return true;
        }
        public override void Help()
        {
            Console.WriteLine("モジュール以下のファイルを走査し、メッセージ定数と思われるものをランゲージファイルに登録します");
            Console.WriteLine("");
            Console.WriteLine("cubson parselang <file>");
            Console.WriteLine("\tfile\tモジュールディレクトリ以下の相対指定で解析するファイルを指定する");
            Console.WriteLine("");
            Console.WriteLine("Hint:");
            Console.WriteLine(" ファイル名を省略すると、 language ディレクトリを除くすべてのファイルを走査する");
            Console.WriteLine(" 対象となる拡張子は、 .php .xml");
        }
    }
}
