/*
 * Base for editing a project profile file. Load reads the file as EUC-JP lines into mSource. It
 * then collects every file path under either the whole root (when RootMode is set) or one module
 * folder into mFileList, skipping folders named CVS, templates_c, cache or uploads. Call
 * setModuleName and set RootMode before Load, because both select the paths. Save here does
 * nothing and returns false; subclasses rewrite the file from mSource and mFileList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace cubson.UpdateProfile
{
    /**
     * .profileを編集するクラス
     */
    class AbstractProfileManager
    {
        /** Xoopsルートパス */
        protected string mXoopsRootPath;

        /** ファイル名 */
        protected string mFilename;

        /** ソース */
        protected List<string> mSource;

        /// <summary>
        /// Holds the absolute paths of the files found by ParseDirectory, in traversal order.
        /// </summary>
        protected List<string> mFileList;

        /** モジュールモード */
        public bool RootMode = false;

        /** フィルター */
        protected string[] mDirectoryFilter = new string[] { "CVS", "templates_c", "cache", "uploads" };

        /// <summary>
        /// Used only when RootMode is false, to build the module's folder path.
        /// </summary>
        protected string mModuleName = "";

        /**
         * コンストラクタ
         */
        public AbstractProfileManager(string xoops_root_path, string filename)
        {
            mXoopsRootPath = xoops_root_path;
            mFilename = filename;
            mSource = new List<string>();
            mFileList = new List<string>();
        }

        public void setModuleName(string name)
        {
            mModuleName = name;
        }

        /**
         * load()
         */
        public bool Load()
        {
            string src = null;
            if (RootMode)
            {
                src = mXoopsRootPath + "\\" + mFilename;
            }
            else
            {
                src = mXoopsRootPath + "\\modules\\"
                    + mModuleName + "\\"
                    + mFilename;
            }

            // ファイルを開く
            FileStream fs = null;
            try
            {
                fs = new FileStream(src, FileMode.Open);
            }
            catch
            {
                // Any open failure becomes a plain Exception whose message is FormatFileOpenError
                // with the path put in for {0}.
                throw new Exception(CubStrings.FormatFileOpenError.Replace("{0}", src));
            }

            // The subclass's Save writes with the same encoding, so lines that are not replaced
            // are written back in the encoding they were read in.
            Encoding myEnc = Encoding.GetEncoding("EUC-JP");

            // 読み込む
            StreamReader sr = new StreamReader(fs, myEnc);
            string s;
            // Each line is stored without its line break, and Save adds the breaks back with
            // WriteLine.
            while ((s = sr.ReadLine()) != null)
            {
                mSource.Add(s);
            }
            // Load appends to mSource and mFileList without clearing them.
            sr.Close();
            fs.Close();

            // Root mode scans the whole installation; otherwise only the module's folder, written
            // as WriteFileList strips it.
            if (RootMode)
            {
                ParseDirectory(mXoopsRootPath);
            }
            else
            {
                ParseDirectory(mXoopsRootPath + "\\modules\\" + mModuleName);
            }
            return true;
        }

        /**
         * Save()
         */
        public virtual bool Save()
        {
            // The default does nothing and returns false; a subclass supplies the actual writing.
            return false;
        }

        protected void ParseDirectory(string dir)
        {
            string[] dirs = null;
            string[] files = null;
            try
            {
                dirs = Directory.GetDirectories(dir);
                files = Directory.GetFiles(dir);
            }
            catch
            {
                // An unreadable folder is skipped, and the caller's scan goes on with its next
                // sibling folder.
                return;
            }
            foreach (string childdir in dirs)
            {
                // A child folder is scanned only if its name matches none of the filter words. The
                // match is case-sensitive, so a folder named Cache is still scanned.
                bool isTarget = true;
                // フィルターされてるかチェック
                foreach (string pattern in mDirectoryFilter)
                {
                    // The folder's own name must equal the filter word, so mycache is kept.
                    if (Path.GetFileName(childdir) == pattern)
                    {
                        isTarget = false;
                    }
                }
                if (isTarget)
                {
                    ParseDirectory(childdir);
                }
            }

            // Files are added after all subfolders have been scanned, so deeper files come before
            // their parent folder's own files.
            foreach (string filepath in files)
            {
                mFileList.Add(filepath);
            }
        }
    }
}
