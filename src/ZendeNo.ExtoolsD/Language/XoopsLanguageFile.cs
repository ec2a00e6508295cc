/*
 * Reads and writes message files made of define('NAME', 'value') lines, in EUC-JP, through a
 * MessageCatalog. Each subclass fixes the key prefix and the file name. AutoLoad and AutoSave
 * build the path from a root, the module and the language. AddMessage and RemoveMessage build keys
 * from prefix, module, type and value, and Save writes every message back as a define line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace ZendeNo.ExtoolsD.Language
{
	public abstract class XoopsLanguageFile
	{
		/// <summary>
		/// Set by each subclass; it is the last segment of the path built by getFileName.
		/// </summary>
		protected string mFileName="";
		
		private string mModuleName="";
		private string mLangName;
		/// <summary>
		/// Set by each subclass; it starts every key built by AddMessage and filters
		/// getMessageNameList.
		/// </summary>
		protected string mPrefix;

		public string Lang{get{return this.mLangName;}}
		public string Prefix{get{return mPrefix;}}
		private MessageCatalog mMessages = new MessageCatalog();

		public MessageCatalog Catalog
		{
			get{return mMessages;}
		}

		public XoopsLanguageFile(string lang)
		{
			mModuleName = "";
			mLangName	= lang;
		}
		public XoopsLanguageFile(string module, string lang)
		{
			mModuleName = module;
			mLangName = lang;
		}

		/// <summary>
		/// Returns false only when the file cannot be opened. Messages are added to the current
		/// catalog, which is not emptied first.
		/// </summary>
		public bool Load(string filename)
		{
			FileStream fs = null;
			try
			{
				fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
			}
			catch
			{
				return false;
			}

			System.Text.Encoding enc = System.Text.Encoding.GetEncoding("EUC-JP");
			StreamReader sr = new StreamReader(fs, enc);

			string line;

			// A line yields a message only if, after leading blanks, it starts with define and
			// "(", and holds the quoted name, a comma and the quoted value on that same line.
			while((line = sr.ReadLine()) != null)
			{
				line = this.trim(line);
				if (line.StartsWith("define") == true)
				{
					line = this.trim(line.Substring("define".Length));
					if (line.StartsWith("(") == true)
					{
						line = this.trim(line.Substring(1));

						string name;
						string value;

						name = getStringLiteral(line);
						// A define whose name is not on this line is skipped.
						if (name.Length == 0)
						{
							continue;
						}
						
						// Skips the name and its closing quote. For "'_MD_X', 'Hi');", pos is 1,
						// the cut starts at 1+5+1 = 7 and leaves ", 'Hi');", whose literal after
						// the comma is "Hi".
						int pos = line.IndexOf(name);
						line = this.trim(line.Substring(pos + name.Length + 1));

						if (line.StartsWith(",") == true)
						{
							line = line.Substring(1);
							value = getStringLiteral(line);
							mMessages.Add(new Message(name, value));
						}
					}
				}
			}
			sr.Close();
			fs.Close();

			return true;
		}

		public bool AutoLoad(string xoopsRootPath)
		{
			return this.Load(this.getFileName(xoopsRootPath));
		}

		/// <summary>
		/// With prefix "_MD", module "news", type "label" and value "post_date", the key is
		/// "_MD_NEWS_LABEL_POST_DATE" and the stored text is "post date".
		/// </summary>
		public bool AddMessage(string type, string value)
		{
			string key = "";
			if (this.mModuleName.Length > 0)
			{
				key = this.mPrefix + "_" + mModuleName.ToUpper() +
					  "_" + type.ToUpper() +
					  "_" + value.ToUpper();
			}
			else
			{
				key = this.mPrefix + "_" + type.ToUpper() +
					  "_" + value.ToUpper();
			}
			
			return this.mMessages.Add(new Message(key, value.Replace("_", " ")));
		}

		public bool Add(string key, string value)
		{
			return this.mMessages.Add(new Message(key, value));
		}
		
		public bool RemoveMessage(string type, string value)
		{
			// Builds the same key as AddMessage, with the module segment only when there is one.
			string key = this.mPrefix + (this.mModuleName.Length > 0 ? "_" + mModuleName.ToUpper() : "") +
						 "_" + type.ToUpper() +
						 "_" + value.ToUpper();
			return this.mMessages.Remove(new Message(key, value));
		}

		public bool RenameMessage(string oldName, string newName)
		{
			return this.mMessages.Rename(oldName, newName);
		}
		
		/// <summary>
		/// Only keys beginning with the prefix and "_" are listed, with that part cut off:
		/// "_MD_NEWS_TITLE" gives "NEWS_TITLE".
		/// </summary>
		public string[] getMessageNameList()
		{
			List<string> list = new List<string>();
			foreach(Message msg in this.mMessages.getMessages())
			{
				if(msg.Key.StartsWith(this.mPrefix + "_") == true)
				{
					list.Add(msg.Key.Substring(this.mPrefix.Length + 1));
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Takes a name as listed by getMessageNameList and puts the prefix back, returning null
		/// when there is no such message.
		/// </summary>
		public string getMessageValue(string key)
		{
			Message msg = this.mMessages.getMessage(this.mPrefix + "_" + key);
			if(msg != null)
			{
				return msg.Value;
			}
			else
			{
				return null;
			}
		}

		
		/// <summary>
		/// The first character is taken as the quote. Backslash skips the next character, and
		/// escapes are kept as written, but for \' in a single-quoted literal, which gives '. An
		/// unterminated literal or an empty string returns "".
		/// </summary>
		private string getStringLiteral(string str)
		{
			string literal = "";
			str = this.trim(str);
			if (str.Length == 0)
			{
				return literal;
			}
			string literalChar = str.Substring(0, 1);

			int i;
			int startEndPos = -1;
			for (i = 1; i < str.Length; i++)
			{
				if (str[i] == '\\')
				{
					i++;
				}
				else if (str[i] == literalChar[0])
				{
					startEndPos = i;
					break;
				}
			}
			if (startEndPos != -1)
			{
				// For "'a\'b');" the closing quote is found at 5, so characters 1 to 4 give a\'b,
				// which becomes a'b.
				literal = str.Substring (1, startEndPos-1);
				if (literalChar == "'")
				{
					literal = literal.Replace("\\'", "'");
				}
			}
			return literal;
		}

		/// <summary>
		/// Only leading spaces and tabs are removed; trailing ones stay, and a string made only of
		/// blanks comes back unchanged.
		/// </summary>
		private string trim(string str)
		{
			string tmpstr = str;
			for (int i = 0; i < str.Length; i++)
			{
				if (str.Substring(i, 1) != " " && str.Substring(i, 1) != "\t")
				{
					tmpstr = str.Substring(i);
					break;
				}
			}
			return tmpstr;
		}

		/// <summary>
		/// Returns false only when the file cannot be created. Any existing file is overwritten,
		/// and every message in the catalog is written, whatever its prefix.
		/// </summary>
		public bool Save(string filename)
		{
			FileStream fs = null;
			try
			{
				fs = new FileStream(filename, FileMode.Create);
			}
			catch
			{
				return false;
			}

			Message[] msgs = this.mMessages.Messages;
			System.Text.Encoding enc = System.Text.Encoding.GetEncoding("EUC-JP");

			StreamWriter sw = new StreamWriter(fs, enc);

			sw.WriteLine("<?php");
			sw.WriteLine("");


			// A value a"b$c is written as a\"b\$c, while a\"b is left as it is.
			foreach (Message msg in msgs)
			{
				// Values are written inside double quotes; a " or $ that is not escaped yet gets a
				// backslash, so PHP neither ends the string there nor interpolates.
				sw.WriteLine("define('" + msg.Key + "', \"" + Regex.Replace(msg.Value, @"(?<!\\)((?:\\\\)*)([""$])", "$1\\$2") + "\");");
			}

			sw.WriteLine("");
			sw.WriteLine("?>");
			sw.Close();
			fs.Close();

			return true;
		}

		public bool AutoSave(string xoopsRootPath)
		{
			return this.Save(this.getFileName(xoopsRootPath));
		}

		/// <summary>
		/// Root "/www", module "news", language "english" and main.php give
		/// "/www/modules/news/language/english/main.php".
		/// </summary>
		protected string getFileName(string root)
		{
			return root + "/modules/" + mModuleName + "/language/" + this.mLangName + "/" + this.mFileName;
		}
	}

	// specialized class
	public class XoopsMainLanguageFile : XoopsLanguageFile
	{
		/// <summary>
		/// Main messages: keys start with _MD, file main.php.
		/// </summary>
		public XoopsMainLanguageFile(string module, string lang)
			: base(module, lang)
		{
			mPrefix = "_MD";
			mFileName = "main.php";
		}
		public XoopsMainLanguageFile(string lang)
			: base(lang)
		{
			mPrefix = "_MD";
			mFileName = "main.php";
		}
	}

	public class XoopsAdminLanguageFile : XoopsLanguageFile
	{
		/// <summary>
		/// Admin messages: keys start with _AD, file admin.php.
		/// </summary>
		public XoopsAdminLanguageFile(string module, string lang)
			: base(module, lang)
		{
			mPrefix = "_AD";
			mFileName = "admin.php";
		}

		public XoopsAdminLanguageFile(string lang)
			: base(lang)
		{
			mPrefix = "_AD";
			mFileName = "admin.php";
		}
	}

	public class XoopsModinfoLanguageFile : XoopsLanguageFile
	{
		/// <summary>
		/// Module info messages: keys start with _MI, file modinfo.php.
		/// </summary>
		public XoopsModinfoLanguageFile(string module, string lang)
			: base(module, lang)
		{
			mPrefix = "_MI";
			mFileName = "modinfo.php";
		}

		public XoopsModinfoLanguageFile(string lang)
			: base(lang)
		{
			mPrefix = "_MI";
			mFileName = "modinfo.php";
		}
	}

	public class XoopsBlockLanguageFile : XoopsLanguageFile
	{
		/// <summary>
		/// Block messages: keys start with _MB, file block.php.
		/// </summary>
		public XoopsBlockLanguageFile(string module, string lang)
		: base(module, lang)
		{
			mPrefix = "_MB";
			mFileName = "block.php";
		}

		public XoopsBlockLanguageFile(string lang)
			: base(lang)
		{
			mPrefix = "_MB";
			mFileName = "block.php";
		}
	}
}
