/*
 * Expands a snippet into PHP code that calls the lazy-load methods on every element of an array.
 * The first parameter names a data model and the second is the PHP array expression. For each
 * property marked Lazy, a load call is emitted inside a foreach over array_keys. The snippet
 * returns null when the model cannot be found or has no lazy properties.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Snippet
{
    class LazyLoadArray : AbstractSnippet
    {
        public LazyLoadArray()
            : base()
        {
        }

        protected override int getMinParams()
        {
            return 2;
        }

        protected override int getMaxParams()
        {
            return 2;
        }

        protected override string[] execute()
        {
            List<string> ret = new List<string>();
            DatabaseDataModel dbDataModel = null;

            // getDataModel is consulted only when getString accepts the first parameter. Otherwise
            // dbDataModel stays null and the method returns null.
            string dataModelName = getString(mParams[0]);
            
            if (dataModelName != null)
            {
                dbDataModel = getDataModel(dataModelName);
            }

            if (dbDataModel != null)
            {
                List<string> loadCalls = new List<string>();
                foreach (Property prop in dbDataModel.Properties)
                {
                    if (prop.Lazy)
                    {
                        // The method name is "load" followed by XoopsUtils.Ucfirst of the entity
                        // name. With array $objects, each call takes the form
                        // $objects[$key]->load...().
                        loadCalls.Add(mParams[1] + "[$key]" + "->load" + XoopsUtils.Ucfirst(prop.EntityName) + "();");
                    }
                }

                // Without this check, a model with no lazy properties would emit an empty loop. It
                // returns null instead.
                if (loadCalls.Count > 0)
                {
                    ret.Add("foreach (array_keys(" + mParams[1] + ") as $key) {");
                    foreach (string name in loadCalls)
                    {
                        ret.Add("\t" + name);
                    }
                    ret.Add("}");

                    return ret.ToArray();
                }
            }

            return null;
        }
    }
}
