/*
 * Holds one name and value pair, built either directly or from an XML node's name and value
 * attributes. parseVar returns null unless both attributes are present.
 */
using System.Xml;
namespace cubson.Generator.ActionForm
{
    /**
     * 名前と値の組を保持する
     */
    class Var
    {
        public string Name;
        public string Value;

        /**
         * Var constructor.
         * 
         * @param string name
         * @param string value
         */
        public Var(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /**
         * XMLノードからunserializeする
         * @param XmlNode ノード
         * @return Var
         */
        public static Var parseVar(XmlNode node)
        {
            string name = null;
            string value = null;

            // Every attribute other than name and value is skipped.
            for (int i = 0; i < node.Attributes.Count; i++)
            {
                if (node.Attributes.Item(i).Name == "name")
                {
                    name = node.Attributes.Item(i).Value;
                }
                else if (node.Attributes.Item(i).Name == "value")
                {
                    value = node.Attributes.Item(i).Value;
                }
            }

            // Both attributes must be present, so a node without value yields null rather than a
            // half-filled Var. An attribute whose value is an empty string still counts as
            // present.
            if (name != null && value != null)
            {
                Var var = new Var(name, value);
                return var;
            }
            return null;
        }
    }
}
