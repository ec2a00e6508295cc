/*
 * Builds a DatabaseDataModel from an XML mapping file. Each class element under the root names the
 * model by its table attribute. Its id and property children become fields, with id also a primary
 * key, and its set, many-to-one and one-to-one children become relation properties. Parse starts a
 * fresh model in mDataModel, which the private parse methods fill. Any exception is logged and
 * gives null, or is rethrown when the logger is null.
 */
using System;
using System.Xml;

namespace ZendeNo.ExtoolsD.Object
{
	public class XMLMappingParser : IDatabaseParser
	{
		private string mMappingFilePath;

		private DatabaseDataModel mDataModel;

		public XMLMappingParser(string path)
		{
			mMappingFilePath = path;
		}

		public DatabaseDataModel Parse(Logger logger)
		{
			try
			{
				var xml = new XmlDocument();
				xml.Load(mMappingFilePath);

				mDataModel = new DatabaseDataModel();

				var docment = xml.DocumentElement;
				foreach (XmlNode node in docment.ChildNodes)
				{
					// All class elements fill the same model, so a later table attribute replaces
					// the earlier name.
					if (node.Name == "class")
					{
						this.parseClass(node);
					}
				}

				return mDataModel;
			}
			catch (Exception ex)
			{
				if (logger != null)
				{
					logger.AddError(ex.Message);
					return null;
				}
				else
				{
					throw ex;
				}
			}
		}

		private void parseClass(XmlNode node)
		{
			// class
			if (node.Attributes["table"] != null)
			{
				mDataModel.Name = node.Attributes["table"].Value;
			}

			foreach (XmlNode child in node)
			{
				if (child.Name == "id")
				{
					this.parseID(child);
				}
				else if (child.Name == "property")
				{
					this.parseProperty(child);
				}
				else if (child.Name == "set")
				{
					this.parseSet(child);
				}
				else if (child.Name == "many-to-one")
				{
					this.parseManyToOne(child);
				}
				else if (child.Name == "one-to-one")
				{
					this.parseOneToOne(child);
				}
			}
		}

		private void parseID(XmlNode node)
		{
			// for save
			Field f = this.createField(node);

			// ID
			mDataModel.AddPrimaryKey(f.Name);

			// field
			mDataModel.AddField(f);
		}

		private void parseProperty(XmlNode node)
		{
			// field
			mDataModel.AddField(this.createField(node));
		}

		private Field createField(XmlNode node)
		{
			// A missing name or type attribute, or a length that is not an unsigned number, throws
			// here and ends the whole Parse through its catch.
			Field f = new Field();

			// name
			f.Name = node.Attributes["name"].Value;

			// type
			f.Type = Legacy.LegacyUtils.ConvertStringTYPE(node.Attributes["type"].Value);

			// length
			if (node.Attributes["length"] != null)
			{
				f.Length = uint.Parse(node.Attributes["length"].Value);
			}

			// required
			if (node.Attributes["not-null"] != null && node.Attributes["not-null"].Value == "true")
			{
				f.Required = true;
			}
			else
			{
				f.Required = false;
			}

			// default value
			if (node.Attributes["default"] != null)
			{
				f.Default = node.Attributes["default"].Value;
			}

			return f;
		}

		/// <summary>
		/// A set without a name is skipped. Lazy changes only for "false", Insert only for "true"
		/// and Delete only for "false"; otherwise Property keeps its own values.
		/// </summary>
		private void parseSet(XmlNode node)
		{
			if (node.Attributes["name"] == null)
			{
				return;
			}

			Property pr = new Property();
			pr.Type = PropertyType.ONE_TO_MANY;

			// name
			pr.Name = node.Attributes["name"].Value;

			// lazy
			if (node.Attributes["lazy"] != null && node.Attributes["lazy"].Value == "false")
			{
				pr.Lazy = false;
			}

			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == "key")
				{
					// key
					foreach(XmlNode n in child.ChildNodes)
					{
						// With several column elements, the last one sets the key.
						if (n.Name == "column" && n.Attributes["name"] != null)
						{
							pr.Key = n.Attributes["name"].Value;
                        }
					}
				}
				else if (child.Name == "one-to-many" && child.Attributes["class"] != null)
				{
					// property class
					if (child.Attributes["class"].Value.StartsWith("Entity."))
					{
						// "Entity.Comment" gives "Comment"; any other class leaves EntityName
						// unset, yet the set is still added.
						pr.EntityName = child.Attributes["class"].Value.Substring(7);
                    }

					if (child.Attributes["insert"] != null && child.Attributes["insert"].Value == "true")
					{
						pr.Insert = true;
					}

					if (child.Attributes["delete"] != null && child.Attributes["delete"].Value == "false")
					{
						pr.Delete = false;
                    }
				}
			}

			mDataModel.AddProperty(pr);
		}

		private void parseManyToOne(XmlNode node)
		{
			Property pr = this.parseToOne(node);
			if (pr != null)
			{
				pr.Type = PropertyType.MANY_TO_ONE;
				mDataModel.AddProperty(pr);
			}
		}

		private void parseOneToOne(XmlNode node)
		{
			Property pr = this.parseToOne(node);
			if (pr != null)
			{
				pr.Type = PropertyType.ONE_TO_ONE;
				mDataModel.AddProperty(pr);
			}
		}

		/// <summary>
		/// Returns null when name, column or class is missing or class lacks the "Entity." start,
		/// and the callers then add nothing; the caller sets Type.
		/// </summary>
		private Property parseToOne(XmlNode node)
		{
			if (node.Attributes["name"] == null || node.Attributes["column"] == null || node.Attributes["class"] == null)
			{
				return null;
			}

			Property pr = new Property();

			// name
			pr.Name = node.Attributes["name"].Value;

			// key
			pr.Key = node.Attributes["column"].Value;

			// entity
			if (node.Attributes["class"].Value.StartsWith("Entity."))
			{
				pr.EntityName = node.Attributes["class"].Value.Substring(7);
            }
			else
			{
				return null;
            }

			// lazy
			if (node.Attributes["lazy"] != null && node.Attributes["lazy"].Value == "false")
			{
				pr.Lazy = false;
			}

			return pr;
		}
	}
}
