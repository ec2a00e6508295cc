/*
 * Imports translated messages from an XML catalogue into the module's per-language files. main
 * reads the module name and takes an optional file path, which defaults to language/language.xml
 * in the module folder. execute walks the XML and hands each non-empty catalog element to
 * readCatalog. readCatalog opens one language file per supported language for the catalog's type,
 * gathers a key and per-language text for each message, merges complete messages into those files,
 * and saves them. The reader is shared between the two methods: readCatalog advances it to the
 * catalog's end tag, and execute resumes from there.
 */
using System;
using System.IO;
using System.Xml;

// Import ZendeNo.ExtoolsD component.
using ZendeNo.ExtoolsD.Language;

namespace cubson
{
    /**
	 * importlangコマンド
     * このクラスは、cubsonがサポートするコマンドです。
	 *
	 * @package cubson
     * @version 0.7.0
	 */
    class ImportlangCommand : AbstractLangCommand
    {
        /** サポートする言語 */
        private string[] mLanguages = new string[]{"english", "japanese"};

        /**
         * コンストラクタ
         */
        public ImportlangCommand()
            : base()
        {
        }

        /**
         * getMinArgCount()
         * @return int
         */
        override protected int getMinArgCount()
        {
            // Zero or one argument is accepted; the optional argument is the catalogue file path.
            return 0;
        }

        /**
         * getMaxArgCount()
         * @return int
         */
        override protected int getMaxArgCount()
        {
            return 1;
        }

        /**
         * help()
         */
        override public void Help()
        {
            // Prints the usage, the file argument and a hint straight to the console.
            Console.WriteLine(CubStrings.ImportlangHeadline);
            Console.WriteLine("");
            Console.WriteLine("cubson importlang <file>");
            Console.WriteLine("");
            Console.WriteLine("\tfile\t" + CubStrings.ImporlangArgFile);
            Console.WriteLine("");
            Console.WriteLine(CubStrings.Hint + ":");
            Console.WriteLine(" " + CubStrings.ImportlangHint);
        }

        /**
         * main(params string[] args)
         * @param args 引数
         */
        override public bool main(string[] args)
        {
            // モジュールネームを取得
            mModuleName = getModuleNameConfig();

            // 引数解析
            if (!parseArguments(args))
            {
                // A wrong argument count prints the help and fails before the module name is
                // checked.
                Help();
                return false;
            }

            // モジュールネームのチェック
            if (mModuleName == null)
            {
                mLog.Add(new CommandErrorMessage(CubStrings.NeedModuleNameVariable));
                return false;
            }

            // 引数に従って動作
            string filePath = "";
            // With no argument, the path is <root>/modules/<module>/language/language.xml.
            // Otherwise the argument is used exactly as given.
            if (mArgs.Count == 0)
            {
                filePath = mXoopsRootPath + "/modules/" + mModuleName + "/language/language.xml";
            }
            else
            {
                filePath = mArgs[0];
            }

            // The result of execute is not passed on, so main returns true once the module name
            // check has passed.
            execute(filePath);
            return true;
        }

        /**
         * execute()
         * @param fileName ファイル名
         */
        private bool execute(string fileName)
        {
            // 読み込み
            XmlTextReader reader = null;
            try
            {
                // Only a missing file is reported, and it returns false. Other failures while
                // opening the file are not caught here.
                reader = new XmlTextReader(File.OpenRead(fileName));
            }
            catch (FileNotFoundException)
            {
                mLog.AddError(fileName + " ... " + CubStrings.NotFound);
                return false;
            }
            // A null resolver keeps the reader from resolving external entities or DTDs.
            reader.XmlResolver = null;

            while (reader.Read())
            {
                // An empty catalog element has no end tag, so reading it would run on into the
                // next catalog.
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName.Equals("catalog") && !reader.IsEmptyElement)
                {
                    string type = "";
                    try
                    {
                        // GetAttribute returns null when the type attribute is missing.
                        // getLanguageFiles then creates no files, so the catalog is still read
                        // through but nothing is written.
                        type = reader.GetAttribute("type");
                    }
                    catch
                    {
                        continue;
                    }
                    // readCatalog reads on from the same reader up to this catalog's end tag, so
                    // the outer loop resumes after the catalog.
                    readCatalog(reader, type);
                }
            }
            reader.Close();

            return true;
        }

