/*
 * Defines a command that takes one parameter, the module directory name, and stores it as Dirname
 * on the shared MyCUI object, where later commands build module paths from it. Its precondition
 * logs an error when no root path is set, but it still returns true.
 */
using System;

namespace cubson.Command
{
    /**
     * ModuleNameコマンドの実装
     * --------------------------------------------------------------------
     * このクラスは、cubsonがサポートするコマンドです。
     * 
     * @since       0.8.0
     * @version     0.8.0
     */
    class ModuleNameCommand : ZendeNo.ExtoolsD.CUIFramework.CUICommand
    {
        /**
         * コンストラクタ
         */
        public ModuleNameCommand()
        {
            Name = "ModuleName";
            Version = "1.0.0";
            // Exactly one parameter is accepted, and RunCommand reads it as Parameters[0].
            SetMinParamNumber(1);
            SetMaxParamNumber(1);
        }

        /**
         * ヘルプメッセージを取得
         * @return ヘルプメッセージ
         */
        protected override string[] GetHelp()
        {
            String[] result = { Name + " " + Version
                              , " "
                              , "modulename [dirname]"
                              , "\tdirname\tYour dirname" 
                              };
            return result;
        }

        /**
         * サブコマンドより優先して実行されるイベント
         */
        public override bool IsPrecondition()
        {
            // A missing root path is only logged here, and the method still returns true below.
            if (!((MyCUI)(mCui)).HasXoopsRootPath())
            {
                mLogger.AddError(CubStrings.Error_YouHaveToSetXOOPS_ROOT_PATH);
            }
            return true;
        }

        /**
         * IsPreconditionでtrueを返すかどうか
         * @return イベントを実行するならtrue
         */
        protected override bool EnableRunCommand()
        {
            return true;
        }

        /**
         * RunCommand
         */
        protected override void RunCommand()
        {
            ((MyCUI)(mCui)).Dirname = Parameters[0];
        }
    }
}
