/*
 * Base for template generators: Generate picks a file name and folder from the admin flag, lets
 * the subclass append lines to mFile, and, if no error was logged, renders the lines through
 * filter and saves them. filter fills in the {DIRNAME}, {Name} and similar placeholders from the
 * module directory name and the model name.
 */
using ZendeNo.ExtoolsD.Object;
using System;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD;
using cubson.Generator;

namespace cubson.Generator.Template {
    public abstract class ParsingTemplateGenerator:ModelParsingGenerator {
        bool mIsAdmin;
        protected PlaneFileTemplate mFile;

        protected bool IsAdmin {
            get {
                return mIsAdmin;
            }
        }

        public ParsingTemplateGenerator(DatabaseDataModel model, string dirname, bool isAdmin)
            : base(model, dirname) {
            mIsAdmin = isAdmin;
        }

        public override string GetDirectory() {
            if (!IsAdmin) {
                return "templates";
            }
            return "admin/templates";
        }

        public override void Generate(string basePath, Logger logger) {
            // making file name
            string filename = null;
            // For module shop, model Item and suffix list, the admin file is item_list.html in
            // admin/templates and the public one is shop_item_list.html in templates.
            if (IsAdmin) {
                filename = mModel.Name.ToLower() + "_" + GetSuffix().ToLower() + ".html";
            } else {
                filename = mDirname.ToLower() + "_" + mModel.Name.ToLower() + "_" + GetSuffix().ToLower() + ".html";
            }
            // mFile is created here, before GenerateTemplate, because the subclasses append to it.
            mFile = new PlaneFileTemplate(filename);

            GenerateTemplate(logger);

            if (!logger.IsError) {
                mFile.Render(filter);
                mFile.SaveTo(basePath + "/" + GetDirectory(), logger);
            }
        }

        protected abstract String GetSuffix();
        protected abstract void GenerateTemplate(Logger logger);

        /// <summary>
        /// Each token is matched by exact case, so {NAME}, {Name} and {name} receive the upper-case
        /// model name, the Ucfirst model name and the unchanged model name.
        /// </summary>
        protected String filter(String line) {
            line = line.Replace("{DIRNAME}", mDirname.ToUpper());
            line = line.Replace("{Dirname}", XoopsUtils.Ucfirst(mDirname));
            line = line.Replace("{dirname}", mDirname);
            line = line.Replace("{_dirname_}", mDirname.ToLower());
            line = line.Replace("{NAME}", mModel.Name.ToUpper());
            line = line.Replace("{Name}", XoopsUtils.Ucfirst(mModel.Name));
            line = line.Replace("{name}", mModel.Name);
            line = line.Replace("{_name_}", mModel.Name.ToLower());
            return line;
        }
    }
}