        /**
         * readMessage(reader, type)
         * @param reader XMLRader
         * @param type タイプ
         */
        private void readCatalog(XmlTextReader reader, string type)
        {
            // ターゲットとなる言語ファイルを生成
            XoopsLanguageFile[] langFile = getLanguageFiles(type);

            // 言語別
            Message[] mes = new Message[mLanguages.Length];
            // Creates one Message per supported language, at the same index as in mLanguages: 0
            // for english and 1 for japanese.
            for (int i = 0; i < mLanguages.Length; i++)
            {
                mes[i] = new Message();
            }

            // 解析
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // アイテムスタート
                    if (reader.LocalName.Equals("message"))
                    {
                        // init
                        for (int i = 0; i < mLanguages.Length; i++)
                        {
                            // Every message start resets all the slots, so text from a previous
                            // message never carries into the next one.
                            mes[i] = new Message();
                        }
                    }

                    // 識別子
                    if (reader.LocalName.Equals("key"))
                    {
                        // The key is shared between languages: slot 0 reads it and slot 1 copies
                        // it. This relies on mLanguages holding exactly these two languages in
                        // this order.
                        mes[0].Key = reader.ReadString();
                        mes[1].Key = mes[0].Key;
                    }
                    // 原文
                    else if (reader.LocalName.Equals("trans"))
                    {
                        // 翻訳言語を取得
                        string lang = null;
                        try
                        {
                            lang = reader.GetAttribute("lang");
                        }
                        catch
                        {
                            continue;
                        }

                        // A null lang, or any value other than english or japanese, falls to the
                        // default case and is skipped.
                        switch (lang)
                        {
                            case "english":
                                mes[0].Value = reader.ReadString();
                                break;
                            case "japanese":
                                mes[1].Value = reader.ReadString();
                                break;
                            default:
                                // Inside a switch, continue applies to the enclosing while loop
                                // and moves on to the next node.
                                continue;
                        }
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    // アイテムエンド
                    if (reader.LocalName.Equals("message"))
                    {
                        // カタログに追加
                        for (int i = 0; i < langFile.Length; i++)
                        {
                            // A message is merged into a language only when that language's file
                            // exists for this type and both its key and its text are non-empty.
                            if ( langFile[i] != null && mes[i].Key.Length > 0 && mes[i].Value.Length > 0)
                            {
                                langFile[i].Catalog.Replace(mes[i]);
                            }
                        }
                    }
                    // カタログエンド
                    else if (reader.LocalName.Equals("catalog"))
                    {
                        // The catalog end tag stops this loop, and control returns to the loop in
                        // execute.
                        break;
                    }
                }
            }

            // 保存
            foreach(XoopsLanguageFile file in langFile)
            {
                // Each existing file is saved through AutoSave under the root path. A report line
                // is logged only when AutoSave returns true.
                if (file != null && file.AutoSave(mXoopsRootPath))
                {
                    mLog.AddReport(file.Lang + " / " + type + " ... " + CubStrings.Saved);
                }
            }
        }

        /**
         * 言語ファイルクラスを初期化する
         * @param type 言語ファイルタイプ
         * @return 言語ファイルクラスの配列
         */
        private XoopsLanguageFile[] getLanguageFiles(string type)
        {
            // For a type other than main, admin, block or modinfo, every entry stays null, so the
            // whole catalog is read but nothing is written.
            XoopsLanguageFile[] langFile = new XoopsLanguageFile[mLanguages.Length];
            int c = 0;
            foreach (string name in mLanguages)
            {
                switch (type)
                {
                    case "main":
                        langFile[c] = new XoopsMainLanguageFile(mModuleName, name);
                        break;
                    case "admin":
                        langFile[c] = new XoopsAdminLanguageFile(mModuleName, name);
                        break;
                    case "block":
                        langFile[c] = new XoopsBlockLanguageFile(mModuleName, name);
                        break;
                    case "modinfo":
                        langFile[c] = new XoopsModinfoLanguageFile(mModuleName, name);
                        break;
                }
                // Each created file is loaded from the root path before any messages are merged
                // into it.
                if (langFile[c] != null)
                {
                    langFile[c].AutoLoad(mXoopsRootPath);
                }
                // c advances for every language, so langFile indexes stay aligned with mLanguages
                // and mes.
                c++;
            }

            return langFile;
        }
    }
}
