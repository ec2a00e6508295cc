/*
 * Builds the skeleton of a new module under the XOOPS root path. The single parameter is the
 * module name. RunCommand stores it as the CUI's Dirname, queues directory and file generators in
 * a MakeprojectBatch rooted at <root>/modules/<name>, and runs the batch once with the shared
 * logger. Generators are queued in a fixed order, and each directory is listed ahead of its
 * subdirectories, such as language before language/english before language/english/help.
 */
using System;
using System.IO;
using ZendeNo.ExtoolsD.CUIFramework;

namespace cubson.Command
{
    using Generator = ZendeNo.ExtoolsD.Generator;

    class MakeProjectCommand : CUICommand
	{
		public MakeProjectCommand()
		{
			this.Name = "MakeProject";
			this.Version = "0.8.0";

			// Minimum and maximum are both 1, so exactly the module name is required.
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
        /// Logs an error when no XOOPS root path is known, but returns true in both cases.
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
            // The name is written back to MyCUI.Dirname, whose setter also sets the MODULE_NAME
            // environment variable, so Dirname and MODULE_NAME agree for the rest of this process.
            string dirname = this.Parameters[0];

            ((MyCUI)mCui).Dirname = dirname;

			// The base path is joined with forward slashes. For example, root /var/www and name
			// sampleNews give /var/www/modules/sampleNews, and the generators below are given
			// paths relative to it.
			Generator.MakeprojectBatch batch = new Generator.MakeprojectBatch(((MyCUI)mCui).XoopsRootPath + "/modules/" + dirname);
			// IndexGenerator is queued twice: here with false for the module front, and again with
			// true right after the admin directory.
			batch.AddGenerator(new cubson.Generator.Project.IndexGenerator(false, dirname));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator(".xml"));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator(".xml/data"));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator("actions"));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator("blocks"));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator("forms"));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator("templates"));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator("templates/blocks"));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator("sql"));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("preload"));
            batch.AddGenerator(new cubson.Generator.Project.AssetPreloadGenerator(dirname));

            // Add Language.
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("language"));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("language/english"));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("language/english/help"));
            batch.AddGenerator(new cubson.Generator.Project.BasicHelpGenerator());
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("language/japanese"));
			batch.AddGenerator(new cubson.Generator.Project.BasicMessageGenerator(((MyCUI)mCui).XoopsRootPath, dirname));

            // Add xoops_version.php
            batch.AddGenerator(new cubson.Generator.Project.XoopsVersionGenerator(dirname));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("images"));
            batch.AddGenerator(new cubson.Generator.Project.BasicImageGenerator(dirname));

            // File Structure.
			batch.AddGenerator(new Generator.GuardDirectoryGenerator("class"));
			batch.AddGenerator(new Generator.GuardDirectoryGenerator("class/handler"));
			batch.AddGenerator(new cubson.Generator.Project.ModuleGenerator(dirname));

            // Action class.
            batch.AddGenerator(new cubson.Generator.Project.AbstractActionGenerator(dirname));
            batch.AddGenerator(new cubson.Generator.Project.AbstractListActionGenerator(dirname));
            batch.AddGenerator(new cubson.Generator.Project.AbstractEditActionGenerator(dirname));
            batch.AddGenerator(new cubson.Generator.Project.AbstractDeleteActionGenerator(dirname));
            batch.AddGenerator(new cubson.Generator.Project.AbstractViewActionGenerator(dirname));
            batch.AddGenerator(new cubson.Generator.Project.AbstractFilterFormGenerator(dirname));
            batch.AddGenerator(new cubson.Generator.Project.AssetManagerGenerator(dirname));

            // Admin
            batch.AddGenerator(new Generator.DirectoryGenerator("admin"));
            batch.AddGenerator(new cubson.Generator.Project.IndexGenerator(true, dirname));
            batch.AddGenerator(new cubson.Generator.Project.AdminMenuGenerator(dirname));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("admin/.xml"));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("admin/actions"));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("admin/class"));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("admin/forms"));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("admin/templates"));
            batch.AddGenerator(new Generator.GuardDirectoryGenerator("admin/preload"));
			// Runs the queued generators against the base path and reports through mLogger.
			batch.Generate(mLogger);
		}
    }
}
