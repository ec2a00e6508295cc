using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendeNo.ExtoolsD.Object
{
	/// <summary>
	/// FieldのCollection
	/// </summary>

	public class FieldCollection : List<Field>
	{
		/// <summary>
		/// コンストラクタ/Constructor
		/// </summary>

		public FieldCollection()
		{
		}

		/// <summary>
		/// FieldのフィールドネームからField返す/Returns the Field of the given field name
		/// </summary>
		/// <param name="fieldName">Fieldのフィールドネーム/Field name</param>
		/// <returns>Fieldの中にフィールドネームがあるもの/The Field with that name</returns>

		public Field this[string fieldName]
		{
			// Matches names with case and returns the first match. Returns null when no field
			// matches, unlike the integer indexer, which throws.
			get
			{
				foreach (Field field in this)
				{
					if (field.Name == fieldName)
					{
						return field;
					}
				}
				return null;
			}
		}
	}
}
