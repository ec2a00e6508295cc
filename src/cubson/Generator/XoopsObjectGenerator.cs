/*
 * Generates a PHP file that holds a XoopsSimpleObject subclass and its XoopsObjectGenericHandler
 * for one database model. Generate puts both class templates into one file, renders it and saves
 * it below basePath in class/handler. CreateObjectClass writes one initVar call per supported
 * field into a constructor. CreateHandlerClass sets the table, the primary key and the object
 * class name as handler properties. Both build their own SimpleObjectModel from the same database
 * model.
 */
using System;
using ZendeNo.ExtoolsD.Object;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Legacy;
using ZendeNo.ExtoolsD;

namespace cubson.Generator
{
    /// <summary>
    /// Generator of XoopsObject
    /// </summary>
    public class XoopsObjectGenerator : ModelParsingGenerator
    {
        public XoopsObjectGenerator(DatabaseDataModel model, string dirname)
            : base(model, dirname)
        {
        }

        /// <summary>
        /// Get a directory path to generate
        /// </summary>
        /// <returns>directory path</returns>
        public override string GetDirectory()
        {
            return "class/handler";
        }

        /// <summary>
        /// Generate code.
        /// </summary>
        /// <param name="basePath">a path to save generated file</param>
        public override void Generate(string basePath, Logger logger)
        {
            // A model named "item" is written to "Item.class.php", assuming ucfirst capitalises
            // the first letter.
            FileTemplate file = new FileTemplate(mDirname, ucfirst(mModel.Name) + ".class.php");
            file.IsGuard = true;

            ClassTemplate objectClass = CreateObjectClass();
            file.AddClass(objectClass);
            // The handler needs the object class template so that it can refer to the object class
            // by name.
            file.AddClass(CreateHandlerClass(objectClass));

            file.Render();
            file.SaveTo(basePath + "/" + GetDirectory(), logger);
        }

        /// <summary>
        /// Create an object class.
        /// </summary>
        /// <returns>an object class template</returns>
        private ClassTemplate CreateObjectClass()
        {
            ClassTemplate objectClass = new ClassTemplate(ucfirst(mModel.Name) + "Object", "XoopsSimpleObject");
            objectClass.Namespace = mDirname;

            SimpleObjectModel model = new SimpleObjectModel(mModel);

            // The method takes the class's own name, so it is generated as a PHP constructor of
            // the old style.
            MethodTemplate constructor = new MethodTemplate(objectClass, AccessLevel.PUBLIC, false, objectClass.GetClassName(), "");

            foreach (SimpleObjectField field in model.Fields)
            {
                // Converted to a PHP boolean literal for the last initVar argument.
                string required = field.Required ? "true" : "false";
                switch (field.Type)
                {
                    case "bool":
                    case "int":
                    case "float":
                    case "text":
                        // Fields whose name ends in "_unixtime" default to time() in PHP rather
                        // than the model's default value.
                        if (field.Name.EndsWith("_unixtime"))
                        {
                            constructor.AppendCode(string.Format("$this->initVar('{0}', {1}, time(), {2});", field.Name, field.DType, required));
                        }
                        else
                        {
                            constructor.AppendCode(string.Format("$this->initVar('{0}', {1}, '{2}', {3});", field.Name, field.DType, field.Default, required));
                        }
                        break;
                    case "string":
                        // String fields pass their length as a fifth initVar argument, for example
                        // ('title', {DType}, '', true, 255).
                        constructor.AppendCode(string.Format("$this->initVar('{0}', {1}, '{2}', {3}, {4});", field.Name, field.DType, field.Default, required, field.Length.ToString()));
                        break;
                    // Fields of any other type get no initVar call, so the object does not know
                    // them.
                    default:
                        break;
                }
            }

            return objectClass;
        }

        /// <summary>
        /// Create a handler class.
        /// </summary>
        /// <param name="objectClass">a source template of a object class</param>
        /// <returns>a handler class template</returns>
        private ClassTemplate CreateHandlerClass(ClassTemplate objectClass)
        {
            ClassTemplate handlerClass = new ClassTemplate(ucfirst(mModel.Name) + "Handler", "XoopsObjectGenericHandler");
            handlerClass.Namespace = mDirname;

            SimpleObjectModel model = new SimpleObjectModel(mModel);

            // Values are wrapped in single quotes so that they are emitted as PHP string literals.
            handlerClass.AddProperty("mTable", string.Format("'{0}'", model.Table));
            handlerClass.AddProperty("mPrimary", string.Format("'{0}'", model.PrimaryKey));
            handlerClass.AddProperty("mClass", string.Format("'{0}'", objectClass.GetClassName()));

            return handlerClass;
        }
    }
}
