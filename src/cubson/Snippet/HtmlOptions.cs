/*
 * Snippet that outputs one xoops_optionsArray template tag for a data model. The first parameter
 * names the model, the second becomes the from value, and an optional third becomes default. The
 * label comes from the model's label field and the value from its first primary key. When the
 * model name or the model cannot be resolved, it returns null.
 */
using System;
using System.Collections.Generic;

namespace cubson.Snippet
{
    /**
     * オプションを生成する組み込みスクリプト
     */
    class HtmlOptions:AbstractSnippet
    {
        /**
         * コンストラクタ
         */
        public HtmlOptions()
        {
        }

        /// <summary>
        /// Accepts two or three parameters: the model name, the source, and an optional default.
        /// </summary>
        protected override int getMinParams()
        {
            return 2;
        }
        
        protected override int getMaxParams()
        {
            return 3;
        }

        /**
         * @return string[]? HTML文字列の配列を返す
         */
        protected override String[] execute()
        {
            // HTML文字列配列を初期化
            List<string> html = new List<string>();

            ZendeNo.ExtoolsD.Object.DatabaseDataModel model = null;

            // A null name from getString leaves model null, so execute returns null.
            string modelName = getString(mParams[0]);
            if (modelName != null)
            {
                model = getDataModel(modelName);                
            }

            if (model != null)
            {
                // With the parameters users and $list, the tag reads <{xoops_optionsArray
                // from=$list label=L value=K}>, where L is the label field's name and K is the
                // first primary key.
                if (mParams.Length == 2)
                {
                    // The second and third parameters are inserted verbatim, without quoting.
                    html.Add("<{xoops_optionsArray from=" + mParams[1]
                    + " label=" + model.GetLabelField().Name
                    + " value=" + model.PrimaryKeys[0] + "}>"
                    );
                }
                else if (mParams.Length == 3)
                {
                    html.Add("<{xoops_optionsArray from=" + mParams[1]
                    + " label=" + model.GetLabelField().Name
                    + " value=" + model.PrimaryKeys[0]
                    + " default=" + mParams[2] + "}>"
                    );
                }

                return html.ToArray();
            }

            return null;
        }
    }
}
