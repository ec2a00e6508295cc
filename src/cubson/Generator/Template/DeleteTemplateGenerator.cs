/*
 * Generates the Smarty template for a model's delete confirmation page. It contains a prompt, a
 * POST form carrying a token and the record's first primary key, a table showing every field of
 * the model, and Delete and Cancel buttons. GenerateTemplate calls GenerateHeader, which opens the
 * form and table, and then GenerateBody, which adds the rows and closes them, so the two must run
 * in that order. Alongside the markup it runs addlang commands through Cubson.Run for the labels
 * the template uses; admin and public pages use different constant prefixes.
 */
using System;

namespace cubson.Generator.Template
{
	public class DeleteTemplateGenerator : ParsingTemplateGenerator
	{
		public DeleteTemplateGenerator(ZendeNo.ExtoolsD.Object.DatabaseDataModel model, string dirname, bool isAdmin) : base(model, dirname, isAdmin)
		{
		}
		
		protected override string GetSuffix()
		{
			return "delete";
		}
		
		protected override void GenerateTemplate(ZendeNo.ExtoolsD.Logger logger)
		{
			GenerateHeader(logger);
			GenerateBody(logger);
		}
		
		private void GenerateHeader(ZendeNo.ExtoolsD.Logger logger)
		{
			// Admin pages get a breadcrumb back to the model's list action and an _AD_ heading,
			// and register the list and delete language entries.
			if (this.IsAdmin) {
				mFile.AppendCode("<div class=\"adminnavi\">");
				mFile.AppendCode("  <a href=\"./index.php\"><{$smarty.const._MI_{DIRNAME}_LANG_{DIRNAME}}></a>");
				mFile.AppendCode("  &raquo;&raquo; <a href=\"./index.php?action={Name}List\"><{$smarty.const._MI_{DIRNAME}_LANG_{NAME}_LIST}></a>");
				mFile.AppendCode("  &raquo;&raquo; <{$smarty.const._AD_{DIRNAME}_LANG_{NAME}_DELETE}>");
				mFile.AppendCode("</div>");
				mFile.AppendCode("");
				mFile.AppendCode("  <h3><{$smarty.const._AD_{DIRNAME}_LANG_{NAME}_DELETE}></h3>");
				mFile.AppendCode("");
				cubson.Cubson.Run("addlang -i lang " + this.ucfirst(this.mModel.Name) + "_list");
				cubson.Cubson.Run("addlang -a lang " + this.ucfirst(this.mModel.Name) + "_delete");
			}

			mFile.AppendCode("<div class=\"confirm\"><{$smarty.const._MD_{DIRNAME}_MESSAGE_CONFIRM_DELETE}></div>");
			mFile.AppendCode("");
			mFile.AppendCode("<form action=\"./index.php?action={Name}Delete\" method=\"POST\">");
			mFile.AppendCode("  <{xoops_token form=$actionForm}>");
			// Only the first primary key is sent, lowercased, as a hidden field, so the model must
			// have at least one key; other key columns of a composite key are not posted.
			mFile.AppendCode("  <{xoops_input type=hidden name=" + this.mModel.PrimaryKeys[0].ToLower() + " value=$actionForm->get('" + this.mModel.PrimaryKeys[0].ToLower() + "')}>");
			mFile.AppendCode("  <table class=\"outer\">");
		}
		
		private void GenerateBody(ZendeNo.ExtoolsD.Logger logger)
		{

			mFile.AppendCode("    <tr>");
			// The table heading uses the _AD_ constant on admin pages and the _MD_ constant
			// elsewhere; only the public branch runs addlang here, since the admin branch already
			// did so in GenerateHeader.
			if (this.IsAdmin) {
				mFile.AppendCode("      <th colspan=\"2\"><{$smarty.const._AD_{DIRNAME}_LANG_{NAME}_DELETE}></th>");
			}
			else {
				mFile.AppendCode("      <th colspan=\"2\"><{$smarty.const._MD_{DIRNAME}_LANG_{NAME}_DELETE}></th>");
				cubson.Cubson.Run("addlang lang " + this.ucfirst(this.mModel.Name) + "_delete");
			}
			mFile.AppendCode("    </tr>");

			// One row per model field, labelled by a _MD_ constant built from the dirname and
			// LANG_ plus the field name. Fields ending in _unixtime are formatted as timestamps;
			// all others go through getShow.
			foreach (ZendeNo.ExtoolsD.Object.Field field in this.mModel.Fields) {
				string label = "_MD_" + ZendeNo.ExtoolsD.XoopsUtils.MessageBodyDefine(this.mDirname, "LANG_" + field.Name);
				cubson.Cubson.Run("addlang lang " + field.Name);

				mFile.AppendCode("    <tr>");
				mFile.AppendCode("      <td class=\"head\"><{$smarty.const." + label + "}></td>");
				if (field.Name.EndsWith("_unixtime")) {
					mFile.AppendCode("      <td class=\"<{cycle values=\"odd,even\"}>\"><{$object->get('" + field.Name + "')|xoops_formattimestamp:l}></td>");
				} else {
					mFile.AppendCode("      <td class=\"<{cycle values=\"odd,even\"}>\"><{$object->getShow('" + field.Name + "')}></td>");
				}
				mFile.AppendCode("    </tr>");
			}

			mFile.AppendCode("    <tr>");
			mFile.AppendCode("      <td class=\"foot\" colspan=\"2\">");
			mFile.AppendCode("        <input type=\"submit\" class=\"formButton\" value=\"<{$smarty.const._DELETE}>\"/>");
			// Both buttons submit the same form; only Cancel carries the name
			// _form_control_cancel.
			mFile.AppendCode("        <input type=\"submit\" class=\"formButton\" value=\"<{$smarty.const._MD_{DIRNAME}_LANG_CANCEL}>\" name=\"_form_control_cancel\"/>");
			mFile.AppendCode("      </td>");
			mFile.AppendCode("    </tr>");
			mFile.AppendCode("  </table>");
			mFile.AppendCode("</form>");

			cubson.Cubson.Run("addlang lang Cancel");
		}
	}
}
