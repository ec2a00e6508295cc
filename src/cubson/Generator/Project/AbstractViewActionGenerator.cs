/*
 * Generates AbstractViewAction.class.php, a base for actions that show one stored object. The
 * emitted class extends the module's AbstractAction. Its prepare loads the object through _getId
 * and _getHandler, which are declared empty here for derived classes to fill. Then getDefaultView
 * and execute report success or error, depending on whether an object was found.
 */
using System;

using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Project
{
	/// <summary>
	/// 抽象ViewAction生成クラス
	/// </summary>
	public class AbstractViewActionGenerator : CubsonNormalGenerator
	{
		public AbstractViewActionGenerator(String dirname)
			: base(dirname)
		{
		}

		/// <summary>
		/// 出力ディレクトリを取得する。
		/// </summary>
		/// <returns>出力ディレクトリ</returns>
		public override String GetDirectory()
		{
			return ("class");
		}

		public override void Generate(String basePath, ZendeNo.ExtoolsD.Logger logger)
		{
			//
			// ファイル定義
			//
			FileTemplate file = new FileTemplate(this.mDirname, "AbstractViewAction.class.php");
			file.IsGuard = true;

			// The parent name is XoopsUtils.Ucfirst of the dirname followed by _AbstractAction.
			ClassTemplate cls = new ClassTemplate("AbstractViewAction", XoopsUtils.Ucfirst(this.mDirname) + "_AbstractAction");
			cls.Namespace = this.mDirname;
			file.AddClass(cls);

			// プロパティ
			cls.AddProperty("mObject", "null");
			cls.AddProperty("mObjectHandler", "null");

			// _getIdメソッド
			cls.AddMethod(new MethodTemplate(AccessLevel.PROTECTED, false, "_getId", ""));

			// _getHandlerメソッド
			cls.AddMethod(new MethodTemplate(AccessLevel.PROTECTED, true, "_getHandler", ""));

			// _setupObjectメソッド
			MethodTemplate setup = new MethodTemplate(cls, AccessLevel.PROTECTED, true, "_setupObject", "");
			// The id from _getId is passed to the handler's get; if no object comes back,
			// prepare's is_object check returns false.
			setup.AppendCode("$id = $this->_getId();");
			setup.AppendBreak();
			setup.AppendCode("$this->mObjectHandler =& $this->_getHandler();");
			setup.AppendBreak();
			setup.AppendCode("$this->mObject =& $this->mObjectHandler->get($id);");

			// prepareメソッド実装
			MethodTemplate prepare = new MethodTemplate(cls, AccessLevel.PUBLIC, true, "prepare", "");
			prepare.AppendCode("$this->_setupObject();");
			prepare.AppendCode("return is_object($this->mObject);");
            
			// getDefaultViewメソッド実装
			MethodTemplate getDefault = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "getDefaultView", "");
			// A null mObject selects the error view; with dirname book the success constant
			// becomes BOOK_FRAME_VIEW_SUCCESS.
			getDefault.AppendCode("if ($this->mObject == null) {");
			getDefault.AppendCode("	return {DIRNAME}_FRAME_VIEW_ERROR;");
			getDefault.AppendCode("}");
			getDefault.AppendBreak();
			getDefault.AppendCode("return {DIRNAME}_FRAME_VIEW_SUCCESS;");

			// executeメソッド実装
			MethodTemplate execute = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "execute", "");
			execute.AppendCode("return $this->getDefaultView($controller, $xoopsUser, $moduleConfig);");

			// ファイルをレンダリング
			file.Render(new TemplateRenderFilter(filter));

			// ファイルを保存
			file.SaveTo(this.GetSavePath(basePath), logger);
		}
	}
}
