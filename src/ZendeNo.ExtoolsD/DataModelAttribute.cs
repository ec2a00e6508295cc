using System;

namespace ZendeNo.ExtoolsD
{
	/// <summary>
	/// テーブルの属性/Table attribute
	/// </summary>
	public class DataModelAttribute
	{
		/// <summary>
		/// Name
		/// </summary>
		public string Name;

		/// <summary>
		/// Type
		/// </summary>
		public XOBJ_DTYPE Type;

		/// <summary>
		/// Length
		/// </summary>
		public int Length;

		/// <summary>
		/// Default value
		/// </summary>
		public string Default;

		/// <summary>
		/// NULL allowed or not
		/// </summary>
		public bool NullAllow;

		/// <summary>
		/// Primary key or not
		/// </summary>
		public bool Primary;

		/// <summary>
		/// Constructor
		/// </summary>
		public DataModelAttribute()
		{
		}
	}
}
