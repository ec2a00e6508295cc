namespace ZendeNo.ExtoolsD.Generator
{
	/// <summary>
	/// プロジェクトディレクトリを作成するクラス。
	/// 具体的にはプロジェクト配下に「Admin」や「Class」などの
	/// 作成を行う。
	/// 作成するディレクトリは引数に渡されたパス文字列を使用する。
	/// Xoopsはマルチバイト文字のディレクトリ名を使用する事は
	/// 無いはず、なので、処理の簡略化のためにstring型を使用している。
	/// </summary>
	public sealed class DirectoryGenerator : IProjectGenerator
	{
		private string mBasePath;

		public DirectoryGenerator(string basePath)
		{
			mBasePath = basePath;
		}

		/// <summary>
		/// プロジェクトのベースパスを返す。
		/// </summary>
		public string GetDirectory()
		{
			// MakeprojectBatch creates this folder under its base path; Generate adds nothing, so
			// this generator only makes the directory.
			return mBasePath;
		}
		
		/// <summary>
		/// 何もしない
		/// </summary>
		public void Generate(string basePath, Logger logger)
		{
		}
	}
}
