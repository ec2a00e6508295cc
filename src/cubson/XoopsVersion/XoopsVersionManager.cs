/*
 * Edits a module version PHP file that is held as lines in mBuf. Load reads the file and lets
 * TemplateManager parse the template entries out of those lines. Callers then add or remove
 * templates and append tables. Save rebuilds the lines between ##[cubson:templates] and
 * ##[/cubson:templates] from TemplateManager and writes the buffer out. Load must come before
 * Save: an empty buffer has no markers, so Save would write an empty file.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace cubson.XoopsVersion
{
    /**
     * xoopsversion.php を編集するクラス
     */
    class XoopsVersionManager
    {
        /** バッファ */
        private List<string> mBuf;

        /** テンプレート */
        private TemplateManager mTemplateManager;

        /**
         * コンストラクタ
         */
        public XoopsVersionManager()
        {
            mBuf = new List<string>();
            mTemplateManager = new TemplateManager();
        }

        /**
         * save($path)
         */
        public bool Save(string path)
        {
            FileStream file = null;
            StreamWriter sw = null;
            try
            {
                // The file is opened before the rebuild. If opening fails, the buffer is left
                // unchanged and false is returned.
                file = new FileStream(path, FileMode.Create);
                sw = new StreamWriter(file);
            }
            catch
            {
                return false;
            }

            // あっぷでーとする
            bool result = true;

            // チャンクを置き換える
            build("templates", mTemplateManager.getCodes());

            // A write error turns the result false, but the writer and the stream are still closed
            // below.
            try
            {
                foreach (string line in mBuf)
                {
                    sw.WriteLine(line);
                }
            }
            catch
            {
                result = false; // 失敗
            }
            sw.Close();
            file.Close();
            return result;
        }

        /**
         * load($path)
         */
        public bool Load(string path)
        {
            FileStream file = null;
            try
            {
                file = new FileStream(path, FileMode.Open);
                StreamReader sr = new StreamReader(file);

                // EndOfStream makes the loop read every line, including a final line that has no
                // line break.
                while (!sr.EndOfStream)
                {
                    mBuf.Add(sr.ReadLine());
                }
                sr.Close();
                file.Close();
            }
            catch
            {
                // The stream is closed on failure as well; lines read before the error stay in
                // mBuf.
                if (file != null)
                {
                    file.Close();
                }
                return false; // 失敗
            }

            // Parse runs only after a complete read. Load appends to mBuf without clearing it.
            mTemplateManager.Parse(mBuf.ToArray());
            return true;
        }

        /**
         * チャンクをつくる
         */
        private void build(string chunkName, string[] lines)
        {
            int start = 0;
            int end = 0;
            bool find = false;

            for (int i = 0; i < mBuf.Count; i++)
            {
                // Lines are trimmed before matching, so the markers may be indented. If a marker
                // occurs more than once, the last occurrence of each one is used.
                if (mBuf[i].Trim().StartsWith("##[cubson:" + chunkName + "]"))
                {
                    find = true;
                    start = i + 1;
                }
                else if (mBuf[i].Trim().StartsWith("##[/cubson:" + chunkName + "]"))
                {
                    end = i;
                }
            }
            // 前にあった物を削除
            if (end - start > 0)
            {
                // Removes the lines strictly between the markers. For example, an opening marker
                // at 10 and an end marker at 14 give start 11, and 3 lines, 11 to 13, are removed.
                mBuf.RemoveRange(start, end - start);
            }
            // Without an opening marker nothing is inserted. Without an end marker, end stays 0,
            // so nothing is removed and the new lines go in front of the old ones.
            if (find)
            {
                // 挿入する
                foreach (string line in lines)
                {
                    // start++ keeps the lines in their given order directly after the opening
                    // marker.
                    mBuf.Insert(start++, line);
                }
            }
        }

        /**
         * createTemplate()
         *
         */
        public TemplateFile CreateTemplateFile()
        {
            return new TemplateFile();
        }

        /**
         * appendTemplate(TemplateFile $file)
         */
        public void AppendTemplate(TemplateFile file)
        {
            // Template changes live only in mTemplateManager until Save writes them into the
            // buffer.
            mTemplateManager.Add(file);
        }

        /**
         * getTemplates()
         */
        public TemplateFile[] GetTemplates()
        {
            return mTemplateManager.getList();
        }

        /**
         * removeTemplate()
         */
        public void RemoveTemplate(TemplateFile file)
        {
            mTemplateManager.remove(file);
        }

        /**
         * removeTemplate()
         */
        public void RemoveTemplate(string fileName)
        {
            mTemplateManager.remove(fileName);
        }

        /**
         * appendTable(string table)
         */
        public void AppendTable(string table)
        {
            // Each call adds one entry just before the closing marker, after the tables already
            // listed.
            int end = mBuf.FindIndex(delegate(string line) { return line.Trim().StartsWith("##[/cubson:tables]"); });
            // Without a closing tables marker, the call does nothing. The table goes straight into
            // mBuf, so news_item gives $modversion['tables'][] = "news_item";.
            if (end >= 0)
            {
                mBuf.Insert(end, "$modversion['tables'][] = \"" + table + "\";");
            }
        }
    }
}
