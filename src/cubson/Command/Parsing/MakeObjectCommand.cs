/*
 * Generates the object class file for one table. The single parameter names the table, and its
 * data model is loaded through CubsonUtils.GetDataModel. RunCommand returns early if the model is
 * null or an error is logged. Otherwise it runs a batch rooted at <root>/modules/<dirname> that
 * holds one XoopsObjectGenerator built from the model and the dirname.
 */
using System;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.Object;
using cubson.Generator;

namespace cubson.Command.Parsing
{
    class MakeObjectCommand : CubsonStandardCommand
    {
        public MakeObjectCommand()
        {
            this.Name = "MakeObject";
            this.Version = "0.8.0";

            this.SetSwitchNames("s");
            this.SetMinParamNumber(1);
            this.SetMaxParamNumber(1);
        }

        protected override string[] GetHelp()
        {
            string[] help = 
            {
                CubStrings.MakeObjectDescription,
                " ",
                "cubson makeobject [-s] [table]",
                "\t-s\t" + CubStrings.MakeObjectOptionS,
                "\ttable\t" + CubStrings.MakeObjectArgumentTable,
                " ",
                "Notes:",
                CubStrings.NeedODBC
            };

            return help;
        }

        protected override bool EnableRunCommand()
        {
            return true;
        }

        private string GetBasePath()
        {
            return GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname;
        }

        protected override void RunCommand()
        {
            // Minimum and maximum parameter counts are both 1, so the table name is always at
            // index 0.
            string table = this.Parameters[0];

            DatabaseDataModel model = CubsonUtils.GetDataModel(
                GetCUI().XoopsRootPath,
                GetCUI().Dirname,
                table,
                mLogger
            );
            // The command checks both a null model and a logged error, so the batch is never built
            // once the model lookup has reported a problem.
            if (model == null || mLogger.IsError) {
                return;
            }

            MakeprojectBatch batch = new MakeprojectBatch(GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname);

            batch.AddGenerator(
                new XoopsObjectGenerator(model, GetCUI().Dirname)
            );

            batch.Generate(mLogger);
        }
    }
}
