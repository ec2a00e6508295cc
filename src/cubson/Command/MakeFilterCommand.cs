/*
 * Defines a command that takes one table parameter and, through the parsing base class's
 * GenerateFile hook, builds an action-filter form generator from the parsed table model. The
 * generator writes its files under <root>/modules/<dirname>, and the a switch is passed to it as
 * its third argument. The help text lists the usage, the two switches, the table argument and a
 * note on the data provider.
 */
using System;

using cubson.Generator;

namespace cubson.Command
{
    /**
     *  MakeFilterコマンド
     * --------------------------------------------------------------------
     * このクラスは、cubsonがサポートするコマンドです。
     * 
     * @since       0.8.0
     * @version     0.8.0
     */
    class MakeFilterCommand : CubsonParsingCommand
    {
        public MakeFilterCommand()
        {
            Name = "MakeFilter";
            Version = "0.8.0";
            // The minimum and the maximum are both 1, so exactly one positional parameter, the
            // table, is accepted.
            SetMinParamNumber(1);
            SetMaxParamNumber(1);
        }

        /**
         * ヘルプメッセージを取得
         * @return ヘルプメッセージ
         */
        protected override string[] GetHelp()
        {
            // Each array element becomes one help line, and the entries holding a single space act
            // as blank separator lines.
            string[] result = { CubStrings.MakeFilter_Headline, " "
                              , "cubson makefilter [-s] [-a] [table]"
                              , "\t-s\t" + CubStrings.MakeAction_OptionS
                              , "\t-a\t" + CubStrings.MakeAction_OptionA
                              , "\ttable\t" + CubStrings.MakeAction_ArgTable
                              , " "
                              , "Notes:"
                              , CubStrings.NeedODBC
                              };
            return result;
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
         * GenerateFile
         */
        protected override void GenerateFile(string pattern, string table, ZendeNo.ExtoolsD.Object.DatabaseDataModel model)
        {
            // ファイル生成
            ActionFilterFormGenerator generator = new ActionFilterFormGenerator(model, GetCUI().Dirname, IsSwitch("a"));

            // 生成
            generator.Generate(GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname, mLogger);
        }
    }
}
