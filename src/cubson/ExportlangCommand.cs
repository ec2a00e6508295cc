/*
 * Exports a module's language catalogs to modules/<module>/language/language.xml. execute loads
 * the main, admin, modinfo and block files for English and Japanese, then writes one catalog
 * element per type. writeCatalog takes its keys from the Japanese file and writes one trans
 * element per language for each key. When a language lacks a key, a default text built from the
 * key takes its place.
 */
using System;
using System.Text;
using System.Xml;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Language;

namespace cubson
{
	class ExportlangCommand : AbstractLangCommand
	{
        /// <summary>
        /// The order matters: writeCatalog reads its keys from index 1, which is japanese.
        /// </summary>
        string[] mLanguages = new string[] { "english", "japanese" };

		public ExportlangCommand()
		{

		}

		protected override int getMinArgCount()
		{
			return 0;
		}
		
		protected override int getMaxArgCount()
		{
			return 0;
		}

		#region Help

		public override void Help()
		{
			Console.WriteLine(CubStrings.ExportlangHeadline);
			Console.WriteLine("");
			Console.WriteLine("cubson exportlang");
			Console.WriteLine("");
			Console.WriteLine(CubStrings.Hint + ":");
			Console.WriteLine(" " + CubStrings.ExportlangHint);
		}
		#endregion
		
		#region Main

		public override bool main(string[] args)
		{
			// The module name comes from the MODULE_NAME environment variable, and is checked only
			// after the arguments, so bad arguments show the help first.
			mModuleName = Environment.GetEnvironmentVariable("MODULE_NAME");
	
			if(!this.parseArguments(args))
			{
				Help();
				return false;
			}

			if (mModuleName == null) {
				mLog.Add(new CommandErrorMessage(CubStrings.NeedModuleNameVariable));
				return false;
			}

			return this.execute();
		}

		private bool execute()
		{
			XoopsMainLanguageFile[] main = new XoopsMainLanguageFile[mLanguages.Length];
			XoopsAdminLanguageFile[] admin = new XoopsAdminLanguageFile[mLanguages.Length];
			XoopsModinfoLanguageFile[] modinfo = new XoopsModinfoLanguageFile[mLanguages.Length];
			XoopsBlockLanguageFile[] block = new XoopsBlockLanguageFile[mLanguages.Length];

			int i = 0;
			// The counter i keeps the four arrays parallel, each holding one file per language in
			// mLanguages order.
			foreach (string language in mLanguages)
			{
				main[i] = new XoopsMainLanguageFile(mModuleName, language);
				main[i].AutoLoad(mXoopsRootPath);

				admin[i] = new XoopsAdminLanguageFile(mModuleName, language);
				admin[i].AutoLoad(mXoopsRootPath);

				modinfo[i] = new XoopsModinfoLanguageFile(mModuleName, language);
				modinfo[i].AutoLoad(mXoopsRootPath);

				block[i] = new XoopsBlockLanguageFile(mModuleName, language);
				block[i].AutoLoad(mXoopsRootPath);
				
				i++;
			}

			string path = mXoopsRootPath + "/modules/" + mModuleName + "/language/language.xml";

			XmlTextWriter writer;
			
			try
			{
				// Any exception while opening the output file is logged as one generic error, and
				// nothing is written.
				writer = new XmlTextWriter(path, System.Text.Encoding.UTF8);
			}
			catch
			{
				mLog.AddError(CubStrings.CouldNotOpenWriteFile);
				return false;
			}

			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("xoops2-catalogs");

			// Catalogs are written in the order modinfo, main, block, admin.
			this.writeCatalog("modinfo", modinfo, writer);
			this.writeCatalog("main", main, writer);
			this.writeCatalog("block", block, writer);
			this.writeCatalog("admin", admin, writer);

			writer.WriteEndElement();
			writer.WriteEndDocument();

			writer.Close();

			// The report shows the path with the XOOPS root replaced by a placeholder.
			mLog.AddReport(path.Replace(mXoopsRootPath, "[XOOPS_ROOT_PATH]") + " ... " + CubStrings.Generated);

			return true;
		}

		private void writeCatalog(string type, XoopsLanguageFile[] langFiles, XmlTextWriter writer)
		{
            writer.WriteStartElement("catalog");
			writer.WriteAttributeString("type", type);

			// Only keys of the Japanese file are exported, in that file's order; a key found only
			// in the English file gets no message element.
			foreach (Message message in langFiles[1].Catalog.Messages)
			{
				writer.WriteStartElement("message");
				writer.WriteElementString("key", message.Key);

				writer.WriteStartElement("translations");
				foreach (XoopsLanguageFile langFile in langFiles) // 言語毎に処理
				{
					Message referenceMessage = langFile.Catalog.Item(message.Key);

					writer.WriteStartElement("trans");
					writer.WriteAttributeString("lang", langFile.Lang);
					if(referenceMessage != null) {
						writer.WriteString(referenceMessage.Value);
					} else {
						// デフォルトの文言に変換
						string replacedString = message.Key.Replace(langFile.Prefix + "_", "");
						// The default text comes from the key with the file's prefix and
						// underscore removed, underscores turned to spaces, and the result
						// lowercased before Ucfirst; a key P_FOO_BAR, for the prefix P, becomes
						// "foo bar" before Ucfirst.
						replacedString = XoopsUtils.Ucfirst(replacedString.Replace("_", " ").ToLower());

						writer.WriteString(replacedString);
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();

				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		#endregion
	}
}
