/*
 * Command that loads a form-definition XML file for the current module and hands it to
 * ActionFormGenerator, which writes a PHP action-form class. It takes exactly one parameter, the
 * XML file's base name, plus the switches a, u and l, which are passed on as the generator's
 * admin, update and load flags.
 */
using System.Xml;

using ZendeNo.ExtoolsD;

namespace cubson.Command 
{
	class MakeFormCommand : CubsonStandardCommand
	{
		public MakeFormCommand()
		{
			this.Name 		= "MakeForm";
			this.Version 	= "0.8.0";
			SetSwitchNames("a,u,l");
			SetMinParamNumber(1);
			SetMaxParamNumber(1);
		}
		
		protected override bool EnableRunCommand()
		{
			return true;
		}
		
		protected override void RunCommand()
		{
			string xmlname = "";

			// With -a, root /x, dirname foo and parameter bar, the file read is
			// /x/modules/foo/admin/.xml/bar.xml; without -a it is /x/modules/foo/.xml/bar.xml.
			if (this.IsSwitch("a")) {
				xmlname = GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname + "/admin/.xml/" + Parameters[0] + ".xml";
			}
			else {
				xmlname = GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname + "/.xml/" + Parameters[0] + ".xml";
			}		
				
			XmlDocument xml = new XmlDocument();
			
			try {
				xml.Load(xmlname);
			}
			catch (XmlException e) {
				mLogger.AddError(CubStrings.Error_XMLFileFormat);
				mLogger.AddError(string.Format(
				                               CubStrings.Error_XMLFileErrorPosition, 
				                               e.LineNumber.ToString(),
				                               e.LinePosition.ToString()
				                   )
				);
				return;
			}
			catch (System.Exception e) {
				mLogger.AddError(e.Message);
				mLogger.AddError(string.Format(CubStrings.Error_CouldNotLoadFile, xmlname));
				return;
			}
			
			cubson.Generator.ActionForm.ActionFormGenerator generator;
			
			generator = new cubson.Generator.ActionForm.ActionFormGenerator(
							GetCUI().Dirname, 
							xml, 
							this.IsSwitch("a"),
							this.IsSwitch("u"),
							this.IsSwitch("l")
			);
			
			generator.Generate(GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname, mLogger);
			
			
		}
		
		protected override string[] GetHelp()
		{
			string[] p = new string[] {
				CubStrings.MakeForm_Headline,
				" ",
				"makeform [-a] [-l] [-u] [file]",
				"",
				"	-a	" + CubStrings.MakeAction_OptionA,
				"	-l	" + CubStrings.MakeForm_OptionL,
				"	-u	" + CubStrings.MakeForm_OptionU,
				"",
				CubStrings.Hint + ":",
				CubStrings.MakeForm_Hint
			};
			
			return p;
		}
	}	
}
