/*
 * Writes a PHP AssetManager class for a module, saved as AssetManager.class.php under the class
 * directory. Generate builds a file template holding one class in the module's namespace and adds
 * three properties, a private constructor and a getSingleton method. It then attaches the methods
 * built by the private helpers, each of which returns a MethodTemplate whose PHP body is appended
 * one line at a time. In the generated class, load serves from the _mCache array or calls create,
 * and create falls back to _fallbackCreate. That method uses an mAssetList entry or picks a
 * creator by type, and the filter and form paths end in _createInstance.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace cubson.Generator.Project {
	class AssetManagerGenerator : AssetPreloadGenerator {
		/// <summary>
		/// コンストラクタです
		/// </summary>
		/// <param name="dirname">モジュールディレクトリ</param>
		public AssetManagerGenerator( string dirname ) : base( dirname ) { }
		public override string GetDirectory() { return "class"; }
		
		/// <summary>
		/// ファイルを生成します。
		/// </summary>
		/// <param name="basePath">モジュールパス</param>
		/// <param name="logger">ロガー</param>
		public override void Generate( string basePath, Logger logger ) {
			FileTemplate file = new FileTemplate( mDirname, "AssetManager.class.php" );
			file.IsGuard = true;
			
			/* クラス定義 */
			ClassTemplate cls = new ClassTemplate( "AssetManager" );
			cls.Namespace = mDirname;
			file.AddClass( cls );
			
			/* フィールド */
			cls.AddProperty( "mDirname", "\"" + mDirname + "\"" );
			cls.AddProperty( "mAssetList", "array()" );
			cls.AddProperty( "_mCache", "array()" );
			

			// Unlike the helpers below, these two methods are built with the class template passed
			// in and are never handed to AddMethod.
			MethodTemplate constructor = new MethodTemplate( cls, AccessLevel.PRIVATE, false, cls.GetClassName() , "" );

			//インスタンス取得メソッド
			MethodTemplate getSingletonMethod = new MethodTemplate( cls, AccessLevel.PUBLIC, true, "getSingleton", "" );
			// The generated singleton keeps its object in a function-level static variable, so the
			// object is created on the first call and the same one is returned afterwards.
			getSingletonMethod.AppendCode( "static $instance;" );
			getSingletonMethod.AppendBreak();
			getSingletonMethod.AppendCode( "if (!is_object($instance)) {" );
			getSingletonMethod.AppendCode( "	$instance = new " + cls.GetClassName() + "();" );
			getSingletonMethod.AppendCode( "}" );
			getSingletonMethod.AppendBreak();
			getSingletonMethod.AppendCode( "return $instance;" );

			// 各メソッド定義
			cls.AddMethod( create() );
			cls.AddMethod( fallbackCreate() );
			cls.AddMethod( load() );
			cls.AddMethod( createHandler() );
			cls.AddMethod( createFilter() );
			cls.AddMethod( createActionForm() );
			cls.AddMethod( createInstance() );
			cls.AddMethod( getBasePath() );
			file.Render( new TemplateRenderFilter( filter ) );
			file.SaveTo( GetSavePath( basePath ), logger );
		}
		 

		private MethodTemplate create() {
			MethodTemplate method = new MethodTemplate( AccessLevel.PUBLIC, true, "create", "$type, $name" );
			method.AppendCode( "$instance = null;" );
			method.AppendBreak();
			method.AppendCode( "// TODO:Insert your creation code." );
			method.AppendBreak();
			method.AppendCode( "// fallback" );
			method.AppendCode( "if ($instance === null) {" );
			method.AppendCode( "	$instance =& $this->_fallbackCreate($type, $name);" );
			method.AppendCode( "}" );
			method.AppendBreak();
			// The reference is cached even when it is null. Because load tests with isset, a null
			// entry does not count as cached, and create runs again on the next load.
			method.AppendCode( "$this->_mCache[$type][$name] =& $instance;" );
			method.AppendBreak();
			method.AppendCode( "return $instance;" );
 		return method;
		}

		private MethodTemplate fallbackCreate() {
			MethodTemplate method = new MethodTemplate( AccessLevel.PRIVATE, true, "_fallbackCreate", "$type, $name" );
			// An mAssetList entry names the class and either an absolute path or a path relative
			// to the module, and absPath wins when both are set. For example, array('class' =>
			// 'Foo', 'path' => 'class/Foo.class.php') loads
			// XOOPS_MODULE_PATH/<dirname>/class/Foo.class.php.
			method.AppendCode( "if (isset($this->mAssetList[$type][$name])) {" );
			method.AppendCode( "	$className = $this->mAssetList[$type][$name]['class'];" );
			method.AppendCode( "	if (isset($this->mAssetList[$type][$name]['absPath'])) {" );
			method.AppendCode( "		$filePath = $this->mAssetList[$type][$name]['absPath'];" );
			method.AppendCode( "	}" );
			method.AppendCode( "	else {" );
			method.AppendCode( "		$filePath = XOOPS_MODULE_PATH . \"/\" . $this->mDirname . \"/\" . $this->mAssetList[$type][$name]['path'];" );
			method.AppendCode( "	}" );
			method.AppendCode( "	" );
			method.AppendCode( "	$instance =& $this->_createInstance($className, $filePath);" );
			method.AppendCode( "}" );
			method.AppendCode( "else {" );
			// Without a list entry the type selects the creator; any type other than filter, form
			// or handler leaves $instance unassigned, so null is returned.
			method.AppendCode( "	switch ($type) {" );
			method.AppendCode( "		case \"filter\":" );
			method.AppendCode( "			$instance =& $this->_createFilter($name);" );
			method.AppendCode( "			break;" );
			method.AppendCode( "		case \"form\":" );
			method.AppendCode( "			$instance =& $this->_createActionForm($name);" );
			method.AppendCode( "			break;" );
			method.AppendCode( "		case \"handler\":" );
			method.AppendCode( "			$instance =& $this->_createHandler($name);" );
			method.AppendCode( "			break;" );
			method.AppendCode( "	}" );
			method.AppendCode( "}" );
			method.AppendBreak();
			method.AppendCode( "return $instance;" );
			return method;
		}

		private MethodTemplate load() {
			MethodTemplate method = new MethodTemplate( AccessLevel.PUBLIC, true, "load", "$type, $name" );
			method.AppendCode( "if (isset($this->_mCache[$type][$name])) {" );
			method.AppendCode( "	return $this->_mCache[$type][$name];" );
			method.AppendCode( "}" );
			method.AppendBreak();
			method.AppendCode( "return $this->create($type, $name);" );
			return method;
		}

		private MethodTemplate createHandler() {
			MethodTemplate method = new MethodTemplate( AccessLevel.PRIVATE, true, "_createHandler", "$name" );
			// Handlers bypass _createInstance and are delegated to xoops_getmodulehandler with the
			// module's dirname.
			method.AppendCode( "return xoops_getmodulehandler($name, $this->mDirname);" );
			return method;
		}

		private MethodTemplate createFilter() {
			MethodTemplate method = new MethodTemplate( AccessLevel.PRIVATE, true, "_createFilter", "$name" );
			method.AppendCode( "$entity = $name;" );
			method.AppendCode( "$isAdmin = false;" );
			method.AppendCode( "$adminToken = \"\";" );
			method.AppendBreak();
			// Names of the form admin.<letters and underscores> switch to the admin directory and
			// add Admin_ to the class name. For example, admin.list_item gives the entity
			// list_item here.
			method.AppendCode( "if (preg_match(\"/^admin\\.([a-z\\_]+)$/i\", $name, $matches)) {" );
			method.AppendCode( "	$entity = $matches[1];" );
			method.AppendCode( "	$isAdmin = true;" );
			method.AppendCode( "	$adminToken = \"Admin_\";" );
			method.AppendCode( "}" );
			method.AppendBreak();
			// The part before the first underscore is split off as the mode, and only the entity
			// enters the names below. So list_item becomes entity item, and a module mymod
			// resolves to XOOPS_MODULE_PATH/mymod/admin/forms/ItemFilterForm.class.php and class
			// Mymod_Admin_ItemFilterForm.
			method.AppendCode( "if (preg_match(\"/^([^\\_]+)\\_(.+)$/\", $entity, $matches)) {" );
			method.AppendCode( "	$mode = $matches[1];" );
			method.AppendCode( "	$entity = $matches[2];" );
			method.AppendCode( "}" );
			method.AppendBreak();
			method.AppendCode( "$filePath = $this->_getBasePath($isAdmin) . \"/forms/\" . ucfirst($entity) . \"FilterForm.class.php\";" );
			method.AppendCode( "$className = ucfirst($this->mDirname) . \"_${adminToken}\" . ucfirst($entity) . \"FilterForm\";" );
			method.AppendBreak();
			method.AppendCode( "$instance =& $this->_createInstance($className, $filePath);" );
			method.AppendBreak();
			method.AppendCode( "return $instance;" );
			return method;
		}

		private MethodTemplate createActionForm() {
			MethodTemplate method = new MethodTemplate( AccessLevel.PRIVATE, true, "_createActionForm", "$name" );
			method.AppendCode( "$mode = \"\";" );
			method.AppendCode( "$entity = $name;" );
			method.AppendCode( "$isAdmin = false;" );
			method.AppendCode( "$adminToken = \"\";" );
			method.AppendBreak();
			method.AppendCode( "if (preg_match(\"/^admin\\.([a-z\\_]+)$/i\", $name, $matches)) {" );
			method.AppendCode( "	$entity = $matches[1];" );
			method.AppendCode( "	$isAdmin = true;" );
			method.AppendCode( "	$adminToken = \"Admin_\";" );
			method.AppendCode( "}" );
			method.AppendBreak();
			// Here the mode is kept in both names. For example, edit_item gives class
			// Mymod_ItemEditForm in XOOPS_MODULE_PATH/mymod/forms/ItemEditForm.class.php. A name
			// with no underscore leaves the mode empty, as in Mymod_ItemForm.
			method.AppendCode( "if (preg_match(\"/^([^\\_]+)\\_(.+)$/\", $entity, $matches)) {" );
			method.AppendCode( "	$mode = $matches[1];" );
			method.AppendCode( "	$entity = $matches[2];" );
			method.AppendCode( "}" );
			method.AppendBreak();
			method.AppendCode( "$className = ucfirst($this->mDirname) . \"_${adminToken}\" . ucfirst($entity) . ucfirst($mode) . \"Form\";" );
			method.AppendCode( "$filePath = $this->_getBasePath($isAdmin) . \"/forms/\" . ucfirst($entity) . ucfirst($mode) . \"Form.class.php\";" );
			method.AppendBreak();
			method.AppendCode( "$instance =& $this->_createInstance($className, $filePath);" );
			method.AppendBreak();
			method.AppendCode( "return $instance;" );
			return method;
		}

		private MethodTemplate createInstance() {
			MethodTemplate method = new MethodTemplate( AccessLevel.PRIVATE, true, "_createInstance", "$className, $filePath" );
			method.AppendCode( "$instance = null;" );
			method.AppendBreak();
			// An already defined class is instantiated without touching the file. Otherwise a
			// missing file yields null, and after require_once the class must exist or null is
			// returned too.
			method.AppendCode( "if (class_exists($className)) {" );
			method.AppendCode( "	$instance =& new $className();" );
			method.AppendCode( "	return $instance;" );
			method.AppendCode( "}" );
			method.AppendBreak();
			method.AppendCode( "if (!file_exists($filePath)) {" );
			method.AppendCode( "	return $instance;" );
			method.AppendCode( "}" );
			method.AppendBreak();
			method.AppendCode( "require_once $filePath;" );
			method.AppendBreak();
			method.AppendCode( "if (class_exists($className)) {" );
			method.AppendCode( "	$instance =& new $className();" );
			method.AppendCode( "}" );
			method.AppendBreak();
			method.AppendCode( "return $instance;" );
			return method;
		}

		private MethodTemplate getBasePath() {
			MethodTemplate method = new MethodTemplate( AccessLevel.PRIVATE, false, "_getBasePath", "$isAdmin = false" );
			// Returns the module's root directory, with /admin appended when $isAdmin is true; the
			// filter and form creators pass their admin flag here.
			method.AppendCode( "$filePath = XOOPS_MODULE_PATH . \"/\" . $this->mDirname;" );
			method.AppendCode( "if ($isAdmin) {" );
			method.AppendCode( "	$filePath .= \"/admin\";" );
			method.AppendCode( "}" );
			method.AppendBreak();
			method.AppendCode( "return $filePath;" );
			return method;
		}
	}
}
