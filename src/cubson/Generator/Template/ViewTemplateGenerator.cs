/*
 * Writes the view template for one model: an admin breadcrumb and heading when IsAdmin is set,
 * then a definition list with a label and a value for each field, running addlang for each
 * language constant it uses.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Template {
    class ViewTemplateGenerator:ParsingTemplateGenerator {
        public ViewTemplateGenerator(DatabaseDataModel model, string dirname,bool isAdmin):base(model, dirname,isAdmin) {
        }

        protected override String GetSuffix() {
            return "view";
        }

        protected override void GenerateTemplate(Logger logger) {
            if (IsAdmin) {
                mFile.AppendCode("<div class=\"adminnavi\">");
                mFile.AppendCode("  <a href=\"./index.php\"><{$smarty.const._MI_{DIRNAME}_LANG_{DIRNAME}}></a>");
                mFile.AppendCode("  &raquo;&raquo; <a href=\"./index.php?action={Name}List\"><{$smarty.const._MI_{DIRNAME}_LANG_{NAME}_LIST}></a>");
                mFile.AppendCode("  &raquo;&raquo; <{$smarty.const._AD_{DIRNAME}_LANG_{NAME}_VIEW}>");
                mFile.AppendCode("</div>");
                mFile.AppendCode("");
                mFile.AppendCode("  <h3><{$smarty.const._AD_{DIRNAME}_LANG_{NAME}_VIEW}></h3>");
                mFile.AppendCode("");

                // The breadcrumb links back to the list page, so the list title entry is added
                // along with the view title.
                Cubson.Run("addlang -i lang " + ucfirst(mModel.Name) + "_list");
                Cubson.Run("addlang -a lang " + ucfirst(mModel.Name) + "_view");
            }
            mFile.AppendCode("<dl>");

            // A blank line follows each field's dd, which keeps the entries apart in the saved
            // file.
            foreach (Field field in mModel.Fields) {
                Cubson.Run("addlang lang " + field.Name);

                // The label constant is written as _MD_{DIRNAME}_LANG_ with the field name in
                // upper case.
                mFile.AppendCode("  <dt><{$smarty.const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "}></dt>");
                // As in the list template, _unixtime fields are formatted from the raw timestamp,
                // but here the object is read from $object, not $obj.
                if (field.Name.EndsWith("_unixtime")) {
                    mFile.AppendCode("  <dd><{$object->get('" + field.Name + "')|xoops_formattimestamp:l}></dd>");
                } else {
                    mFile.AppendCode("  <dd><{$object->getShow('" + field.Name + "')}></dd>");
                }
                mFile.AppendCode("");
            }
            mFile.AppendCode("</dl>");
        }
    }
}
