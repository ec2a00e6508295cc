/*
 * Generates the XML definition of a delete form for one data model, for either the public or the
 * admin side. Only primary key fields become form properties. For each of those, validation
 * entries are collected separately and written after the form-bean element. Every required key
 * also triggers addlang commands through Cubson.Run, so the label and error constants the XML
 * refers to are registered. The local filter then fills {DIRNAME} and {Name} before the file is
 * saved.
 */
using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.XMLForm
{
    public class DeleteFormGenerator : ModelParsingGenerator
    {
        #region Valiables

        private bool mIsAdmin;

        #endregion

        #region Constructor

        public DeleteFormGenerator(DatabaseDataModel model, string dirname, bool isAdmin)
            : base(model, dirname)
        {
            mIsAdmin = isAdmin;
        }

        #endregion

        /// <summary>
        /// For example, a model named Item produces item_delete.xml, saved under basePath/.xml or,
        /// for admin, under basePath/admin/.xml.
        /// </summary>
        public override string GetDirectory()
        {
            if (!mIsAdmin)
            {
                return ".xml";
            }
            else
            {
                return "admin/.xml";
            }
        }


        public override void Generate(string basePath, ZendeNo.ExtoolsD.Logger logger)
        {
            // The validation entries are buffered here because they belong inside form-validation,
            // which comes after form-bean closes. Field order is kept in both sections.
            List<string> validateCodes = new List<string>();
            PlaneFileTemplate fileTemplate = new PlaneFileTemplate(mModel.Name.ToLower() + "_delete.xml");

            fileTemplate.AppendCode(@"<?xml version=""1.0"" encoding=""utf-8"" ?>");
            fileTemplate.AppendCode(@"<cubson-dynaactionform>");

            if (mIsAdmin)
            {
                fileTemplate.AppendCode("\t<form-bean name=\"Admin_{Name}DeleteForm\" type=\"XCube_ActionForm\">");
            }
            else
            {
                fileTemplate.AppendCode("\t<form-bean name=\"{Name}DeleteForm\" type=\"XCube_ActionForm\">");
            }


            foreach (Field field in mModel.Fields)
            {
                // only primary key fields are generated.
                bool enableGeneration = false;
                // The match is exact and case-sensitive. A field is generated when its name equals
                // any entry in PrimaryKeys.
                foreach (string key in mModel.PrimaryKeys)
                {
                    if (key == field.Name)
                    {
                        enableGeneration = true;
                    }
                }

                if (!enableGeneration)
                {
                    continue;
                }

                Depends depends = new Depends();
                // Every key field is required. Only the string branch adds maxlength on top of
                // that.
                depends.required = true;

                // int -> Int
                if (field.Type == "int")
                {
                    fileTemplate.AppendCode("\t\t<form-property name=\"" + field.Name + "\" type=\"Int\" />");
                    validateCodes.Add("\t\t<field property=\"" + field.Name + "\" depends=\"" + depends.ToString() + "\">");

                    if (depends.required)
                    {
                        // With dirname news and a field id, this line becomes
                        // const._MD_NEWS_LANG_ID after filtering.
                        validateCodes.Add("\t\t\t<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        validateCodes.Add("\t\t\t<msg name=\"required\" key=\"const._MD_{DIRNAME}_ERROR_REQUIRED\" />");

                        // Runs once per required key field, so a model with two int keys issues
                        // "addlang error required" twice.
                        Cubson.Run("addlang lang " + field.Name);
                        Cubson.Run("addlang error required");
                    }

                    validateCodes.Add("\t\t</field>");
                }
                // bool -> Bool
                else if (field.Type == "bool")
                {
                    // A bool key gets a form property but no validation entry, unlike the other
                    // four types.
                    fileTemplate.AppendCode("\t\t<form-property name=\"" + field.Name + "\" type=\"Bool\" />");
                }
                // string -> String
                else if (field.Type == "string")
                {
                    fileTemplate.AppendCode("\t\t<form-property name=\"" + field.Name + "\" type=\"String\" />");

                    // Only string keys also depend on maxlength, limited to the column's length.
                    depends.maxlength = true;
                    validateCodes.Add("\t\t<field property=\"" + field.Name + "\" depends=\"" + depends.ToString() + "\">");

                    if (depends.required)
                    {
                        validateCodes.Add("\t\t\t<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        validateCodes.Add("\t\t\t<msg name=\"required\" key=\"const._MD_{DIRNAME}_ERROR_REQUIRED\" />");

                        Cubson.Run("addlang lang " + field.Name);
                        Cubson.Run("addlang error required");
                    }
                    validateCodes.Add("\t\t\t<arg1 name=\"maxlength\" key=\"${var:maxlength}\" />");
                    validateCodes.Add("\t\t\t<msg name=\"maxlength\" key=\"const._MD_{DIRNAME}_ERROR_MAXLENGTH\" />");
                    // The limit written here is the column's Length. For example, a string key of
                    // length 32 gives value="32".
                    validateCodes.Add("\t\t\t<var name=\"maxlength\" value=\"" + field.Length + "\" />");
                    Cubson.Run("addlang error maxlength");

                    validateCodes.Add("\t\t</field>");
                }
                // text -> Text
                else if (field.Type == "text")
                {
                    fileTemplate.AppendCode("\t\t<form-property name=\"" + field.Name + "\" type=\"Text\" />");
                    validateCodes.Add("\t\t<field property=\"" + field.Name + "\" depends=\"" + depends.ToString() + "\">");

                    if (depends.required)
                    {
                        validateCodes.Add("\t\t\t<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        validateCodes.Add("\t\t\t<msg name=\"required\" key=\"const._MD_{DIRNAME}_ERROR_REQUIRED\" />");

                        Cubson.Run("addlang lang " + field.Name);
                        Cubson.Run("addlang error required");
                    }

                    validateCodes.Add("\t\t</field>");
                }
                // float -> Float
                else if (field.Type == "float")
                {
                    fileTemplate.AppendCode("\t\t<form-property name=\"" + field.Name + "\" type=\"Float\" />");
                    validateCodes.Add("\t\t<field property=\"" + field.Name + "\" depends=\"" + depends.ToString() + "\">");

                    if (depends.required)
                    {
                        validateCodes.Add("\t\t\t<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        validateCodes.Add("\t\t\t<msg name=\"required\" key=\"const._MD_{DIRNAME}_ERROR_REQUIRED\" />");

                        Cubson.Run("addlang lang " + field.Name);
                        Cubson.Run("addlang error required");
                    }

                    validateCodes.Add("\t\t</field>");
                }
            }

            // A field whose type is none of int, bool, string, text or float produces neither a
            // property nor a validation entry.
            fileTemplate.AppendCode("\t</form-bean>");

            fileTemplate.AppendCode("\t<form-validation>");
            foreach (string code in validateCodes)
            {
                fileTemplate.AppendCode(code);
            }
            fileTemplate.AppendCode("\t</form-validation>");

            fileTemplate.AppendCode(@"</cubson-dynaactionform>");

            fileTemplate.Render(new TemplateRenderFilter(filter));
            fileTemplate.SaveTo(basePath + "/" + GetDirectory(), logger);
        }

        /// <summary>
        /// {Name} is filled with the ucfirst result of the model name, and {DIRNAME} with the
        /// upper-case dirname.
        /// </summary>
        private string filter(string line)
        {
            line = line.Replace("{DIRNAME}", mDirname.ToUpper());
            line = line.Replace("{Name}", ucfirst(mModel.Name));

            return line;
        }
    }
}
