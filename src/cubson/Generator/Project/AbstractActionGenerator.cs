/*
 * Generates the module's base action class file, AbstractAction.class.php, under the class
 * directory. Generate creates the file and adds the class built by CreateActionClass. It renders
 * the file through filter, which swaps the three dirname tokens, and saves it below basePath. The
 * generated class fetches the XCube root, module and asset manager in its constructor. It gives
 * permissive defaults that derived actions can override.
 */
using System;

using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Generator;

namespace cubson.Generator.Project
{
	/// <summary>
	/// 抽象Action生成クラス
	/// </summary>
	public class AbstractActionGenerator : IProjectGenerator
	{
		/// <summary>
		/// Module directory name; it is the class namespace and the source of every token that
		/// filter replaces.
		/// </summary>
		private String mDirname;

		public AbstractActionGenerator(String dirname)
		{
			this.mDirname = dirname;
		}

		/// <summary>
		/// 出力ディレクトリを取得する。
		/// </summary>
		/// <returns>出力ディレクトリ</returns>
		public String GetDirectory()
		{
			return ("/class");
		}

		public void Generate(String basePath, ZendeNo.ExtoolsD.Logger logger)
		{
			//
			// ファイル定義
			//
			FileTemplate file = new FileTemplate(this.mDirname, "AbstractAction.class.php");
			file.IsGuard = true;

			// クラス定義
			file.AddClass(this.CreateActionClass());

			// ファイルをレンダリング
			file.Render(new TemplateRenderFilter(filter));

			// ファイルを保存
			file.SaveTo(basePath + "/" + this.GetDirectory(), logger);
		}

		/// <summary>
		/// 抽象アクションクラスを生成する
		/// </summary>
		/// <returns>クラス定義</returns>
		private ClassTemplate CreateActionClass()
		{
			// クラス定義
			ClassTemplate cls = new ClassTemplate("AbstractAction");
			cls.Namespace = this.mDirname;

			// 必要なプロパティを登録する
			cls.AddProperty("mRoot", "null");
			cls.AddProperty("mModule", "null");
			cls.AddProperty("mAsset", "null");

			// コンストラクタ
			MethodTemplate constructor = new MethodTemplate(cls, AccessLevel.PUBLIC, false, cls.GetClassName(), "");
			// Each assignment reads the property set by the line before, so the order root,
			// module, asset manager must be kept.
			constructor.AppendCode("$this->mRoot =& XCube_Root::getSingleton();");
			constructor.AppendCode("$this->mModule =& $this->mRoot->mContext->mModule;");
			constructor.AppendCode("$this->mAsset =& $this->mModule->mAssetManager;");

			// 会員専用アクションかどうか返却するメソッド
			MethodTemplate isMemberOnly = new MethodTemplate(cls, false, "isMemberOnly", "");
			// Defaults: the action is neither member-only nor admin-only, prepare and
			// hasPermission succeed, and getDefaultView and execute return the no-view constant.
			isMemberOnly.AppendCode("return false;");

			// 管理者専用アクションかどうか返却するメソッド
			MethodTemplate isAdminOnly = new MethodTemplate(cls, false, "isAdminOnly", "");
			isAdminOnly.AppendCode("return false;");

			// アクション実行前処理をするメソッド
			MethodTemplate prepare = new MethodTemplate(cls, false, "prepare", "");
			prepare.AppendCode("return true;");

			// 権限チェックメソッド
			MethodTemplate hasPermission = new MethodTemplate(cls, false, "hasPermission", "");
			hasPermission.AppendCode("return true;");

			// getDefaultViewメソッド
			MethodTemplate getDefaultView = new MethodTemplate(cls, false, "getDefaultView", "");
			// With dirname book, {DIRNAME} becomes BOOK, giving BOOK_FRAME_VIEW_NONE.
			getDefaultView.AppendCode("return {DIRNAME}_FRAME_VIEW_NONE;");

			// executeメソッド
			MethodTemplate execute = new MethodTemplate(cls, false, "execute", "");
			execute.AppendCode("return {DIRNAME}_FRAME_VIEW_NONE;");

			// executeViewSuccessメソッド
			cls.AddMethod(new MethodTemplate(AccessLevel.PUBLIC, false, "executeViewSuccess", "&$render"));

			// executeViewErrorメソッド
			cls.AddMethod(new MethodTemplate(AccessLevel.PUBLIC, false, "executeViewError", "&$render"));

			// executeViewIndexメソッド
			cls.AddMethod(new MethodTemplate(AccessLevel.PUBLIC, false, "executeViewIndex", "&$render"));

			// executeViewInputメソッド
			cls.AddMethod(new MethodTemplate(AccessLevel.PUBLIC, false, "executeViewInput", "&$render"));

			// executeViewPreviewメソッド
			cls.AddMethod(new MethodTemplate(AccessLevel.PUBLIC, false, "executeViewPreview", "&$render"));

			// executeViewCancelメソッド
			cls.AddMethod(new MethodTemplate(AccessLevel.PUBLIC, false, "executeViewCancel", "&$render"));

			// The six executeView methods get no code appended here.
			return (cls);
		}

		/// <summary>
		/// フィルタ
		/// </summary>
		/// <param name="line">行文字列</param>
		/// <returns>フィルタ後の行文字列</returns>
		private String filter(String line)
		{
			// String.Replace is case-sensitive and the three tokens are distinct, so their order
			// does not matter. Dirname book gives book for {dirname}, XoopsUtils.Ucfirst's result
			// for {Dirname}, and BOOK for {DIRNAME}.
			line = line.Replace("{dirname}", this.mDirname);
			line = line.Replace("{Dirname}", XoopsUtils.Ucfirst(this.mDirname));
			line = line.Replace("{DIRNAME}", this.mDirname.ToUpper());

			return (line);
		}
	}
}
