/*
 * Writes a Module.class.php source file for a XOOPS Cube Legacy module: a block of define()
 * constants, then a Module class extending Legacy_ModuleAdapter whose PHP method bodies are built
 * as text, line by line. Generate assembles the whole file in memory using placeholders such as
 * {DIRNAME}, renders it through filter, and saves it under the class subdirectory of basePath.
 * filter swaps each placeholder for a casing of the directory name given to the constructor. At
 * startup the generated class hooks its execute method into the controller. Then, for each
 * request, execute resolves, loads, checks and runs one action object, ending in a view method
 * chosen by the constants defined at the top.
 */
using System;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD;

namespace cubson.Generator.Project
{
    class ModuleGenerator : IProjectGenerator
    {
        /// <summary>
        /// Module directory name; it names the output folder and the PHP namespace, and every
        /// placeholder replacement in filter is derived from it.
        /// </summary>
        String mDirname;

        public ModuleGenerator(String dirname)
        {
            mDirname = dirname;
        }

        /// <summary>
        /// Subdirectory of the base path that Generate writes into, so the file lands at
        /// basePath/class.
        /// </summary>
        public String GetDirectory()
        {
            return "class";
        }

        public void Generate(String basePath, Logger logger)
        {
            // The file is built in memory; nothing reaches disk until SaveTo at the end of
            // Generate.
            FileTemplate file = new FileTemplate(mDirname, "Module.class.php");
            file.IsGuard = true;

            // Creating Define Consts section.
            file.AppendCode("define('{DIRNAME}_FRAME_PERFORM_SUCCESS', 1);");
            // These numeric codes are emitted for the module's own code; execute below compares
            // only the view strings that follow.
            file.AppendCode("define('{DIRNAME}_FRAME_PERFORM_FAIL', 2);");
            file.AppendCode("define('{DIRNAME}_FRAME_INIT_SUCCESS', 3);");
            file.AppendBreak();
            // View names returned by an action's execute or getDefaultView; execute's switch maps
            // each one except NONE to an executeView method, so a NONE result renders nothing.
            file.AppendCode("define('{DIRNAME}_FRAME_VIEW_NONE', \"none\");");
            file.AppendCode("define('{DIRNAME}_FRAME_VIEW_SUCCESS', \"success\");");
            file.AppendCode("define('{DIRNAME}_FRAME_VIEW_ERROR', \"error\");");
            file.AppendCode("define('{DIRNAME}_FRAME_VIEW_INDEX', \"index\");");
            file.AppendCode("define('{DIRNAME}_FRAME_VIEW_INPUT', \"input\");");
            file.AppendCode("define('{DIRNAME}_FRAME_VIEW_PREVIEW', \"preview\");");
            file.AppendCode("define('{DIRNAME}_FRAME_VIEW_CANCEL', \"cancel\");");

            // Create Class section.
            ClassTemplate cls = new ClassTemplate("Module", "Legacy_ModuleAdapter");
            cls.Namespace = mDirname;
            cls.AddRequireFile("XOOPS_MODULE_PATH", mDirname + "/class/AbstractAction.class.php");
            // State shared by the generated methods: mActionName and mAdminFlag are set through
            // the setters before execute runs, mAction holds the loaded action object, and
            // mAssetManager is filled by reference through the delegate call in startup.
            cls.AddProperty("mActionName", "null");
            cls.AddProperty("mAction", "null");
            cls.AddProperty("mAdminFlag", "false");
            cls.AddProperty("mAssetManager", "null");

            file.AddClass(cls);


            // startup runs the parent's startup first, then fetches the asset manager, then
            // appends array($this, "execute") to the controller's mExecute delegate, which is how
            // execute later gets called with the controller.
            MethodTemplate startup = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "startup", "");
            startup.AppendCode("parent::startup();");
            startup.AppendBreak();
            // The delegate name uses the dirname as given, the name that AssetPreload registers.
            startup.AppendCode("XCube_DelegateUtils::call('Module.{dirname}.Event.GetAssetManager', new XCube_Ref($this->mAssetManager));");
            startup.AppendBreak();
            startup.AppendCode("$root =& XCube_Root::getSingleton();");
            startup.AppendCode("$root->mController->mExecute->add(array(&$this, \"execute\"));");
            startup.AppendBreak();
            startup.AppendCode("//");
            startup.AppendCode("// TODO/Insert your initialization code.");
            startup.AppendCode("//");

            MethodTemplate setAdminMode = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "setAdminMode", "$flag");
            setAdminMode.AppendCode("$this->mAdminFlag = $flag;");

