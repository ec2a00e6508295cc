/*
 * Snippet that emits one load call for each lazy property of an entity on a given PHP variable.
 * For example, a lazy property runs through XoopsUtils.Ucfirst and becomes "$obj->load<Name>();".
 * It returns null if the model is missing or has no lazy properties.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD;

namespace cubson.Snippet
{
    class LazyLoad : AbstractSnippet
    {
        public LazyLoad()
        {
        }

        protected override int getMinParams()
        {
            // Needs exactly two parameters: the entity name and the PHP expression to call the
            // loaders on.
            return 2;
        }

        protected override int getMaxParams()
        {
            return 2;
        }

        protected override string[] execute()
        {
            List<string> source = new List<string>();
            DatabaseDataModel model = null;

            string entity = getString(mParams[0]);
            if (entity != null)
            {
                model = getDataModel(entity);
            }

            if (model != null)
            {
                foreach (Property prop in model.Properties)
                {
                    if (prop.Lazy)
                    {
                        source.Add(mParams[1] + "->load" + XoopsUtils.Ucfirst(prop.EntityName) + "();");
                    }
                }
            }

            // Returns null instead of an empty array. The manager treats both alike and keeps the
            // marker line.
            if (source.Count > 0)
                return source.ToArray();
            else
                return null;
        }
    }
}
