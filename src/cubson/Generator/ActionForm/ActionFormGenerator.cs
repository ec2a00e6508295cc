/*
 * Turns a cubson-dynaactionform XML document into a PHP action-form class. Generate first walks
 * the document: form-bean sets the class name and parent type and collects FormProperty entries,
 * while form-validation collects FieldProperty entries. It then builds the prepare method, which
 * also records whether any property has a file type. Only after that does it add the file-related
 * properties and the optional load and update methods, so the order of these calls matters.
 * FormProperty and FieldProperty each read their XML node only when asked to generate code, and
 * the result is saved under forms or admin/forms below the given base path.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;

using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Generator;

namespace cubson.Generator.ActionForm
{
	public class ActionFormGenerator : IProjectGenerator
	{
		private string mName;
		private string mType;
		
		private XmlDocument mXML;
		private List<FormProperty> FormProperties;
		private List<FieldProperty> FieldProperties;
		private bool mFileExistFlag;
		private string mDirname;
		
		private bool mIsAdmin;
		
		private bool doGenerateUpdate;
		private bool doGenerateLoad;
		
		public ActionFormGenerator(string dirname, XmlDocument xml, bool isAdmin, bool isUpdate, bool isLoad)
		{
			this.mDirname = dirname;
			this.mXML = xml;
			this.mIsAdmin = isAdmin;
			
			this.doGenerateUpdate= isUpdate;
			this.doGenerateLoad = isLoad;
			
			FormProperties = new List<FormProperty>();
			FieldProperties = new List<FieldProperty>();
			
			// These defaults are used when the XML has no form-bean element to override them.
			mName = "Form";
			mType = "XCube_ActionForm";
		}
		
		public string GetDirectory()
		{
			if (!mIsAdmin) {
				return "forms";
			}
			
			return "admin/forms";
		}
		
		private string getFileName()
		{
			// Strips the six-character Admin_ prefix only for admin forms: Admin_EditForm becomes
			// EditForm.class.php, while a non-admin Admin_EditForm keeps its full name.
			if (mName.StartsWith("Admin_") && mIsAdmin) {				
				return mName.Substring(6) + ".class.php";
			}
			
			return mName + ".class.php";
		}
		
		public void Generate(string basePath, Logger logger)
		{
			//----
			//parse XML
			//----
			foreach (XmlNode rootNode in mXML.ChildNodes) {
				if (rootNode.Name != "cubson-dynaactionform") {
					continue;
				}
				
				ParseRoot(rootNode);
			}
			
			//----
			//Generate Fieldform
			//----
			FileTemplate file = new FileTemplate(mDirname, getFileName());
			file.IsGuard = true;
			file.AddRequireFile("XOOPS_ROOT_PATH", "/core/XCube_ActionForm.class.php");
			file.AddRequireFile("XOOPS_MODULE_PATH", "/legacy/class/Legacy_Validator.class.php");
				
			ClassTemplate cls = new ClassTemplate(mName, mType);
			cls.Namespace = mDirname;
			file.AddClass(cls);
						
			MethodTemplate getTokenName = new MethodTemplate(cls, AccessLevel.PROTECTED, false, "getTokenName", "");	
				getTokenName.AppendCode("return \"module." + mDirname + "." + mName + ".TOKEN\";");
				
			// generatePrepare must run before the mFileExistFlag check below, because it is where
			// the flag is set. It also calls Generate on every FormProperty, which fills Name and
			// the raw type that generateLoad and generateUpdate read later.
			cls.AddMethod(generatePrepare());
			
			if (mFileExistFlag) {
				cls.AddProperty("mOldFileName", "null");
				cls.AddProperty("_mIsNew", "null");
				cls.AddProperty("mFormFile", "null");		
			}

			if (doGenerateLoad) {
				cls.AddMethod(generateLoad());
			}
			
			if (doGenerateUpdate) {
				cls.AddMethod(generateUpdate());
			}

			file.SaveTo(basePath + "/" + GetDirectory(), logger);
		}
		
		private MethodTemplate generatePrepare()
		{
			MethodTemplate method = new MethodTemplate(AccessLevel.PROTECTED, false, "prepare", "");

			method.AppendCode("//");
			method.AppendCode("// Set form properties");
			method.AppendCode("//");
			foreach (FormProperty prop in FormProperties) {
				foreach (string code in prop.Generate()) {
					method.AppendCode(code);
				} 
				
				// Only the exact types File and ImageFile set the flag, whereas load and update
				// treat any type containing File as a file.
				if (prop.Type == "File" || prop.Type == "ImageFile") {
					mFileExistFlag = true;	
				}
			}
			method.AppendBreak();
			
			
			method.AppendCode("//");
			method.AppendCode("// Set field properties");
			method.AppendCode("//");
			for (int i = 0; i < FieldProperties.Count; i++) {
				foreach (string code in FieldProperties[i].Generate()) {
					method.AppendCode(code);
				} 
				
				// Blank lines separate the field blocks, with none after the last one.
				if (i+1 != FieldProperties.Count) {
					method.AppendBreak();
				}
			}
			
			return method;	
		}
		
		private void ParseRoot(XmlNode parentNode)
		{
			foreach (XmlNode node in parentNode.ChildNodes) {
				if (node.Name == "form-bean") {
					ParseFormBean(node);
				}
				else if (node.Name == "form-validation") {
					foreach (XmlNode child in node.ChildNodes) {
						if (child.Name == "field") {
							FieldProperties.Add(new FieldProperty(child));							
						}	
					}	
				}
			}			
		}
		
		private void ParseFormBean(XmlNode parentNode)
		{
			if (parentNode.Name != "form-bean") {
				return;	
			}
			
			// Attributes[...] is null when an attribute is absent, so a form-bean lacking name or
			// type fails here with an exception.
			mName = parentNode.Attributes["name"].Value;
			mType = parentNode.Attributes["type"].Value;
			
			foreach (XmlNode prop in parentNode.ChildNodes) {
				// A form-property without a type yields no code.
				if (prop.Name != "form-property" || prop.Attributes["type"] == null) {
					continue;	
				}
				
				FormProperties.Add(new FormProperty(prop));	
			}	
		}
		
		private MethodTemplate generateLoad()
		{
			MethodTemplate load = new MethodTemplate(AccessLevel.PROTECTED, false, "load", "&$obj");
			
			FormProperty file = null;
			
			// Only the last file-type property is remembered; earlier file-type properties get
			// neither a set line nor file handling.
			foreach (FormProperty prop in FormProperties) {
				if (prop.Type.Contains("File")) {
					file = prop;
				}
				else {
					load.AppendCode("$this->set('" + prop.Name +"', $obj->get('" + prop.Name + "'));");
				}
			}
			
			if (file != null) {
				load.AppendCode("");
				load.AppendCode("$this->_mIsNew = $obj->isNew();"); 
				load.AppendCode("$this->mOldFileName = $obj->get('" + file.Name + "');"); 
			}
			
			return load;
		}
		
		private MethodTemplate generateUpdate()
		{
			MethodTemplate update = new MethodTemplate(AccessLevel.PROTECTED, false, "update", "&$obj");
			
			FormProperty file = null;
			
			foreach (FormProperty prop in FormProperties) {
				if (prop.Type.Contains("File")) {
					file = prop;
					continue;
				}
				
				// update_unixtime is stamped with the current time and create_unixtime is left
				// untouched, so neither is copied from the form.
				if (prop.Name == "update_unixtime") {
					update.AppendCode("$obj->set('" + prop.Name + "', time());");
					continue;
				}
				
				if (prop.Name == "create_unixtime") {
					continue;	
				}
				
				update.AppendCode("$obj->set('" + prop.Name +"', $this->get('" + prop.Name + "'));");
			}
			
			if (file != null) {
				update.AppendCode("");
				update.AppendCode("$this->mFormFile = $this->get('" + file.Name + "');");
				update.AppendCode("if ($this->mFormFile != null) {");
				update.AppendCode("	$this->mFormFile->setRandomToBodyName('prefix');	// Fix your prefix");
				update.AppendCode("	$obj->set('" + file.Name + "', $this->mFormFile->getFileName());");
				update.AppendCode("}");
			}
			
			return update;
			
		}
	}
	
	/// <summary>
	/// Wraps one form-property node. Name and the raw type are filled in only by Generate, so Type
	/// must not be read before Generate has run.
	/// </summary>
	class FormProperty 
	{
		private XmlNode mNode;
		
		public string Name;
		
		private string mType;
		public string Type {
			get { return getType(); }
		}
		
		public FormProperty(XmlNode node)
		{
			mNode = node;
		}
		
		public string getType()
		{
			// Array types keep their base spelling and gain Array, so int[] becomes intArray and
			// yields XCube_intArrayProperty; every other type goes through XoopsUtils.Ucfirst.
			if (mType.EndsWith("[]")) {
				return mType.Substring(0, mType.Length - "[]".Length) + "Array";
			}
			else {
				return XoopsUtils.Ucfirst(mType);
			}
		}
			
		public string[] Generate()
		{
			Name = mNode.Attributes["name"] != null ? mNode.Attributes["name"].Value : null;
			mType = mNode.Attributes["type"] != null ? mNode.Attributes["type"].Value : null;
			
			// Unless both the name and type attributes are present, no code line is produced.
			if (Name != null && mType != null) {
				return new string[]{"$this->mFormProperties['" + Name +"'] =& new XCube_" + Type + "Property('" + Name + "');"};
			}
			else {
				return new string[0];
			}
		}
	}
	
	/// <summary>
	/// Wraps one field node from form-validation and renders the PHP that registers its validation:
	/// dependencies, messages with their arguments, and variables. Up to four positional arguments,
	/// arg0 to arg3, are held in Args.
	/// </summary>
	class FieldProperty
	{
		private XmlNode mNode;
		
		public string Property;
		public List<string> Depends;
		public bool hasError;
		
		public FieldArgument[] Args;
		public int argMax;
		
		public List<Message> Messages;
		public List<Var> Vars;
		
		public FieldProperty(XmlNode node)
		{
			mNode = node;
			
			Args = new FieldArgument[4];
			Args[0] = null;
			Args[1] = null;
			Args[2] = null;
			Args[3] = null;
			
			Messages = new List<Message>();
			Vars = new List<Var>();
			
			Depends = new List<string>();
		}
		
		private bool hasParsed;
		private bool hasFinishedParsing;
		private void parse()
		{
			// The hasParsed guard makes repeated Generate calls reuse the first parse instead of
			// appending duplicate depends, messages and vars.
			if (hasParsed) {			
				return;
			}
			
			hasParsed = true;
			
			string depends = null;
			
			try {
				if (mNode.Name != "field") {
					return;
				}
				
				Property = mNode.Attributes["property"].Value;
				depends = mNode.Attributes["depends"].Value;
			}
			catch {
				return;	
			}
			
			// A depends value of required,maxlength becomes two entries, which are rendered later
			// as 'required','maxlength'.
			if (depends.Contains(",")) {
				foreach (string dep in depends.Split(',')) {
					Depends.Add(dep);
				}
			}
			else {
				Depends.Add(depends);	
			}
			
			foreach (XmlNode node in mNode.ChildNodes) {
				if (node.Name.StartsWith("arg")) {
					for (int index = 0; index < Args.Length; index++) {					
						if (node.Name == "arg" + index) {
							string key = FieldArgument.parseKey(node.Attributes);
							
							if (key != null) {
								Args[index] = new FieldArgument(key);
								Args[index].parse(node.Attributes);
								
								// argMax is one more than the highest filled index: arg0 and arg2
								// give 3, with slot 1 left null.
								argMax = argMax <= index ? index + 1 : argMax;
							}
						}
					}
				}
				else if (node.Name == "msg") {
					Message msg = Message.parseMessage(node);
					
					if (msg != null) {
						Messages.Add(msg);
					}
				} 
				else if (node.Name == "var") {
					Var var = Var.parseVar(node);
					
					if (var != null) {
						Vars.Add(var);
					}
				}	
			}
			
			hasFinishedParsing = true;
		}
		
		public string[] Generate()
		{
			List<string> result = new List<string>();
			
			parse();
			result.Add("$this->mFieldProperties['" + Property +"'] =& new XCube_FieldProperty($this);");
			
			string dep = "";
			for (int i=0; i<this.Depends.Count; i++) {
				dep += "'" + this.Depends[i] + "'";
				if (i+1 < this.Depends.Count)
					dep += ",";
			}
			
			result.Add("$this->mFieldProperties['" + Property + "']->setDependsByArray(array(" + dep + "));");
			
			string glue = "";
			
			// Null slots are skipped together with their separator, so arg0 and arg2 give render0,
			// render2. A var argument whose key matches no Var adds no value but still adds its
			// separator. When several Vars share the key, the last one wins.
			for (int i=0; i<argMax; i++) {
				if (Args[i] != null) {
					if (Args[i].isVar()) {
						string varKey = Args[i].fetchVarKey();
						string value = null;

						foreach (Var var in Vars) {
							if (var.Name == varKey) {
								value = var.Value;
							}
						}
						
						if (value != null) {
							glue += "'" + value + "'";							
						}
					}
					else {
						glue += Args[i].renderKey();	
	
					}
	
					if (i+1 < argMax) {
						glue += ", ";
					}
				}
			}
			
			foreach (Message msg in Messages) {
				// Every message gets the same argument list. When there is no argument, the
				// message key is not passed either.
				if (argMax > 0) {
					result.Add("$this->mFieldProperties['" + Property + "']->addMessage('" + msg.Name + "', " + msg.renderKey() + ", " + glue + ");");	
				}
				else {
					result.Add("$this->mFieldProperties['" + Property + "']->addMessage('" + msg.Name + "');");	
				}
			}
			
			foreach (Var var in Vars) {
				result.Add("$this->mFieldProperties['" + Property + "']->addVar('" + var.Name + "', '" + var.Value + "');");	
			}

			return result.ToArray();
		}
	}
}
