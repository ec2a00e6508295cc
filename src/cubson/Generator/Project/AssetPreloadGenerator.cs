/*
 * Generates the module's AssetPreload.class.php, a PHP action filter that hooks the module's asset
 * manager into the XCube delegate system. Generate builds one class with two methods, renders it
 * and saves it under the save path derived from basePath. In the generated code, preBlockFilter
 * registers getManager as the handler for the module's GetAssetManager event. getManager then
 * loads AssetManager.class.php and hands back its singleton through a reference argument.
 */
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.SourceTemplate;
#pragma warning disable 1591

namespace cubson.Generator.Project
{
    /// <summary>
    /// Asset自動生成プリロードファイルの生成管理を行います。
    /// </summary>
    class AssetPreloadGenerator : CubsonNormalGenerator
    {
        public AssetPreloadGenerator(string dirname)
            : base(dirname)
        {
        }

        public override string GetDirectory()
        {
            return "preload";
        }

        public override void Generate(string basePath, ZendeNo.ExtoolsD.Logger logger)
        {
            FileTemplate file = new FileTemplate(mDirname, "AssetPreload.class.php");
            file.IsGuard = true;

            ClassTemplate actionClass = new ClassTemplate("AssetPreload", "XCube_ActionFilter");
            actionClass.Namespace = mDirname;
            file.AddClass(actionClass);

            MethodTemplate preBlockFilterMethod = new MethodTemplate(actionClass, AccessLevel.PUBLIC, false, "preBlockFilter", "");
            // The context attribute acts as a guard, so the delegate is registered only once per
            // request context even if the filter runs again.
            preBlockFilterMethod.AppendCode("if (!$this->mRoot->mContext->hasAttribute('module.{dirname}.HasSetAssetManager')) {");
            preBlockFilterMethod.AppendCode("\t$delegate =& new XCube_Delegate();");
            preBlockFilterMethod.AppendCode("\t$delegate->register('Module.{dirname}.Event.GetAssetManager');");
            preBlockFilterMethod.AppendCode("\t$delegate->add(array(&$this, 'getManager'));");
            preBlockFilterMethod.AppendCode("\t$this->mRoot->mContext->setAttribute('module.{dirname}.HasSetAssetManager', true);");
            preBlockFilterMethod.AppendCode("}");
            // The manager is returned through the by-reference $obj argument, which is how the
            // delegate passes results back to the caller.
            MethodTemplate getManagerMethod = new MethodTemplate(actionClass, AccessLevel.PRIVATE, false, "getManager", "&$obj");
            getManagerMethod.AppendCode("require_once XOOPS_MODULE_PATH . \"/{dirname}/class/AssetManager.class.php\";");
            getManagerMethod.AppendCode("$obj = {Dirname}_AssetManager::getSingleton();");

            file.Render(new TemplateRenderFilter(filter));
            file.SaveTo(GetSavePath(basePath), logger);
        }
    }
}
