/*
 * Writes class/AbstractListAction.class.php, a PHP base class for list actions that extends the
 * module's _AbstractAction. It declares mObjects and mFilter, plus three protected methods with no
 * body that supply the handler, the filter form and the base URL. getDefaultView uses them in
 * turn: it fetches the filter, loads the objects matching the filter's criteria, and returns the
 * module's index view constant. execute only calls getDefaultView.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Project
{
	class AbstractListActionGenerator : IProjectGenerator
	{
		private string mDirname;

		public AbstractListActionGenerator(string dirname)
		{
			mDirname = dirname;
		}

		#region File

		/// <summary>
		/// Output goes into the module's class directory, which Generate also uses for its save
		/// path.
		/// </summary>
		public string GetDirectory()
		{
			return "class";
		}

		public void Generate(string basePath, Logger logger)
		{
			FileTemplate classFile = new FileTemplate(mDirname, "AbstractListAction.class.php");
			classFile.IsGuard = true;
			// The parent class name is the dirname passed through Ucfirst, followed by
			// _AbstractAction.
			ClassTemplate classTemplate = new ClassTemplate("AbstractListAction", XoopsUtils.Ucfirst(mDirname) + "_AbstractAction");
			classTemplate.Namespace = mDirname;
			classFile.AddClass(classTemplate);

            // The require goes on the file, not the class, and loads XCube_PageNavigator for
            // _getPageNavi.
            classFile.AddRequireFile("XOOPS_ROOT_PATH", "/core/XCube_PageNavigator.class.php");

            classTemplate.AddProperty("mObjects", "array()");
            classTemplate.AddProperty("mFilter", "null");

			#region _getHandler Method

			// These three methods get no code and are attached with AddMethod.
			MethodTemplate getHandlerMethod = new MethodTemplate(AccessLevel.PROTECTED, true, "_getHandler", "");
			classTemplate.AddMethod(getHandlerMethod);

			#endregion

			#region _getFilterForm Method

			MethodTemplate getFilterFormMethod = new MethodTemplate(AccessLevel.PROTECTED, true, "_getFilterForm", "");
			classTemplate.AddMethod(getFilterFormMethod);

			#endregion

			#region _getBaseUrl Method

			MethodTemplate getBaseUrlMethod = new MethodTemplate(AccessLevel.PROTECTED, true, "_getBaseUrl", "");
			classTemplate.AddMethod(getBaseUrlMethod);

			#endregion


            #region _getPageNavi Method

            MethodTemplate getPageNaviMethod = new MethodTemplate(classTemplate, AccessLevel.PROTECTED, true, "_getPageNavi", "");

            // The navigator is built from the URL that _getBaseUrl returns.
            getPageNaviMethod.AppendCode("$navi =& new XCube_PageNavigator($this->_getBaseUrl(), XCUBE_PAGENAVI_START);");
            getPageNaviMethod.AppendCode("return $navi;");

            #endregion

			#region getDefaultView Method
			
			MethodTemplate viewDefaultMethod = new MethodTemplate(classTemplate, AccessLevel.PROTECTED, false, "getDefaultView", "");

			// The filter must be fetched before its criteria are handed to the handler below.
			viewDefaultMethod.AppendCode("$this->mFilter =& $this->_getFilterForm();");
			viewDefaultMethod.AppendCode("$this->mFilter->fetch();");
			viewDefaultMethod.AppendBreak();
			viewDefaultMethod.AppendCode("$handler =& $this->_getHandler();");
			viewDefaultMethod.AppendCode("$this->mObjects =& $handler->getObjects($this->mFilter->getCriteria());");
			viewDefaultMethod.AppendBreak();
			// For dirname foo this returns FOO_FRAME_VIEW_INDEX.
			viewDefaultMethod.AppendCode("return " + mDirname.ToUpper() + "_FRAME_VIEW_INDEX;");
			#endregion

			#region execute Method
			
			MethodTemplate executeMethod = new MethodTemplate(classTemplate, AccessLevel.PROTECTED, false, "execute", "");
			executeMethod.AppendCode("return $this->getDefaultView();");

			#endregion

			// Saved to basePath/class.
			classFile.SaveTo(basePath + "/" + GetDirectory(), logger);
		}

		#endregion
	}
}
