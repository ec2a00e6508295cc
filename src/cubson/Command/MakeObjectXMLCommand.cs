/*
 * Implements the makeobject command, which generates an object XML file for one database table of
 * the current module. The table name is the single parameter. The XOOPS table prefix is read from
 * the installation's mainfile.php. A generator batch rooted at the module directory then runs one
 * XoopsObjectXMLGenerator.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;


namespace cubson.Command
{
    class MakeObjectXMLCommand : CubsonStandardCommand
    {
        public MakeObjectXMLCommand()
            : base()
        {
            Name = "MakeObjectXML";
            Version = "0.8.0";

            SetSwitchNames("s");

            // Minimum and maximum are both 1, so exactly one parameter, the table name, is
            // required.
            SetMinParamNumber(1);
            SetMaxParamNumber(1);
        }

        protected override string[] GetHelp()
        {
            return new string[] 
            {
                CubStrings.MakeObjectXML_Headline,        // 1
                " ",
                "cubson makeobject [-s] [table]",               // 2
                "\t-s\t" + CubStrings.MakeObjectOptionS,          // 3
                "\ttable\t" + CubStrings.MakeObjectArgumentTable, // 4
                " ",
                "Notes:",
                CubStrings.NeedODBC,
            };
        }

        protected override bool EnableRunCommand()
        {
            return true;
        }

        protected override void RunCommand()
        {
            //
            // get arguments
            //
            string tableName = Parameters[0];

            //
            // parse xoops config file
            //
            string xoopsDBPrefix = XoopsUtils.ParseMainFile(GetCUI().XoopsRootPath + "/mainfile.php", "XOOPS_DB_PREFIX");
            // The prefix is logged as a report, then passed to the generator together with the raw
            // table name. The generator gets the table name and prefix separately rather than a
            // joined name.
            mLogger.AddReport(xoopsDBPrefix);

            //
            // generate xml files
            //
            MakeprojectBatch batch = new MakeprojectBatch(GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname);
            // The batch root is the module folder, XoopsRootPath/modules/Dirname, so any relative
            // directory the generator returns resolves under that folder.
            batch.AddGenerator(new Generator.XoopsObjectXMLGenerator(xoopsDBPrefix, GetCUI().Dirname, tableName));
            batch.Generate(mLogger);
        }
    }
}
