/*
 * Small string helpers for XOOPS names, plus a reader that pulls the database table prefix out of
 * a PHP main file.
 */
using System;
using System.IO;
using System.Collections;

namespace ZendeNo.ExtoolsD
{
	/// <summary>
	/// Xoopsの共通機能を提供するクラス。
	/// </summary>
	public class XoopsUtils
	{
		/// <summary>
		/// 指定された文字列の先頭を大文字にして返す。
		/// </summary>
		public static string Ucfirst(string str)
		{
			// Null or empty input gives null. Otherwise only the first character is upper-cased;
			// for example, "news" gives "News".
			if (str != null && str.Length > 0) {
				if (str.Length == 1) {
					return str.ToUpper();
				} else {
					return str.Substring(0,1).ToUpper() + str.Substring(1);
				}
			} else {
				return null;
			}
		}

		/// <summary>
		/// 渡されたモジュール名、メッセージシンボル（識別名）から、
		/// モジュールのメッセージボディの定義名を作成する。
		/// </summary>
		public static string MessageBodyDefine(string moduleName, string name)
		{
			// Example: module "news" and name "title" give NEWS_TITLE.
			return moduleName.ToUpper() + "_" + name.ToUpper();
		}
		
		/// <summary>
		/// メインファイルをパースして、定義されているパラメータをHashtableに入れて返す。
		/// </summary>
		public static Hashtable ParseMainFile(string filepath)
		{
			Hashtable ret = new Hashtable();

			FileStream fs = null;
			try {
				// Any failure to open the file gives an empty table rather than an exception.
				fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
			}
			catch (FileNotFoundException) {
				return ret;
			} catch (System.Security.SecurityException) {
				return ret;
			} catch {
				return ret;
			}
			
			StreamReader sr = new StreamReader(fs);
			string line;
			while ((line = sr.ReadLine()) != null) {
				int idx = line.IndexOf("define('XOOPS_DB_PREFIX', '");
				// Every line is checked, so a later matching define overwrites an earlier one. The
				// match is exact, including the single space after the comma.
				if (idx >= 0) {
					string buf = line.Substring(idx);
					int prelen = "define('XOOPS_DB_PREFIX', '".Length;
					int idx2 = buf.IndexOf("'", prelen);
					// Example: define('XOOPS_DB_PREFIX', 'xoops'); yields "xoops", whatever follows
					// the closing quote. Without a closing quote, idx2 is -1 and Substring throws.
					ret["XOOPS_DB_PREFIX"] = buf.Substring(prelen, (idx2-prelen));
				}
			}
			sr.Close();
			fs.Close();
			
			return ret;
		}
		
		public static string ParseMainFile(string filepath, string name)
		{
			// Returns the prefix found in the file, or null if none is found.
			Hashtable t = ParseMainFile(filepath);
			if (t.ContainsKey("XOOPS_DB_PREFIX")) {
				return (string)t["XOOPS_DB_PREFIX"];
			}
			
			return null;
		}
	}
}
