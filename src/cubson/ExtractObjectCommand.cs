/*
 * Command that marks one table for abstraction. It reads the module name and checks for exactly
 * one argument. It then loads the module's abstract_object.cbs.xml, adds the table named by that
 * argument, and saves the file back, using the root path and module name held by the base command.
 */
using System;

using cubson.Config;

namespace cubson
{
    /**
     * ExtractObjectコマンド
     * このクラスは、cubsonがサポートするコマンドです。
	 *
	 * @package cubson
     * @version 0.7.0
     */
    class ExtractObjectCommand : CubsonCommand
    {
        /**
         * コンストラクタ
         */
        public ExtractObjectCommand() : base() { }
        
        /**
         * getMinArgCount()
         * @return int
         */
        override protected int getMinArgCount()
        {
            // The minimum and the maximum are both 1, so exactly one argument, the table name, is
            // required.
            return 1;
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
                // The module name is checked only after the arguments, so a bad argument count
                // shows the help even when no module name is set.
                mLog.Add(new CommandErrorMessage(CubStrings.Error_YouHaveToSetMODULE_NAME));
                return false;
            }

            Console.WriteLine(String.Format(CubStrings.ExtractObject_Message_AbstractTheObject, args[0]));

            // 設定ファイルマネージャを取得
            AbstractConfigManager config = new AbstractConfigManager();
            config.ModuleName = mModuleName;
            config.XoopsRootPath = mXoopsRootPath;

            // 設定ファイルをロードする。
            config.Load();

            // オブジェクトを追加
            config.Add(args[0]);

            // 設定ファイルに保存
            config.Save();

            // Load's result is not checked. If the file did not exist, the list starts empty and
            // Save writes a file that holds only this table.
            return true;
        }
    }
}
