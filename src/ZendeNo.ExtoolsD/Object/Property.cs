using System;

namespace ZendeNo.ExtoolsD.Object
{
	/// <summary>
	/// Property/Property
	/// </summary>

	public class Property
	{
		/// <summary>
		/// Laze or not/Lazy
		/// </summary>

		public bool Lazy = true;
		/// <summary>
		/// Can be changed by copyFromFormOrSql or not/Insert by copyFromFormOrSql
		/// </summary>

		public bool Insert;
		/// <summary>
		/// Name/Name
		/// </summary>

		public string Name = "";
		/// <summary>
		/// Key/Key
		/// </summary>

		public string Key = "";
		/// <summary>
		/// EntityName/EntityName
		/// </summary>

		public string EntityName = "";
		/// <summary>
		/// Delete or not/Delete
		/// </summary>

		public bool Delete = true;
		/// <summary>
		/// Type/Type
		/// </summary>

		public PropertyType Type;
	}
}
