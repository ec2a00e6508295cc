/*
 * Shared base for generators that build output from one database data model: it keeps the model
 * and the module directory name for subclasses, which supply the target directory and the Generate
 * step.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.Generator;

namespace cubson.Generator {
    public abstract class ModelParsingGenerator : IProjectGenerator {
        protected string mDirname;
        protected DatabaseDataModel mModel;

        public abstract string GetDirectory();
        public abstract void Generate(String basePath, Logger logger);

        public ModelParsingGenerator(DatabaseDataModel model, string dirname) {
            this.mModel = model;
            this.mDirname = dirname;
        }

        protected string ucfirst(String name) {
            return XoopsUtils.Ucfirst(name);
        }
    }
}
