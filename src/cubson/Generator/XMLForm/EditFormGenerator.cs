/*
 * Generates <model>_edit.xml, which declares a form bean with one form-property per field and a
 * form-validation section of field rules. A single pass over the fields writes the form-property
 * lines straight to the file and buffers the validation lines in fieldLines. The buffered lines
 * are added after the bean closes, so both sections keep field order. A Depends object gathers
 * each field's rules and renders the depends attribute. addlang commands run along the way to add
 * the language entries the rules refer to. Before saving, filter replaces the name placeholders on
 * every line.
 */
using System.Collections.Generic;
using cubson.XoopsVersion;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.XMLForm
{
	/// <summary>
	/// オブジェクト編集用に用いるXMLファイルのジェネレータです。
	/// 例) /xml/user_edit.xml
    /// @package  cubson
	/// </summary>
	public class EditFormGenerator : ModelParsingGenerator
	{
        /// <summary>
        /// Picks the output directory and adds the Admin_ prefix to the bean name.
        /// </summary>
        private bool mIsAdmin;

        /// <summary>
        /// @return bool
        /// </summary>
        protected bool IsAdmin
        {
            get { return mIsAdmin; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="model">
        ///  モデル by-reference
        ///  <br>ZendeNo.ExtoolsD.Object.DatabaseDataModel</br>
        /// </param>
        /// <param name="dirname">
        ///  モジュールのディレクトリ名
        ///  <br>string</br>
        /// </param>
        /// <param name="isAdmin">
        ///  管理画面かどうか
        ///  <br>bool</br>
        /// </param>
        public EditFormGenerator(DatabaseDataModel model, string dirname, bool isAdmin) : base(model, dirname)
        {
            mIsAdmin = isAdmin;
        }

        /// <summary>
        /// @return string
        /// </summary>
        public override string GetDirectory()
        {
            // The ".xml" directory is relative to basePath; admin forms go under admin/.xml.
            if (!this.mIsAdmin) return ".xml";
            return "admin/.xml";
        }

        /// <param name="basePath">
        ///  ファイルの出力先となる絶対パス
        ///  <br>string</br>
        /// </param>
        /// <param name="logger">
        ///  ログ by-reference
        ///  <br>ZendeNo.ExtoolsD.Logger</br>
        /// </param>
        public override void Generate(string basePath, Logger logger)
        {
            List<string> fieldLines = new List<string>();
            // A model named User gives user_edit.xml.
            PlaneFileTemplate file = new PlaneFileTemplate(mModel.Name.ToLower() + "_edit.xml");
            file.AppendCode("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            file.AppendCode("<cubson-dynaactionform>");
            if (this.IsAdmin) {
                file.AppendCode("	<form-bean name=\"Admin_{Name}EditForm\" type=\"XCube_ActionForm\">");
            }
            else
            {
                file.AppendCode("	<form-bean name=\"{Name}EditForm\" type=\"XCube_ActionForm\">");
            }

            // Runs once, before the fields; the per-field addlang below runs for every field, even
            // those of a type that gets no property here.
            Cubson.Run("addlang error required");

            foreach (Field field in mModel.Fields)
            {
                Cubson.Run("addlang lang " + field.Name);

                Depends depends = new Depends();
                // A field is required when flagged so or when it is one of the primary keys.
                if (field.Required)
                {
                	depends.required = true;
                }

                foreach (string key in mModel.PrimaryKeys)
                {
                	if (key == field.Name)
                	{
                		depends.required = true;
                	}
                }
                
                Property objectProperty = null;

                // Only a many-to-one property names the table the field must exist in; if
                // several share the field's key, the last one wins.
                foreach (Property objProperty in this.mModel.Properties)
                {
                    if (objProperty.Type == PropertyType.MANY_TO_ONE && objProperty.Key == field.Name)
                    {
                        objectProperty = objProperty;

                        depends.objectExist = true;
                    }
                }

                // validator
                if (field.Type == "int")
                {
                    // Every int field gets a property, but only fields other than the two unixtime
                    // names get a validation rule.
                    file.AppendCode("		<form-property name=\"" + field.Name + "\" type=\"Int\" />");

                    if(field.Name != "create_unixtime" && field.Name != "update_unixtime")
                    {
                        // A required int that is a many-to-one key gives
                        // depends="required,objectExist".
                        fieldLines.Add("		<field property=\"" + field.Name +  "\" depends=\"" + depends.ToString() + "\">");
                        if (depends.required)
                        {
                            fieldLines.Add("			<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                            fieldLines.Add("			<msg name=\"required\" key=\"const._MD_{DIRNAME}_ERROR_REQUIRED\" />");
                        }

                        if (objectProperty != null)
                        {
                            // arg0 is written once; if the required branch already added it, the
                            // objectExist branch skips it.
                            if (!depends.required)
                            {
                                fieldLines.Add("			<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                            }
                            fieldLines.Add("			<msg name=\"objectExist\" key=\"const._MD_{DIRNAME}_ERROR_OBJECTEXIST\" />");
                            fieldLines.Add("			<var name=\"handler\" value=\"" + objectProperty.EntityName + "\" />");
                            // The module var is added for int fields only.
                            fieldLines.Add("			<var name=\"module\" value=\"{dirname}\" />");
                        }
                        fieldLines.Add("		</field>");
                    }

                    continue;
                }
                if (field.Type == "bool")
                {
                    // Bool fields get a property and no validation rule, even when required or a
                    // primary key.
                    file.AppendCode("		<form-property name=\"" + field.Name + "\" type=\"Bool\" />");
                    continue;
                }
                if (field.Type == "string")
                {
                    file.AppendCode("		<form-property name=\"" + field.Name + "\" type=\"String\" />");
                    // Every string field gets maxlength, so its depends is "maxlength",
                    // "required,maxlength" or either one followed by ",objectExist".
                    depends.maxlength = true;

                    fieldLines.Add("		<field property=\"" + field.Name + "\" depends=\"" + depends.ToString() + "\">");

					if(depends.required) {
						fieldLines.Add("			<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        fieldLines.Add("			<msg name=\"required\" key=\"const._MD_{DIRNAME}_ERROR_REQUIRED\" />");
					}

					if(depends.maxlength) {
                        // Runs once for each string field.
                        Cubson.Run("addlang error maxlength");
                        if (!depends.required)
                        {
                            fieldLines.Add("			<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        }
						fieldLines.Add("			<arg1 name=\"maxlength\" key=\"${var:maxlength}\" />");
                        fieldLines.Add("			<msg name=\"maxlength\" key=\"const._MD_{DIRNAME}_ERROR_MAXLENGTH\" />");
                        // field.Length is stored as the maxlength var, which arg1 reads through
                        // ${var:maxlength}.
                        fieldLines.Add("			<var name=\"maxlength\" value=\"" + field.Length + "\" />");
					}

                    if (objectProperty != null)
                    {
                        // Unlike the int branch, no arg0 is forced here, because the maxlength
                        // branch has always written one.
                        fieldLines.Add("			<msg name=\"objectExist\" key=\"const._MD_{DIRNAME}_ERROR_OBJECTEXIST\" />");
                        fieldLines.Add("			<var name=\"handler\" value=\"" + objectProperty.EntityName + "\" />");
                    }

					fieldLines.Add("		</field>");
                    continue;
                }
                if (field.Type == "text")
                {
                    // Text fields get only the required rule lines: no maxlength and no handler
                    // lines.
                    file.AppendCode("		<form-property name=\"" + field.Name + "\" type=\"Text\" />");

                    fieldLines.Add("		<field property=\"" + field.Name + "\" depends=\"" + depends.ToString() + "\">");
                    if (depends.required)
                    {
                        fieldLines.Add("			<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        fieldLines.Add("			<msg name=\"required\" key=\"const._MD_{DIRNAME}_ERROR_REQUIRED\" />");
                    }
                    fieldLines.Add("		</field>");

                    continue;
                }
                if (field.Type == "float")
                {
                    // Float fields follow the int rules, but without the unixtime exclusion and
                    // without the module var.
                    file.AppendCode("		<form-property name=\"" + field.Name + "\" type=\"Float\" />");

                    fieldLines.Add("		<field property=\"" + field.Name + "\" depends=\"" + depends.ToString() + "\">");
                    if (depends.required)
                    {
                        fieldLines.Add("			<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        fieldLines.Add("			<msg name=\"required\" key=\"const._MD_{DIRNAME}_ERROR_REQUIRED\" />");
                    }

                    if (objectProperty != null)
                    {
                        if (!depends.required)
                        {
                            fieldLines.Add("			<arg0 key=\"const._MD_{DIRNAME}_LANG_" + field.Name.ToUpper() + "\" />");
                        }
                        fieldLines.Add("			<msg name=\"objectExist\" key=\"const._MD_{DIRNAME}_ERROR_OBJECTEXIST\" />");
                        fieldLines.Add("			<var name=\"handler\" value=\"" + objectProperty.EntityName + "\" />");
                    }
                    fieldLines.Add("		</field>");

                    continue;
                }
            }

            // The bean is closed before the buffered validation lines are written.
            file.AppendCode("	</form-bean>");
            file.AppendCode("	<form-validation>");

            foreach (string line in fieldLines)
            {
            	file.AppendCode(line);
            }

            file.AppendCode("	</form-validation>");
            file.AppendCode("</cubson-dynaactionform>");

			// The filter replaces the {DIRNAME}, {dirname}, {Name} and {NAME} placeholders on every line
			// before saving.
			file.Render(this.filter);

            file.SaveTo(basePath + "/" + this.GetDirectory(), logger);
        }

		#region Filter

		/// <summary>
		/// With dirname foo, {DIRNAME} becomes FOO and {dirname} stays foo; {Name} and {NAME} come
		/// from the model name through ucfirst, the second uppercased first.
		/// </summary>
		private string filter(string line)
		{
			line = line.Replace("{DIRNAME}", mDirname.ToUpper());
			line = line.Replace("{dirname}", mDirname);
			line = line.Replace("{Name}", ucfirst(mModel.Name));
			line = line.Replace("{NAME}", ucfirst(mModel.Name.ToUpper()));
			return line;
		}

		#endregion
	}

    /// <summary>
    /// Holds the rule flags of one field; Generate makes a new one for each field, so flags never
    /// carry over.
    /// </summary>
    class Depends
    {
    	public bool required = false;
        public bool maxlength = false;
        public bool objectExist = false;

        /// <summary>
        /// Every rule that is set is listed, in the order required, maxlength, objectExist. A field
        /// with no rule gives an empty string.
        /// </summary>
        public override string ToString()
        {
            if (this.required && this.maxlength)
            {
                return "required,maxlength" + (this.objectExist ? ",objectExist" : "");
            }

            if (this.required && this.objectExist)
            {
                return "required,objectExist";
            }

            if (this.required) return "required";
            // Maxlength without required gives "maxlength" or "maxlength,objectExist"; objectExist
            // alone gives "objectExist".
            if (this.maxlength) return "maxlength" + (this.objectExist ? ",objectExist" : "");
            if (this.objectExist) return "objectExist";
            return "";
        }
    }
}
