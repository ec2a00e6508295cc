/*
 * Implements the rmlang command, which deletes one message from a module's legacy message catalog.
 * At most one of the a, i and b switches picks the admin, modinfo or block catalog; with none, the
 * main catalog is used. The two parameters name the message type and the message name.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Legacy;

namespace cubson.Command
{
    class RmLangCommand : CubsonStandardCommand
    {
        #region Constructor

        public RmLangCommand()
        {
            SetSwitchNames("a,i,b");
            SetMinParamNumber(2);
            SetMaxParamNumber(2);
        }

        #endregion

        #region Overridable Methods

        /// <summary>
        /// Rejects any run that combines two or more of the catalog switches. For example, -a -b
        /// and -i -b both return false, while a single switch or no switch passes.
        /// </summary>
        protected override bool EnableRunCommand()
        {
            // check useless combination.
            if (IsSwitch("a"))
            {
                if (IsSwitch("i") || IsSwitch("b"))
                {
                    return false;
                }
            }
            
            if (IsSwitch("i") && IsSwitch("b"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the chosen catalog, removes the message, then saves with the same logger. Nothing
        /// is written back unless Save runs after RemoveMessage. For example, "rmlang -a lang
        /// user_name" edits the admin catalog.
        /// </summary>
        protected override void RunCommand()
        {
            string type = Parameters[0];
            string name = Parameters[1];

            LegacyMessageCollection.CatalogType catalogType = LegacyMessageCollection.CatalogType.MAIN;

            if (IsSwitch("a"))
            {
                catalogType = LegacyMessageCollection.CatalogType.ADMIN;
            }
            else if (IsSwitch("b"))
            {
                catalogType = LegacyMessageCollection.CatalogType.BLOCK;
            }
            else if (IsSwitch("i"))
            {
                catalogType = LegacyMessageCollection.CatalogType.MODINFO;
            }

            // load 
            LegacyMessageCollection collection
                = LegacyMessageCollection.GetCollection(GetCUI().XoopsRootPath, GetCUI().Dirname, catalogType, mLogger);

            //
            // change message catalog
            //
            collection.RemoveMessage(type, name);


            //
            // save
            //
            collection.Save(mLogger);
        }
        /// <summary>
        /// The option and argument texts reuse the addlang strings, since both commands take the
        /// same switches and parameters.
        /// </summary>
        protected override string[] GetHelp()
        {
            return new string[] 
            {
                CubStrings.RmLangDescription,
                "",
                "cubson rmlang [-a] [-i] [-b] [type] [name]",
                "\t-a\t" + CubStrings.AddlangOptionA,
                "\t-i\t" + CubStrings.AddlangOptionI,
                "\t-b\t" + CubStrings.AddlangOptionB,
                "",
                "\ttype\t" + CubStrings.AddlangArgType,
                "\tname\t" + CubStrings.AddlangArgName,
                "",
                CubStrings.Sample + ":",
                " cubson rmlang lang user_name",
            };
        }
        #endregion
    }
}
