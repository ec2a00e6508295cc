/*
 * Snippet manager for a module's PHP sources. It runs executeSnippet over every .php file in
 * actions/ and class/, under admin/ when Admin is set. Markers are resolved through
 * SnippetFactory.
 */
using System;
using System.IO;

namespace cubson.Snippet
{
    public class ActionSnippetManager : SnipetManager
    {
        public ActionSnippetManager(string xoopsRootPath, string moduleName)
            : base(xoopsRootPath,moduleName)
        {
        }

        public override void execute()
        {
            // Search the source file for Actions.
            string[] actionFiles = Directory.GetFiles(mXoopsRootPath + "/modules/" + mModuleName + getAdmin() + "/actions/", "*.php");
            foreach (string path in actionFiles)
            {
                executeSnippet(path);
            }

            // Search the source file for Classes.
            string[] classFiles = Directory.GetFiles(mXoopsRootPath + "/modules/" + mModuleName + getAdmin() + "/class/", "*.php");
            foreach (string path in classFiles)
            {
                executeSnippet(path);
            }
        }

        protected override AbstractSnippet getSnippet(string operation, string[] parameters)
        {
            return SnippetFactory.getInstance(operation, parameters);
        }

        protected override string operationCommentOut(string code)
        {
            // "#cubson::lazy_load(a, b)" becomes "// cubson::lazy_load(a, b)". Without "#" the
            // line no longer matches the marker on a later run.
            return code.Replace("#cubson::", "// cubson::");
        }
    }
}
