/*
 * Writes the filter form class for a model's list view. Generate first emits one numbered sort-key
 * define per field and a default that points at the first field. It then adds a class extending
 * <Dirname>_AbstractFilterForm with a map from each sort-key constant to its field name, a
 * getDefaultSortKey method, and a fetch method. fetch adds request-driven criteria for filterable
 * fields and then the sort. The file is rendered through filter and saved under forms or
 * admin/forms.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Generator
{
    class ActionFilterFormGenerator : ModelParsingGenerator
    {
        private bool mIsAdmin;

        public ActionFilterFormGenerator(DatabaseDataModel model, string dirname, bool isAdmin)
    : base(model, dirname)
        {
            mIsAdmin = isAdmin;
        }

        public override string GetDirectory()
        {
            if (!mIsAdmin) {
                return "forms";
            }
            else {
                return "admin/forms";
            }
        }

        /// <summary>
        /// Admin classes get the Admin_ prefix; the file name built in Generate does not change.
        /// </summary>
        private string getClassName()
        {
            if (!mIsAdmin) {
                return ucfirst(mModel.Name) + "FilterForm";
            }
            else {
                return "Admin_" + ucfirst(mModel.Name) + "FilterForm";
            }
        }

        public override void Generate(string basePath, Logger logger)
        {
            FileTemplate file_form = new FileTemplate(
                mDirname,
                ucfirst(mModel.Name) + "FilterForm.class.php"
            );
            file_form.IsGuard = true;

            // Keys are numbered from 1 with a pre-increment, in field order. Fields id and title
            // give {DIRNAME}_{NAME}_SORT_KEY_ID as 1 and {DIRNAME}_{NAME}_SORT_KEY_TITLE as 2.
            int number = 0;
            foreach (Field field in mModel.Fields) {
                // The doubled braces are String.Format escapes and come out as {DIRNAME} and
                // {NAME}, which filter replaces at render time.
                file_form.AppendCode(
                    String.Format(
                        "define('{{DIRNAME}}_{{NAME}}_SORT_KEY_{0}', {1});",
                        field.Name.ToUpper(),
                        ++number
                    )
                );
            }

            // Uses Fields[0], so the model needs at least one field. The default is defined as the
            // first field's constant, not as a number.
            file_form.AppendCode(
                "define('{DIRNAME}_{NAME}_SORT_KEY_DEFAULT', " +
                "{DIRNAME}_{NAME}_SORT_KEY_" + mModel.Fields[0].Name.ToUpper() +
                ");"
            );

            ClassTemplate cls_form = new ClassTemplate(
                getClassName(),
                ucfirst(mDirname) + "_AbstractFilterForm"
            );
            cls_form.Namespace = mDirname;
            cls_form.AddRequireFile("XOOPS_MODULE_PATH", mDirname + "/class/AbstractFilterForm.class.php");
            file_form.AddClass(cls_form);

            //
            // member: sortKeys
            //
            HashmapPropertyTemplate prop_sortkeys = new HashmapPropertyTemplate("mSortKeys");
            // Each entry pairs a sort-key constant with the field name in single quotes, such as
            // the TITLE constant with 'title'.
            cls_form.AddProperty(prop_sortkeys);
            foreach (Field field in mModel.Fields) {
                prop_sortkeys.Add(
                    "{DIRNAME}_{NAME}_SORT_KEY_" + field.Name.ToUpper(),
                    "'" + field.Name + "'"
                );
            }

            MethodTemplate meth_defaultsortkey = new MethodTemplate(
                cls_form,
                AccessLevel.PROTECTED,
                false,
                "getDefaultSortKey",
                ""
            );
            meth_defaultsortkey.AppendCode("return {DIRNAME}_{NAME}_SORT_KEY_DEFAULT;");

            MethodTemplate meth_fetch = new MethodTemplate(
                cls_form,
                AccessLevel.PROTECTED,
                false,
                "fetch",
                ""
            );
            meth_fetch.AppendCode("parent::fetch();");
            meth_fetch.AppendBreak();
            meth_fetch.AppendCode("$root =& XCube_Root::getSingleton();");
            foreach (Field field in mModel.Fields) {
                // Fields typed unknown or text get no filter. For every other field, a non-null
                // request value is added to the criteria and passed to mNavi->addExtra.
                if (field.Type != "unknown" && field.Type != "text") {
                    meth_fetch.AppendBreak();
                    meth_fetch.AppendCode("if (($value = $root->mContext->mRequest->getRequest('" + field.Name + "')) !== null) {");
                    meth_fetch.AppendCode("	$this->mNavi->addExtra('" + field.Name + "', $value);");
                    meth_fetch.AppendCode("	$this->_mCriteria->add(new Criteria('" + field.Name + "', $value));");
                    meth_fetch.AppendCode("}");
                }
            }
            meth_fetch.AppendBreak();
            // The sort is added last, after all the filter criteria.
            meth_fetch.AppendCode("$this->_mCriteria->addSort($this->getSort(), $this->getOrder());");

            file_form.Render(new TemplateRenderFilter(filter));
            file_form.SaveTo(basePath + "/" + GetDirectory(), logger);
        }

        /// <summary>
        /// Only the upper-case placeholders are replaced, because this generator writes no other
        /// placeholder forms.
        /// </summary>
        private string filter(string line)
        {
            line = line.Replace("{DIRNAME}", mDirname.ToUpper());
            line = line.Replace("{NAME}", mModel.Name.ToUpper());

            return line;
        }
    }
}
