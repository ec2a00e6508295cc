/*
 * Generates the module's AbstractEditAction.class.php, a PHP base class for edit actions that
 * extends the module's AbstractAction class. The emitted PHP runs prepare first, which sets up the
 * object and then the action form. getDefaultView loads the object into the form. execute handles
 * cancel, fetches and validates input, copies it into the object and saves through _doExecute.
 * Placeholders such as {DIRNAME} stay in the template text until Render applies the inherited
 * filter, and the file is then written under the class directory.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Project
{
    class AbstractEditActionGenerator : CubsonNormalGenerator
    {
        public AbstractEditActionGenerator(string dirname)
            : base(dirname)
        {
        }

        public override string GetDirectory()
        {
            return "class";
        }

        public override void Generate(string basePath, ZendeNo.ExtoolsD.Logger logger)
        {
            FileTemplate fileTemplate = new FileTemplate(mDirname, "AbstractEditAction.class.php");
            fileTemplate.IsGuard = true;

            ClassTemplate cls = new ClassTemplate("AbstractEditAction", XoopsUtils.Ucfirst(mDirname) + "_AbstractAction");
            cls.Namespace = mDirname;


            fileTemplate.AddClass(cls);

            cls.AddProperty("mObject", "null");
            cls.AddProperty("mObjectHandler", "null");
            cls.AddProperty("mActionForm", "null");

            cls.AddMethod(new MethodTemplate(AccessLevel.PROTECTED, false, "_getId", ""));
            cls.AddMethod(new MethodTemplate(AccessLevel.PROTECTED, true, "_getHandler", ""));
            cls.AddMethod(new MethodTemplate(AccessLevel.PROTECTED, true, "_setupActionForm", ""));

            // create _setupObject
            MethodTemplate _setupObject = new MethodTemplate(cls, AccessLevel.PROTECTED, false, "_setupObject", "");
            _setupObject.AppendCode("$id = $this->_getId();");
            _setupObject.AppendBreak();
            // In the generated code the handler must be set before get is called on it, so this
            // order matters. If no object is found and _isEnableCreate allows it, which the
            // generated default does by returning true, a new object is created instead.
            _setupObject.AppendCode("$this->mObjectHandler =& $this->_getHandler();");
            _setupObject.AppendBreak();
            _setupObject.AppendCode("$this->mObject =& $this->mObjectHandler->get($id);");
            _setupObject.AppendBreak();
            _setupObject.AppendCode("if ($this->mObject == null && $this->_isEnableCreate()) {");
            _setupObject.AppendCode("\t$this->mObject =& $this->mObjectHandler->create();");
            _setupObject.AppendCode("}");

            MethodTemplate enableCreate = new MethodTemplate(cls, AccessLevel.PROTECTED, false, "_isEnableCreate", "");
            enableCreate.AppendCode("return true;");

            // prepare builds the object before the action form, so the form exists when
            // getDefaultView or execute later calls load on it.
            MethodTemplate prepare = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "prepare", "");
            prepare.AppendCode("$this->_setupObject();");
            prepare.AppendCode("$this->_setupActionForm();");


            // When the object is missing, this returns the error view before the form is touched.
            // Otherwise it fills the form from the object and shows the input view.
            MethodTemplate getDefaultView = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "getDefaultView", "");
            getDefaultView.AppendCode("if ($this->mObject == null) {");
            getDefaultView.AppendCode("\treturn {DIRNAME}_FRAME_VIEW_ERROR;");
            getDefaultView.AppendCode("}");

            getDefaultView.AppendBreak();
            getDefaultView.AppendCode("$this->mActionForm->load($this->mObject);");
            
            getDefaultView.AppendBreak();
            getDefaultView.AppendCode("return {DIRNAME}_FRAME_VIEW_INPUT;");

            // The generated order is: check the object, check the cancel request, load, fetch,
            // validate, then return to input on error. The object is updated and saved only when
            // validation passes.
            MethodTemplate execute = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "execute", "");
            execute.AppendCode("if ($this->mObject == null) {");
            execute.AppendCode("\treturn {DIRNAME}_FRAME_VIEW_ERROR;");
            execute.AppendCode("}");

            execute.AppendBreak();
            // A non-null _form_control_cancel request value means the user cancelled, so the
            // cancel view is returned before any input is read.
            execute.AppendCode("if (xoops_getrequest('_form_control_cancel') != null) {");
            execute.AppendCode("return {DIRNAME}_FRAME_VIEW_CANCEL;");
            execute.AppendCode("}");

            execute.AppendBreak();
            execute.AppendCode("$this->mActionForm->load($this->mObject);");

            execute.AppendBreak();
            execute.AppendCode("$this->mActionForm->fetch();");
            execute.AppendCode("$this->mActionForm->validate();");

            execute.AppendBreak();
            execute.AppendCode("if ($this->mActionForm->hasError()) {");
            execute.AppendCode("\treturn {DIRNAME}_FRAME_VIEW_INPUT;");
            execute.AppendCode("}");

            execute.AppendBreak();
            execute.AppendCode("$this->mActionForm->update($this->mObject);");
            
            execute.AppendBreak();
            execute.AppendCode("return $this->_doExecute($this->mObject);");


            // insert's result chooses the view: success when the handler saves the object, error
            // otherwise.
            MethodTemplate _doExecute = new MethodTemplate(cls, AccessLevel.PROTECTED, false, "_doExecute", "");
            _doExecute.AppendCode("if ($this->mObjectHandler->insert($this->mObject)) {");
            _doExecute.AppendCode("\treturn {DIRNAME}_FRAME_VIEW_SUCCESS;");
            _doExecute.AppendCode("}");

            _doExecute.AppendBreak();
            _doExecute.AppendCode("return {DIRNAME}_FRAME_VIEW_ERROR;");

            // Render must run before SaveTo so the {DIRNAME} constants are substituted in the
            // saved file.
            fileTemplate.Render(new TemplateRenderFilter(filter));
            fileTemplate.SaveTo(GetSavePath(basePath), logger);
        }
    }
}
