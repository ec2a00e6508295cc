/*
 * Rewrites the loaded profile in place. Save copies mSource line by line to the same path in
 * EUC-JP. It replaces the block that starts at a "Files" line with a freshly generated file list,
 * and the block that starts at a "References" line with a fixed list of references. After either
 * marker, lines are dropped up to the next line that is exactly }. Load must run first, because it
 * supplies both mSource and mFileList.
 */
using System;
using System.IO;
using System.Text;

namespace cubson.UpdateProfile
{
    /**
     * .profileを編集するクラス( VisualStudio.NET 2003 / VisualStudio.NET 2005用)
     */
    class VSPHP2003ProfileManager:AbstractProfileManager
    {
        /**
         * コンストラクタ
         */
        public VSPHP2003ProfileManager(string xoops_root_path, string filename)
            : base(xoops_root_path, filename)
        {
        }

        /**
         * save()
         */
        public override bool Save()
        {
            string src = null;
            // Builds the same path that Load read from.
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
                // FileMode.Create truncates the existing file, and its whole content is then
                // written back from mSource.
                fs = new FileStream(src, FileMode.Create);
            }
            catch
            {
                return false;
            }

            Encoding myEnc = Encoding.GetEncoding("EUC-JP");

            StreamWriter sw = new StreamWriter(fs, myEnc);

            bool skip = false;
            foreach (string line in mSource)
            {
                // Marker lines must match exactly, quotes included, with no surrounding spaces.
                if (line == "\"Files\"")
                {
                    WriteFileList(sw);
                    skip = true;
                }
                else if (line == "\"References\"")
                {
                    WriteReferenceList(sw);
                    skip = true;
                }
                else if (skip)
                {
                    // The first line that is exactly } ends the skip and is dropped as well,
                    // because the writers emit their own closing brace. An indented line such as "
                    // }" does not end it.
                    if (line == "}")
                    {
                        skip = false;
                    }
                }
                else
                {
                    sw.WriteLine(line);
                }
            }
            sw.Close();
            fs.Close();
            return true;
        }

        /**
         * ファイルリストを出力する
         */
        private void WriteFileList(StreamWriter sw)
        {
            sw.WriteLine("\"Files\"");
            sw.WriteLine("{");

            string rootPath = null;
            if (RootMode)
            {
                rootPath = mXoopsRootPath;
            }
            else
            {
                rootPath = mXoopsRootPath + "\\modules\\" + mModuleName;
            }

            // '\'で終わってなければ '\'をつける。
            if (!rootPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // The trailing separator makes the stripped paths relative with no leading
                // separator. For example, stripping <root>\modules\news\ from
                // <root>\modules\news\class\a.php leaves class\a.php.
                rootPath = rootPath + Path.DirectorySeparatorChar;
            }

            // Reverse changes mFileList in place, so the entries are written in the reverse of
            // scan order.
            mFileList.Reverse();
            foreach( string f in mFileList)
            {
                string rel = f.Replace(rootPath, "");
                // Backslashes are doubled for the file's escaped string form, and the path is
                // lowercased, so Class\Foo.php is written as class\\foo.php.
                rel = rel.Replace("\\", "\\\\");
                sw.WriteLine("    \"" + rel.ToLower()+ "\"");
                sw.WriteLine("    {");
                sw.WriteLine("    \"ProjRelPath\" = \"T\"");
                sw.WriteLine("    }");
            }

            sw.WriteLine("}");
        }

        /**
         * 参照ファイルリストを出力する
         */
        private void WriteReferenceList(StreamWriter sw)
        {
            // Root-relative files that are always referenced. In module mode, ..\..\ is put in
            // front of each one to climb from modules\<module> to the root.
            string[] refs = new string[] {
                "mainfile.php",
                "include\\functions.php",
                "settings\\definition.inc.php",
                "class\\criteria.php",
                "class\\token.php",
                "class\\module.textsanitizer.php",
                "kernel\\object.php",
                "kernel\\handler.php",
                "class\\XCube_Utils.php"
            };

            // Module-local class files and english language files, written only in module mode.
            string[] partRef = new string[] {
                "class\\ActionFrame.class.php",
                "class\\PageNavigator.class.php",
                "class\\AbstractEditAction.class.php",
                "class\\AbstractListAction.class.php",
                "class\\AbstractDeleteAction.class.php",
                "class\\AbstractActionFilter.class.php",
                "language\\english\\modinfo.php",
                "language\\english\\main.php",
                "language\\english\\admin.php"
            };

            sw.WriteLine("\"References\"");
            sw.WriteLine("{");

            foreach(string s in refs)
            {
                string path = s;
                if (!(RootMode))
                {
                    // For example, mainfile.php becomes ..\..\mainfile.php before its backslashes
                    // are doubled.
                    path = "..\\..\\" + s;
                }
                sw.WriteLine("\"UserReference\" = \"" + path.Replace("\\", "\\\\") + "\"");
            }

            if (!(RootMode))
            {
                foreach (string s in partRef)
                {
                    sw.WriteLine("\"UserReference\" = \"" + s.Replace("\\", "\\\\") + "\"");
                }
            }

            sw.WriteLine("}");
        }
    }
}
