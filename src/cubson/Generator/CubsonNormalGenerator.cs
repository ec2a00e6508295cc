/*
 * Base class for project generators that write into one fixed subdirectory. Each subclass supplies
 * GetDirectory and Generate, and the base joins the save path and fills in the module-name
 * placeholders. filter is meant to be passed as a template render filter, so every generated line
 * gets the three dirname spellings.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator
{
    public abstract class CubsonNormalGenerator : IProjectGenerator
    {
        protected string mDirname;

        public abstract string GetDirectory();

        public abstract void Generate(string basePath, Logger logger);

        protected CubsonNormalGenerator(string dirname)
        {
            mDirname = dirname;
        }

        /// <summary>
        /// Joins with a forward slash. For example, basePath /x/modules/news with directory "class"
        /// gives /x/modules/news/class.
        /// </summary>
        protected string GetSavePath(string basePath)
        {
            return basePath + "/" + GetDirectory();
        }

        /// <summary>
        /// Replace is case-sensitive, so the three placeholders never overlap. For dirname "news",
        /// {dirname} becomes news and {DIRNAME} becomes NEWS, while {Dirname} takes the result of
        /// XoopsUtils.Ucfirst.
        /// </summary>
        protected string filter(string line)
        {
            line = line.Replace("{dirname}", mDirname);
            line = line.Replace("{Dirname}", XoopsUtils.Ucfirst(mDirname));
            line = line.Replace("{DIRNAME}", mDirname.ToUpper());

            return line;
        }
    }
}
