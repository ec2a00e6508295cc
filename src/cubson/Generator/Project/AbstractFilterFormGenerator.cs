/*
 * Writes AbstractFilterForm.class.php, a PHP base class for paged and sorted list filters, into
 * the "class" directory under the base path. Generate builds one FileTemplate that holds one
 * ClassTemplate, adds the class's properties and methods, then renders the file and saves it. In
 * the emitted PHP, prepare stores the navigator and the object handler and registers getTotalItems
 * as a total-count callback. fetch reads the navigator state and then the sort value. The sign of
 * mSort selects the sort direction and its absolute value indexes mSortKeys. getCriteria applies
 * paging to the criteria object that the constructor creates.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Generator;

namespace cubson.Generator.Project
{
    public class AbstractFilterFormGenerator : IProjectGenerator
    {
        #region Property
        /// <summary>
        /// The module directory name, used both as the file's first template argument and as the
        /// generated class's namespace.
        /// </summary>
        private String mDirname;
        #endregion
        #region Constructor
        public AbstractFilterFormGenerator(String dirname)
        {
            mDirname = dirname;
        }
        #endregion

        #region Public Method
        public string GetDirectory()
        {
            return "class";
        }

        public void Generate(string basePath, Logger logger)
        {
            FileTemplate file = new FileTemplate(mDirname, "AbstractFilterForm.class.php");
            file.IsGuard = true;
            ClassTemplate abstractClass = new ClassTemplate("AbstractFilterForm");
            abstractClass.Namespace = mDirname;
            file.AddClass(abstractClass);

            abstractClass.AddProperty("mSort", "0");
            abstractClass.AddProperty("mSortKeys", "array()");
            abstractClass.AddProperty("mNavi", "null");
            abstractClass.AddProperty("_mHandler", "null");
            abstractClass.AddProperty("_mCriteria", "null");
            abstractClass.AddProperty("mObjectHandler", "null");

            abstractClass.AddMethod(new MethodTemplate(AccessLevel.PROTECTED, false, "_getId", ""));
            abstractClass.AddMethod(new MethodTemplate(AccessLevel.PROTECTED, true, "_getHandler", ""));

            // The method takes the class's own name, which makes it the PHP class's old-style
            // constructor. It seeds _mCriteria, which getCriteria later reuses.
            MethodTemplate con = new MethodTemplate(abstractClass, AccessLevel.PROTECTED, false, abstractClass.GetClassName(), "");
            con.AppendCode("$this->_mCriteria =& new CriteriaCompo();");
            con.AppendBreak();


            // The emitted prepare must run before fetch, fetchSort, getTotalItems or getCriteria,
            // because each of those dereferences mNavi or _mHandler, which prepare sets.
            MethodTemplate prepare = new MethodTemplate(abstractClass, AccessLevel.PROTECTED, false, "prepare", "&$navi, &$handler");
            prepare.AppendCode("$this->mNavi =& $navi;");
            prepare.AppendCode("$this->_mHandler =& $handler;");
            prepare.AppendBreak();
            // Registers this object's getTotalItems with the navigator, so the navigator can ask
            // the handler for the row count under the current criteria.
            prepare.AppendCode("$this->mNavi->mGetTotalItems->add(array(&$this, 'getTotalItems'));");

            MethodTemplate getTotalItems = new MethodTemplate(abstractClass, AccessLevel.PROTECTED, false, "getTotalItems", "&$total");
            getTotalItems.AppendCode("$total = $this->_mHandler->getCount($this->getCriteria());");


            MethodTemplate fetchSort = new MethodTemplate(abstractClass, AccessLevel.PROTECTED, false, "fetchSort", "");
            fetchSort.AppendCode("$root =& XCube_Root::getSingleton();");
            // The request parameter name is the navigator's prefix plus "sort", and intval turns a
            // missing or non-numeric value into 0.
            fetchSort.AppendCode("$this->mSort = intval($root->mContext->mRequest->getRequest($this->mNavi->mPrefix . 'sort'));");
            fetchSort.AppendBreak();
            // A value whose absolute value is not a key of mSortKeys is replaced by
            // getDefaultSortKey(). For example, a request of -7 when only keys 1 to 3 exist falls
            // back to the default.
            fetchSort.AppendCode("if (!isset($this->mSortKeys[abs($this->mSort)])) {");
            fetchSort.AppendCode("\t$this->mSort = $this->getDefaultSortKey();");
            fetchSort.AppendCode("}");
            fetchSort.AppendBreak();
            // Writes the accepted value back to the navigator under the same prefixed name, so
            // both sides hold one sort value.
            fetchSort.AppendCode("$this->mNavi->mSort[$this->mNavi->mPrefix . 'sort'] = $this->mSort;");

            MethodTemplate fetch = new MethodTemplate(abstractClass, AccessLevel.PUBLIC, false, "fetch", "");
            fetch.AppendCode("$this->mNavi->fetch();");
            fetch.AppendCode("$this->fetchSort();");

            MethodTemplate getSort = new MethodTemplate(abstractClass, AccessLevel.PUBLIC, false, "getSort", "");
            getSort.AppendCode("$sortkey = abs($this->mSort);");
            getSort.AppendCode("return $this->mSortKeys[$sortkey];");

            MethodTemplate getOrder = new MethodTemplate(abstractClass, AccessLevel.PUBLIC, false, "getOrder", "");
            // For example, mSort = -2 sorts by mSortKeys[2] in DESC order, and mSort = 2 sorts by
            // the same key in ASC order.
            getOrder.AppendCode("return ($this->mSort < 0) ? \"DESC\" : \"ASC\";");

            MethodTemplate getCriteria = new MethodTemplate(abstractClass, AccessLevel.PUBLIC, true, "getCriteria", "$start = null, $limit = null");
            // A null argument uses the navigator's current start and page size. Any other value is
            // passed through intval.
            getCriteria.AppendCode("$t_start = ($start === null) ? $this->mNavi->getStart() : intval($start);");
            getCriteria.AppendCode("$t_limit = ($limit === null) ? $this->mNavi->getPerpage() : intval($limit);");
            getCriteria.AppendBreak();
            getCriteria.AppendCode("$criteria = $this->_mCriteria;");
            getCriteria.AppendBreak();
            getCriteria.AppendCode("$criteria->setStart($t_start);");
            getCriteria.AppendCode("$criteria->setLimit($t_limit);");
            getCriteria.AppendCode("return $criteria;");

            file.Render();
            // The file is written under basePath plus "/class", the value GetDirectory returns.
            file.SaveTo(basePath + "/" + GetDirectory(), logger);
        }
        #endregion
    }
}
