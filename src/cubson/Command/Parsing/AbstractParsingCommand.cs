/*
 * Base for commands that need a table's schema. RunCommand reads XOOPS_DB_PREFIX from mainfile.php
 * under the root path. It then builds a MySQLParser for the module and for the table named by the
 * last parameter, and runs it with a logger of its own. A null or empty prefix ends the run with
 * an error, and any parse error is reported as a missing ODBC provider. createParser prefers an
 * XML mapping file when one exists, and otherwise falls back to the MySQL parser.
 */
using System;
using System.IO;

using cubson.Generator;

using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Command.Parsing
{
    /**
     * パーサを使用するコンテンツエディタの基本クラス
     * 
     * @version     0.8.0
     */
    public abstract class AbstractParsingCommand : CubsonStandardCommand 
    {
        /**
         * コンストラクタ
         */
        public AbstractParsingCommand() : base() { }

        /**
         * RunCommand
         */
        protected override void RunCommand()
        {
            // mainfile.phpをパースする
            String prefix = XoopsUtils.ParseMainFile(GetCUI().XoopsRootPath + "/mainfile.php", "XOOPS_DB_PREFIX");

            // Both a null and an empty prefix count as a parse failure and end the run before any
            // parser is built.
            if (prefix == null)
            {
                mLogger.AddError("Could not parse mainfile.php");
                return;
            }

            if (prefix.Length == 0)
            {
                mLogger.AddError("Could not parse mainfile.php");
                return;
            }
            
            // テーブルエンティティを解析
            // The last parameter names the table, as in CubsonParsingCommand.
            MySQLParser parser = new MySQLParser(prefix, GetCUI().Dirname, this.Parameters[this.Parameters.Length - 1]);

            // ロガー
            Logger logger = new Logger();
            // A separate Logger collects the parser's errors, so they can be reported as one
            // message in mLogger.
            parser.Parse("xcube", logger);
            if (logger.IsError)
            {
                mLogger.AddError("Could not find up ODBC .NET data provider.");
            }
        }

        /**
         * パーサを作成
         */
        private IDatabaseParser createParser(string prefix, string moduleName, string tableName)
        {   
            // Any exception thrown while checking for the mapping file is swallowed, and control
            // falls through to the schema parser.
            try
            {
                // XMLマッピング定義が存在しているかどうか
                string map = GetCUI().XoopsRootPath + "/modules/" + moduleName + "/.xml/data/" + tableName + ".cbs.xml";
                // For module foo and table bar, the mapping path is
                // <root>/modules/foo/.xml/data/bar.cbs.xml.
                if (System.IO.File.Exists(map))
                {
                    return new XMLMappingParser(map);
                }
            }
            catch
            {
            }

            // データベーススキーマを解析
            // テーブルエンティティを解析 > parser
            return new MySQLParser(prefix, moduleName, tableName);
        }
    }
}
