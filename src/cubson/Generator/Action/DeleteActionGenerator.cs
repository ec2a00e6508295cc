using System;
using System.Collections.Generic;

using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Action
{
	/// <summary>
	/// Emits the PHP delete action for one model, inheriting the abstract delete action's flow and
	/// supplying only the model-specific hooks.
	/// </summary>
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
			// The generated class extends the abstract delete action, so that class file must be
			// required before the class body is parsed.
			mFile.AddRequireFile("XOOPS_MODULE_PATH", mDirname + "/class/AbstractDeleteAction.class.php");

			// クラス定義
			ClassTemplate action = new ClassTemplate(GetClassPrefix() + "DeleteAction", ucfirst(mDirname) + "_AbstractDeleteAction");
			action.Namespace = mDirname;
			mFile.AddClass(action);

			// 主キー取得
			MethodTemplate method = new MethodTemplate(action, AccessLevel.PROTECTED, true, "_getId", "");
			// Only the first primary key is read, lower-cased, from the request; a model with an
			// empty key list would throw here.
			method.AppendCode("return xoops_getrequest('" + this.mModel.PrimaryKeys[0].ToLower() + "');");

			// ハンドラ取得
			MethodTemplate method2 = new MethodTemplate(action, AccessLevel.PROTECTED, true, "_getHandler", "");
			method2.AppendCode("$handler =& $this->mAsset->load('handler', \"{name}\");");
			method2.AppendCode("return $handler;");

			// アクションフォーム取得
			MethodTemplate method3 = new MethodTemplate(action, AccessLevel.PROTECTED, true, "_setupActionForm", "");
			// Form asset name is "delete_" plus the model name; admin actions get an "admin."
			// prefix so the asset manager picks the admin form.
			String actionName = "delete_" + this.mModel.Name;
			if(this.IsAdmin)
			{
				actionName = "admin." + actionName;
				method3.AppendCode("// $this->mActionForm =& new {Dirname}_Admin_{Name}DeleteForm();");
			}
			else
			{
				method3.AppendCode("// $this->mActionForm =& new {Dirname}_{Name}DeleteForm();");
			}
			method3.AppendCode("$this->mActionForm =& $this->mAsset->create('form', \"" + actionName + "\");");
			method3.AppendCode("$this->mActionForm->prepare();");

			// viewDefault
			MethodTemplate method4 = new MethodTemplate(action, AccessLevel.PUBLIC, false, "executeViewInput", "&$render");
			if(this.IsAdmin)
			{
				// Admin templates carry no dirname prefix, while front templates are prefixed with
				// the module dirname.
				method4.AppendCode("$render->setTemplateName(\"{_name_}_delete.html\");");
			}
			else
			{
				method4.AppendCode("$render->setTemplateName(\"{_dirname_}_{_name_}_delete.html\");");
			}
			method4.AppendCode("$render->setAttribute('actionForm', $this->mActionForm);");
			method4.AppendCode("#cubson::lazy_load('{name}', $this->mObject);");
			method4.AppendCode("$render->setAttribute('object', $this->mObject);");

			// viewForward
			MethodTemplate method5 = new MethodTemplate(action, AccessLevel.PUBLIC, false, "executeViewSuccess", "&$render");
			// Success and cancel both forward to the model's list action; only the error view
			// redirects with a message after a one-second delay.
			method5.AppendCode("$this->mRoot->mController->executeForward(\"./index.php?action={Name}List\");");

			// viewError
			MethodTemplate method6 = new MethodTemplate(action, AccessLevel.PUBLIC, false, "executeViewError", "&$render");
			method6.AppendCode("$this->mRoot->mController->executeRedirect(\"./index.php?action={Name}List\", 1, _MD_{DIRNAME}_ERROR_DBUPDATE_FAILED);");

			// viewCancel
			MethodTemplate method7 = new MethodTemplate(action, AccessLevel.PUBLIC, false, "executeViewCancel", "&$render");
			method7.AppendCode("$this->mRoot->mController->executeForward(\"./index.php?action={Name}List\");");
		}
	}
}
