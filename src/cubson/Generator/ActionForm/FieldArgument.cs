/*
 * Holds one argument of an action form field: a raw Key string, and a Name taken from an XML name
 * attribute. Key may mark a variable as ${var:ID} or a constant as const.NAME. The helpers detect
 * and extract these forms, or render the key as PHP source text.
 */
using System;
using System.Xml;

namespace cubson.Generator.ActionForm
{
    /**
     * アクションフォームのフィールドに渡す引数
     */
    class FieldArgument
    {
        /** フィールド名 */
        private string mName;

        /** キー */
        public string Key;

        /**
         * フィールド名取得
         */
        public string Name
        {
            get
            {
                return mName;
            }
        }

        /**
         * コンストラクタ
         */
        public FieldArgument(string key)
        {
            // Name stays null until parse finds a name attribute.
            Key = key;
        }

        /**
         * Variableかどうかを取得
         * @return ${var:...} の場合、true
         */
        public bool isVar()
        {
            // This is only a prefix check, so the closing brace is not verified.
            return Key.StartsWith("${var:");
        }

        /**
         * Variableのキーを取得
         * @return '${var:ID}'なら'ID'を返す
         */
        public string fetchVarKey()
        {
            // Drops the six-character ${var: prefix and the final character, so ${var:ID} gives
            // ID. Call it only after isVar returns true, because a key shorter than seven
            // characters makes Substring throw.
            string v = Key.Substring(6);
            return v.Substring(0, v.Length - 1);
        }

        /**
         * XML属性からフォームフィールドをパースする
         * @param attributes XML属性
         */
        public void parse(XmlAttributeCollection attributes)
        {
            for (int i = 0; i < attributes.Count; i++)
            {
                // Only the name attribute is read, and every other attribute is ignored.
                if (attributes.Item(i).Name == "name")
                {
                    mName = attributes.Item(i).Value;
                }
            }
        }

        /**
         * 整形してから出力
         * @return １文字を''で囲んで出力する。ただし、'const.FIELD_NAME'みたいな表記をした場合は、定数として解釈され、然るべき形で出力される。
         *  > 'test' -> 'test'
         *  > 'const.MODULE_NAME' -> MODULE_NAME
         */
        public string renderKey()
        {
            // 定数で始められている場合、シングルクオートを削除
            if (Key.StartsWith("const.") && Key.Length > 6)
            {
                // The check Length > 6 requires at least one character after const., so
                // const.MODULE_NAME renders as MODULE_NAME while a bare const. is quoted as
                // 'const.'.
                return Key.Substring(6);
            }

            // 文字列のままシングルクオートで囲む場合
            return "'" + Key + "'";
        }

        /**
         * キーをXMLノードから取得
         */
        public static string parseKey(XmlAttributeCollection attributes)
        {
            // Returns the value of the first key attribute, or null when there is none.
            for (int i = 0; i < attributes.Count; i++)
            {
                if (attributes.Item(i).Name == "key")
                {
                    return attributes.Item(i).Value;
                }
            }
            return null;
        }
    }
}
