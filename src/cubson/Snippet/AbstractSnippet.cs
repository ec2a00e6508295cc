/*
 * Base for snippets that turn an operation name and parameters into lines of template code.
 * Callers set XoopsRootPath, ModuleName, the operation and the parameters first; getCodes then
 * checks the parameter count and calls the subclass's execute.
 */
using System;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD;
using System.IO;

namespace cubson.Snippet {
    public abstract class AbstractSnippet {
        public string XoopsRootPath = null;
        public string ModuleName = null;

        protected string mOperation;
        protected string[] mParams;

        public AbstractSnippet() {
        }


        public void setOperation(string operation) {
            mOperation = operation;
        }

        public void setParam(string[] param) {
            mParams = param;
        }

        protected virtual int getMinParams() {
            return 0;
        }

        protected virtual int getMaxParams() {
            return 0;
        }

        /// <summary>
        /// Returns null when the count is out of range; with the default limits of zero, only an
        /// empty array passes.
        /// </summary>
        public string[] getCodes() {
            if (mParams.Length < getMinParams() || mParams.Length > getMaxParams()) {
                return null;
            }
            return execute();
        }

        protected virtual string[] execute() {
            return null;
        }

        /// <summary>
        /// Strips one pair of matching double or single quotes, so "item" or 'item' gives item;
        /// unquoted text, mismatched quotes, or anything two characters or shorter gives null.
        /// </summary>
        protected string getString(string str) {
            if (str.Length > 2) {
                if (str.StartsWith("\"") && str.EndsWith("\"")) {
                    return str.Substring(1, str.Length - 2);
                } else if (str.StartsWith("'") && str.EndsWith("'")) {
                    return str.Substring(1, str.Length - 2);
                }
            }
            return null;
        }

        protected DatabaseDataModel getDataModel(string name) {
            IDatabaseParser parser = null;
            bool success = false;
            // Any exception while checking for or opening the mapping file is swallowed, and the
            // model is then read from MySQL using the table prefix in mainfile.php.
            try {
                if (System.IO.File.Exists(XoopsRootPath + "/modules/" + ModuleName + "/.xml/data/" + name + ".cbs.xml")) {
                    parser = new XMLMappingParser(XoopsRootPath + "/modules/" + ModuleName + "/.xml/data/" + name + ".cbs.xml");
                    success = true;
                }
            } catch {
            }

            if (!success) {
                String mainfile_path = XoopsRootPath + "/mainfile.php";
                String prefix = XoopsUtils.ParseMainFile(mainfile_path, "XOOPS_DB_PREFIX");
                parser = new MySQLParser(prefix, ModuleName, name);
            }
            // Parse gets a new Logger, so its messages do not reach the caller.
            return parser.Parse(new Logger());
        }
    }
}
