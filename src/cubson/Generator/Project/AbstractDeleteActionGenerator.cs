/*
 * Generates the PHP file AbstractDeleteAction.class.php for a module, describing it with
 * FileTemplate, ClassTemplate and MethodTemplate objects. The file has IsGuard set and requires
 * AbstractEditAction.class.php. It declares the class AbstractDeleteAction over <Ucfirst
 * dirname>_AbstractEditAction in the dirname namespace, with three methods. The file is then
 * rendered and saved to GetSavePath(basePath), and GetDirectory reports class as the relative
 * folder.
 */
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD;

namespace cubson.Generator.Project
{
    /**
     * AbstractDeleteActionの総称ジェネレータ
     * 
     * @version 0.8.0
     */
    public class AbstractDeleteActionGenerator : CubsonNormalGenerator
    {
        /**
         * コンストラクタ
         */
        public AbstractDeleteActionGenerator(string dirname) : base(dirname) { }

        /**
         * ファイルが保存される場所を相対パスで返す。
         * @return ファイルが保存される場所
         */
        public override string GetDirectory()
        {
            return "class";
        }

        /**
         * ファイルをジェネレート
         * プロジェクトのルートパスは、basePathとして引数から受け取る
         */
        public override void Generate(string basePath, Logger logger)
        {
            // テンプレート定義
            FileTemplate file = new FileTemplate(mDirname, "AbstractDeleteAction.class.php");
            file.IsGuard = true;
            file.AddRequireFile("dirname(__FILE__)", "AbstractEditAction.class.php");

            // クラステンプレート定義
            ClassTemplate classT = new ClassTemplate("AbstractDeleteAction", XoopsUtils.Ucfirst(mDirname) + "_AbstractEditAction");
            classT.Namespace = mDirname;
            file.AddClass(classT);

            // メソッド _isEnableCreate 定義
            MethodTemplate enableCreateT = new MethodTemplate(classT, AccessLevel.PROTECTED, false, "_isEnableCreate", "");
            // The generated _isEnableCreate always returns false.
            enableCreateT.AppendCode("return false;");

            // メソッド prepare 定義
            MethodTemplate prepareT = new MethodTemplate(classT, AccessLevel.PUBLIC, false, "prepare", "");
            prepareT.AppendCode("parent::prepare();");
            // The generated prepare calls the parent's prepare and succeeds only when mObject then
            // holds an object.
            prepareT.AppendCode("return is_object($this->mObject);");

            // メソッド _doExecute 定義
            MethodTemplate doExecuteT = new MethodTemplate(classT, AccessLevel.PROTECTED, false, "_doExecute", "");
            // The generated _doExecute returns {DIRNAME}_FRAME_VIEW_SUCCESS when the handler's
            // delete succeeds and {DIRNAME}_FRAME_VIEW_ERROR otherwise. {DIRNAME} is written into
            // the template text as a token.
            doExecuteT.AppendCode("if ($this->mObjectHandler->delete($this->mObject)) {");
            doExecuteT.AppendCode("\treturn {DIRNAME}_FRAME_VIEW_SUCCESS;");
            doExecuteT.AppendCode("}");
            doExecuteT.AppendBreak();
            doExecuteT.AppendCode("return {DIRNAME}_FRAME_VIEW_ERROR;");

            // テンプレート生成
            file.Render(new TemplateRenderFilter(filter));

            // 保存
            file.SaveTo(GetSavePath(basePath), logger);
        }
    }
}
