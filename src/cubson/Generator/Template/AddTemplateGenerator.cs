/*
 * Appends a template file entry to a module's xoops_version.php. It loads the manifest, creates a
 * template entry named from the module, the entity and the action, appends it and saves the
 * manifest back to the same path.
 */
using System;
using ZendeNo.ExtoolsD.Generator;
using cubson.XoopsVersion;
using ZendeNo.ExtoolsD;

namespace cubson.Generator.Template
{
    class AddTemplateGenerator : IProjectGenerator
    {
        private string mXoopsRootPath;
        private string mDirname;
        private string mName;
        private string mAction;

        public AddTemplateGenerator(string xoopsRootPath, string dirname, string name, string action)
        {
            mXoopsRootPath = xoopsRootPath;
            mDirname = dirname;
            mName = name;
            mAction = action;
        }

        /// <summary>
        /// Returns an empty directory because the target is found from the XOOPS root, not from
        /// basePath.
        /// </summary>
        public string GetDirectory()
        {
            return "";
        }

        public void Generate(string basePath, Logger logger)
        {
            string versionFile = mXoopsRootPath + "/modules/" + mDirname + "/xoops_version.php";
            XoopsVersionManager manager = new XoopsVersionManager();
            manager.Load(versionFile);

            TemplateFile template = manager.CreateTemplateFile();
            // All three parts are lowercased, so dirname "News", name "Item" and action "List"
            // give "news_item_list.html".
            template.Name = mDirname.ToLower() + "_" + mName.ToLower() + "_" + mAction.ToLower() + ".html";

            manager.AppendTemplate(template);
            manager.Save(versionFile);
        }
    }
}
