/*
 * Template command built on CubsonParsingCommand. GenerateFile picks a template generator from the
 * pattern, with the a switch selecting admin output. It adds that generator to a batch rooted at
 * the module directory. For non-admin runs it also queues an AddTemplateGenerator with the root
 * path, dirname, model name and pattern.
 */
using System;
using cubson.Generator;
using cubson.Generator.Template;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Command.Parsing
{
    public class MakeTemplateCommand : CubsonParsingCommand
    {
        public MakeTemplateCommand()
        {
            this.Name = "MakeTemplate";
            this.Version = "0.8.0";
            this.mNameOnHelp = "maketemplate";
            this.mHeadlineOnHelp = CubStrings.MakeTemplate_Headline;
        }

        protected override void GenerateFile(string pattern, string table, DatabaseDataModel model)
        {
            string rootPath = ((MyCUI) mCui).XoopsRootPath;
            string dirname = ((MyCUI) mCui).Dirname;

		    MakeprojectBatch batch = new MakeprojectBatch(rootPath + "/modules/" + dirname);

            // An unknown pattern gets null here and ends with an error before anything is queued.
            // That includes the empty pattern that results when only a table is given: "" matches
            // no case.
            IProjectGenerator generator = createGenerator(pattern, model, this.IsSwitch("a"));
            if (generator == null) {
                mLogger.AddError("The pattern you specified is a wrong. See the help.");
                return;
            }
            batch.AddGenerator(generator);

            // The AddTemplateGenerator step is queued only when the a switch is absent.
            if (!this.IsSwitch("a")) {
                batch.AddGenerator(new AddTemplateGenerator(
                    rootPath,
                    dirname,
                    model.Name,
                    pattern
                ));
            }

            batch.Generate(mLogger);
        }

        private IProjectGenerator createGenerator(string pattern, DatabaseDataModel model, bool isAdmin)
        {
            // The pattern is lower-cased first, so "Edit" and "EDIT" both select
            // EditTemplateGenerator.
            switch (pattern.ToLower()) {
            case "edit": return new EditTemplateGenerator(model, GetCUI().Dirname, isAdmin);
            case "list": return new ListTemplateGenerator(model, GetCUI().Dirname, isAdmin);
            case "delete": return new DeleteTemplateGenerator(model, GetCUI().Dirname, isAdmin);
            case "view": return new ViewTemplateGenerator(model, GetCUI().Dirname, isAdmin);
            }
            return null;
        }
    }
}
