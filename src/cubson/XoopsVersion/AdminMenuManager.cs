/*
 * Keeps a module's admin menu entries in sync between its version file and a list of AdminMenu
 * objects. Load reads every line into mBuf. Parse turns the $adminmenu[id]['key'] = value;
 * assignments found between the ##[cubson:adminmenu] and ##[/cubson:adminmenu] markers into menus.
 * New entries come from CreateAdminMenu and are added with AppendMenu. Save then replaces the
 * lines between the markers with code generated from all menus and writes the whole buffer out; it
 * relies on Load having filled mBuf, since the markers it rewrites come from the loaded lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace cubson.XoopsVersion
{
    class AdminMenuManager
    {
        /// <summary>
        /// Every line of the loaded file; Save rewrites the marked chunk in place and writes this
        /// buffer back out.
        /// </summary>
        private List<string> mBuf;
        /// <summary>
        /// Menus parsed from the file, followed by appended ones; Save emits them in this list
        /// order.
        /// </summary>
        private List<AdminMenu> mMenu;

        public AdminMenuManager()
        {
            mBuf = new List<string>();
            mMenu = new List<AdminMenu>();
        }

        /// <summary>
        /// Returns the menu with this id, creating and registering it the first time the id is
        /// seen, so the several lines that set keys of one index all fill the same object.
        /// </summary>
        private AdminMenu getMenu(int id)
        {
            foreach (AdminMenu menu in mMenu)
            {
                if (menu.Id == id)
                {
                    return menu;
                }
            }

            AdminMenu new_menu = new AdminMenu();
            mMenu.Add(new_menu);
            new_menu.Id = id;
            return new_menu;
        }

        public bool Save(String path)
        {
            FileStream fp = null;
            StreamWriter sw = null;
            try
            {
                // FileMode.Create truncates an existing file; if opening fails, Save returns false
                // without writing anything.
                fp = new FileStream(path, FileMode.Create);
                sw = new StreamWriter(fp);
            }
            catch
            {
                return false;
            }

            bool result = true;
            // The marked chunk in mBuf is replaced before writing; a buffer without the opening
            // marker gets no menu code inserted.
            build("adminmenu", getCodes());
            try
            {
                foreach (String line in mBuf)
                {
                    sw.WriteLine(line);
                }
            }
            catch
            {
                result = false;
            }

            sw.Close();
            fp.Close();
            return result;
        }

        public bool Load(String path)
        {
            try
            {
                FileStream fp = new FileStream(path, FileMode.Open);
                StreamReader sr = new StreamReader(fp);
                while (!sr.EndOfStream)
                {
                    mBuf.Add(sr.ReadLine());
                }
                sr.Close();
                fp.Close();
            }
            catch
            {
                return false;
            }

            Parse(mBuf.ToArray());
            return true;
        }

        private void build(String chunkName, String[] lines)
        {
            int head = 0;
            int tail = 0;
            bool hasChunk = false;

            for (int i = 0; i < mBuf.Count; i++)
            {
                if (mBuf[i].Trim().StartsWith("##[cubson:" + chunkName + "]"))
                {
                    hasChunk = true;
                    head = i + 1;
                }
                else if (mBuf[i].Trim().StartsWith("##[/cubson:" + chunkName + "]"))
                {
                    tail = i;
                }
            }

            if (tail - head > 0)
            {
                mBuf.RemoveRange(head, tail - head);
            }
            if (hasChunk)
            {
                foreach (String line in lines)
                {
                    mBuf.Insert(head++, line);
                }
            }
        }

        /// <summary>
        /// The new menu ends with an Id above every registered menu: with ids 1 and 4 it gets 5. It
        /// is not added to mMenu; AppendMenu does that.
        /// </summary>
        public AdminMenu CreateAdminMenu()
        {
            AdminMenu new_menu = new AdminMenu();

            // Update menu Id.
            foreach (AdminMenu menu in mMenu)
            {
                if (new_menu.Id <= menu.Id)
                {
                    new_menu.Id = menu.Id + 1;
                }
            }

            return new_menu;
        }

        /// <summary>
        /// Reads only the lines after the first opening marker and stops at the closing one. A line
        /// like $adminmenu[2]['show'] = true; sets Show on menu 2; other values are kept as written
        /// up to the semicolon. Keys other than title, link, keywords and show are ignored, and an
        /// id too large for short.Parse throws.
        /// </summary>
        internal void Parse(String[] lines)
        {
            bool isCopy = false;

            foreach (String line in lines)
            {
                if (isCopy)
                {
                    if (line.Trim().StartsWith("##[/cubson:adminmenu]"))
                    {
                        break;
                    }
                    Regex reg = new Regex("\\$adminmenu\\[(?<id>\\d+?)\\]\\['(?<key>[^']+)'\\] = (?<value>[^;]+);");
                    Match match = reg.Match(line);
                    if (match.Success)
                    {
                        int index = short.Parse(match.Groups["id"].Value);
                        AdminMenu menu = getMenu(index);

                        switch (match.Groups["key"].Value)
                        {
                            case "title":
                                menu.Title = match.Groups["value"].Value;
                                break;

                            case "link":
                                menu.Link = match.Groups["value"].Value;
                                break;

                            case "keywords":
                                menu.Keywords = match.Groups["value"].Value;
                                break;

                            case "show":
                                menu.Show = match.Groups["value"].Value == "true";
                                break;
                        }
                    }
                }
                else
                {
                    if (line.Trim().StartsWith("##[cubson:adminmenu]"))
                    {
                        isCopy = true;
                    }
                }
            }
        }

        /// <summary>
        /// Concatenates each menu's code lines in list order, with an empty line after each menu.
        /// </summary>
        private String[] getCodes()
        {
            List<String> codes = new List<string>();

            foreach (AdminMenu menu in mMenu)
            {
                foreach (String line in menu.getCodes())
                {
                    codes.Add(line);
                }
                codes.Add("");
            }

            return codes.ToArray();
        }

        /// <summary>
        /// A menu whose Title equals an existing one is skipped without notice, so Title acts as
        /// the duplicate key.
        /// </summary>
        public void AppendMenu(AdminMenu new_menu)
        {
            foreach (AdminMenu menu in mMenu)
            {
                if (menu.Title == new_menu.Title)
                {
                    return;
                }
            }

            mMenu.Add(new_menu);
        }
    }
}
