using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendeNo.ExtoolsD
{
	public class DataModel
	{
		/// <summary>
		/// テーブル
		/// </summary>
		public string Table;

		/// <summary>
		/// テーブルの属性/Table attributes
		/// </summary>
		private List<DataModelAttribute> mAttributes;
		public DataModelAttribute[] Attributes
		{
			get
			{
				return mAttributes.ToArray();
			}
		}

		/// <summary>
		/// プロパティ/property
		/// </summary>
		private List<DataModelProperty> mProperties;
		public DataModelProperty[] Properties
		{
			get
			{
				return mProperties.ToArray();
			}
		}

		/// <summary>
		/// プライマリの属性/Primary attributes
		/// </summary>
		public DataModelAttribute Primary
		{
			get
			{
				return getPrimaryAttribute();
			}
		}

		/// <summary>
		/// 名前の属性/Name attributes
		/// </summary>
		public DataModelAttribute NameAttribute
		{
			get
			{
				return getNameAttribute();
			}
		}

		/// <summary>
		/// コンストラクタ/Constructor
		/// </summary>
		public DataModel()
		{
			mAttributes = new List<DataModelAttribute>();
			mProperties = new List<DataModelProperty>();
		}

		/// <summary>
		/// DtypeをStringにする
		/// </summary>
		/// <param name="type">Dtype</param>
		/// <returns>DtypeのString表現</returns>
		public static string ToDtypeString(XOBJ_DTYPE type)
		{
			// Any type with no case here, including NONE, maps to "XOBJ_DTYPE_NONE".
			switch (type)
			{
				case XOBJ_DTYPE.BOOL:
					{
						return "XOBJ_DTYPE_BOOL";
					}
				case XOBJ_DTYPE.INT:
					{
						return "XOBJ_DTYPE_INT";
					}
				case XOBJ_DTYPE.STRING:
					{
						return "XOBJ_DTYPE_STRING";
					}
				case XOBJ_DTYPE.TEXT:
					{
						return "XOBJ_DTYPE_TEXT";
					}
				case XOBJ_DTYPE.FLOAT:
					{
						return "XOBJ_DTYPE_FLOAT";
					}
			}
			return "XOBJ_DTYPE_NONE";
		}

		/// <summary>
		/// Primaryの属性を取得する/Get a primary attributes
		/// </summary>
		/// <returns>DataModelAttribute</returns>
		public DataModelAttribute getPrimaryAttribute()
		{
			// Only the first primary attribute is returned, so with a composite key the other key
			// columns are ignored.
			foreach (DataModelAttribute attr in mAttributes)
			{
				if (attr.Primary)
				{
					return attr;
				}
			}
			return null;
		}

		/// <summary>
		/// 名前の属性を取得する/Get name attributes
		/// </summary>
		/// <returns></returns>
		public DataModelAttribute getNameAttribute()
		{
			foreach (DataModelAttribute attr in mAttributes)
			{
				// Looks for a name column in order of preference: first a string column that is
				// required and not a primary key, then any string column that is not a primary
				// key, then any required column that is neither text nor primary key. Otherwise it
				// falls back to the primary key, which may be null.
				if (attr.Type == XOBJ_DTYPE.STRING && !attr.Primary && !attr.NullAllow)
				{
					return attr;
				}
			}
			// Any string attribute, NULL allowed
			foreach (DataModelAttribute attr in mAttributes)
			{
				if (attr.Type == XOBJ_DTYPE.STRING && !attr.Primary)
				{
					return attr;
				}
			}
			// Any non-text attribute that does not allow NULL
			foreach (DataModelAttribute attr in mAttributes)
			{
				if (attr.Type != XOBJ_DTYPE.TEXT && !attr.Primary && !attr.NullAllow)
				{
					return attr;
				}
			}
			return Primary;
		}

		/// <summary>
		/// Get a property by key
		/// </summary>
		/// <param name="key">Key name</param>
		/// <returns>プロパティ/Property</returns>
		public DataModelProperty getPropertyByKey(string key)
		{
			foreach (DataModelProperty pr in mProperties)
			{
				if (pr.Key == key)
				{
					return pr;
				}
			}
			return null;
		}

		/// <summary>
		/// Append an attribute
		/// </summary>
		/// <param name="attr">DataModelAttribute</param>
		public void AppendAttribute(DataModelAttribute attr)
		{
			mAttributes.Add(attr);
		}

		/// <summary>
		/// Append a property
		/// </summary>
		/// <param name="pr">プロパティ/Property</param>
		public bool AppendProperty(DataModelProperty pr)
		{
			// Rejects a property whose key or name is missing or whose entity name is empty. A
			// false result means nothing was stored.
			if (pr.Key == null || pr.EntityName == null || pr.EntityName.Length <= 0 || pr.Name == null)
			{
				return false;
			}
			mProperties.Add(pr);
			return true;
		}
	}
}
