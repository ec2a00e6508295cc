using System;

namespace ZendeNo.ExtoolsD.Lexcal
{
	/// <summary>
	/// Token/Token/
	/// </summary>
	class Token
	{
		/// <summary>
		/// Type/Type
		/// </summary>

		public TYPE Type;
		/// <summary>
		/// These Value/Value/fields Content
		/// </summary>

		public String Value;

		/// <summary>
		/// Token Constructor/Constructor
		/// </summary>
		
		public Token()
		{
			// A token starts as DEFAULT until the lexer assigns its type.
			Type = TYPE.DEFAULT;
		}
	}
}
