/*
 * Snippet manager for a module's HTML templates. It runs executeSnippet over each .html file in
 * templates/, or in admin/templates/ when Admin is set. Markers are resolved through
 * TemplateSnippetFactory and kept as HTML comments.
 */
using System;
using System.IO;

namespace cubson.Snippet
{
    public class TemplateSnippetManager : SnipetManager
    {
        public TemplateSnippetManager(string xoopsRootPath, string moduleName)
            : base(xoopsRootPath,moduleName)
        {
        }

        public override void execute()
        {
            string templateRoot = mXoopsRootPath + "/modules/" + mModuleName + getAdmin() + "/templates/";
            string[] userFiles = Directory.GetFiles(templateRoot, "*.html");
            foreach (string path in userFiles)
            {
                executeSnippet(path);
            }
        }

        protected override AbstractSnippet getSnippet(string operation, string[] parameters)
        {
            return TemplateSnippetFactory.getInstance(operation, parameters);
        }

        protected override string operationCommentOut(string code)
        {
            // "#cubson::f(a)" becomes "<!--- cubson::f(a) --->", which hides the marker from later
            // runs.
            return code.Replace("#cubson::", "<!--- cubson::") + " --->";
        }
    }
}
