/*
 * Base class for rewriting files that contain "#cubson::" marker lines. execute, which subclasses
 * override, chooses the files, and executeSnippet processes each one. Each marker is parsed into
 * an operation and parameters, and getSnippet resolves them to a snippet. The snippet's code lines
 * replace the marker, using the marker's indentation. Unless Remove is set, the marker is kept as
 * a comment in the style that operationCommentOut produces. A file is rewritten in EUC-JP only
 * when at least one marker produced code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace cubson.Snippet
{
    /// <summary>
    /// Expands the #cubson:: markers in a module's files through snippets.
    /// </summary>
    public abstract class SnipetManager
    {
        protected string mXoopsRootPath;
        protected string mModuleName;

        /// <summary>
        /// Set before execute. Admin makes getAdmin insert "/admin" into the scanned paths.
        /// </summary>
        public bool Admin;
        /// <summary>
        /// When true, expanded markers are dropped instead of being kept as comments.
        /// </summary>
        public bool Remove;

        public SnipetManager(string xoopsRootPath, string moduleName)
        {
            mXoopsRootPath = xoopsRootPath;
            mModuleName = moduleName;
        }

        /// <summary>
        /// Does nothing here. Subclasses scan their directories and call executeSnippet for each
        /// file.
        /// </summary>
        public virtual void execute()
        {
        }

        protected void executeSnippet(string path)
        {
            // Open source file.
            FileStream file = null;
            StreamReader reader = null;
            // If the file cannot be opened, it is skipped without any error.
            try
            {
                file = new FileStream(path, FileMode.Open);
                reader = new StreamReader(file, Encoding.GetEncoding("EUC-JP"));
            }
            catch
            {
                return;
            }

            List<string> source = new List<string>();
            List<string> dest = new List<string>();

            // Load source file.
            while (!reader.EndOfStream)
            {
                source.Add(reader.ReadLine());
            }
            reader.Close();
            file.Close();

            // Stays false unless some snippet returned code, so files without a working marker are
            // never rewritten.
            bool needOverWrite = false;
            foreach (string line in source)
            {
                if (line.IndexOf("#cubson::") >= 0)
                {
                    int pos = line.IndexOf("#cubson::");
                    string indent = "";
                    if (pos > 0)
                    {
                        // Only text before the marker becomes the indent. For "    #cubson::f(a)"
                        // each generated line gets four leading spaces.
                        indent = line.Substring(0, pos);
                    }

                    // 9 is the length of "#cubson::", so the operation and parameters are parsed
                    // from the text after the marker.
                    string operation = getOperation(line.Substring(pos + 9));
                    string[] parameters = getParameters(line.Substring(pos + 9));

                    bool isExecutedCode = false;
                    AbstractSnippet snippet = getSnippet(operation, parameters);
                    if (snippet != null)
                    {
                        // The snippet receives the root path and module name just before getCodes
                        // runs, so that it can find data models.
                        snippet.XoopsRootPath = mXoopsRootPath;
                        snippet.ModuleName = mModuleName;

                        // Execute the code
                        string[] codes = snippet.getCodes();
                        if (codes != null && codes.Length > 0)
                        {
                            // Comment out
                            if (!Remove)
                            {
                                // The commented form no longer contains "#cubson::", so running
                                // the command again does not expand the marker twice.
                                dest.Add(operationCommentOut(line));
                            }

                            foreach (string code in codes)
                            {
                                dest.Add(indent + code);
                                needOverWrite = true;
                                isExecutedCode = true;
                            }
                        }
                    }
                    // Unknown operations, and snippets that return null or no lines, keep the
                    // original marker line.
                    if (!isExecutedCode)
                    {
                        dest.Add(line);
                    }
                }
                else
                {
                    dest.Add(line);
                }
            }

            if (needOverWrite)
            {
                // Save the overwrite file.
                file = new FileStream(path, FileMode.Create);
                StreamWriter writer = new StreamWriter(file, Encoding.GetEncoding("EUC-JP"));
                foreach (string code in dest)
                {
                    writer.WriteLine(code);
                }
                writer.Close();
                file.Close();
            }
        }

        /// <summary>
        /// The base returns null, which executeSnippet would add as a line, so subclasses supply
        /// the comment form.
        /// </summary>
        protected virtual string operationCommentOut(string code)
        {
            return null;
        }

        private string getOperation(string code)
        {
            // For "lazy_load(a, b)" the result is "lazy_load". A missing "(" or one at position 0
            // gives null.
            int pos = code.IndexOf("(");
            if (pos > 0)
            {
                return code.Substring(0, pos);
            }
            else
            {
                return null;
            }
        }

        private string[] getParameters(string code)
        {
            int start = code.IndexOf("(") + 1;
            // "f()" gives null, because nothing lies between the parentheses.
            if (start + 1 < code.Length)
            {
                string originalParam = code.Substring(start);
                List<string> dest = new List<string>();
                int splitStart = 0;
                int nest = 0;
                // Splits on commas and the closing parenthesis only at nesting depth zero. "a,
                // g(b, c), d)" gives "a", "g(b, c)" and "d".
                for (int index = 0; index < originalParam.Length; index++)
                {
                    if (originalParam[index] == '(')
                    {
                        nest++;
                    }
                    else if (originalParam[index] == ')' && nest > 0)
                    {
                        nest--;
                    }
                    else if (nest == 0 && (originalParam[index] == ',' || originalParam[index] == ')'))
                    {
                        dest.Add(originalParam.Substring(splitStart, index - splitStart).Trim());
                        splitStart = index + 1;
                    }
                }
                return dest.ToArray();
            }
            else
            {
                return null;
            }
        }

        protected virtual AbstractSnippet getSnippet(string operation, string[] parameters)
        {
            return null;
        }

        /// <summary>
        /// Get the strings to set in the path.
        /// </summary>
        /// <returns>admin path</returns>
        protected string getAdmin()
        {
            if (Admin)
            {
                return "/admin";
            }
            else
            {
                return null;
            }
        }
    }
}
