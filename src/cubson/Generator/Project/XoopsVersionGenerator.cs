/*
 * Creates the starter files of a new module. XoopsVersionGenerator writes xoops_version.php at the
 * module root with the basic manifest, empty marker chunks for tables and templates, and the admin
 * and public settings. It then runs the addlang command twice to add the name and description
 * language entries. BasicHelpGenerator writes a fixed placeholder help.html for English.
 */
using System;
using System.IO;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Generator;

namespace cubson.Generator.Project
{
	public class XoopsVersionGenerator : IProjectGenerator
	{
		private string mDirname;
		
		public XoopsVersionGenerator(string dirname)
		{
			mDirname = dirname;
		}
		
		public string GetDirectory()
		{
			return "";
		}
		
		public void Generate(string basePath, Logger logger)
		{
			FileTemplate file = new FileTemplate(mDirname, "xoops_version.php");
			file.IsGuard = true;
			
			file.AppendCode("//");
			file.AppendCode("// Define a basic manifesto.");
			file.AppendCode("//");
			// For dirname foo, these lines reference the constants _MI_FOO_LANG_FOO and
			// _MI_FOO_DESC_FOO.
			file.AppendCode("$modversion['name'] = _MI_" + mDirname.ToUpper() + "_LANG_" + mDirname.ToUpper() + ";");
			file.AppendCode("$modversion['version'] = 0.01;");
			file.AppendCode("$modversion['description'] = _MI_" + mDirname.ToUpper() + "_DESC_" + mDirname.ToUpper() + ";");
			file.AppendCode("$modversion['author'] = \"\";");
			file.AppendCode("$modversion['credits'] = \"\";");
			file.AppendCode("$modversion['help'] = \"help.html\";");
			file.AppendCode("$modversion['license'] = \"GPL\";");
			file.AppendCode("$modversion['official'] = 0;");
			file.AppendCode("$modversion['image'] = \"images/" + mDirname + ".png\";");
			file.AppendCode("$modversion['dirname'] = \"" + mDirname + "\";");
			file.AppendBreak();
			
			file.AppendCode("$modversion['cube_style'] = true;");
			file.AppendCode("$modversion['disable_legacy_2nd_installer'] = false;");
			file.AppendBreak();
			
			file.AppendCode("// TODO After you made your SQL, remove the following comment-out.");
			file.AppendCode("// $modversion['sqlfile']['mysql'] = \"sql/mysql.sql\";");
			// The paired ##[cubson:...] markers are emitted empty. As the emitted text for the
			// templates chunk says, these chunks must be left unchanged so that cubson can keep
			// working with them.
			file.AppendCode("##[cubson:tables]");
			file.AppendCode("##[/cubson:tables]");
			file.AppendBreak();
			
			file.AppendCode("//");
			file.AppendCode("// Templates. You must never change [cubson] chunk to get the help of cubson.");
			file.AppendCode("//");
			file.AppendCode("//$modversion['templates'][]['file'] = '" + mDirname.ToLower()+ "_xxxxx.html';");
			file.AppendCode("//$modversion['templates'][]['description'] = '" + mDirname.ToLower()+ "_xxxxx.html';");
			file.AppendCode("##[cubson:templates]");
			file.AppendCode("##[/cubson:templates]");
			file.AppendBreak();		
					
			file.AppendCode("//");
			file.AppendCode("// Admin panel setting");
			file.AppendCode("//");
			file.AppendCode("$modversion['hasAdmin'] = 1;");
			file.AppendCode("$modversion['adminindex'] = \"admin/index.php\";");
			file.AppendCode("$modversion['adminmenu'] = \"admin/menu.php\";");
			file.AppendBreak();				
				
			file.AppendCode("//");
			file.AppendCode("// Public side control setting");
			file.AppendCode("//");
			file.AppendCode("$modversion['hasMain'] = 1;");
			file.AppendCode("// $modversion['sub'][]['name'] = \"\";");
			file.AppendCode("// $modversion['sub'][]['url'] = \"\";");
			file.Render();
			
			// GetDirectory is empty, so the file is saved directly under basePath, which is the
			// module root.
			file.SaveTo(basePath + "/" + GetDirectory(), logger);
			
			// These commands run only after the manifest has been saved, so if they fail,
			// xoops_version.php is already on disk.
			Cubson.Run("addlang -i lang " + mDirname);
			Cubson.Run("addlang -i desc " + mDirname);
		}
	}
	
	/// <summary>
	/// Writes a three-line placeholder help page, and FileMode.Create overwrites any existing
	/// help.html.
	/// </summary>
	public class BasicHelpGenerator : IProjectGenerator
	{
		public BasicHelpGenerator()
		{
		}
		
		public string GetDirectory()
		{
			return "/language/english/help";	
		}
		
		public void Generate(string basePath, Logger logger)
		{
			FileStream file;
			
			try {
				// The help directory is not created here, so it must already exist under basePath.
				file = new FileStream(basePath + "/" + GetDirectory() + "/help.html", FileMode.Create);
			}
			catch (Exception e) {
				// With no logger, the exception goes on to the caller. With a logger, the error
				// and the base path are logged and nothing is written.
				if (logger == null) {
					throw e;	
				}
				else {
					logger.AddError(e.Message);	
					logger.AddError("Could not save to: " + basePath);
					return;
				}
			}
			
			StreamWriter sw = new StreamWriter(file);
			sw.WriteLine("<h4>Input the title here</h4>");
			sw.WriteLine("<h5>Summary</h5>");
			sw.WriteLine("<p>Even if the help is poor, some information shall help users. Try writing. Take it easy.</p>");
			sw.Close();
			file.Close();
		}
	}
}
