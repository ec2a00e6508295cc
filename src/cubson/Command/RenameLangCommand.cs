/*
 * Renames one message in a module's legacy language catalog. Four parameters give the old type,
 * old name, new type and new name. At most one switch picks the catalog: -a admin, -b block, -i
 * modinfo, or main when none is given. The catalog is loaded from the CUI's XOOPS root and
 * dirname, renamed, and saved through the same logger.
 */
namespace cubson.Command
{
    class RenameLangCommand : CubsonStandardCommand
    {
        public RenameLangCommand()
        {
            // Accepts the switches a, i and b, and exactly four parameters.
            this.SetSwitchNames("a,i,b");
            this.SetMinParamNumber(4);
            this.SetMaxParamNumber(4);
        }

        protected override bool EnableRunCommand()
        {
            // Each test returns false when two of the three switches are combined, so the command
            // runs with at most one of them.
            if (this.IsSwitch("a"))
            {
                if (this.IsSwitch("i") || this.IsSwitch("b"))
                {
                    return false;
                }
            }
            if (this.IsSwitch("i") && this.IsSwitch("b"))
            {
                return false;
            }
            return true;
        }

        protected override void RunCommand()
        {
            string oldType = this.Parameters[0];
            string oldName = this.Parameters[1];
            string newType = this.Parameters[2];
            string newName = this.Parameters[3];

            // MAIN stays in place when no switch is set.
            ZendeNo.ExtoolsD.Legacy.LegacyMessageCollection.CatalogType catalogType = ZendeNo.ExtoolsD.Legacy.LegacyMessageCollection.CatalogType.MAIN;

            if (this.IsSwitch("a"))
            {
                catalogType = ZendeNo.ExtoolsD.Legacy.LegacyMessageCollection.CatalogType.ADMIN;
            }
            else if (this.IsSwitch("b"))
            {
                catalogType = ZendeNo.ExtoolsD.Legacy.LegacyMessageCollection.CatalogType.BLOCK;
            }
            else if (this.IsSwitch("i"))
            {
                catalogType = ZendeNo.ExtoolsD.Legacy.LegacyMessageCollection.CatalogType.MODINFO;
            }

            ZendeNo.ExtoolsD.Legacy.LegacyMessageCollection collection = ZendeNo.ExtoolsD.Legacy.LegacyMessageCollection.GetCollection(this.GetCUI().XoopsRootPath, this.GetCUI().Dirname, catalogType, mLogger);
            // The old and new type and name are passed straight through to RenameMessage.
            collection.RenameMessage(oldType, oldName, newType, newName);
            collection.Save(mLogger);
        }

        #region Help

        /// <summary>
        /// Usage text; the sample renames the lang entry user_name to the message entry
        /// user_family_name in the main catalog.
        /// </summary>
        protected override string[] GetHelp()
        {
            string[] help = new string[]{
 /* 01 */		CubStrings.RenameLangDescription,
 /* 02 */		"",
 /* 03 */		"cubson rename-lang [-a] [-i] [-b] [old-type] [old-name] [new-type] [new-name]",
 /* 04 */		"	-a	" +	CubStrings.AddlangOptionA,
 /* 05 */		"	-i	" +	CubStrings.AddlangOptionI,
 /* 06 */		"	-b	" +	CubStrings.AddlangOptionB,
 /* 07 */		"",
 /* 08 */		"	type	" +	CubStrings.AddlangArgType,
 /* 09 */		"	name	" +	CubStrings.AddlangArgName,
 /* 10 */		"",
 /* 11 */		CubStrings.Sample + ":",
 /* 12 */		" cubson rename-lang lang user_name message user_family_name"
             };
            return help;
        }

        #endregion
    }
}
