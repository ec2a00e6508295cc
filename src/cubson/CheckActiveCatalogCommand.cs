/*
 * Counts how often each message key from the module's four English catalogs (main, admin, block,
 * modinfo) appears in the module's files, and writes the counts to a CSV file. main first fills
 * the shared key list and count table from the catalogs. doDirectory then walks the module
 * directory and passes each file to doFile, which raises the counts. The counts are written last,
 * so every file must be scanned before the CSV is opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Language;

namespace cubson
{
    class CheckActiveCatalogCommand : CubsonCommand
    {
        /// <summary>
        /// Holds the keys in first-seen order for doFile's scan; mKeys holds the same keys with
        /// their counts, so the two must be updated together.
        /// </summary>
        List<string> mKeyNames;

        Dictionary<string, int> mKeys;

        public CheckActiveCatalogCommand()
        {
            mKeyNames = new List<string>();
            mKeys = new Dictionary<string, int>();
        }

        #region Core

        /// <summary>
        /// Min and max are both zero, so the command takes no arguments.
        /// </summary>
        protected override int getMinArgCount()
        {
            return 0;
        }

        protected override int getMaxArgCount()
        {
            return 0;
        }

        public override bool main(string[] args)
        {
            mModuleName = getModuleNameConfig();

            if (mModuleName == null)
            {
                mLog.Add(new CommandErrorMessage(CubStrings.NeedModuleNameVariable));
                return false;
            }

            XoopsLanguageFile[] langs = new XoopsLanguageFile[]{
				new XoopsMainLanguageFile(mModuleName, "english"),
				new XoopsAdminLanguageFile(mModuleName, "english"),
				new XoopsBlockLanguageFile(mModuleName, "english"),
				new XoopsModinfoLanguageFile(mModuleName, "english")};

            foreach (XoopsLanguageFile file in langs)
            {

                file.AutoLoad(mXoopsRootPath);

                foreach (Message message in file.Catalog.Messages)
                {
                    // A key defined in more than one catalog is stored once; this check also keeps
                    // Dictionary.Add from throwing on a duplicate key.
                    if (!mKeyNames.Contains(message.Key))
                    {
                        mKeyNames.Add(message.Key);
                        mKeys.Add(message.Key, 0);
                    }
                }
            }

            // The module path is joined with backslashes.
            this.doDirectory(mXoopsRootPath + "\\modules\\" + mModuleName);

            FileStream fs = null;

            try
            {
                // The file name is relative, so the CSV lands in the working directory, and
                // FileMode.Create overwrites an earlier run's file.
                fs = new FileStream(mModuleName + "_count.csv", FileMode.Create);
            }
            catch (Exception e)
            {
                mLog.Add(new CommandErrorMessage(e.Message));
                return false;
            }
            StreamWriter sw = new StreamWriter(fs);

            foreach (KeyValuePair<string, int> pair in mKeys)
            {
                // Each row is the key and its count, both quoted; a key found on 3 lines gives
                // "KEY","3".
                sw.WriteLine(string.Format("\"{0}\",\"{1}\"", pair.Key, pair.Value));
            }

            sw.Close();
            fs.Close();
            return true;
        }

        private void doDirectory(string path)
        {
			string[] dirs = Directory.GetDirectories(path);

			foreach(string dir in dirs)
			{
				// Subdirectories whose path ends in "language" are skipped with everything below
				// them; the starting directory itself is never tested.
				if (dir.EndsWith("language"))
                {
                    continue;
                }

				doDirectory(dir);
			}

			// A directory's own files are scanned after all of its subdirectories.
			string[] files = Directory.GetFiles(path);

			foreach(string file in files)
			{
				doFile(file);
			}
        }

        private void doFile(string path)
        {
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);

            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                foreach (string keyName in mKeyNames)
                {
                    // This is a plain substring test, so a line counts once per key however often
                    // the key occurs, and a key also matches lines that contain a longer key
                    // beginning with it.
                    if (line.Contains(keyName))
                    {
                        mKeys[keyName]++;
                    }
                }
            }

            sr.Close();
            fs.Close();
        }

        #endregion
    }
}
