/*
 * Brings the template list in the module's xoops_version.php in line with the .html files in its
 * templates directory. File names are gathered first. Each listed template that has no file is
 * then removed, each leftover file name gets a new entry, and the version file is saved. Every
 * change is reported, and the closing message depends on whether anything changed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using cubson.XoopsVersion;

namespace cubson.Command
{
    /// <summary>
    /// テンプレートリストをhtmlファイルのリストに合わせて
    /// 最適化するコマンド
    /// </summary>
    class OptimizeTemplateList : CubsonStandardCommand
    {
        public OptimizeTemplateList() { }

        protected override bool EnableRunCommand() { return true; }
        protected override void RunCommand()
        {
            MyCUI myCui = (MyCUI)mCui;
            //html/* の収集
            bool isChanged = false;
            List<string> targetHtmls = new List<string>();
            // The templates path is built from the root path and Dirname; Directory.GetFiles
            // throws if that directory does not exist.
            foreach (string path in Directory.GetFiles(myCui.XoopsRootPath + "/modules/" + myCui.Dirname + "/templates/", "*.html"))
            {
                string fileName = CubsonUtils.GetFileNameFromPath(path);
                //index.htmlは除く
                if (fileName.ToLower() != "index.html")
                {
                    targetHtmls.Add(CubsonUtils.GetFileNameFromPath(path));
                }
            }
            
            //xoops_version.phpを読み込む
            XoopsVersionManager xvMngr = new XoopsVersionManager();
            xvMngr.Load(myCui.GetXoopsVersionPath());
            TemplateFile[] templates = xvMngr.GetTemplates();
            foreach (TemplateFile tpl in templates)
            {
                //すでにあるものは無視
                bool exist = false;
                foreach(string htmlName in targetHtmls){
                    if (tpl.Name == htmlName)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    //htmlがないので
                    //削除の対象にする
                    xvMngr.RemoveTemplate(tpl.Name);

                    mLogger.AddReport(CubStrings.Removed + " ... " + tpl.Name);
                    isChanged = true;
                }
                else
                {
                    //作る必要がない
                    targetHtmls.Remove(tpl.Name);
                }
            }

            // The list is read again after the removals so the check below sees the current
            // entries.
            templates = xvMngr.GetTemplates();
            foreach (string htmlName in targetHtmls)
            {
                bool exist = false;
                foreach (TemplateFile tpl in templates)
                {
                    if (htmlName == tpl.Name)
                    {
                        exist = true;
                        break;
                    }
                }

                if (exist == false)
                {
                    //足す準備
                    TemplateFile file = xvMngr.CreateTemplateFile();
                    file.Name = htmlName;
                    xvMngr.AppendTemplate(file);

                    mLogger.AddReport(CubStrings.Added + " ... " + file.Name);
                    isChanged = true;
                }
            } 

            // The file is saved whether or not anything was removed or added.
            xvMngr.Save(myCui.GetXoopsVersionPath());

            if (isChanged)
            {
                mLogger.AddReport(CubStrings.Optimize_TemplateList_Completed);
            }
            else
            {
                mLogger.AddReport(CubStrings.Dont_Need_Optimize_TemplateList);
            }
        }
        protected override string[] GetHelp()
        {
            string[] result = new string[]
          {
             CubStrings.OptimizeTemplateListHeadline , "", 
             "cubson optimize-template-list" , ""
          };

            return result;
        }
    }
}
