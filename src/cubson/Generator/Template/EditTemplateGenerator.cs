/*
 * Builds the "edit" page template for one database model, using the mFile, mModel and IsAdmin
 * members inherited from ParsingTemplateGenerator. In admin mode it first writes a breadcrumb and
 * a heading. After that it writes an error list and a posted form with one row for each editable
 * field. While it writes, it calls Cubson.Run with addlang commands to register the language
 * constants the template uses. The {DIRNAME}, {NAME} and {Name} placeholders are written into the
 * text literally, unlike field names and key names, which are concatenated in directly.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Generator.Template
{
    public class EditTemplateGenerator : ParsingTemplateGenerator
    {
        public EditTemplateGenerator(DatabaseDataModel model, String dirname, Boolean isAdmin)
            : base(model, dirname, isAdmin){}

        protected override String GetSuffix()
        {
            return "edit";
        }

        protected override void GenerateTemplate(Logger logger)
        {
            if (IsAdmin){
                //パンクズリスト
                mFile.AppendCode("<div class=\"adminnavi\">");
                mFile.AppendCode("  <a href=\"./index.php\"><{$smarty.const._MI_{DIRNAME}_LANG_{DIRNAME}}></a>");
                mFile.AppendCode("  &raquo;&raquo; <a href=\"./index.php?action={Name}List\"><{$smarty.const._MI_{DIRNAME}_LANG_{NAME}_LIST}></a>");
                // Only the first primary key is used. A non-empty key value means an existing
                // record is being edited, and an empty one means a new record is being added.
                mFile.AppendCode("  <{if $actionForm->get('"+mModel.PrimaryKeys[0]+"')}>");
                mFile.AppendCode("    &raquo;&raquo; <{$smarty.const._AD_{DIRNAME}_LANG_{NAME}_EDIT}>");
                mFile.AppendCode("  <{else}>");
                mFile.AppendCode("    &raquo;&raquo; <{$smarty.const._MI_{DIRNAME}_LANG_ADD_A_NEW_{NAME}}>");
                mFile.AppendCode("  <{/if}>");
                mFile.AppendCode("</div>");
                mFile.AppendCode("");
                mFile.AppendCode("  <{if $actionForm->get('"+mModel.PrimaryKeys[0]+"')}>");
                mFile.AppendCode("    <h3><{$smarty.const._AD_{DIRNAME}_LANG_{NAME}_EDIT}></h3>");
                mFile.AppendCode("  <{else}>");
                mFile.AppendCode("    <h3><{$smarty.const._MI_{DIRNAME}_LANG_ADD_A_NEW_{NAME}}></h3>");
                mFile.AppendCode("  <{/if}>");
                mFile.AppendCode("");
                // The language names come from the model name. For a model named "item", these
                // calls register "Item_list", "Item_edit" and "Add_a_new_item", the last one
                // lowercased.
                Cubson.Run("addlang -i lang "+ucfirst(mModel.Name)+"_list");
                Cubson.Run("addlang -a lang " + ucfirst(mModel.Name) + "_edit");
                Cubson.Run("addlang -i lang Add_a_new_"+mModel.Name.ToLower());
            }

            mFile.AppendCode("<{if $actionForm->hasError()}>");
            mFile.AppendCode("  <div class=\"error\">");
            mFile.AppendCode("    <ul>");
            mFile.AppendCode("      <{foreach item=message from=$actionForm->getErrorMessages()}>");
            mFile.AppendCode("        <li><{$message|xoops_escape}></li>");
            mFile.AppendCode("      <{/foreach}>");
            mFile.AppendCode("    </ul>");
            mFile.AppendCode("  </div>");
            mFile.AppendCode("<{/if}>");

            mFile.AppendCode("<form action=\"index.php?action={Name}Edit\" method=\"post\">");
            mFile.AppendCode("  <{xoops_token form=$actionForm}>");
            // The hidden field posts the first primary key back, so the edit action can tell an
            // update from an insert.
            mFile.AppendCode("  <{xoops_input type=hidden name="+mModel.PrimaryKeys[0]+" value=$actionForm->get('"+mModel.PrimaryKeys[0]+"')}>");
            mFile.AppendCode("  <table class=\"outer\">");
            mFile.AppendCode("    <tr>");
            mFile.AppendCode("    <{if $actionForm->get('"+mModel.PrimaryKeys[0]+"')}>");
            // On the edit heading, admin pages use the _AD_ constant, and only the non-admin
            // branch registers an "_edit" entry. The add heading below uses _MD_ in both modes.
            if (IsAdmin)
                mFile.AppendCode("      <th colspan=\"2\"><{$smarty.const._AD_{DIRNAME}_LANG_{NAME}_EDIT}></th>");
            else{
                mFile.AppendCode("      <th colspan=\"2\"><{$smarty.const._MD_{DIRNAME}_LANG_{NAME}_EDIT}></th>");
                Cubson.Run("addlang lang " + ucfirst(mModel.Name) + "_edit");
            }
            mFile.AppendCode("  <{else}>");
            mFile.AppendCode("      <th colspan=\"2\"><{$smarty.const._MD_{DIRNAME}_LANG_ADD_A_NEW_{NAME}}></th>");
            mFile.AppendCode("  <{/if}>");
            mFile.AppendCode("    </tr>");
            // This runs in both modes and uses ucfirst, so a model "item" also gets
            // "Add_a_new_Item" alongside the admin call's lowercased "Add_a_new_item".
            Cubson.Run("addlang lang Add_a_new_"+ucfirst(mModel.Name));
            // Each primary-key column, together with create_unixtime and update_unixtime, is
            // skipped. Every other field gets a label row and an input row.
            foreach (Field f in mModel.Fields){
                Boolean isId = false;
                foreach (String s in mModel.PrimaryKeys){
                    if (f.Name == s){
                        isId = true;
                    }
                }
                if (isId) continue;
                if (f.Name == "create_unixtime" || f.Name == "update_unixtime")continue;

                String type = "xoops_input";
                // A "text" field switches the Smarty plugin to xoops_dhtmltarea. Fields of other
                // types that do not match "string" or "bool" still go through the last branch with
                // type=text attached.
                if (f.Type == "text")
                    type = "xoops_dhtmltarea";
                
                Cubson.Run("addlang lang " + f.Name);
                mFile.AppendCode("    <tr>");
                // The label constant uses the uppercased field name. For example, field "price"
                // gives _MD_{DIRNAME}_LANG_PRICE, and the addlang call above registers "price".
                mFile.AppendCode("      <td class=\"head\"><{$smarty.const._MD_{DIRNAME}_LANG_" + f.Name.ToUpper() + "}></td>");
                mFile.AppendCode("      <td class=\"<{cycle values=\"odd,even\"}>\">");
                if (f.Type == "string"){
                    Boolean sFlg = false;
                    // A field backed by a MANY_TO_ONE property becomes a select box filled by the
                    // #cubson::html_options macro line, which reads an array named after the
                    // related entity, for example $categoryArr for entity "category".
                    if (mModel.GetPropertyByKey(f.Name) != null){
                        Property prop = mModel.GetPropertyByKey(f.Name);
                        if (prop.Type == PropertyType.MANY_TO_ONE){
                            sFlg = true;
                            mFile.AppendCode("        <select name=\"" + f.Name + "\">");
                            mFile.AppendCode("          #cubson::html_options('" + prop.EntityName + "', $" + prop.EntityName + "Arr, $actionForm->get('" + f.Name + "'))");
                            mFile.AppendCode("        </select>");
                        }
                    }
                    if (!sFlg)
                        mFile.AppendCode("        <{"+type+" type=text name="+f.Name+" value=$actionForm->get('"+f.Name+"') size=15 maxlength="+f.Length+"}>");
                }else if (f.Type == "bool"){
                    // A checkbox posts 1 when ticked, and the current form value sets its default
                    // state.
                    mFile.AppendCode("        <{" + type + " type=checkbox name=" + f.Name + " value=1 default=$actionForm->get('" + f.Name + "')}>");
                }else{
                    Boolean sFlg = false;
                    if (mModel.GetPropertyByKey(f.Name) != null){
                        Property prop = mModel.GetPropertyByKey(f.Name);
                        if (prop.Type == PropertyType.MANY_TO_ONE){
                            sFlg = true;
                            mFile.AppendCode("        <select name=\""+f.Name+"\">");
                            mFile.AppendCode("          #cubson::html_options('" + prop.EntityName+"', $" + prop.EntityName + "Arr, $actionForm->get('"+f.Name+"'))");
                            mFile.AppendCode("        </select>");
                        }
                    }
                    if (!sFlg)
                        mFile.AppendCode("        <{" + type + " type=text name=" + f.Name + " value=$actionForm->get('" + f.Name + "')}>");
                }
                mFile.AppendCode("      </td>");
                mFile.AppendCode("    </tr>");
            }
            mFile.AppendCode("    <tr>");
            mFile.AppendCode("      <td class=\"foot\" colspan=\"2\">");
            mFile.AppendCode("        <input type=\"submit\" class=\"formButton\" value=\"<{$smarty.const._SUBMIT}>\"/>");
            // The cancel button is posted under the name _form_control_cancel, so the action form
            // can tell it apart from the plain submit button.
            mFile.AppendCode("        <input type=\"submit\" class=\"formButton\" value=\"<{$smarty.const._MD_{DIRNAME}_LANG_CANCEL}>\" name=\"_form_control_cancel\"/>");
            mFile.AppendCode("      </td>");
            mFile.AppendCode("    </tr>");
            mFile.AppendCode("  </table>");
            mFile.AppendCode("</form>");
            Cubson.Run("addlang lang Cancel");
        }
    }
}
