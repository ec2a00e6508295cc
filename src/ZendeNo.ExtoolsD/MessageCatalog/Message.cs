/*
 * Holds one message's type and name with a per-language translation map. A null Type marks a
 * message addressed by name alone.
 */
using System;
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.MessageCatalog
{
	/// <summary>
	/// 1つのメッセージと、そのメッセージに対する、
	/// 各国語に翻訳されたメッセージを保持する型。
	/// </summary>
	public class Message
	{
		public string Name = "";
		public string Type;

		public string[] Languages
		{
			get {
				// Returns a copy of the language keys, so callers cannot change the map through
				// it.
				string[] keys = new string[mTranslations.Keys.Count];
				mTranslations.Keys.CopyTo(keys, 0);
				return keys;
			}
		}

		protected Dictionary<string, string> mTranslations;

		public Message(string name)
		{
			Name = name;
			Type = null;
			mTranslations = new Dictionary<string, string>();
		}

		public Message(string type, string name)
		{
			Name = name;
			Type = type;
			mTranslations = new Dictionary<string, string>();
		}

		public void AddTranslation(string language, string translation)
		{
			// AddTranslation keeps the first text for a language, while SetTranslation replaces
			// it.
			if (!mTranslations.ContainsKey(language)) {
				mTranslations.Add(language, translation);
			}
		}

		public void SetTranslation(string language, string translation)
		{
			mTranslations[language] = translation;
		}

		public string GetTranslation(string language)
		{
			if (mTranslations.ContainsKey(language)) {
				return mTranslations[language];
			}
			// An absent language gives null rather than an empty string.
			return null;
		}
	}
}
