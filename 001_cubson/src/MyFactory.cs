using System;
using ZendeNo.ExtoolsD.CUIFramework;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD;
using cubson.Command;
using cubson.Command.Parsing;


namespace cubson
{
    class MyFactory : ICommandFactory
    {
        /// <summary>
        /// Command names are matched case-insensitively, and most accept both a hyphenated and a
        /// joined spelling; an unknown name yields null.
        /// </summary>
        public ICommand CreateInstance(String name)
        {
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
            // This command takes two hyphenated spellings and no joined one.
            case "optimize-template-list":
            case "optimize-templatelist":
                return new OptimizeTemplateList();
            default:
                return null;
            }
        }
    }

    /// <summary>
    /// Not reachable through MyFactory, since no case returns it.
    /// </summary>
    class ParseLangCommand : CubsonCommand
    {
        /// <summary>
        /// Zero or one argument: with no file given, the whole module is scanned after a y/n
        /// confirmation.
        /// </summary>
        override protected int getMinArgCount() { return 0; }
        override protected int getMaxArgCount() { return 1; }

        public override bool main(string[] args)
        {
            // The module name comes from configuration before arguments are parsed; without one
            // the command stops with an error.
            this.mModuleName = getModuleNameConfig();

            if (!parseArguments(args) ){
                this.Help();
                return false;
            }

            if (mModuleName == null){
                this.ModuleNameError();
                return false;
            }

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
