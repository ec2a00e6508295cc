/*
 * Finds a snippet class by name through reflection and hands it the operation name and parameters,
 * returning null when no matching type exists.
 */
using System;
using ZendeNo.ExtoolsD;

namespace cubson.Snippet {
    internal class SnippetFactory {
        public static AbstractSnippet getInstance(string name, string[] param) {
            AbstractSnippet snippet = null;

            char[] separator = { '_' };
            // Each underscore-separated part goes through Ucfirst and the parts are joined, so
            // html_radios looks up cubson.Snippet.HtmlRadios.
            string[] aryName = name.Split(separator);

            String classname = "";
            foreach (string str in aryName) {
                classname += XoopsUtils.Ucfirst(str);
            }

            Type t = null;
            try {
                t = Type.GetType("cubson.Snippet." + classname);
            } catch (TypeLoadException) {
                return snippet;
            }

            if (t == null) {
                return snippet;
            }

            // The type found must derive from AbstractSnippet and have a public parameterless
            // constructor, or this line throws.
            snippet = (AbstractSnippet)System.Activator.CreateInstance(t);
            snippet.setOperation(name);
            snippet.setParam(param);

            return snippet;
        }
    }
}
