/*
 * Writes the module's admin/menu.php, which contains a comment header describing the $adminmenu
 * entry keys and an empty cubson:adminmenu chunk. The opening and closing markers follow the same
 * ##[cubson:...] form that TemplateManager scans for its templates chunk. No render filter is
 * applied, so the text is saved exactly as appended.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Project
{
    class AdminMenuGenerator : IProjectGenerator
    {
        private string mDirname;

        public AdminMenuGenerator(string dirname)
        {
            mDirname = dirname;
        }

        public string GetDirectory()
        {
            return "admin";
        }

        public void Generate(string basePath, Logger logger)
        {
            FileTemplate fileTemplate = new FileTemplate(mDirname, "menu.php");

            fileTemplate.IsGuard = true;

            fileTemplate.AppendCode("//");
            fileTemplate.AppendCode("// The menu in control panel. You must never change [cubson] chunk to get the help of cubson.");
            fileTemplate.AppendCode("//");

            fileTemplate.AppendCode("// $adminmenu[]['title'] = CONSTRACT;");
            fileTemplate.AppendCode("// $adminmenu[]['link'] = URL;");
            fileTemplate.AppendCode("// $adminmenu[]['keywords'] = CONSTRACT;");
            fileTemplate.AppendCode("// $adminmenu[]['show'] = bool;");

            fileTemplate.AppendCode("//");

            fileTemplate.AppendCode("##[cubson:adminmenu]");
            fileTemplate.AppendCode("##[/cubson:adminmenu]");

            // This path is built inline instead of through a shared helper. The result is
            // basePath/admin, for example /x/modules/news/admin.
            fileTemplate.SaveTo(basePath + "/" + GetDirectory(), logger);
        }
    }
}
