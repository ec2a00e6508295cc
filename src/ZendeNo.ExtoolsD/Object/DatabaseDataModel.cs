/*
 * Extends DataModel with relation properties, kept in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.Object
{
    public class DatabaseDataModel : DataModel
    {
        private List<Property> mProperties;

        /// <summary>
        /// Each read copies the list, so GetPropertyByKey makes one copy per call.
        /// </summary>
        public Property[] Properties{get{return mProperties.ToArray();}}

        public DatabaseDataModel()
        {
            mProperties = new List<Property>();
        }

        public void AddProperty(Property pr)
        {
            mProperties.Add(pr);
        }

        /// <summary>
        /// Returns the first property whose Key matches exactly, or null.
        /// </summary>
        public Property GetPropertyByKey(string key)
        {
            foreach (Property pr in this.Properties)
            {
                if (pr.Key == key)
                {
                    return pr;
                }
            }

            return null;
        }
    }
}
