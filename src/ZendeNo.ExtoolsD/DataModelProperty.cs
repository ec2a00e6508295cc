using System;

namespace ZendeNo.ExtoolsD
{
	/// <summary>
	/// プロパティ/Property
	/// </summary>
	public class DataModelProperty
	{
		/// <summary>
		/// Name
		/// </summary>
		public string Name;

		/// <summary>
		/// Key
		/// </summary>
		public string Key;

		/// <summary>
		/// EntityName
		/// </summary>
		public string EntityName;

		/// <summary>
		/// Insert by copyFromFormOrSql
		/// </summary>
		public bool Insert;

		/// <summary>
		/// Type
		/// </summary>
		public DataModelPropertyType Type;

		/// <summary>
		/// Lazy
		/// </summary>
		public bool Lazy = true;

		/// <summary>
		/// Delete
		/// </summary>
		public bool Delete = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public DataModelProperty()
		{
		}
	}
}
