/*
 * Snippet that emits PHP lines to fetch every object of an entity through its module handler and
 * assign the result to the renderer as <name>Arr. It takes one or two parameters. The first names
 * the entity, and when it resolves to a data model with lazy properties, a loop calling
 * load<EntityName>() on each object is inserted. Setting the second parameter to "false"
 * suppresses that loop.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Snippet
{
    class EntityAssignKey : AbstractSnippet
    {
        public EntityAssignKey()
        {
        }

        protected override int getMinParams()
        {
            return 1;
        }

        protected override int getMaxParams()
        {
            return 2;
        }

        protected override string[] execute()
        {
            List<String> lines = new List<String>();

            DatabaseDataModel model = null;

            // If getString yields null, no model is loaded and the name ENTITY is used instead,
            // giving $ENTITYHandler and $ENTITYArr.
            string dataName = this.getString(this.mParams[0]);
            if (dataName != null) {
                model = getDataModel(dataName);
            }
            else {
                dataName = "ENTITY";
            }

            lines.Add("$" + dataName + "Handler =& xoops_getmodulehandler('" + dataName + "');");
            lines.Add("$" + dataName + "Arr =& $" + dataName + "Handler->getObjects(null, 0, 0, true);");

            if (model != null) {
                bool hasLazyProperty = false;
                if (model.Properties.Length > 0) {
                    // Only the exact string "false" turns lazy loading off; any other second
                    // value, or no second value, leaves it on.
                    if (this.mParams.Length == 1 || (this.mParams.Length == 2 && this.mParams[1] != "false")) {
                        foreach (Property prop in model.Properties) {
                            if (prop.Lazy == true) {
                                hasLazyProperty = true;
                                break;
                            }
                        }
                    }
                }
                // One foreach loop is emitted, with one load call inside it for each lazy
                // property. Two lazy properties give two calls per key.
                if (hasLazyProperty == true) {
                    lines.Add("foreach (array_keys($" + dataName + "Arr) as $key) {");
                    foreach (Property prop in model.Properties) {
                        if (prop.Lazy == true) {
                            lines.Add("\t$" + dataName + "Arr[$key]->load" + XoopsUtils.Ucfirst(prop.EntityName) + "();");
                        }
                    }
                    lines.Add("}");
                }
            }
            // This assignment is emitted in every case, whether or not a model was found.
            lines.Add("$render->setAttribute('" + dataName + "Arr', $" + dataName + "Arr);");

            return lines.ToArray();
        }
    }
}
