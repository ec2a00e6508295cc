using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendeNo.ExtoolsD.Object
{
	/// <summary>
	/// Data model
	/// </summary>

	public class DataModel
	{
		/// <summary>
		/// Namespace
		/// </summary>

		public string Namespace;
		/// <summary>
		/// Name
		/// </summary>

		public string Name;

		/// <summary>
		/// Field list
		/// </summary>

		private FieldCollection mFields;
		public FieldCollection Fields
		{
			get { return mFields; }
		}

		/// <summary>
		/// List of primary key
		/// </summary>

		private List<string> mPrimaryKeys;
		public string[] PrimaryKeys
		{
			get { return mPrimaryKeys.ToArray(); }
		}

		/// <summary>
		/// Constructor
		/// </summary>

		public DataModel()
		{
			mFields = new FieldCollection();
			this.Namespace = null;
			this.Name = "";
			mPrimaryKeys = new List<string>();
		}

		/// <summary>
		/// Append a field to the field list
		/// </summary>
		/// <param name="field">Field</param>

		public void AddField(Field field)
		{
			mFields.Add(field);
		}

		/// <summary>
		/// Returns a field suitable to show as a label
		/// </summary>
		/// <returns>Field</returns>

		public Field GetLabelField()
		{
			// Prefers the first field of type "string". Failing that, it takes the first field
			// that is not a primary key, and last of all the first field. With no fields at all,
			// the indexer throws.
			foreach (Field field in this.Fields)
			{
				if (field.Type == "string")
				{
					return field;
				}
			}

			foreach (Field field in this.Fields)
			{
				bool isPrimaryKey = false;
				foreach (string primaryKey in this.PrimaryKeys)
				{
					if (field.Name == primaryKey)
					{
						isPrimaryKey = true;
					}
				}
				if (!isPrimaryKey)
				{
					return field;
				}
			}
			return this.Fields[0];
		}

		/// <summary>
		/// Add a primary key
		/// </summary>
		/// <param name="name">Key name</param>

		public void AddPrimaryKey(string name)
		{
			mPrimaryKeys.Add(name);
		}
	}
}
