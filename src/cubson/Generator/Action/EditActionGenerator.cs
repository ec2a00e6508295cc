/*
 * Generates a PHP edit action class for one data model, named with the class prefix plus
 * "EditAction" and extending the module's _AbstractEditAction. GenerateFile adds the methods that
 * read the id, load the handler, create the action form, set the view input template and
 * attributes, and send the success, error and cancel views back to the model's list action. When
 * generation succeeds on the admin side, DoSuccess adds an "add new" entry to admin/menu.php,
 * registers its modinfo language and keyword entries, and runs the admin macro-snippet command.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Action
{
	/// <summary>
	/// 編集用のアクションクラスのジェネレータです。
	/// 例) UserUserEditAction.class.php
    /// @package cubson
	/// </summary>
	public class EditActionGenerator : ParsingActionGenerator
	{
		/// <summary>
		/// Used only by DoSuccess to find admin/menu.php.
		/// </summary>
		string mXoopsRootPath;

        public EditActionGenerator(DatabaseDataModel model, string dirname, bool isAdmin, string xoopsRootPath)
            : base(model, dirname, isAdmin)
		{
			mXoopsRootPath = xoopsRootPath;
		}

		#region Generate

		/// <summary>
		/// The suffix "edit" names this generator's output.
		/// </summary>
		protected override string GetSuffix()
		{
			return "edit";
		}

		#region Working

		protected override void GenerateFile(Logger logger)
		{
			ClassTemplate classTemplate = new ClassTemplate(GetClassPrefix() + "EditAction", ucfirst(mDirname) + "_AbstractEditAction");
			classTemplate.Namespace = mDirname;
            classTemplate.AddRequireFile("XOOPS_MODULE_PATH", mDirname + "/class/AbstractEditAction.class.php");
			this.mFile.AddClass(classTemplate);

			#region _getId Method

            // Only the first primary key is used, lowercased as the request name: a key ITEM_ID
            // becomes xoops_getrequest('item_id').
            MethodTemplate getIdMethod = new MethodTemplate(classTemplate, AccessLevel.PROTECTED, true, "_getId", "");

			// 編集に用いるIDを取得する処理
			getIdMethod.AppendCode("return xoops_getrequest('" + mModel.PrimaryKeys[0].ToLower() + "');");

			#endregion

			#region _getHandler Method

			MethodTemplate getHandlerMethod = new MethodTemplate(classTemplate, AccessLevel.PROTECTED, true, "_getHandler", "");

			// ハンドラを読み込む
			getHandlerMethod.AppendCode("$handler =& $this->mAsset->load('handler', \"{name}\");");
			// The {name} placeholder is written literally into the generated code.
			getHandlerMethod.AppendCode("return $handler;");

			#endregion

            #region _setupActionForm Method

            MethodTemplate setupActionFormMethod = new MethodTemplate(classTemplate, AccessLevel.PROTECTED, true, "_setupActionForm", "");

            // For a model named item this is "edit_item", or "admin.edit_item" on the admin side.
            string name = "edit_" + mModel.Name;

            if (this.IsAdmin)
            {
                name = "admin." + name;
                // The emitted line is a PHP comment showing the form class, while the next line
                // creates the form through the asset loader.
                setupActionFormMethod.AppendCode("// $this->mActionForm =& new {Dirname}_Admin_{Name}EditForm();");
            }
            else
            {
                setupActionFormMethod.AppendCode("// $this->mActionForm =& new {Dirname}_{Name}EditForm();");
            }

            // prepare() is called on the form right after it is created.
            setupActionFormMethod.AppendCode("$this->mActionForm =& $this->mAsset->create('form', \"" + name + "\");");

            setupActionFormMethod.AppendCode("$this->mActionForm->prepare();");

            #endregion

            #region executeViewInput

            MethodTemplate viewInputMethod = new MethodTemplate(classTemplate, AccessLevel.PUBLIC, false, "executeViewInput", "&$render");

            if (this.IsAdmin)
            {
                // The admin template name has no dirname prefix; the public one has {_dirname_}
                // before the model name.
                viewInputMethod.AppendCode("$render->setTemplateName(\"{_name_}_edit.html\");");
            }
            else
            {
                viewInputMethod.AppendCode("$render->setTemplateName(\"{_dirname_}_{_name_}_edit.html\");");
            }
			
			viewInputMethod.AppendCode("$render->setAttribute('actionForm', $this->mActionForm);");
			// The #cubson:: lines are emitted as macros among the PHP lines.
			viewInputMethod.AppendCode("#cubson::lazy_load('{name}', $this->mObject);");
			viewInputMethod.AppendCode("$render->setAttribute('object', $this->mObject);");

			// Each many-to-one property adds an entity_assign macro so the edit view can fill the
			// select of the related entities.
			foreach(Property property in mModel.Properties)
			{
				if (property.Type != PropertyType.MANY_TO_ONE)
				{
					continue;
				}

				viewInputMethod.AppendBreak();
				viewInputMethod.AppendCode("#cubson::entity_assign('" + property.EntityName + "')");
			}

			#endregion

			#region executeViewSuccess

			MethodTemplate viewSuccessMethod = new MethodTemplate(classTemplate, AccessLevel.PUBLIC, false, "executeViewSuccess", "&$render");
			// Success and cancel both forward to the model's List action.
			viewSuccessMethod.AppendCode("$this->mRoot->mController->executeForward(\"./index.php?action={Name}List\");");

			#endregion

			#region executeViewError

			MethodTemplate viewErrorMethod = new MethodTemplate(classTemplate, AccessLevel.PUBLIC, false, "executeViewError", "&$render");
			// Errors redirect to the same list, with delay 1 and the module's DBUPDATE_FAILED
			// message constant.
			viewErrorMethod.AppendCode("$this->mRoot->mController->executeRedirect(\"./index.php?action={Name}List\", 1, _MD_{DIRNAME}_ERROR_DBUPDATE_FAILED);");

			#endregion

			#region executeViewCancel

			MethodTemplate viewCancelMethod = new MethodTemplate(classTemplate, AccessLevel.PUBLIC, false, "executeViewCancel", "&$render");
			viewCancelMethod.AppendCode("$this->mRoot->mController->executeForward(\"./index.php?action={Name}List\");");

			#endregion
		}

		#endregion

		#region DoSuccess

		/// <summary>
		/// Does nothing for public (non-admin) actions.
		/// </summary>
		protected override void DoSuccess(Logger logger)
		{
			// 管理画面の場合は管理メニューに項目を追加する
			if (this.IsAdmin)
			{
				cubson.XoopsVersion.AdminMenuManager admenu = new cubson.XoopsVersion.AdminMenuManager();
				
				// If menu.php cannot be loaded, the menu entry and its addlang calls are skipped,
				// but macro-snippet still runs.
				if (admenu.Load(mXoopsRootPath + "/modules/" + mDirname + "/admin/menu.php"))
				{
					cubson.XoopsVersion.AdminMenu row = admenu.CreateAdminMenu();

					// For dirname foo and model item, Title is _MI_FOO_LANG_ADD_A_NEW_ITEM. Link
					// keeps its single quotes as part of the value, while Title and Keywords are
					// bare constant names.
					row.Title = "_MI_" + mDirname.ToUpper() + "_LANG_ADD_A_NEW_" + mModel.Name.ToUpper();
					row.Link = "'admin/index.php?action=" + ucfirst(mModel.Name) + "Edit'";
					row.Keywords = "_MI_" + mDirname.ToUpper() + "_KEYWORD_" + mModel.Name.ToUpper() + "_CREATE";
					row.Show = true;

					admenu.AppendMenu(row);
					admenu.Save(mXoopsRootPath + "/modules/" + mDirname + "/admin/menu.php");

					// The -i switch sends both entries to the modinfo catalog, for the lang and
					// keyword names used in Title and Keywords.
					Cubson.Run("addlang -i lang Add_a_new_" + mModel.Name.ToLower());
					Cubson.Run("addlang -i keyword " + ucfirst(mModel.Name) + "_create");
				}

				Cubson.Run("macro-snippet -a -r");
			}
		}

		#endregion

		#endregion
	}
}
