/*
 * Writes the list template for one model: a header with an optional admin breadcrumb, an add link
 * and a sortable column heading for each field, then a Smarty loop over $objects with one row per
 * object and its control links. While writing, it runs addlang through Cubson.Run for every
 * language constant the template uses. The {DIRNAME}, {Name} and {NAME} placeholders stay in the
 * text until the base class filter replaces them at render time.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Template {
    class ListTemplateGenerator: ParsingTemplateGenerator {
        public ListTemplateGenerator(DatabaseDataModel model, string dirname, bool isAdmin)
            : base(model, dirname, isAdmin) {
        }

        protected override String GetSuffix() {
            return "list";
        }

        protected override void GenerateTemplate(Logger logger) {
            GenerateHeader(logger);
            GenerateBody(logger);
        }

        /// <summary>
        /// Opens the table and its header row but leaves the table open; GenerateBody appends the
        /// rows and closes it, so the two must run in this order.
        /// </summary>
        private void GenerateHeader(Logger logger) {
            if (IsAdmin) {
                mFile.AppendCode("<div class=\"adminnavi\">");
                mFile.AppendCode("  <a href=\"./index.php\"><{$smarty.const._MI_{DIRNAME}_LANG_{DIRNAME}}></a>");
                mFile.AppendCode("  &raquo;&raquo; <a href=\"./index.php?action={Name}List\"><{$smarty.const._MI_{DIRNAME}_LANG_{NAME}_LIST}></a>");
                mFile.AppendCode("</div>");
                mFile.AppendCode("");
                mFile.AppendCode("<h3><{$smarty.const._MI_{DIRNAME}_LANG_{NAME}_LIST}></h3>");
                mFile.AppendCode("");
                
                // Only the admin page shows the model's list title, so its language entry is added
                // only in this branch.
                Cubson.Run("addlang -i lang " + ucfirst(mModel.Name) + "_list");
            }

            mFile.AppendCode("<ul class=\"toptab\">");
            mFile.AppendCode("  <li><a href=\"index.php?action={Name}Edit\"><{$smarty.const._MD_{DIRNAME}_LANG_ADD_A_NEW_{NAME}}></a></li>");
            mFile.AppendCode("</ul>");
            mFile.AppendCode("");
            Cubson.Run("addlang lang Add_a_new_" + mModel.Name);

            mFile.AppendCode("<table class=\"outer\">");
            mFile.AppendCode("  <tr>");

            foreach (Field field in mModel.Fields) {
                // Unlike the placeholders, the label and the sort key are built in full here
                // because they depend on the field name; for module shop, model item and field
                // price, the sort key constant is SHOP_ITEM_SORT_KEY_PRICE.
                String label = "_MD_" + XoopsUtils.MessageBodyDefine(mDirname, ("LANG_" + field.Name));
                String sortkey = mDirname.ToUpper() + "_" + mModel.Name.ToUpper() + "_SORT_KEY_" + field.Name.ToUpper();
                Cubson.Run("addlang lang " + field.Name);
                mFile.AppendCode("    <th><{$smarty.const." + label + "}><br />");
                mFile.AppendCode("      <a href=\"<{$pageNavi->renderUrlForSort()}>&amp;<{$pageNavi->getPrefix()}>sort=<{$smarty.const." + sortkey + "}>\"><img src=\"<{\"icons/up.gif\"|theme}>\" alt=\"<{$smarty.const._ASCENDING}>\" title=\"<{$smarty.const._ASCENDING}>\" /></a>");
                // The descending link differs from the ascending one only by a minus sign before
                // the same sort constant.
                mFile.AppendCode("      <a href=\"<{$pageNavi->renderUrlForSort()}>&amp;<{$pageNavi->getPrefix()}>sort=-<{$smarty.const." + sortkey + "}>\"><img src=\"<{\"icons/down.gif\"|theme}>\" alt=\"<{$smarty.const._DESCENDING}>\" title=\"<{$smarty.const._DESCENDING}>\" /></a></th>");
            }

            mFile.AppendCode("    <th><{$smarty.const._MD_"+XoopsUtils.MessageBodyDefine(mDirname, "LANG_CONTROL")+"}></th>");
            Cubson.Run("addlang lang control");
            mFile.AppendCode("  </tr>");
        }

        void GenerateBody(Logger logger) {
            mFile.AppendCode("  <{foreach item=obj from=$objects}>");
            mFile.AppendCode("    <tr class=\"<{cycle values='odd,even'}>\">");

            foreach (Field field in mModel.Fields) {
                // Fields whose name ends in _unixtime are shown by passing the raw value through
                // xoops_formattimestamp; every other field uses getShow.
                if (field.Name.EndsWith("_unixtime")) {
                    mFile.AppendCode("      <td><{$obj->get('" + field.Name + "')|xoops_formattimestamp:l}></td>");
                } else {
                    mFile.AppendCode("      <td><{$obj->getShow('" + field.Name + "')}></td>");
                }
            }
            mFile.AppendCode("      <td>");
            foreach (Property prop in mModel.Properties) {
                // Each one-to-one property adds a link to the related entity's list, filtered by
                // the property key read from the current object.
                if (prop.Type == PropertyType.ONE_TO_ONE) {
                    mFile.AppendCode("        <a href=\"./index.php?action=" + ucfirst(prop.EntityName) + "List&amp;" + prop.Key + "=<{$obj->get('" + prop.Key + "')|escape}>\"><{$smarty.const._MD_{DIRNAME}_LANG_" + prop.EntityName.ToUpper() + "_LIST}></a>");

                    Cubson.Run("addlang lang " + XoopsUtils.Ucfirst(prop.EntityName) + "_list");
                }
            }
            // Admin pages show icons and public pages show text for the same view, edit and delete
            // actions; each link passes only the first primary key, so the model needs at least
            // one.
            if (IsAdmin) {
                mFile.AppendCode("        <a href=\"./index.php?action=" + ucfirst(mModel.Name) + "View&amp;" + mModel.PrimaryKeys[0] + "=<{$obj->getShow('" + mModel.PrimaryKeys[0] + "')}>\"><img src=\"<{\"icons/view.gif\"|theme}>\" alt=\"<{$smarty.const._VIEW}>\" title=\"<{$smarty.const._VIEW}>\" /></a>");
                mFile.AppendCode("        <a href=\"./index.php?action=" + ucfirst(mModel.Name) + "Edit&amp;" + mModel.PrimaryKeys[0] + "=<{$obj->getShow('" + mModel.PrimaryKeys[0] + "')}>\"><img src=\"<{\"icons/edit.gif\"|theme}>\" alt=\"<{$smarty.const._EDIT}>\" title=\"<{$smarty.const._EDIT}>\" /></a>");
                mFile.AppendCode("        <a href=\"./index.php?action=" + ucfirst(mModel.Name) + "Delete&amp;" + mModel.PrimaryKeys[0] + "=<{$obj->getShow('" + mModel.PrimaryKeys[0] + "')}>\"><img src=\"<{\"icons/delete.gif\"|theme}>\" alt=\"<{$smarty.const._DELETE}>\" title=\"<{$smarty.const._DELETE}>\" /></a>");
            } else {
                mFile.AppendCode("        <a href=\"./index.php?action=" + ucfirst(mModel.Name) + "View&amp;" + mModel.PrimaryKeys[0] + "=<{$obj->getShow('" + mModel.PrimaryKeys[0] + "')}>\"><{$smarty.const._VIEW}></a>");
                mFile.AppendCode("        <a href=\"./index.php?action=" + ucfirst(mModel.Name) + "Edit&amp;" + mModel.PrimaryKeys[0] + "=<{$obj->getShow('" + mModel.PrimaryKeys[0] + "')}>\"><{$smarty.const._EDIT}></a>");
                mFile.AppendCode("        <a href=\"./index.php?action=" + ucfirst(mModel.Name) + "Delete&amp;" + mModel.PrimaryKeys[0] + "=<{$obj->getShow('" + mModel.PrimaryKeys[0] + "')}>\"><{$smarty.const._DELETE}></a>");
            }
            mFile.AppendCode("      </td>");
            mFile.AppendCode("    </tr>");
            mFile.AppendCode("  <{/foreach}>");
            mFile.AppendCode("</table>");
            // The pager sits below the table and renders from the same $pageNavi object that the
            // sort links use.
            mFile.AppendCode("<div class=\"pagenavi\"><{xoops_pagenavi pagenavi=$pageNavi}></div>");
        }
    }
}
