/*
 * Produces the view action class for a model. The class is <prefix>ViewAction, extends
 * <Dirname>_AbstractViewAction, and requires the module's AbstractViewAction file. Its methods
 * read the id from the request, load the model's handler from the asset manager, set the view
 * template and object on success, and redirect to the list action on error. It also runs the
 * addlang command for the error message that redirect uses.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Generator.Action
{
    public class ViewActionGenerator : ParsingActionGenerator
    {
        public ViewActionGenerator(DatabaseDataModel model, string dirname, bool isAdmin)
    : base(model, dirname,isAdmin)
        {
        }

        protected override string GetSuffix()
        {
            return "view";
        }

        protected override void GenerateFile(Logger logger)
        {
            mFile.AddRequireFile("XOOPS_MODULE_PATH", "/" + mDirname + "/class/AbstractViewAction.class.php");

            ClassTemplate cls_action = new ClassTemplate(
                GetClassPrefix() + "ViewAction",
                XoopsUtils.Ucfirst(mDirname) + "_AbstractViewAction"
            );
            cls_action.Namespace = mDirname;
            mFile.AddClass(cls_action);

            MethodTemplate mth_getId = new MethodTemplate(
                cls_action,
                false,
                "_getId",
                ""
            );
            // Only the first primary key is used, lower-cased, as the request parameter name, so
            // the model needs at least one primary key.
            mth_getId.AppendCode("return xoops_getrequest('" + mModel.PrimaryKeys[0].ToLower() + "');");

            MethodTemplate mth_getHandler = new MethodTemplate(
                cls_action,
                true,
                "_getHandler",
                ""
            );
            // Placeholders such as {name} are left in the generated code and filled when the base
            // class renders through Filter.
            mth_getHandler.AppendCode("$handler =& $this->mAsset->load('handler', \"{name}\");");
            mth_getHandler.AppendCode("return $handler;");

            MethodTemplate mth_executeViewSuccess = new MethodTemplate(
                cls_action,
                false,
                "executeViewSuccess",
                "&$render"
            );
            // Front templates are named <dirname>_<name>_view.html, and admin ones drop the
            // dirname part. For module "news" and model "item" these give news_item_view.html and
            // item_view.html.
            mth_executeViewSuccess.AppendCode("$render->setTemplateName(\"" + (IsAdmin ? "" : "{_dirname_}_") + "{_name_}_view.html\");");
            // The generated line starts with #, so PHP treats it as a comment.
            mth_executeViewSuccess.AppendCode("#cubson::lazy_load('{_name_}', $this->mObject);");
            mth_executeViewSuccess.AppendCode("$render->setAttribute('object', $this->mObject);");

            MethodTemplate mth_executeViewError = new MethodTemplate(
                cls_action,
                false,
                "executeViewError",
                "&$render"
            );
            // {Name}List and _MD_{DIRNAME}_ERROR_CONTENT_IS_NOT_FOUND are completed by Filter. For
            // dirname "news" the constant becomes _MD_NEWS_ERROR_CONTENT_IS_NOT_FOUND.
            mth_executeViewError.AppendCode("$this->mRoot->mController->executeRedirect(\"./index.php?action={Name}List\", 1, _MD_{DIRNAME}_ERROR_CONTENT_IS_NOT_FOUND);");
            // Runs the addlang command each time this generator runs, to supply the language entry
            // for the error constant above.
            Cubson.Run("addlang error Content_is_not_found");
        }
    }
}
