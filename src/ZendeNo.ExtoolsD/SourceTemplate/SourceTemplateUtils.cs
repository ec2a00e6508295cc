/*
 * Converts access levels to the lower-case keywords used in generated PHP.
 */
namespace ZendeNo.ExtoolsD.SourceTemplate
{
	/// <summary>
	/// SourceTemplate名前空間で使用する共通関数を提供するクラス。
	/// </summary>
	internal static class SourceTemplateUtils
	{
		/// <summary>
		/// 渡されたアクセスレベルを、文字列表現に変換して返す。
		/// 文字列表現は小文字のCLSスタイルで表記される。
		/// </summary>
		public static string AccessLevelToString(AccessLevel accessor)
		{
			switch (accessor) {
				case AccessLevel.PRIVATE:
					return "private";
				case AccessLevel.PROTECTED:
					return "protected";
				case AccessLevel.PUBLIC:
					return "public";
			}
			// Any value outside the three listed members yields "public".
			return "public";
		}
	}
}
