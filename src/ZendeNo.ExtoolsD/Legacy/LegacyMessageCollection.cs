/*
 * Reads and writes one module's legacy per-language PHP catalogs, where each message is a define
 * named PREFIX_DIRNAME_TYPE_NAME. Load scans every language directory under
 * modules/<dirname>/language and parses the catalog file in each. It stores translations under the
 * upper-cased type and name. Save rebuilds the file for every known language from the messages.
 * Per-language encodings choose the reader and writer charset, and GetCollection builds a loaded
 * collection for one of the four catalog kinds.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ZendeNo.ExtoolsD.MessageCatalog;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace ZendeNo.ExtoolsD.Legacy
{
	/// <summary>
	/// 旧Xoopsで作成された言語定義ファイル（type/name.php）を
	/// 管理する為に使用。
	/// </summary>
	public class LegacyMessageCollection : MessageCollection
	{
		public enum CatalogType
		{
			MAIN,
			ADMIN,
			BLOCK,
			MODINFO
		}
		
		protected string mXoopsRootPath;
		protected string mDirname;
		protected string mCatalogName;
		protected string mPrefix;
		
		private List<string> mLanguages;
		private Dictionary<string,string> mEncodes;
		
		public LegacyMessageCollection(string xoopsRootPath,
		                               string dirname,
		                               string prefix,
		                               string catalogName)
		{
			mXoopsRootPath = xoopsRootPath;
			mDirname = dirname;
			mPrefix = prefix;
			mCatalogName = catalogName;
			mLanguages = new List<string>();
			
			mEncodes = new Dictionary<string,string>();
			// Japanese and Korean default to EUC encodings. Any other language without an entry
			// uses the stream defaults when reading and writing.
			mEncodes["japanese"] = "EUC-JP";
			mEncodes["korean"] = "EUC-KR";
		}

		public void SetEncode(string langName, string encode)
		{
			mEncodes[langName] = encode;
		}
		
		public override Message AddMessage(string name)
		{
			// Names are stored upper-cased, and an existing match is returned instead of a
			// duplicate, so adding the same name twice is harmless.
			Message msg = GetMessage(name.ToUpper());
			if (msg == null) {
				msg = new Message(name.ToUpper());
				mMessages.Add(msg);
			}
			return msg;
		}
		
		public override Message AddMessage(string type, string name)
		{
			Message msg = GetMessage(type.ToUpper(), name.ToUpper());
			if (msg == null) {
				msg = new Message(type.ToUpper(), name.ToUpper());
				mMessages.Add(msg);
			}
			return msg;
		}
		
		public override void RemoveMessage(string type, string name)
		{
			// If nothing matches, Remove gets null and the list is left unchanged.
			Message msg = GetMessage(type.ToUpper(), name.ToUpper());
			mMessages.Remove(msg);
		}

		public override void RemoveMessage(string name)
		{
			Message msg = GetMessage(name.ToUpper());
			mMessages.Remove(msg);
		}
		
		public void RenameMessage(string old_type, string old_name,
		                          string new_type, string new_name)
		{
			// The lookup upper-cases the old names, while the new type and name are stored exactly
			// as given.
			Message msg = GetMessage(old_type.ToUpper(), old_name.ToUpper());
			if (msg != null) {
				msg.Type = new_type;
				msg.Name = new_name;
			}
		}
		
		public bool Save(Logger logger)
		{			
			foreach (string lang in GetLanguages()) {
				FileTemplate f = new FileTemplate(mDirname, mCatalogName);
				
				if (mEncodes.ContainsKey(lang)) {
					f.Encode = mEncodes[lang];
				}
				
				foreach (Message msg in mMessages) {
					// Messages without a type cannot form a define name and are not written.
					if (msg.Type == null) {
						continue;
					}
					string trans = msg.GetTranslation(lang);
					
					// Example: an empty Japanese text falls back to the English one, and if that
					// is missing or empty too, to the message name.
					if (trans == null || trans != null && trans.Length == 0) {
						trans = msg.GetTranslation("english");
						if (trans == null || trans != null && trans.Length == 0) {
							trans = msg.Name;
						}
					}
					
					// Example: prefix "_MD", dirname "news", type "btn" and name "ok" give
					// define('_MD_NEWS_BTN_OK', "..."). A " or $ that is not escaped yet gets a
					// backslash, so PHP neither ends the string there nor interpolates.
					f.AppendCode(
						"define('"+mPrefix.ToUpper()+"_"+mDirname.ToUpper()+"_"+msg.Type.ToUpper()+"_"+msg.Name.ToUpper()+"', \""+Regex.Replace(trans, @"(?<!\\)((?:\\\\)*)([""$])", "$1\\$2")+"\");");
				}
				
				string path = mXoopsRootPath + "/modules/"+mDirname+"/language/"+lang;
				if (!Directory.Exists(path)) {
					try {
						Directory.CreateDirectory(path);
					}
					catch (Exception e) {
						// When creation fails and a logger is present, the error is recorded and
						// SaveTo still runs below, where it logs its own failure.
						if (logger != null) {
							logger.AddError(e.Message);
						} else {
							throw e;
						}
					}
					f.SaveTo(path + "/", logger);
				} else {
					f.SaveTo(path + "/", logger);
				}
			}
			// The result reflects every error on the logger, including ones logged before this
			// call.
			return logger == null || !logger.IsError;
		}
		
		public bool Load(Logger logger)
		{
			char[] slashes = {'/','\\'};
			string[] buf;
			
			// The last segment of each subdirectory path, split on either slash, is taken as a
			// language. The result is true even when a catalog fails to load.
			foreach (string path in Directory.GetDirectories(mXoopsRootPath + "/modules/" + mDirname + "/language/")) {
				buf = path.Split(slashes);

				string lang = buf[buf.Length - 1];
				if (!mLanguages.Contains(lang)) {
					mLanguages.Add(lang);
				}

				oldLoad(lang, logger);
			}
			return true;
		}
		
		private bool oldLoad(string langName, Logger logger)
		{
			string path = mXoopsRootPath + "/modules/" + mDirname + "/language/" + langName + "/" + mCatalogName;
			FileStream fs = null;
			try {
				fs = new FileStream(path, FileMode.Open);
			}
			catch (Exception e) {
				if (logger != null) {
					logger.AddError(e.Message);
					return false;
				} else {
					throw e;
				}
			}
			
			StreamReader sr = null;
			// An unknown encoding name is logged and the file is read with the reader's default
			// encoding instead.
			if (mEncodes.ContainsKey(langName)) {
				try {
					Encoding enc = Encoding.GetEncoding(mEncodes[langName]);
					sr = new StreamReader(fs, enc);
				}
				catch (ArgumentException e) {
					if (logger != null) {
						sr = new StreamReader(fs);
						logger.AddError(e.Message);
					} else {
						fs.Close();
						throw e;
					}
				}
				
			} else {
				sr = new StreamReader(fs);
			}
			
			string line;
			// Only lines that start, after leading blanks, with define( followed by a quoted name
			// are parsed; anything else is skipped.
			while ((line = sr.ReadLine()) != null) {
				line = trim(line);
				if (line.StartsWith("define")) {
					line = trim(line.Substring("define".Length));
					if (line.StartsWith("(")) {
						line = trim(line.Substring(1));
						string message = getStringLiteral(line);
						// A define whose name is not on this line is skipped.
						if (message.Length == 0) {
							continue;
						}
						int index = line.IndexOf(message);
						// The + 1 steps past the closing quote of the name literal.
						line = trim(line.Substring(index + message.Length + 1));
						if (line.StartsWith(",")) {
							line = line.Substring(1);
							string translation = getStringLiteral(line);
							
							char[] underscore = {'_'};
							string[] parts = message.Split(underscore);
							// Example: "_MD_NEWS_BTN_OK" splits into "", "MD", "NEWS", "BTN",
							// "OK"; the leading empty part is why "_"+parts[1] is compared with
							// the prefix. The dirname takes as many parts as it has, d, and the
							// parts after the type are rejoined with underscores, so names may
							// contain them.
							int d = mDirname.Split(underscore).Length;
							// parts.Length >= 4 + d leaves room for the empty lead, the prefix, d
							// dirname parts, the type and at least one name part. For example,
							// dirname "my_mod" gives d = 2, and "_MD_MY_MOD_BTN_OK" has 6 parts.
							if (parts.Length >= 4 + d && "_"+parts[1] == mPrefix.ToUpper() && string.Join("_", parts, 2, d) == mDirname.ToUpper()) {
								string name = "";
								for (int i = 3 + d; i < parts.Length; i++) {
									if (name.Length > 0) {
										name += "_";
									}
									name += parts[i];
								}
								Message msg = AddMessage(parts[2 + d], name);
								// A second define of the same name in this file overwrites the
								// first.
								msg.SetTranslation(langName, translation);
							}
						}
					}
				}
			}
			sr.Close();
			fs.Close();

			return true;
		}
		
		/// <summary>
		/// Returns the text between the opening quote, single or double, and its matching close,
		/// skipping backslash-escaped characters. Escapes are kept as written, but for \' in a
		/// single-quoted literal, which gives '. An unterminated literal or empty input gives the
		/// empty string.
		/// </summary>
		private string getStringLiteral(string str)
		{
			string ret = "";
			
			str = trim(str);
			if (str.Length == 0) {
				return ret;
			}
			string token = str.Substring(0,1);
			int index = -1;
			for (int i = 1; i < str.Length; i++) {
				// A backslash skips the character after it, so an escaped quote never closes the
				// literal.
				if (str[i] == '\\') {
					i++;
					continue;
				}
				if (str[i] == token[0]) {
					index = i;
					break;
				}
			}

			if (index != -1) {
				ret = str.Substring(1,index-1);
				if (token == "'") {
					ret = ret.Replace("\\'", "'");
				}
			}

			return ret;
		}
		
		private string trim(string str)
		{
			string ret = str;
			// Only leading spaces and tabs are removed; a string made only of blanks comes back
			// unchanged.
			for (int i = 0; i < str.Length; i++) {
				if (str.Substring(i,1) != " " && str.Substring(i,1) != "\t") {
					ret = str.Substring(i);
					return ret;
				}
			}
			return ret;
		}
		
		protected override string[] GetLanguages()
		{
			// Languages found by Load come first, followed by any that appear only in message
			// translations.
			foreach (string lang in base.GetLanguages()) {
				if (!mLanguages.Contains(lang)) {
					mLanguages.Add(lang);
				}
			}
			return mLanguages.ToArray();
		}
		
		public static LegacyMessageCollection GetCollection(string xoopsRootPath, string dirname,
		                                                    CatalogType type, Logger logger)
		{
			LegacyMessageCollection collection = null;
			// Each kind fixes the define prefix and the catalog file name, and the collection is
			// loaded at once. A value outside the four kinds returns null.
			switch (type) {
				case CatalogType.MAIN:
					collection = new LegacyMessageCollection(xoopsRootPath, dirname, "_MD", "main.php");
					collection.Load(logger);
					break;
				case CatalogType.ADMIN:
					collection = new LegacyMessageCollection(xoopsRootPath, dirname, "_AD", "admin.php");
					collection.Load(logger);
					break;
				case CatalogType.BLOCK:
					collection = new LegacyMessageCollection(xoopsRootPath, dirname, "_MB", "block.php");
					collection.Load(logger);
					break;
				case CatalogType.MODINFO:
					collection = new LegacyMessageCollection(xoopsRootPath, dirname, "_MI", "modinfo.php");
					collection.Load(logger);
					break;
			}
			return collection;
		}
	}
}
