/*
 * Implements the makeform command, which needs exactly two parameters. After the parsing base
 * class has built the table's data model, GenerateFile picks a form generator by pattern and
 * writes its files under the module folder. Only the patterns edit and delete produce a generator,
 * and they match regardless of case. Any other pattern logs an error and writes nothing. The a
 * switch selects admin-side output, and the help adds a hint to the standard help.
 */
using System;
using System.Collections.Generic;

using cubson.Generator.XMLForm;

using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.Language;

namespace cubson.Command
{
    /**
     * MakeFormコマンド
     * ---------------------------------------------
     * このクラスは、cubsonがサポートするコマンドです。
     * 開発中のプログラムなので、使用には注意してください。
     * 
     * @version     0.8.0
     */
    public class MakeFormXMLCommand : CubsonParsingCommand
    {
        /**
         * コンストラクタ
         */
        public MakeFormXMLCommand()
        {
            Name = "MakeForm";
            Version = "0.8.0";

            mNameOnHelp = "makeform";
            mHeadlineOnHelp = CubStrings.MakeFormXML_Headline;

            // Declares s and a as accepted switches, and GenerateFile reads a through IsSwitch.
            SetSwitchNames("s,a");

            // Exactly two parameters are required: the pattern and the table, which reach
            // GenerateFile.
            SetMinParamNumber(2);
            SetMaxParamNumber(2);
        }

        /**
         * ヘルプメッセージを取得
         * @return ヘルプメッセージ
         */
        protected override string[] GetHelp()
        {
            // スタンダードヘルプ
            List<string> result = new List<string>();

            // 標準のヘルプ
            foreach (string l in base.GetHelp())
            {
                // The base lines are copied first, so the hint lines come after the standard usage
                // text.
                result.Add(l);
            }
            result.Add("");
            result.Add(CubStrings.Hint + ":");
            result.Add(CubStrings.MakeFom_Hint);

            return result.ToArray();
        }

        /**
         * GenerateFile
         */
        protected override void GenerateFile(string pattern, string table, DatabaseDataModel model)
        {
            // ファイル生成
            IProjectGenerator generator = createGenerator(pattern, model, IsSwitch("a"));
            // A null generator means the pattern matched no case in createGenerator, so nothing is
            // generated.
            if (generator == null)
            {
                mLogger.AddError("The pattern you specified is a wrong. See the help.");
                return;
            }

            // 生成
            generator.Generate(GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname, mLogger);
        }
        
        /**
         * ジェネレータを作成
         * @param pattern パターン
         * @param model データ構造
         * @param isAdmin 管理画面用かどうか
         */
        private IProjectGenerator createGenerator(string pattern, DatabaseDataModel model, bool isAdmin)
        {
            // ToLower makes the match case-insensitive, so EDIT and Edit both select the edit
            // generator.
            switch (pattern.ToLower())
            {
                case "edit":
                    return new EditFormGenerator(model, GetCUI().Dirname, isAdmin);
                case "delete":
                    return new DeleteFormGenerator(model, GetCUI().Dirname, isAdmin);
            }

            // Every other pattern yields null, which GenerateFile reports as an error.
            return null;
        }
    }
}
