/*
 * Parses one MySQL table into a data model and writes it as a cubson-mapping XML file at
 * .xml/data/<name>.cbs.xml. Generate adds a class element with the table name, an id element for
 * the first primary key, and one property element for each other column. Relation elements are
 * gathered in optionNodes while those are built and appended to the class after all properties.
 * Relations are looked for only when a directory name was given: one-to-many sets come from other
 * module tables that contain this table's key, and many-to-one links come from columns named after
 * another table's key.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.Legacy;

namespace cubson.Generator
{
    class XoopsObjectXMLGenerator : IProjectGenerator
    {
        private XmlDocument mDocument;
        /// <summary>
        /// Holds "set" and "many-to-one" nodes built during Generate. They are added to the class
        /// node only after every property element.
        /// </summary>
        private List<XmlNode> optionNodes;

        private string mDBprefix;
        private string mDirname;
        private string mName;

        public XoopsObjectXMLGenerator(String dbPrefix, String dirname, String name)
        {
            mDBprefix = dbPrefix;
            mDirname = dirname;
            // Lowercased once here, so the table attribute, the own-table check and the output
            // file name all use the lowercase form.
            mName = name.ToLower();
            optionNodes = new List<XmlNode>();
        }

        /// <summary>
        /// Without a directory name, mDirname stays null, which turns off both kinds of relation
        /// lookup in Generate.
        /// </summary>
        public XoopsObjectXMLGenerator(String dbPrefix, String name) : this(dbPrefix, null, name)
        {
        }

        #region Public Method
        public String GetDirectory()
        {
            return ".xml/data";
        }

        public void Generate(String basePath, Logger logger)
        {
            MySQLParser parser;
            if (mDirname != null)
                parser = new MySQLParser(mDBprefix, mDirname, mName);
            else
                parser = new MySQLParser(mDBprefix, mName);
            DatabaseDataModel model = parser.Parse("xcube", logger);

            // When parsing reports an error, Generate returns before creating a document, so no
            // file is written.
            if (logger.IsError)
                return;
            this.mDocument = new XmlDocument();

            #region ROOT
                XmlDeclaration xmldecl = this.mDocument.CreateXmlDeclaration("1.0", "utf-8", null);
                this.mDocument.PrependChild(xmldecl);

                XmlNode mapping = this.mDocument.CreateElement("cubson-mapping");
                this.mDocument.AppendChild(mapping);
            #endregion

            #region class
                XmlNode classNode = this.mDocument.CreateElement("class");
                classNode.Attributes.Append(createAttribute("table", mName));
                mapping.AppendChild(classNode);
                #region id
                    XmlNode id = this.mDocument.CreateElement("id");
                    // Only the first primary key becomes the id. Its type attribute is added only
                    // if some field's name matches that key exactly.
                    id.Attributes.Append(createAttribute("name", model.PrimaryKeys[0].ToLower()));
                    foreach(Field f in model.Fields){
                        if(f.Name == model.PrimaryKeys[0]){
                            id.Attributes.Append(createAttribute("type", LegacyUtils.ConvertDTYPE(f.Type)));
                            break;
                        }
                    }
                    id.Attributes.Append(createAttribute("column", model.PrimaryKeys[0]));
                    // The key must contain an underscore that is not its first character and must
                    // split into exactly two parts. So "item_id" qualifies, while "item_sub_id" is
                    // skipped.
                    if (model.PrimaryKeys[0].IndexOf("_") > 0 && mDirname!= null){
                        String[] keyParts = model.PrimaryKeys[0].Split('_');
                        if (keyParts.Length == 2){
                            String[] allTables = MySQLParser.GetTables();
                            // For example, prefix "XOOPS", directory "Shop" and table "item" give
                            // "xoops_shop_". Every other table starting with that prefix, such as
                            // "xoops_shop_order", is parsed as "order".
                            String prefix = mDBprefix.ToLower() + "_" + mDirname.ToLower()+"_";
                            foreach (String s in allTables){
                                if (s.StartsWith(prefix) && s != prefix + mName.ToLower()){
                                    String tableName = s.Substring(prefix.Length);
                                    // 親テーブルからの参照情報リストを付加する
                                    MySQLParser p = new MySQLParser(mDBprefix, mDirname, tableName);
                                    DatabaseDataModel pm = p.Parse("xcube", logger);
                                    if (pm != null){
                                        foreach (Field f in pm.Fields){
                                            // If that table has a column named like this key, a
                                            // set named "mOrder" is added, with the column as its
                                            // key and a one-to-many to "Entity.order".
                                            if (f.Name == model.PrimaryKeys[0]){
                                                XmlNode set = this.mDocument.CreateElement("set");
                                                set.Attributes.Append(createAttribute("name", "m" + XoopsUtils.Ucfirst(pm.Name)));
                                                XmlNode keyNode = this.mDocument.CreateElement("key");
                                                XmlNode columnNode = this.mDocument.CreateElement("column");
                                                columnNode.Attributes.Append(createAttribute("name", f.Name));
                                                keyNode.AppendChild(columnNode);
                                                set.AppendChild(keyNode);
                                                {
                                                    XmlNode oneToManyNode = this.mDocument.CreateElement("one-to-many");
                                                    oneToManyNode.Attributes.Append(createAttribute("class", "Entity." + pm.Name));
                                                    set.AppendChild(oneToManyNode);
                                                }
                                                optionNodes.Add(set);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    {
                        // Every id element gets a generator child of type "increment".
                        XmlNode generator = this.mDocument.CreateElement("generator");
                        generator.Attributes.Append(createAttribute("type", "increment"));
                        id.AppendChild(generator);
                    }
                    classNode.AppendChild(id);
                #endregion

                #region property
                    foreach (Field f in model.Fields){
                        Boolean isId = false;
                        foreach (String s in model.PrimaryKeys){
                            if (s == f.Name){
                                isId = true;
                            }
                        }
                        if (isId) continue;
                        XmlNode property = this.mDocument.CreateElement("property");
                        property.Attributes.Append(createAttribute("name", f.Name.ToLower()));
                        property.Attributes.Append(createAttribute("type", LegacyUtils.ConvertDTYPE(f.Type)));
                        property.Attributes.Append(createAttribute("column", f.Name));
                        // not-null is always written as "true" or "false". length is added only
                        // for string fields, and default only when it is non-empty.
                        if (f.Required)
                            property.Attributes.Append(createAttribute("not-null", "true"));
                        else
                            property.Attributes.Append(createAttribute("not-null", "false"));
                        if (f.Type == "string")
                            property.Attributes.Append(createAttribute("length", f.Length.ToString()));
                        if (f.Default != null && f.Default.Length > 0)
                            property.Attributes.Append(createAttribute("default", f.Default));
                        // A column such as "category_id" is matched with table "category". A
                        // many-to-one named "mCategory" is queued only if that table parses and
                        // its first primary key is exactly "category_id".
                        if (f.Name.IndexOf('_') > 0 && mDirname!=null){
                            String[] columnParts = f.Name.Split('_');
                            if (columnParts.Length == 2){
                                MySQLParser p = new MySQLParser(mDBprefix, mDirname, columnParts[0]);
                                DatabaseDataModel pm = p.Parse();
                                if (pm != null && pm.PrimaryKeys[0] == f.Name){
                                    XmlNode manyToOneNode = this.mDocument.CreateElement("many-to-one");
                                    manyToOneNode.Attributes.Append(createAttribute("name", "m"+ucfirst(columnParts[0])));
                                    manyToOneNode.Attributes.Append(createAttribute("column", f.Name));
                                    manyToOneNode.Attributes.Append(createAttribute("class", "Entity." + columnParts[0]));
                                    optionNodes.Add(manyToOneNode);
                                }
                            }
                        }
                        classNode.AppendChild(property);
                    }
                #endregion

                #region オプションノード
                    if (optionNodes.Count > 0){
                        foreach (XmlNode node in optionNodes)
                            classNode.AppendChild(node);
                    }
                #endregion
            #endregion
            // When saving fails, the message goes to the logger, and only with a null logger is
            // the exception rethrown.
            try{
                mDocument.Save(basePath+"/"+GetDirectory()+"/"+mName+".cbs.xml");
            }catch (Exception e){
                if (logger != null)
                    logger.AddError(e.Message);
                else
                    throw e;
            }
        }
        #endregion

        #region private method
        /// <summary>
        /// Creates the attribute from mDocument, so it can be called only after Generate has
        /// assigned a new document.
        /// </summary>
        private XmlAttribute createAttribute(String name, String value)
        {
            XmlAttribute a = this.mDocument.CreateAttribute(name);
            a.Value = value;
            return a;
        }

        private string ucfirst(string str){
            return XoopsUtils.Ucfirst(str);
        }
        #endregion
    }

    
}
