using System;

namespace ZendeNo.ExtoolsD.Object
{
	/// <summary>
	/// Property
	/// </summary>

	public class Property
	{
		/// <summary>
		/// Lazy or not
		/// </summary>

		public bool Lazy = true;
		/// <summary>
		/// Can be changed by copyFromFormOrSql or not
		/// </summary>

		public bool Insert;
		/// <summary>
		/// Name
		/// </summary>

		public string Name = "";
		/// <summary>
		/// Key
		/// </summary>

		public string Key = "";
		/// <summary>
		/// EntityName
		/// </summary>

		public string EntityName = "";
		/// <summary>
		/// Delete or not
		/// </summary>

		public bool Delete = true;
		/// <summary>
		/// Type
		/// </summary>

		public PropertyType Type;
	}
}
