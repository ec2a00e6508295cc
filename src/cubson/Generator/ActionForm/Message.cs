/*
 * Holds a name and key pair read from an XML node and turns the key into PHP-style source text.
 * parseMessage looks through the node's attributes for "name" and "key" and builds a Message only
 * when it finds both. renderKey then emits a "const." key as a bare constant name and wraps any
 * other key in single quotes.
 */
using System;
using System.Xml;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.CUIFramework;
using cubson.Generator.Template;

namespace cubson.Generator.ActionForm
{
    class Message
    {
        public string Name;
        public string Key;

        public Message(string name, string key)
        {
            Name = name;
            Key = key;
        }

        public string renderKey()
        {
            // to 'a string' or 'a const name'
            if(Key.StartsWith("const.") && Key.Length > 6){
                // For example, "const.MAX_SIZE" yields MAX_SIZE, while "title" falls through to
                // the else branch and yields 'title'.
                return Key.Substring(6);
            }else{
                return "'" + Key + "'";
            }
        }

        public static Message parseMessage(XmlNode node)
        {
            string name = null;
            string key = null;

            for(int i = 0; i < node.Attributes.Count; ++i){
                if(node.Attributes.Item(i).Name == "name"){
                    name = node.Attributes.Item(i).Value;
                }else if(node.Attributes.Item(i).Name == "key"){
                    key = node.Attributes.Item(i).Value;
                }
            }
            // If either attribute is absent the caller gets null rather than a half-filled
            // Message, so callers must check for null.
            if(name != null && key != null){
                Message m = new Message(name, key);
                return m;
            }
            return null;
        }
    }
}
