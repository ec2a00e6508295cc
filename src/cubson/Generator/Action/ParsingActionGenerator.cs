/*
 * Base for generators that each write one action class file for a model. Generate names the file
 * from the model name and the subclass suffix and creates mFile. It lets the subclass fill the
 * file through GenerateFile, renders it through Filter and saves it under actions or
 * admin/actions. DoSuccess is called only when SaveTo reports success.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Generator.Action
{
    public abstract class ParsingActionGenerator : ModelParsingGenerator
    {
        private bool mIsAdmin;
        /// <summary>
        /// Null until Generate creates it, and subclasses fill it only inside GenerateFile.
        /// </summary>
        protected FileTemplate mFile;

        protected abstract string GetSuffix();

        protected abstract void GenerateFile(Logger logger);

        protected bool IsAdmin { get { return mIsAdmin; } }

        public ParsingActionGenerator(DatabaseDataModel model, string dirname, bool isAdmin)
            : base(model, dirname)
        {
            mIsAdmin = isAdmin;
        }

        public override string GetDirectory()
        {
            if (!IsAdmin) {
                return "actions";
            }
            else {
                return "admin/actions";
            }
        }

        public override void Generate(string basePath, Logger logger)
        {
            // The model name and the suffix each pass through ucfirst and are followed by
            // Action.class.php; the file name carries no Admin_ prefix.
            string fname = ucfirst(mModel.Name) + ucfirst(this.GetSuffix()) + "Action.class.php";
            mFile = new FileTemplate(mDirname, fname);
            mFile.IsGuard = true;

            // call products.
            GenerateFile(logger);

            // Rendering runs after GenerateFile, so placeholders written by the subclass are
            // replaced here.
            mFile.Render(new TemplateRenderFilter(Filter));
            if (mFile.SaveTo(basePath + "/" + GetDirectory(), logger)) {
                DoSuccess(logger);
            }
        }

        protected string GetClassPrefix()
        {
            if (!IsAdmin) {
                return ucfirst(mModel.Name);
            }
            else {
                // Admin classes get an Admin_ prefix. The file name stays the same, so front and
                // admin files differ only by directory.
                return "Admin_" + ucfirst(mModel.Name);
            }
        }

        /// <summary>
        /// Each placeholder spelling maps to one form of the name: upper-cased, XoopsUtils.Ucfirst,
        /// as given, or lower-cased. For dirname "myNews", {DIRNAME}, {dirname} and {_dirname_}
        /// become MYNEWS, myNews and mynews. {NAME} and its variants work the same way on the model
        /// name.
        /// </summary>
        protected string Filter(string line)
        {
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

        protected virtual void DoSuccess(Logger logger)
        {
        }
    }
}
