using System;
using System.IO;
using ZendeNo.ExtoolsD.CUIFramework;
using StringTemplate = ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Command
{
    using Generator = ZendeNo.ExtoolsD.Generator;

    /// <summary>
    /// Creates the whole folder skeleton and the base classes for a new module under
    /// XOOPS_ROOT_PATH/modules/&lt;name&gt;.
    /// </summary>
    class MakeProjectCommand : CUICommand
	{
		public MakeProjectCommand()
		{
			this.Name = "MakeProject";
			this.Version = "0.8.0";

			this.SetMinParamNumber(1);
			this.SetMaxParamNumber(1);
		}

		protected override string[] GetHelp()
		{
			string[] help = 
			{
				CubStrings.MakeProject_Headline,
				" ",
				"makeproject [module_name]",
				"\tmodule_name\t" + CubStrings.MakeProject_ArgModulename,
				" ",
				CubStrings.Sample + ":",
				" cubson makeproject sampleNews",
			};

			return help;
		}

        /// <summary>
        /// Always returns true even when the root path is missing; the missing path is reported
        /// only as a logged error.
        /// </summary>
        public override bool IsPrecondition()
        {
            if (!((MyCUI)mCui).HasXoopsRootPath()) {
                mLogger.AddError(CubStrings.Error_YouHaveToSetXOOPS_ROOT_PATH);
            }
            return true;
        }

		protected override bool EnableRunCommand()
		{
			return true;
		}

		protected override void RunCommand()
		{
            string dirname = this.Parameters[0];

            ((MyCUI)mCui).Dirname = dirname;

			// Generators run in the order added, so each directory generator is placed before the
			// generators that write files into it.
			Generator.MakeprojectBatch generator = new Generator.MakeprojectBatch(((MyCUI)mCui).XoopsRootPath + "/modules/" + dirname);
			generator.AddGenerator(new cubson.Generator.Project.IndexGenerator(false, dirname));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator(".xml"));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator(".xml/data"));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator("actions"));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator("blocks"));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator("forms"));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator("templates"));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator("templates/blocks"));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator("sql"));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("preload"));
            generator.AddGenerator(new cubson.Generator.Project.AssetPreloadGenerator(dirname));

            // Add Language.
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("language"));
            // The english folder must exist before its help subfolder and the help generator that
            // fills it.
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("language/english"));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("language/english/help"));
            generator.AddGenerator(new cubson.Generator.Project.BasicHelpGenerator());
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("language/japanese"));
			generator.AddGenerator(new cubson.Generator.Project.BasicMessageGenerator(((MyCUI)mCui).XoopsRootPath, dirname));

            // Add xoops_version.php
            generator.AddGenerator(new cubson.Generator.Project.XoopsVersionGenerator(dirname));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("images"));
            generator.AddGenerator(new cubson.Generator.Project.BasicImageGenerator(dirname));

            // File Structure.
			generator.AddGenerator(new Generator.GuardDirectoryGenerator("class"));
			generator.AddGenerator(new Generator.GuardDirectoryGenerator("class/handler"));
			generator.AddGenerator(new cubson.Generator.Project.ModuleGenerator(dirname));

            // Action class.
            generator.AddGenerator(new cubson.Generator.Project.AbstractActionGenerator(dirname));
            generator.AddGenerator(new cubson.Generator.Project.AbstractListActionGenerator(dirname));
            generator.AddGenerator(new cubson.Generator.Project.AbstractEditActionGenerator(dirname));
            generator.AddGenerator(new cubson.Generator.Project.AbstractDeleteActionGenerator(dirname));
            generator.AddGenerator(new cubson.Generator.Project.AbstractViewActionGenerator(dirname));
            generator.AddGenerator(new cubson.Generator.Project.AbstractFilterFormGenerator(dirname));
            generator.AddGenerator(new cubson.Generator.Project.AssetManagerGenerator(dirname));

            // Admin
            generator.AddGenerator(new Generator.DirectoryGenerator("admin"));
            generator.AddGenerator(new cubson.Generator.Project.IndexGenerator(true, dirname));
            generator.AddGenerator(new cubson.Generator.Project.AdminMenuGenerator(dirname));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("admin/.xml"));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("admin/actions"));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("admin/class"));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("admin/forms"));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("admin/templates"));
            generator.AddGenerator(new Generator.GuardDirectoryGenerator("admin/preload"));
			generator.Generate(mLogger);
		}
    }
}
