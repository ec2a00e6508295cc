/*
 * Emits a Smarty loop that draws one radio button for each item of a collection, using the primary
 * key and the label field of a named data model. The parameters are the input name, the quoted
 * model name, the collection variable and an optional default.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD;

namespace cubson.Snippet {
    internal class HtmlRadios:AbstractSnippet {
        public HtmlRadios()
            : base() {
        }
        protected override int getMinParams() {
            return 3;
        }

        protected override int getMaxParams() {
            return 4;
        }

        protected override string[] execute() {
            List<string> ret = new List<string>();
            
            String modelname = getString(mParams[1]);
            DatabaseDataModel model = null;

            if (modelname != null) {
                model = getDataModel(modelname);
            }

            // Without a quoted model name nothing is loaded and null is returned; getCodes has
            // already limited the count to three or four, so one of the two branches always runs.
            if (model != null) {
                ret.Add("<{foreach item=child from=" + mParams[2] + "}>");
                if (mParams.Length == 3) {
                    ret.Add("\t<{xoops_input type=radio name=" + mParams[0] + " value=$child->get('" + model.PrimaryKeys[0] + "')}><{$child->getShow('" + model.GetLabelField().Name + "')}>");
                } else if (mParams.Length == 4) {
                    ret.Add("\t<{xoops_input type=radio name=" + mParams[0] + " value=$child->get('" + model.PrimaryKeys[0] + "') default=" + mParams[3] + "}><{$child->getShow('" + model.GetLabelField().Name + "')}>");
                }
                ret.Add("<{/foreach}>");
                return ret.ToArray();

            }
            return null;
        }
    }
}
