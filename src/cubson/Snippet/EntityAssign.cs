/*
 * Snippet that generates PHP which fetches all objects of an entity through its module handler and
 * assigns the array to the render target. If the entity's data model is found and has lazy
 * properties, it also emits a loop that calls each lazy property's load method on every object. An
 * optional second parameter of "false" turns that loop off.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD;

namespace cubson.Snippet
{
    class EntityAssign : AbstractSnippet
    {
        public EntityAssign()
        {
        }

        /// <summary>
        /// Accepts one or two parameters: the entity and an optional flag that turns the lazy-load
        /// loop off.
        /// </summary>
        protected override int getMinParams()
        {
            return 1;
        }

        protected override int getMaxParams()
        {
            return 2;
        }

        /// <summary>
        /// Ignores param and reads mParams. It returns true only when the model has a lazy property
        /// and the second parameter is absent or not "false". For example (item, false) gives
        /// false.
        /// </summary>
        private bool isAssignExist(DatabaseDataModel model, string param)
        {
            bool isExist= false;

            if (model.Properties.Length > 0)
            {
                if (mParams.Length  == 1 || (mParams.Length == 2 && mParams[1] != "false"))
                {
                    foreach (Property prop in model.Properties)
                    {
                        if (prop.Lazy)
                        {
                            isExist = true;
                            break;
                        }
                    }
                }
            }

            return isExist;
        }

        protected override string[] execute()
        {
            List<string> source = new List<string>();
            DatabaseDataModel model = null;

            string entity = getString(mParams[0]);
            if (entity != null)
            {
                // The model is looked up only for a real entity name. Otherwise the placeholder
                // ENTITY is written and no lazy loop is added.
                model = getDataModel(entity);
            }
            else
            {
                entity = "ENTITY";
            }

            // For entity "item" this emits "$itemHandler =& xoops_getmodulehandler('item');" and
            // then "$itemArr =& $itemHandler->getObjects();".
            source.Add("$" + entity + "Handler =& xoops_getmodulehandler('" + entity + "');");
            source.Add("$" + entity + "Arr =& $" + entity + "Handler->getObjects();");

            if (model != null)
            {
                bool assign = isAssignExist(model, null);
                if (assign)
                {
                    // array_keys is iterated so that each element is reached through
                    // $itemArr[$key], not through a copy.
                    source.Add("foreach (array_keys($" + entity + "Arr) as $key) {");
                    foreach (Property prop in model.Properties)
                    {
                        if (prop.Lazy)
                        {
                            source.Add("\t$" + entity + "Arr[$key]->load" + XoopsUtils.Ucfirst(prop.EntityName) + "();");
                        }
                    }
                    source.Add("}");
                }
            }

            source.Add("$render->setAttribute('" + entity + "Arr', $" + entity + "Arr);");
            return source.ToArray();
        }
    }
}
