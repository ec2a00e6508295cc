/*
 * Holds one admin menu entry and turns it into four PHP assignment lines in $adminmenu, keyed by
 * Id.
 */
using System;

namespace cubson.XoopsVersion
{
    /**
     * 管理メニューの情報
     */
    class AdminMenu
    {
        // 内部識別子
        internal int Id;

        // タイトル
        internal string Title = "";

        // リンク先
        internal string Link = "";

        // キーワード
        internal string Keywords = "";

        // 表示
        internal bool Show = true;

        /**
         * コンストラクタ
         */
        internal AdminMenu()
        {
        }

        /**
         * ソースを配列に変換
         * @return ソースの配列
         */
        internal String[] getCodes()
        {
            // Title, Link and Keywords are inserted as raw PHP expressions, so string values must
            // already carry their quotes. For example, Id 1 with Title 'Top' gives
            // $adminmenu[1]['title'] = 'Top';. Show becomes the literal true or false.
            String[] result = new string[] {
                                "$adminmenu["+Id.ToString()+"]['title'] = " + Title + ";",
                                "$adminmenu["+Id.ToString()+"]['link'] = " + Link + ";",
                                "$adminmenu["+Id.ToString()+"]['keywords'] = " + Keywords + ";",
                                "$adminmenu["+Id.ToString()+"]['show'] = " + ((Show) ? "true" : "false") + ";"
            };

            return result;
        }
    }
}
