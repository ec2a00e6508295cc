/*
 * Base for message sets. Subclasses decide how messages are added and removed, while lookup by
 * type and name and the language list work on the shared list.
 */
using System;
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.MessageCatalog
{
	/// <summary>
	/// メッセージ（Message）の集合を管理する基底クラス。
	/// </summary>
	public abstract class MessageCollection
	{
		protected List<Message> mMessages;
		
		public abstract Message AddMessage(string type, string name);
		public abstract Message AddMessage(string name);
		public abstract void RemoveMessage(string type, string name);
		public abstract void RemoveMessage(string name);
		
		protected MessageCollection()
		{
			mMessages = new List<Message>();
		}
		
		/// <summary>
		/// 種別と名前が一致するメッセージを返す。
		/// 見つからない場合はnullを返す。
		/// </summary>
		public Message GetMessage(string type, string name)
		{
			foreach (Message msg in mMessages) {
				// Both fields must match exactly, case included, and the first match is returned.
				if (msg.Type == type && msg.Name == name) {
					return msg;
				}
			}
			return null;
		}
		
		/// <summary>
		/// 種別を持たない、名前が一致するメッセージを返す。
		/// </summary>
		public Message GetMessage(string name)
		{
			// Only messages whose Type is null match here.
			return GetMessage(null, name);
		}
		
		/// <summary>
		/// 保持しているメッセージの翻訳に含まれる言語名を、
		/// 重複なしで返す。
		/// </summary>
		protected virtual string[] GetLanguages()
		{
			List<string> languages = new List<string>();
			// Languages are listed in the order they are first met across the messages.
			foreach (Message msg in mMessages) {
				foreach (string lang in msg.Languages) {
					if (!languages.Contains(lang)) {
						languages.Add(lang);
					}
				}
			}
			return languages.ToArray();
		}
	}
}
