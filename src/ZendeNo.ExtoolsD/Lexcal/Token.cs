using System;

namespace ZendeNo.ExtoolsD.Lexcal
{
	/// <summary>
	/// Token
	/// </summary>
	class Token
	{
		/// <summary>
		/// Type
		/// </summary>

		public TYPE Type;
		/// <summary>
		/// Value
		/// </summary>

		public String Value;

		/// <summary>
		/// Constructor
		/// </summary>
		
		public Token()
		{
			// A token starts as DEFAULT until the lexer assigns its type.
			Type = TYPE.DEFAULT;
		}
	}
}
