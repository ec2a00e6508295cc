/*
 * Tracks the template files registered in a module's xoops_version.php. Parse reads existing
 * entries from the lines between the ##[cubson:templates] markers. Add and the remove overloads
 * edit the list in memory. getCodes renders it back as $modversion lines numbered by list
 * position.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace cubson.XoopsVersion
{
    /// <summary>
    /// Holds the number and file name of one template entry. Its setters are internal, so only code
    /// in this assembly fills it.
    /// </summary>
    class TemplateFile
    {
        private int mId;
        private string mName;

        /// <summary>
        /// constructor
        /// </summary>
        internal TemplateFile()
        {
        }

        #region Member

        public int Id
        {
            get
            {
                return mId;
            }
            internal set
            {
                mId = value;
            }
        }

        public string Name
        {
            get
            {
                return mName;
            }
            internal set
            {
                mName = value;
            }
        }

        #endregion
    }


    class TemplateManager
    {
        private List<TemplateFile> mTemplates;

        /// <summary>
        /// constructor
        /// </summary>
        internal TemplateManager()
        {
            mTemplates = new List<TemplateFile>();
        }

        #region Methods
        /// <summary>
        /// add new template file on this module.
        /// </summary>
        /// <param name="file"></param>
        /// <returns>
        /// true -> success
        /// false -> duplicated name
        /// </returns>
        internal bool Add(TemplateFile file)
        {
            // The duplicate check is a linear, case-sensitive comparison of names. Parse below
            // does not use this check and appends every match directly.
            foreach (TemplateFile val in mTemplates)
            {
                if (val.Name == file.Name)
                {
                    return false;
                }
            }

            mTemplates.Add(file);

            return true;
        }

        /// <summary>
        /// parse xoops_version.php and check current settings.
        /// </summary>
        /// <param name="lines"></param>
        internal void Parse(string[] lines)
        {
            // Lines before the opening marker are skipped, and scanning stops at the closing
            // marker. Without a closing marker, it runs to the last line. Marker lines are trimmed
            // first, so indentation is allowed.
            bool inChunk = false;

            foreach (string line in lines)
            {
                if (inChunk)
                {
                    if (line.Trim().StartsWith("##[/cubson:templates]"))
                    {
                        break;
                    }

                    // For example, $modversion['templates'][3]['file'] = 'news_index.html'; yields
                    // id 3 and file name news_index.html. Lines inside the chunk that do not match
                    // are ignored.
                    Regex regex = new Regex(@"\$modversion\['templates'\]\[(?<id>\d+?)\]\['file'\] = '(?<filename>[^']+?)';");
                    Match match = regex.Match(line);

                    if (match.Success)
                    {
                        TemplateFile templateFile = new TemplateFile();

                        templateFile.Id = short.Parse(match.Groups["id"].Value);
                        templateFile.Name = match.Groups["filename"].Value;

                        mTemplates.Add(templateFile);
                    }
                }
                else
                {
                    if (line.Trim().StartsWith("##[cubson:templates]"))
                    {
                        inChunk = true;
                    }
                }
            }
        }

        /// <summary>
        /// output template settings code.
        /// </summary>
        /// <returns>
        /// generated code
        /// </returns>
        internal string[] getCodes()
        {
            // The stored Id is not used. Entries are numbered by their list position, so parsed
            // ids 3 and 7 are written back as 0 and 1.
            string[] codes = new string[mTemplates.Count];

            int count = 0;
            foreach (TemplateFile file in mTemplates)
            {
                codes[count] = "$modversion['templates'][" + count + "]['file'] = '" + file.Name + "';";
                count++;
            }

            return codes;
        }

        /// <summary>
        /// Remove TemplateFile info
        /// </summary>
        /// <param name="file"></param>
        internal void remove(TemplateFile file)
        {
            mTemplates.Remove(file);
        }

        /// <summary>
        /// Remove TemplateFile info from file name.
        /// </summary>
        /// <param name="fileName"></param>
        internal void remove(string fileName)
        {
            // Only the first entry with a matching name is removed. An unknown name leaves the
            // list unchanged.
            TemplateFile removeFile = null;

            foreach (TemplateFile file in mTemplates)
            {
                if (file.Name == fileName)
                {
                    removeFile = file;
                    break;
                }
            }

            if (removeFile != null)
            {
                remove(removeFile);
            }
        }

        internal TemplateFile[] getList()
        {
            // ToArray returns a new array, so changing it does not change the list. The
            // TemplateFile objects in it are the same ones the manager holds.
            return mTemplates.ToArray();
        }

        #endregion
    }
}
