/*
 * Generates action source files for a database model from a named pattern and writes them into the
 * module's directory under the XOOPS root. GenerateFile asks createGenerator for a generator and
 * passes it the module path and the logger. The "a" switch selects the admin variant of the
 * generator.
 */
using System;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.Generator;
using cubson.Generator.Action;

namespace cubson.Command.Parsing
{
    public class MakeActionCommand : CubsonParsingCommand
    {
        public MakeActionCommand()
        {
            Name = "MakeAction";
            Version = "0.8.0";
            mHeadlineOnHelp = CubStrings.MakeAction_Headline;
            mNameOnHelp = "make-action";
        }

        protected override void GenerateFile(string pattern, string table, DatabaseDataModel model)
        {
            // An unknown pattern yields null, so only an error is logged and nothing is written.
            IProjectGenerator generator = createGenerator(pattern, model, IsSwitch("a"));
            if (generator == null)
            {
                mLogger.AddError("The pattern you specified is a wrong. See the help.");
                return;
            }

            generator.Generate(GetCUI().XoopsRootPath + "/modules/" + GetCUI().Dirname, mLogger);
        }

        private IProjectGenerator createGenerator(string pattern, DatabaseDataModel model, bool isAdmin)
        {
            // Matching ignores case, so "List" and "LIST" both select the list generator. Only
            // edit and list receive the root path.
            switch (pattern.ToLower())
            {
                case "edit":
                    return new EditActionGenerator(model, GetCUI().Dirname, isAdmin, GetCUI().XoopsRootPath);
                case "list":
                    return new ListActionGenerator(model, GetCUI().Dirname, isAdmin, GetCUI().XoopsRootPath);
                case "delete":
                    return new DeleteActionGenerator(model, GetCUI().Dirname, isAdmin);
                case "view":
                    return new ViewActionGenerator(model, GetCUI().Dirname, isAdmin);
                default:
                    return null;
            }
        }
    }
}