            MethodTemplate setActionName = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "setActionName", "$name");
            setActionName.AppendCode("$this->mActionName = $name;");

            // execute takes the action name from mActionName, then from the 'action' request
            // value, then falls back to "Default". For dirname "foo" in admin mode with name
            // "itemEdit", the file path becomes
            // XOOPS_MODULE_PATH/foo/admin/actions/ItemEditAction.class.php and the class name is
            // {Dirname}_Admin_ItemEditAction after filter.
            MethodTemplate execute = new MethodTemplate(cls, AccessLevel.NONE, false, "execute", "&$controller");
            execute.AppendCode("if ($this->mActionName == null) {");
            execute.AppendCode("	$this->mActionName = xoops_getrequest('action');");
            execute.AppendCode("	if ($this->mActionName == null) {");
            execute.AppendCode("		$this->mActionName = \"Default\";");
            execute.AppendCode("	}");
            execute.AppendCode("}");
            execute.AppendBreak();
            // Only word characters pass, so the name cannot carry slashes or dots into the file
            // path built below. Each failure path calls a do*Error method and then stops the
            // script with die().
            execute.AppendCode("if (!preg_match(\"/^\\w+$/\", $this->mActionName)) {");
            execute.AppendCode("	$this->doActionNotFoundError();");
            execute.AppendCode("	die();");
            execute.AppendCode("}");
            execute.AppendBreak();
            execute.AppendCode("//");
            execute.AppendCode("// Create action object by mActionName");
            execute.AppendCode("//");
            // $fileName starts as the bare class-file stem and is then replaced by the full path;
            // the two branches differ only in the _Admin_ class prefix and the admin/actions
            // folder.
            execute.AppendCode("$fileName = ucfirst($this->mActionName) . \"Action\";");
            execute.AppendCode("if ($this->mAdminFlag) {");
            execute.AppendCode("	$className = \"{Dirname}_Admin_\" . ucfirst($this->mActionName) . \"Action\";");
            execute.AppendCode("	$fileName = XOOPS_MODULE_PATH . \"/{dirname}/admin/actions/${fileName}.class.php\";");
            execute.AppendCode("}");
            execute.AppendCode("else {");
            execute.AppendCode("	$className = \"{Dirname}_\" . ucfirst($this->mActionName) . \"Action\";");
            execute.AppendCode("	$fileName = XOOPS_MODULE_PATH . \"/{dirname}/actions/${fileName}.class.php\";");
            execute.AppendCode("}");
            execute.AppendBreak();
            execute.AppendCode("if (!file_exists($fileName)) {");
            execute.AppendCode("	$this->doActionNotFoundError();");
            execute.AppendCode("	die();");
            execute.AppendCode("}");
            execute.AppendBreak();
            execute.AppendCode("require_once $fileName;");
            execute.AppendBreak();
            // If the file loads but does not define the expected class, mAction stays unset and
            // the is_object check below aborts.
            execute.AppendCode("if (class_exists($className)) {");
            execute.AppendCode("	$this->mAction =& new $className();");
            execute.AppendCode("}");
            execute.AppendBreak();
            execute.AppendCode("if (!is_object($this->mAction)) {");
            execute.AppendCode("	$this->doActionNotFoundError();");
            execute.AppendCode("	die();");
            execute.AppendCode("}");
            execute.AppendBreak();
            // The checks run in a fixed order: registered-user role, module admin role, prepare(),
            // then hasPermission(). As a result, prepare only runs for users who pass both role
            // checks.
            execute.AppendCode("if ($this->mAction->isMemberOnly() && !$controller->mRoot->mContext->mUser->isInRole('Site.RegisteredUser')) {");
            execute.AppendCode("	$this->doPermissionError();");
            execute.AppendCode("	die();");
            execute.AppendCode("}");
            execute.AppendBreak();
            execute.AppendCode("if ($this->mAction->isAdminOnly() && !$controller->mRoot->mContext->mUser->isInRole('Module.{dirname}.Admin')) {");
            execute.AppendCode("	$this->doPermissionError();");
            execute.AppendCode("	die();");
            execute.AppendCode("}");
            execute.AppendBreak();
            execute.AppendCode("if ($this->mAction->prepare() === false) {");
            execute.AppendCode("	$this->doPreparationError();");
            execute.AppendCode("	die();");
            execute.AppendCode("}");
            execute.AppendBreak();
            execute.AppendCode("if (!$this->mAction->hasPermission()) {");
            execute.AppendCode("	$this->doPermissionError();");
            execute.AppendCode("	die();");
            execute.AppendCode("}");
            execute.AppendBreak();
            // POST requests run the action's execute(); any other request method only asks the
            // action for its default view.
            execute.AppendCode("if (xoops_getenv(\"REQUEST_METHOD\") == \"POST\") {");
            execute.AppendCode("	$viewStatus = $this->mAction->execute();");
            execute.AppendCode("}");
            execute.AppendCode("else {");
            execute.AppendCode("	$viewStatus = $this->mAction->getDefaultView();");
            execute.AppendCode("}");
            execute.AppendBreak();
            execute.AppendCode("switch ($viewStatus) {");
            execute.AppendCode("	case {DIRNAME}_FRAME_VIEW_SUCCESS:");
            execute.AppendCode("		$this->mAction->executeViewSuccess($controller->mRoot->mContext->mModule->getRenderTarget());");
            execute.AppendCode("		break;");
            execute.AppendCode("	case {DIRNAME}_FRAME_VIEW_ERROR:");
            execute.AppendCode("		$this->mAction->executeViewError($controller->mRoot->mContext->mModule->getRenderTarget());");
            execute.AppendCode("		break;");
            execute.AppendCode("	case {DIRNAME}_FRAME_VIEW_INDEX:");
            execute.AppendCode("		$this->mAction->executeViewIndex($controller->mRoot->mContext->mModule->getRenderTarget());");
            execute.AppendCode("		break;");
            execute.AppendCode("	case {DIRNAME}_FRAME_VIEW_INPUT:");
            execute.AppendCode("		$this->mAction->executeViewInput($controller->mRoot->mContext->mModule->getRenderTarget());");
            execute.AppendCode("		break;");
            execute.AppendCode("	case {DIRNAME}_FRAME_VIEW_PREVIEW:");
            execute.AppendCode("		$this->mAction->executeViewPreview($controller->mRoot->mContext->mModule->getRenderTarget());");
            execute.AppendCode("		break;");
            execute.AppendCode("	case {DIRNAME}_FRAME_VIEW_CANCEL:");
            execute.AppendCode("		$this->mAction->executeViewCancel($controller->mRoot->mContext->mModule->getRenderTarget());");
            execute.AppendCode("		break;");
            execute.AppendCode("}");

            // The three error helpers share one shape: fire a module-specific exception delegate,
            // then forward to XOOPS_URL. Stopping the script is left to the die() that follows
            // each call in execute.
            MethodTemplate doPermissionError = new MethodTemplate(cls, AccessLevel.NONE, false, "doPermissionError", "");
            doPermissionError.AppendCode("XCube_DelegateUtils::call(\"Module.{Dirname}.Event.Exception.Permission\");");
            doPermissionError.AppendCode("$root =& XCube_Root::getSingleton();");
            doPermissionError.AppendCode("$root->mController->executeForward(XOOPS_URL);");
            doPermissionError.AppendCode("return;");

            MethodTemplate doActionNotFoundError = new MethodTemplate(cls, AccessLevel.NONE, false, "doActionNotFoundError", "");
            doActionNotFoundError.AppendCode("XCube_DelegateUtils::call(\"Module.{Dirname}.Event.Exception.ActionNotFound\");");
            doActionNotFoundError.AppendCode("$root =& XCube_Root::getSingleton();");
            doActionNotFoundError.AppendCode("$root->mController->executeForward(XOOPS_URL);");
            doActionNotFoundError.AppendCode("return;");

            MethodTemplate doPreparationError = new MethodTemplate(cls, AccessLevel.NONE, false, "doPreparationError", "");
            doPreparationError.AppendCode("XCube_DelegateUtils::call(\"Module.{Dirname}.Event.Exception.Preparation\");");
            doPreparationError.AppendCode("$root =& XCube_Root::getSingleton();");
            doPreparationError.AppendCode("$root->mController->executeForward(XOOPS_URL);");
            doPreparationError.AppendCode("return;");

            // Apply filter
            file.Render(filter);
            // The output path is basePath joined with GetDirectory(), that is basePath/class.
            file.SaveTo(basePath + "/" + GetDirectory(), logger);
        }

        /// <summary>
        /// Each placeholder is a distinct case-sensitive token, so the four Replace calls do not
        /// interfere. For mDirname "myMod": {DIRNAME} gives MYMOD, {dirname} keeps myMod,
        /// {_dirname_} gives mymod, and {Dirname} takes whatever XoopsUtils.Ucfirst returns.
        /// </summary>
        private String filter(String line)
        {
            line = line.Replace("{DIRNAME}", mDirname.ToUpper());
            line = line.Replace("{Dirname}", XoopsUtils.Ucfirst(mDirname));
            line = line.Replace("{dirname}", mDirname);
            line = line.Replace("{_dirname_}", mDirname.ToLower());
            return line;
        }
    }
}
