/*
 * Builds a CSV catalog that compares a module's admin language messages with its main language
 * messages. It needs a module name from configuration and creates <module>.csv in the working
 * directory, overwriting any existing file. For english and japanese it loads both language files
 * from the XOOPS root. It then writes one row for each admin message key that has a value in both
 * files. A row holds the key, the language, the admin text, the main text and a marker, and the
 * main text column is left empty when the two texts match.
 */
using System;
using System.IO;

using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Language;

namespace cubson
{
	class CheckCatalogCommand : CubsonCommand
	{
		protected override int getMinArgCount()
		{
			return 0;
		}
		
		protected override int getMaxArgCount()
		{
			return 0;
		}
		
		public override bool main(string[] args)
		{
			mModuleName = getModuleNameConfig();
			
			if (mModuleName == null) {
				mLog.Add(new CommandErrorMessage(CubStrings.NeedModuleNameVariable));
				return false;						
			}
			
			FileStream fs;
			
			try {
				fs = new FileStream(mModuleName + ".csv", FileMode.Create);
			}
			catch (Exception e) {
				mLog.Add(new CommandErrorMessage(e.Message));
				return false;
			}
			 
			StreamWriter sw = new StreamWriter(fs);
			
			// Only these two languages are compared; no other language folder is read.
			string[] langs = new string[] {"english", "japanese"};
			
			foreach (string lang in langs) {
				XoopsMainLanguageFile mainLang = new XoopsMainLanguageFile(mModuleName, lang);
				mainLang.AutoLoad(mXoopsRootPath);
				
				XoopsAdminLanguageFile adminLang = new XoopsAdminLanguageFile(mModuleName, lang);
				adminLang.AutoLoad(mXoopsRootPath);
				
				foreach (string key in adminLang.getMessageNameList()) {
					string adminContent = adminLang.getMessageValue(key);
					
					// A key whose text is missing from either file produces no row at all.
					if (adminContent == null) {
						continue;	
					}
					
					string mainContent = mainLang.getMessageValue(key);
					
					if (mainContent == null) {
						continue;	
					}
					
					if (adminContent == mainContent) {
						// Double quotes inside texts are escaped by putting a backslash before
						// them rather than by doubling them.
						sw.WriteLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"\",\"{3}\"", 
						                           key, 
						                           lang,
						                           adminContent.Replace("\"", "\\\""),
						                           CubStrings.Repetition)
						             );
					}
					else {
						sw.WriteLine(string.Format("\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\"", 
						                           key, 
						                           lang,
						                           adminContent.Replace("\"", "\\\""),
						                           mainContent.Replace("\"", "\\\""),
						                           CubStrings.Difference)
						                           
						            );			
					}
				}
			}
			
			sw.Close();
			fs.Close();
			
			return true;
		}
	}
}
