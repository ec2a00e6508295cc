/*
 * Keeps a list of table names stored as entity elements in a module's abstract_object.cbs.xml, and
 * reads and writes that file. Set ModuleName and XoopsRootPath before calling the parameterless
 * Load or Save, because both build the path <root>/modules/<module>/.xml/abstract_object.cbs.xml
 * from these two values. Load appends the table attribute of each top-level entity element to the
 * in-memory list. Add and Remove edit the list without creating duplicates, and Save rewrites the
 * whole file from the list.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace cubson.Config
{
    /**
     * abstract_object.cbs.xml を設定する
     * 
     * @package cubson
     * @version 1.0.0
     */
    public class AbstractConfigManager
    {
        /** デフォルトのファイル名 */
        private const string DefaultFileName = "abstract_object.cbs.xml";

        /** Xoopsルートパス */
        private string mXoopsRootPath;

        /** モジュール名 */
        private string mModuleName;

        /** テーブル名のリスト */
        private List<string> mTableNames;

        /**
         * コンストラクタ
         */
        public AbstractConfigManager()
        {
            // The list starts empty, so a Save without a prior Load writes only the tables added
            // since construction.
            mTableNames = new List<string>();
        }

        /**
         * モジュール名を設定する
         * 
         * @param value 文字列 モジュール名
         */
        public string ModuleName
        {
            set { mModuleName = value; }
        }

        /**
         * XOOPS ROOT パスを設定する
         * 
         * @param value 文字列 XOOPS ROOT パス
         */
        public string XoopsRootPath
        {
            set { mXoopsRootPath = value; }
        }

        /**
         * Load()
         * 
         * @return
         */
        public bool Load()
        {
            // Unset setters leave null fields, which concatenate as empty strings and give a path
            // such as /modules//.xml/abstract_object.cbs.xml.
            return Load(mXoopsRootPath + "/modules/"
                         + mModuleName
                         + "/.xml/" + DefaultFileName);
        }

        /**
         * XMLファイルから読み込み
         * 
         * @param string $filepath ファイルパス
         * @return bool falseの場合は、ファイルを読み込めなかった。
         */
        public bool Load(string filepath)
        {
            // ファイルをロード
            XmlDocument src = new XmlDocument();
            // A null resolver stops the document from fetching external resources, such as a DTD,
            // while it loads.
            src.XmlResolver = null;
            try {
                src.Load(filepath);
            }
            catch {
                // Any load failure, such as a missing file or malformed XML, returns false and
                // leaves the list untouched.
                return false;
            }

            XmlNode node = src.DocumentElement;

            // 解析
            foreach (XmlNode child in node.ChildNodes)
            {
                // Only direct children of the root element that are named entity and carry a table
                // attribute are counted. Load adds to the existing list without clearing it and
                // without checking for duplicates.
                if (child.Name == "entity" && child.Attributes["table"] != null)
                {
                    mTableNames.Add(child.Attributes["table"].Value);
                }
            }
            return true; // 成功
        }

        /**
         * テーブルが存在するのかどうか調べる
         * 
         * @param string $tableName テーブル名
         * @return bool
         */
        public bool IsTable(string tableName)
        {
            return mTableNames.Contains(tableName);
        }

        /**
         * エンティティでアブストラクト化するテーブルを追加する
         * 
         * @param mixed $tableName テーブル名
         */
        public void Add(string tableName)
        {
            // Adding a name that is already present does nothing, which keeps each table listed
            // once.
            if (!mTableNames.Contains(tableName))
            {
                mTableNames.Add(tableName);
            }
        }

        /**
         * エンティティでアブストラクト化するテーブルを削除する
         * 
         * @param mixed $tableName テーブル名
         */
        public void Remove(string tableName)
        {
            // Removing a name that is absent does nothing.
            if (mTableNames.Contains(tableName))
            {
                mTableNames.Remove(tableName);
            }
        }

        /**
         * Save()
         */
        public void Save()
        {
            Save(mXoopsRootPath + "/modules/"
                         + mModuleName
                         + "/.xml/" + DefaultFileName);
        }

        /**
         * Save(path)
         */
        public void Save(string path)
        {   
            // XMLドキュメントを作成する
            XmlDocument doc = new XmlDocument();
            // The file is rebuilt from scratch, so only the names currently in mTableNames end up
            // in it.
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            doc.PrependChild(xmldecl);

            // Root要素を作る
            XmlNode root = doc.CreateElement("abstract-setting");
            doc.AppendChild(root);

            XmlNode node;
            XmlAttribute attribute;
            // Writes one element per name in list order, for example <entity table="users"/>
            // inside abstract-setting.
            foreach (string tableName in mTableNames)
            {
                node = doc.CreateElement("entity");
                attribute = doc.CreateAttribute("table");
                attribute.Value = tableName;
                node.Attributes.Append(attribute);

                root.AppendChild(node);
            }

            // Save overwrites any existing file at the path, and it does not catch errors from an
            // unwritable path here.
            doc.Save(path);
        }
    }
}
