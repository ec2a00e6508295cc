using System;

namespace ZendeNo.ExtoolsD.Object
{
	/// <summary>
	/// Field
	/// </summary>
	
	public class Field
	{
		/// <summary>
		/// Field name
		/// </summary>

		public string Name;
		/// <summary>
		/// Field type
		/// </summary>

		public string Type;
		/// <summary>
		/// Default value
		/// </summary>

		public string Default;
		/// <summary>
		/// Required or not
		/// </summary>

		public bool Required;
		/// <summary>
		/// Length
		/// </summary>

		public uint Length;

		

		/// <summary>
		/// Constructor
		/// </summary>

		public Field()
		{
			Name = "";
			Type = "unknown";
			Default = "";
			Required = false;
			// Type starts as "unknown", so a new field never counts as a string field when a label
			// is chosen.
			Length = 0;
		}
	}
}
