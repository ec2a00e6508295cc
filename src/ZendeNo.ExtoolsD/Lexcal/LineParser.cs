namespace ZendeNo.ExtoolsD.Lexcal
{
	/// <summary>
	/// PHPソースから取りだした1行分の文字列（String型）を解析（パース）して、
	/// トークン（TokenDefine）に分割し、ULineクラスを作成する、
	/// ユーティリティ的なクラス。
	/// </summary>
	internal class LineParser
	{
		public static void Parse(string line)
		{
		}
	}
}
