/*
 * Adds one message to a module language catalog from the command line. The constructor declares
 * the switches and the parameter count, and EnableRunCommand rejects conflicting switches.
 * RunCommand maps the chosen switch to a catalog type and loads that catalog from the CUI's root
 * path and directory name. It then adds the type/name entry and saves the catalog, passing the
 * command's logger to both the load and the save.
 */
using System;

using ZendeNo.ExtoolsD.MessageCatalog;
using ZendeNo.ExtoolsD.Legacy;
using ZendeNo.ExtoolsD;
namespace cubson.Command
{
	/// <summary>
	/// 言語ファイルにメッセージを追加するコマンド
	/// </summary>
	class AddLangCommand : CubsonStandardCommand
	{
		public AddLangCommand()
		{
			// Switches select the catalog: a for admin, i for modinfo, b for block; none means the
			// front catalog.
			this.SetSwitchNames("a,i,b");
			// Exactly two parameters are required: the message type, then its name.
			this.SetMinParamNumber(2u);
			this.SetMaxParamNumber(2u);
		}

		/// <summary>
		/// Returns false when any two of a, i and b are given, so RunCommand sees at most one of
		/// them.
		/// </summary>
		protected override Boolean EnableRunCommand()
		{
			if (this.IsSwitch("a"))
			{
				if (this.IsSwitch("i") || this.IsSwitch("b"))
				{
					return (false);
				}
			}
			if (this.IsSwitch("i") && this.IsSwitch("b"))
			{
				return (false);
			}

			return (true);
		}

		protected override void RunCommand()
		{
			String type = this.Parameters[0];
			String name = this.Parameters[1];

			// The cast throws an InvalidCastException if mCui is not a MyCUI.
			MyCUI cui = (MyCUI) this.mCui;
			LegacyMessageCollection.CatalogType catalogType = LegacyMessageCollection.CatalogType.MAIN;

			if(this.IsSwitch("a"))
			{
				catalogType = LegacyMessageCollection.CatalogType.ADMIN;
			}
			else if(this.IsSwitch("b"))
			{
				catalogType = LegacyMessageCollection.CatalogType.BLOCK;
			}
			else if(this.IsSwitch("i"))
			{
				catalogType = LegacyMessageCollection.CatalogType.MODINFO;
			}

			LegacyMessageCollection collection = LegacyMessageCollection.GetCollection(cui.XoopsRootPath, cui.Dirname, catalogType, mLogger);
			collection.AddMessage(type, name);
			collection.Save(mLogger);
		}
        
        protected override string[] GetHelp()
        {
			return (new String[] {
CubStrings.AddLangHeadline,
"",
"cubson addlang [-a] [-i] [-b] [type] [name]",
"	-a	"+CubStrings.AddlangOptionA,
"	-i	"+CubStrings.AddlangOptionI,
"	-b	"+CubStrings.AddlangOptionB,
"",
"	type	"+CubStrings.AddlangArgType,
"	name	"+CubStrings.AddlangArgName,
"",
CubStrings.Sample+":",
" cubson addlang lang user_name",
"",
CubStrings.Hint+":",
" "+CubStrings.AddlangHint,
		});
        }
	}
}
