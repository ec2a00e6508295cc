/*
 * Keeps a list of messages that is unique by Key. Add refuses a key already present, Replace
 * removes and re-adds, and lookups scan the list for the first matching key. Messages returns a
 * new array ordered by key.
 */
using System;
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.Language
{
	/// <summary>
	/// Message名前空間の基本要素。
	/// メッセージカタログやメッセージを扱うクラスで共通して利用する。
	/// </summary>
	public class MessageCatalog
	{
		public Message[] Messages
		{
			get {
				return this.getMessages();
			}
		}
		
		public int Count
		{
			get {
				return mMessages.Count;
			}
		}
		
		private List<Message> mMessages = new List<Message>();
		
		public bool Add(Message message)
		{
			// A duplicate key returns false and leaves the existing message in place.
			Message msg = Item(message.Key);
			if (msg != null) {
				return false;
			}
			mMessages.Add(message);
			return true;
		}
		
		public bool Replace(Message message)
		{
			// If no message has that key, Remove does nothing and the result is just Add's.
			Remove(message);
			return Add(message);
		}
		
		public bool Remove(Message message)
		{
			foreach (Message m in mMessages) {
				if (m.Key == message.Key) {
					mMessages.Remove(m);
					return true;
				}
			}
			return false;
		}
		
		public bool Rename(string oldName, string newName)
		{
			foreach (Message m in mMessages) {
				if (m.Key == oldName) {
					m.Key = newName;
					return true;
				}
			}
			return false;
		}
		
		public Message Item(string key)
		{
			foreach (Message msg in mMessages) {
				if (msg.Key == key) {
					return msg;
				}
			}
			return null;
		}
		
		public Message getMessage(string key)
		{
			Message msg = null;
			foreach (Message m in mMessages) {
				if (m.Key == key) {
					msg = m;
					break;
				}
			}
			return msg;
		}
		
		public Message[] getMessages()
		{
			string[] keys = new string[mMessages.Count];
			Message[] messages = new Message[mMessages.Count];
			
			int index = 0;
			foreach (Message m in mMessages) {
				keys[index++] = m.Key;
			}
			
			// Keys are ordered with Array.Sort's default string comparison, then each one is
			// mapped back through Item.
			Array.Sort(keys);
			
			index = 0;
			foreach (string key in keys) {
				messages[index++] = this.Item(key);
			}
			
			return messages;
		}
	}
}
