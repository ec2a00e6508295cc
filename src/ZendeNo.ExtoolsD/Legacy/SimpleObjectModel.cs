/*
 * Wraps a DatabaseDataModel for legacy output. The constructor copies each of its fields into a
 * SimpleObjectField, which adds a DType text from LegacyUtils.ConvertDTYPE. Table, Name, Namespace
 * and PrimaryKey are read from the wrapped model.
 */
using System;
using System.Collections.Generic;

using ZendeNo.ExtoolsD.Object;

namespace ZendeNo.ExtoolsD.Legacy
{
	public class SimpleObjectModel
	{
		private DatabaseDataModel mModel;
		private SimpleObjectFieldCollection mFields;
		
		/// <summary>
		/// Namespace "News" with name "Story" gives "news_story"; with no namespace it is "story".
		/// </summary>
		public string Table
		{
			get
			{
				if (this.Namespace != null)
				{
					return this.Namespace.ToLower() + "_" + this.Name.ToLower();
                }
				else
				{
					return this.Name.ToLower();
				}
			}
		}
		public SimpleObjectFieldCollection Fields{get{return mFields;}}
		public string Name{get{return mModel.Name;}}
		public string Namespace{get{return mModel.Namespace;}}
		/// <summary>
		/// Only the first primary key is used, and with none the result is the text "null", not a
		/// null reference.
		/// </summary>
		public string PrimaryKey
		{
			get
			{
				if (mModel.PrimaryKeys.Length>0)
				{
					return mModel.PrimaryKeys[0];
				}
				return "null";
			}
		}

		public SimpleObjectModel(DatabaseDataModel model)
		{
			this.mModel = model;

			this.mFields = new SimpleObjectFieldCollection();
			foreach (Field f in model.Fields)
			{
				this.mFields.Add(new SimpleObjectField(f));
			}
		}
	}

	public class SimpleObjectField : Field
	{	
		public string DType{get{return this.GetDType();}}

		// constructor
		public SimpleObjectField (Field field)
		{
			this.Name = field.Name;
			this.Type = field.Type;
			this.Default = field.Default;
			this.Required = field.Required;
			this.Length = field.Length;
		}

		public string GetDType()
		{
			return LegacyUtils.ConvertDTYPE(this.Type);
		}
	}

	//
	// SimpleObjectField Collection Class.
	//
	public class SimpleObjectFieldCollection : List<SimpleObjectField>
	{
		// constructor
		public SimpleObjectFieldCollection(){}
		// default indexer(by Name)
		public SimpleObjectField this[string fieldName]
		{
			// Returns the first field whose name matches exactly, case included, or null.
			get
			{
				foreach (SimpleObjectField f in this)
				{
					if (f.Name == fieldName)
					{
						return f;
					}
				}
				return null;
			}
		}
	}
}
