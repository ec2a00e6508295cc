/*
 * Writes a module's index.php page controller, either at the module root or in its admin
 * directory. One admin flag chooses the output directory, how many levels up the mainfile.php
 * include climbs, and whether admin mode is switched on before the controller runs.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Generator;

namespace cubson.Generator.Project
{
    class IndexGenerator : IProjectGenerator
    {
        private Boolean mIsAdmin;
        private String mDirname;

        public IndexGenerator(Boolean isAdmin, String dirname)
        {
            mIsAdmin = isAdmin;
            mDirname = dirname;
        }

        public string GetDirectory()
        {
            // For a non-admin page this returns an empty string, so the save path becomes basePath
            // followed by "/".
            if (!mIsAdmin)
                return "";
            return "admin";
        }

        public void Generate(string basePath, Logger logger)
        {
            FileTemplate file = new FileTemplate(mDirname, "index.php");
            file.Brief = "The page controller in the directory";
            // The admin page sits one directory deeper, so it needs one more "../" to reach
            // mainfile.php.
            if (mIsAdmin)
                file.AppendCode("require_once \"../../../mainfile.php\";");
            else
                file.AppendCode("require_once \"../../mainfile.php\";");
            file.AppendCode("require_once XOOPS_ROOT_PATH . \"/header.php\";");
            file.AppendBreak();
            file.AppendCode("$root =& XCube_Root::getSingleton();");
            file.AppendBreak();
            if (mIsAdmin){
                // Admin mode is set before execute() runs, so the controller already sees the
                // module in admin mode when it dispatches.
                file.AppendCode("$root->mContext->mModule->setAdminMode(true);");
            }
            file.AppendCode("$root->mController->execute();");
            file.AppendBreak();
            file.AppendCode("require_once XOOPS_ROOT_PATH . \"/footer.php\";");

            file.Render();
            file.SaveTo(basePath+"/"+GetDirectory(), logger);
        }
    }
}
