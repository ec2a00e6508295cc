using System;

namespace ZendeNo.ExtoolsD.Language {
	public class Message {
		/// <summary>
		/// MessageKey
		/// </summary>
		
		public string Key;
		/// <summary>
		/// MessageValue
		/// </summary>
		
		public string Value;
		/// <summary>
		/// MessageValueXMLString
		/// </summary>
		
		public String XMLValue {
			get {
				return getXMLValue();
			}
			// The setter unescapes the text, as setXMLValue does.
			set {
				setXMLValue(value);
			}
		}

		/// <summary>
		/// MessageConstructor
		/// </summary>
		
		public Message() {
			Key = "";
			Value = "";
		}

		/// <summary>
		/// MessageConstructor
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="value">Value</param>
		
		public Message(string key, string value) {
			Key = key;
			Value = value;
		}		
		
		/// <summary>
		/// GetXMLValue
		/// </summary>
		/// <returns></returns>

		public string getXMLValue() {
			// The ampersand must be escaped first; otherwise the ampersands added for &lt; and
			// &gt; would be escaped a second time.
			string xmlValue = Value;
			xmlValue = xmlValue.Replace("&", "&amp;");
			xmlValue = xmlValue.Replace("<", "&lt;");
			xmlValue = xmlValue.Replace(">", "&gt;");
			return xmlValue;
		}

		/// <summary>
		/// SetXMLValue
		/// </summary>
		/// <param name="value">deserialized XMLValue</param>
		
		public void setXMLValue(string value) {
			// Reverses the escaping in the opposite order, so "&amp;lt;" becomes "&lt;" and not
			// "<".
			value = value.Replace("&gt;", ">");
			value = value.Replace("&lt;", "<");
			value = value.Replace("&amp;", "&");
			Value = value;
		}
	}
}
