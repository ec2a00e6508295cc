/*
 * Builds the PHP source of a delete action for one data model, as a class deriving from the
 * module's AbstractDeleteAction. GenerateFile adds the require line and the class to mFile, then
 * attaches methods to the class. These methods read the id from the request, load the handler and
 * form through the asset manager, and pick the confirmation template. They also send success,
 * cancel and error back to the list action. Brace tokens such as {name} and {Dirname} are written
 * literally into the emitted code.
 */
using System;
using System.Collections.Generic;

using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Action
{
	class DeleteActionGenerator : ParsingActionGenerator
	{
		public DeleteActionGenerator(DatabaseDataModel model, String dirname, Boolean isAdmin)
			:base(model, dirname, isAdmin)
		{
		}

		protected override String GetSuffix()
		{
			return ("delete");
		}

		protected override void GenerateFile(Logger logger)
		{
			mFile.AddRequireFile("XOOPS_MODULE_PATH", mDirname + "/class/AbstractDeleteAction.class.php");

			// クラス定義
			ClassTemplate action = new ClassTemplate(GetClassPrefix() + "DeleteAction", ucfirst(mDirname) + "_AbstractDeleteAction");
			action.Namespace = mDirname;
			mFile.AddClass(action);

			// 主キー取得
			MethodTemplate getIdMethod = new MethodTemplate(action, AccessLevel.PROTECTED, true, "_getId", "");
			// Only the first primary key is used, lowercased: a key BookID becomes
			// xoops_getrequest('bookid'), and a model with no primary keys fails here.
			getIdMethod.AppendCode("return xoops_getrequest('" + this.mModel.PrimaryKeys[0].ToLower() + "');");

			// ハンドラ取得
			MethodTemplate getHandlerMethod = new MethodTemplate(action, AccessLevel.PROTECTED, true, "_getHandler", "");
			getHandlerMethod.AppendCode("$handler =& $this->mAsset->load('handler', \"{name}\");");
			getHandlerMethod.AppendCode("return $handler;");

			// アクションフォーム取得
			MethodTemplate setupActionFormMethod = new MethodTemplate(action, AccessLevel.PROTECTED, true, "_setupActionForm", "");
			String actionName = "delete_" + this.mModel.Name;
			if(this.IsAdmin)
			{
				// For model book the form asset is delete_book, or admin.delete_book for admin
				// actions; the class-name line before it is emitted as a PHP comment, so only the
				// mAsset->create line runs.
				actionName = "admin." + actionName;
				setupActionFormMethod.AppendCode("// $this->mActionForm =& new {Dirname}_Admin_{Name}DeleteForm();");
			}
			else
			{
				setupActionFormMethod.AppendCode("// $this->mActionForm =& new {Dirname}_{Name}DeleteForm();");
			}
			setupActionFormMethod.AppendCode("$this->mActionForm =& $this->mAsset->create('form', \"" + actionName + "\");");
			setupActionFormMethod.AppendCode("$this->mActionForm->prepare();");

			// viewDefault
			MethodTemplate viewInputMethod = new MethodTemplate(action, AccessLevel.PUBLIC, false, "executeViewInput", "&$render");
			if(this.IsAdmin)
			{
				// The admin template name has no dirname prefix, while the front one starts with
				// {_dirname_}_.
				viewInputMethod.AppendCode("$render->setTemplateName(\"{_name_}_delete.html\");");
			}
			else
			{
				viewInputMethod.AppendCode("$render->setTemplateName(\"{_dirname_}_{_name_}_delete.html\");");
			}
			viewInputMethod.AppendCode("$render->setAttribute('actionForm', $this->mActionForm);");
			viewInputMethod.AppendCode("#cubson::lazy_load('{name}', $this->mObject);");
			viewInputMethod.AppendCode("$render->setAttribute('object', $this->mObject);");

			// viewForward
			MethodTemplate viewSuccessMethod = new MethodTemplate(action, AccessLevel.PUBLIC, false, "executeViewSuccess", "&$render");
			viewSuccessMethod.AppendCode("$this->mRoot->mController->executeForward(\"./index.php?action={Name}List\");");

			// viewError
			MethodTemplate viewErrorMethod = new MethodTemplate(action, AccessLevel.PUBLIC, false, "executeViewError", "&$render");
			// Errors redirect to the list with a delay argument of 1 and the DB-update-failed
			// message, while success and cancel forward to the list directly.
			viewErrorMethod.AppendCode("$this->mRoot->mController->executeRedirect(\"./index.php?action={Name}List\", 1, _MD_{DIRNAME}_ERROR_DBUPDATE_FAILED);");

			// viewCancel
			MethodTemplate viewCancelMethod = new MethodTemplate(action, AccessLevel.PUBLIC, false, "executeViewCancel", "&$render");
			viewCancelMethod.AppendCode("$this->mRoot->mController->executeForward(\"./index.php?action={Name}List\");");
		}
	}
}
