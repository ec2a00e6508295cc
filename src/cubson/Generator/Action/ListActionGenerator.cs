/*
 * Builds the PHP list action class for one model. It also registers an admin menu entry and
 * language constants once generation succeeds. GenerateFile adds the class and its methods to the
 * inherited file template; placeholders such as {name} and {Dirname} stay in the code text for the
 * template rendering to fill in. DoSuccess runs only for admin actions. It edits the module's
 * admin/menu.php and then calls the addlang command twice.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD.Object;
using cubson.XoopsVersion;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD;

namespace cubson.Generator.Action
{
    class ListActionGenerator : ParsingActionGenerator
    {
        /// <summary>
        /// Kept only for DoSuccess, which needs the root path to find the module's admin menu file.
        /// </summary>
        string mXoopsRootPath;

        public ListActionGenerator(DatabaseDataModel model, string dirname, bool isAdmin, string xoopsRootPath)
            : base(model, dirname, isAdmin)
        {
            mXoopsRootPath = xoopsRootPath;
        }

        protected override string GetSuffix()
        {
            return "list";
        }

        protected override void GenerateFile(Logger logger)
        {
            // The generated class extends the module's AbstractListAction, so its file is required
            // first.
            mFile.AddRequireFile("XOOPS_MODULE_PATH", mDirname + "/class/AbstractListAction.class.php");

            ClassTemplate actionClass = new ClassTemplate(GetClassPrefix() + "ListAction", ucfirst(mDirname) + "_AbstractListAction");
            actionClass.Namespace = mDirname;
            mFile.AddClass(actionClass);

            MethodTemplate handlerMethod = new MethodTemplate(actionClass, AccessLevel.PROTECTED, true, "_getHandler", "");
            handlerMethod.AppendCode("$handler =& $this->mAsset->load('handler', \"{name}\");");
            handlerMethod.AppendCode("return $handler;");

            MethodTemplate filterMethod = new MethodTemplate(actionClass, AccessLevel.PROTECTED, true, "_getFilterForm", "");
            // For a model named "item" the filter name is "list_item", or "admin.list_item" for
            // admin actions.
            string filterEntityName = "list_" + mModel.Name;
            if (IsAdmin)
            {
                filterEntityName = "admin." + filterEntityName;
                // Writes a commented-out direct construction into the PHP as a hint. The live code
                // below creates the filter through the asset manager.
                filterMethod.AppendCode("// $filter =& new {Dirname}_Admin_{Name}FilterForm();");
            }
            else
            {
                filterMethod.AppendCode("// $filter =& new {Dirname}_{Name}FilterForm();");
            }
            filterMethod.AppendCode("$filter =& $this->mAsset->create('filter', \"" + filterEntityName + "\");");
            // The filter gets the page navigator and this class's own handler, so _getHandler must
            // exist in the same class.
            filterMethod.AppendCode("$filter->prepare($this->_getPageNavi(), $this->_getHandler());");
            filterMethod.AppendCode("return $filter;");

            MethodTemplate baseUrlMethod = new MethodTemplate(actionClass, AccessLevel.PROTECTED, false, "_getBaseUrl", "");
            baseUrlMethod.AppendCode("return \"./index.php?action={Name}List\";");

            MethodTemplate viewIndexMethod = new MethodTemplate(actionClass, AccessLevel.PUBLIC, false, "executeViewIndex", "&$render");
            if (IsAdmin)
            {
                // Admin templates carry only the model name, while user templates are prefixed
                // with the module directory.
                viewIndexMethod.AppendCode("$render->setTemplateName(\"{_name_}_list.html\");");
            }
            else
            {
                viewIndexMethod.AppendCode("$render->setTemplateName(\"{_dirname_}_{_name_}_list.html\");");
            }

            // Writes a marker of the form SnipetManager scans for. A later snippet run can replace
            // it with lazy-load calls.
            viewIndexMethod.AppendCode("#cubson::lazy_load_array('{name}', $this->mObjects);");
            viewIndexMethod.AppendCode("$render->setAttribute('objects', $this->mObjects);");
            viewIndexMethod.AppendCode("$render->setAttribute('pageNavi', $this->mFilter->mNavi);");
        }

        protected override void DoSuccess(Logger logger)
        {
            if (IsAdmin)
            {
                AdminMenuManager menuManager = new AdminMenuManager();
                // If menu.php cannot be loaded, no menu item is added and addlang is not run.
                if (menuManager.Load(mXoopsRootPath + "/modules/" + mDirname + "/admin/menu.php"))
                {
                    AdminMenu item = menuManager.CreateAdminMenu();
                    // For dirname "news" and model "item" the title constant is
                    // "_MI_NEWS_LANG_ITEM_LIST".
                    item.Title = "_MI_" + mDirname.ToUpper() + "_LANG_" + mModel.Name.ToUpper() + "_LIST";
                    // The single quotes are part of the value, so the link is written into
                    // menu.php as a PHP string literal.
                    item.Link = "'admin/index.php?action=" + ucfirst(mModel.Name) + "List'";
                    item.Keywords = "_MI_" + mDirname.ToUpper() + "_KEYWORD_" + mModel.Name.ToUpper() + "_LIST";
                    item.Show = true;
                    menuManager.AppendMenu(item);
                    menuManager.Save(mXoopsRootPath + "/modules/" + mDirname + "/admin/menu.php");

                    // Registers the language and keyword constants for the new menu entry,
                    // matching the _LANG_ and _KEYWORD_ names above.
                    Cubson.Run("addlang -i lang " + ucfirst(mModel.Name) + "_list");
                    Cubson.Run("addlang -i keyword " + ucfirst(mModel.Name) + "_list");
                }
            }
        }
    }
}
