/*
 * Builds the PHP filter-form class for one data model. It emits sort-key constants, a constructor
 * that maps those constants to field names, a getDefaultSortKey method, and a fetch method that
 * turns request values into list criteria. It writes into forms or admin/forms depending on the
 * admin flag. The {NAME} and {Dirname} markers are left as placeholders in the emitted text.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.Generator;

namespace cubson.Generator.Project
{
	class AbstractActionFilterFormGenerator : ModelParsingGenerator
	{
		private bool mIsAdmin;
		
		public AbstractActionFilterFormGenerator(DatabaseDataModel model, string dirname, bool isAdmin) : base(model, dirname)
		{
			mIsAdmin = isAdmin;
		}
		
		public override string GetDirectory()
		{
			if (!mIsAdmin) {
				return "forms";	
			}
			
			return "admin/forms";
		}
		
		public override void Generate(string basePath, Logger logger)
		{
			FileTemplate file = new FileTemplate(mDirname, ucfirst(mModel.Name) + "FilterForm.class.php");
			file.AddRequireFile("XOOPS_MODULE_PATH", mDirname + "/class/AbstractFilterForm.class.php");
			
			int count = 0 ;
			foreach (Field field in mModel.Fields) {
				// The pre-increment numbers the keys from 1 in field order, so fields id and title
				// give ID as 1 and TITLE as 2.
				file.AppendCode("@define('{NAME}_SORT_KEY_" + field.Name.ToUpper()+ "', " + ++count + ");"); 
			}
			file.AppendBreak();
			
			// The default sort key is the first field, so the model needs at least one field.
			file.AppendCode("@define('{NAME}_SORT_KEY_DEFAULT', {NAME}_SORT_KEY_" + mModel.Fields[0].Name.ToUpper() + ");");

			ClassTemplate cls = new ClassTemplate(ucfirst(mModel.Name) + "FilterForm", ucfirst(mDirname) + "_AbstractFilterForm");
			cls.Namespace = mDirname;
			cls.AddProperty("mSortKeys", "0");
			
				MethodTemplate construct = new MethodTemplate(cls, false, XoopsUtils.Ucfirst(mDirname) + "_" + XoopsUtils.Ucfirst(mModel.Name) + "FilterForm", "&$navi, &$handler");
				construct.AppendCode("parent::{Dirname}_AbstractFilterForm();");
				construct.AppendBreak();
				
				construct.AppendCode("$this->mSortKeys = array(");
					for (int i=0; i<mModel.Fields.Count; i++) {
						// The last entry leaves out its trailing comma, so the emitted PHP array
						// has none.
						bool last = i+1 == mModel.Fields.Count;	
						construct.AppendCode("	{NAME}_SORT_KEY_" + mModel.Fields[i].Name.ToUpper() + " => '" + mModel.Fields[i].Name + "'" + (last ? "" : ","));
					}
				construct.AppendCode(");");
				
				MethodTemplate getDefaultSortKey = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "getDefaultSortKey", "");
				getDefaultSortKey.AppendCode("return {NAME}_SORT_KEY_DEFAULT;");
				
				MethodTemplate fetch = new MethodTemplate(cls, AccessLevel.PUBLIC, false, "fetch", "");
				fetch.AppendCode("parent::fetch();");
				foreach (Field field in mModel.Fields) {
					// Fields typed unkown or text get no request filter. Every other field adds a
					// navigation extra and an equality criterion when its request value is not
					// null.
					if (field.Type == "unkown" || field.Type == "text") {
						continue;	
					}
					
					BlockTemplate block = new BlockTemplate();
					block.AddCode("if (xoops_getrequest('" + field.Name +"') != null) {");
						block.AddCode("	$this->mNavi->addExtra('" + field.Name + "', xoops_getrequest('" + field.Name + "'));");
						block.AddCode("	$this->_mCriteria->add(new Criteria('" + field.Name + "', xoops_getrequest('" + field.Name + "')));");
					block.AddCode("}");
					fetch.AddBlock(block);
					fetch.AppendBreak();
				}
				fetch.AppendCode("$this->_mCriteria->addSort($this->getSort(), $this->getOrder());");
		}
	}
}
