/*
 * Base class for commands that load one table's data model and pass it to a subclass, which writes
 * the files. The constructor declares the s and a switches and accepts one or two parameters.
 * RunCommand splits these into an optional pattern and a table name, then loads the model through
 * CubsonUtils.GetDataModel using the CUI's root path and module dirname. It stops if the model is
 * null or the logger already holds an error; otherwise it calls the abstract GenerateFile.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Command
{
    public abstract class CubsonParsingCommand : CubsonStandardCommand
    {
        /// <summary>
        /// These start empty so a subclass can set them; GetHelp puts the headline first and the
        /// name at the start of the usage line.
        /// </summary>
        protected string mNameOnHelp;
        protected string mHeadlineOnHelp;

        public CubsonParsingCommand()
        {
            mNameOnHelp = "";
            mHeadlineOnHelp = "";

            this.SetSwitchNames("s,a");
            this.SetMinParamNumber(1);
            this.SetMaxParamNumber(2);
        }

        protected override bool EnableRunCommand()
        {
            return true;
        }

        protected override string[] GetHelp()
        {
            string[] help =
            {
                mHeadlineOnHelp,
                " ",
                mNameOnHelp + " [-s] [-a] [type] [table]",
                "\t-s\t" + CubStrings.MakeObjectOptionS,
                "\t-a\t" + CubStrings.MakeAction_OptionA,
                "\ttype\t" + CubStrings.MakeAction_ArgType,
                "\ttable\t" + CubStrings.MakeObjectArgumentTable,
                " ",
                "Notes:",
                CubStrings.NeedODBC
            };
            return help;
        }

        protected override void RunCommand()
        {
            string pattern, table;
            // With two parameters the first is the pattern, as in "edit users". With one, the
            // pattern is the empty string and that single parameter is the table.
            if (this.Parameters.Length == 2) {
                pattern = this.Parameters[0];
                table = this.Parameters[1];
            }
            else {
                pattern = "";
                table = this.Parameters[0];
            }
            DatabaseDataModel model = CubsonUtils.GetDataModel(GetCUI().XoopsRootPath, GetCUI().Dirname, table, mLogger);
            if (model == null || mLogger.IsError) {
                return;
            }
            this.GenerateFile(pattern, table, model);
        }

        protected abstract void GenerateFile(string pattern, string table, DatabaseDataModel model);
    }
}
