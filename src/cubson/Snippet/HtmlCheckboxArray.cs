/*
 * Snippet that emits a Smarty loop of xoops_input checkboxes, one per child object in an array.
 * The parameters are the input name, the entity, the array variable and an optional default. Each
 * checkbox is keyed by the entity's first primary key and labelled with its label field.
 */
using System.Collections.Generic;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Snippet
{
    class HtmlCheckboxArray : AbstractSnippet
    {
        public HtmlCheckboxArray()
        {
        }

        protected override int getMinParams()
        {
            // Needs three or four parameters. A fourth parameter adds default= to every checkbox.
            return 3;
        }

        protected override int getMaxParams()
        {
            return 4;
        }

        protected override string[] execute()
        {
            List<string> source = new List<string>();
            DatabaseDataModel model = null;

            string entity = getString(mParams[1]);
            if (entity != null)
            {
                // The second parameter is the entity, and its model supplies the key and label
                // field names.
                model = getDataModel(entity);
            }

            if (model != null)
            {
                if (mParams.Length == 3)
                {
                    source.Add("<{foreach item=child from=" + mParams[2] + "}>");
                    // With parameters (ids, item, $items), the loop runs over $items and each
                    // checkbox is named "ids", keyed by the first primary key.
                    source.Add("\t<{xoops_input type=checkbox name=" + mParams[0] + " key=$child->get('" + model.PrimaryKeys[0] + "')}><{$child->getShow('" + model.GetLabelField().Name + "')}>");
                    source.Add("<{/foreach}>");
                }
                else if (mParams.Length == 4)
                {
                    source.Add("<{foreach item=child from=" + mParams[2] + "}>");
                    source.Add("\t<{xoops_input type=checkbox name=" + mParams[0] + " key=$child->get('" + model.PrimaryKeys[0] + "') default=" + mParams[3] + "}><{$child->getShow('" + model.GetLabelField().Name + "')}>");
                    source.Add("<{/foreach}>");
                }

                return source.ToArray();
            }
            else
            {
                // Returns null when the entity has no model, so the manager leaves the marker line
                // unchanged.
                return null;
            }
        }
    }
}
