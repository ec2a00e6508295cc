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
			// Writes class/AssetManager.class.php under the module path; the PHP class is
			// namespaced by the module directory name so each module gets its own manager.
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
			

			// The private constructor keeps outside code on getSingleton, whose function-static
			// $instance is built once per request and reused.
			MethodTemplate constructor = new MethodTemplate( cls, AccessLevel.PRIVATE, false, cls.GetClassName() , "" );

			//インスタンス取得メソッド
			MethodTemplate getSingletonMethod = new MethodTemplate( cls, AccessLevel.PUBLIC, true, "getSingleton", "" );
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
			// Generated create() leaves $instance null so user code can fill it first; only when
			// it stays null does _fallbackCreate run, and the result, even null, is cached.
			MethodTemplate cls = new MethodTemplate( AccessLevel.PUBLIC, true, "create", "$type, $name" );
			cls.AppendCode( "$instance = null;" );
			cls.AppendBreak();
			cls.AppendCode( "// TODO:Insert your creation code." );
			cls.AppendBreak();
			cls.AppendCode( "// fallback" );
			cls.AppendCode( "if ($instance === null) {" );
			cls.AppendCode( "	$instance =& $this->_fallbackCreate($type, $name);" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			// Caching by reference under [$type][$name] lets load() return this same object on
			// later calls.
			cls.AppendCode( "$this->_mCache[$type][$name] =& $instance;" );
			cls.AppendBreak();
			cls.AppendCode( "return $instance;" );
 		return cls;
		}

		private MethodTemplate fallbackCreate() {
			MethodTemplate cls = new MethodTemplate( AccessLevel.PRIVATE, true, "_fallbackCreate", "$type, $name" );
			// An explicit mAssetList entry wins over the naming rules; 'absPath' is used as is,
			// otherwise 'path' is taken relative to the module directory.
			cls.AppendCode( "if (isset($this->mAssetList[$type][$name])) {" );
			cls.AppendCode( "	$className = $this->mAssetList[$type][$name]['class'];" );
			cls.AppendCode( "	if (isset($this->mAssetList[$type][$name]['absPath'])) {" );
			cls.AppendCode( "		$filePath = $this->mAssetList[$type][$name]['absPath'];" );
			cls.AppendCode( "	}" );
			cls.AppendCode( "	else {" );
			cls.AppendCode( "		$filePath = XOOPS_MODULE_PATH . \"/\" . $this->mDirname . \"/\" . $this->mAssetList[$type][$name]['path'];" );
			cls.AppendCode( "	}" );
			cls.AppendCode( "	" );
			cls.AppendCode( "	$instance =& $this->_createInstance($className, $filePath);" );
			cls.AppendCode( "}" );
			cls.AppendCode( "else {" );
			// Types other than filter, form and handler with no mAssetList entry leave $instance
			// unset, so the method returns null.
			cls.AppendCode( "	switch ($type) {" );
			cls.AppendCode( "		case \"filter\":" );
			cls.AppendCode( "			$instance =& $this->_createFilter($name);" );
			cls.AppendCode( "			break;" );
			cls.AppendCode( "		case \"form\":" );
			cls.AppendCode( "			$instance =& $this->_createActionForm($name);" );
			cls.AppendCode( "			break;" );
			cls.AppendCode( "		case \"handler\":" );
			cls.AppendCode( "			$instance =& $this->_createHandler($name);" );
			cls.AppendCode( "			break;" );
			cls.AppendCode( "	}" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			cls.AppendCode( "return $instance;" );
			return cls;
		}

		private MethodTemplate load() {
			MethodTemplate cls = new MethodTemplate( AccessLevel.PUBLIC, true, "load", "$type, $name" );
			// isset() is false for a cached null, so a failed lookup is retried through create()
			// on every load().
			cls.AppendCode( "if (isset($this->_mCache[$type][$name])) {" );
			cls.AppendCode( "	return $this->_mCache[$type][$name];" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			cls.AppendCode( "return $this->create($type, $name);" );
			return cls;
		}

		private MethodTemplate createHandler() {
			MethodTemplate cls = new MethodTemplate( AccessLevel.PRIVATE, true, "_createHandler", "$name" );
			cls.AppendCode( "return xoops_getmodulehandler($name, $this->mDirname);" );
			return cls;
		}

		private MethodTemplate createFilter() {
			MethodTemplate cls = new MethodTemplate( AccessLevel.PRIVATE, true, "_createFilter", "$name" );
			cls.AppendCode( "$entity = $name;" );
			cls.AppendCode( "$isAdmin = false;" );
			cls.AppendCode( "$adminToken = \"\";" );
			cls.AppendBreak();
			// A name like "admin.user_edit" is split into the admin flag and the entity
			// "user_edit"; the pattern allows only letters and underscores after "admin.".
			cls.AppendCode( "if (preg_match(\"/^admin\\.([a-z\\_]+)$/i\", $name, $matches)) {" );
			cls.AppendCode( "	$entity = $matches[1];" );
			cls.AppendCode( "	$isAdmin = true;" );
			cls.AppendCode( "	$adminToken = \"Admin_\";" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			// Splits at the first underscore into mode and entity; a name without an underscore
			// stays whole as the entity.
			cls.AppendCode( "if (preg_match(\"/^([^\\_]+)\\_(.+)$/\", $entity, $matches)) {" );
			cls.AppendCode( "	$mode = $matches[1];" );
			cls.AppendCode( "	$entity = $matches[2];" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			cls.AppendCode( "$filePath = $this->_getBasePath($isAdmin) . \"/forms/\" . ucfirst($entity) . \"FilterForm.class.php\";" );
			// Example with dirname "news" and name "admin.list_article": class
			// News_Admin_ArticleFilterForm, file news/admin/forms/ArticleFilterForm.class.php. The
			// mode part is parsed but not used here.
			cls.AppendCode( "$className = ucfirst($this->mDirname) . \"_${adminToken}\" . ucfirst($entity) . \"FilterForm\";" );
			cls.AppendBreak();
			cls.AppendCode( "$instance =& $this->_createInstance($className, $filePath);" );
			cls.AppendBreak();
			cls.AppendCode( "return $instance;" );
			return cls;
		}

		private MethodTemplate createActionForm() {
			MethodTemplate cls = new MethodTemplate( AccessLevel.PRIVATE, true, "_createActionForm", "$name" );
			cls.AppendCode( "$mode = \"\";" );
			cls.AppendCode( "$entity = $name;" );
			cls.AppendCode( "$isAdmin = false;" );
			cls.AppendCode( "$adminToken = \"\";" );
			cls.AppendBreak();
			cls.AppendCode( "if (preg_match(\"/^admin\\.([a-z\\_]+)$/i\", $name, $matches)) {" );
			cls.AppendCode( "	$entity = $matches[1];" );
			cls.AppendCode( "	$isAdmin = true;" );
			cls.AppendCode( "	$adminToken = \"Admin_\";" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			cls.AppendCode( "if (preg_match(\"/^([^\\_]+)\\_(.+)$/\", $entity, $matches)) {" );
			cls.AppendCode( "	$mode = $matches[1];" );
			cls.AppendCode( "	$entity = $matches[2];" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			// Example with dirname "news" and name "edit_article": class News_ArticleEditForm in
			// news/forms/ArticleEditForm.class.php; with no underscore $mode stays empty, giving
			// News_ArticleForm.
			cls.AppendCode( "$className = ucfirst($this->mDirname) . \"_${adminToken}\" . ucfirst($entity) . ucfirst($mode) . \"Form\";" );
			cls.AppendCode( "$filePath = $this->_getBasePath($isAdmin) . \"/forms/\" . ucfirst($entity) . ucfirst($mode) . \"Form.class.php\";" );
			cls.AppendBreak();
			cls.AppendCode( "$instance =& $this->_createInstance($className, $filePath);" );
			cls.AppendBreak();
			cls.AppendCode( "return $instance;" );
			return cls;
		}

		private MethodTemplate createInstance() {
			MethodTemplate cls = new MethodTemplate( AccessLevel.PRIVATE, true, "_createInstance", "$className, $filePath" );
			cls.AppendCode( "$instance = null;" );
			cls.AppendBreak();
			// An already declared class is built directly without touching the file, so a class
			// loaded elsewhere takes precedence over $filePath.
			cls.AppendCode( "if (class_exists($className)) {" );
			cls.AppendCode( "	$instance =& new $className();" );
			cls.AppendCode( "	return $instance;" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			// A missing file yields null rather than a require_once failure.
			cls.AppendCode( "if (!file_exists($filePath)) {" );
			cls.AppendCode( "	return $instance;" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			cls.AppendCode( "require_once $filePath;" );
			cls.AppendBreak();
			// The class is checked again after the require, since the file may not declare the
			// expected name.
			cls.AppendCode( "if (class_exists($className)) {" );
			cls.AppendCode( "	$instance =& new $className();" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			cls.AppendCode( "return $instance;" );
			return cls;
		}

		private MethodTemplate getBasePath() {
			// Generated as a non-static method because it reads $this->mDirname.
			MethodTemplate cls = new MethodTemplate( AccessLevel.PRIVATE, false, "_getBasePath", "$isAdmin = false" );
			cls.AppendCode( "$filePath = XOOPS_MODULE_PATH . \"/\" . $this->mDirname;" );
			cls.AppendCode( "if ($isAdmin) {" );
			cls.AppendCode( "	$filePath .= \"/admin\";" );
			cls.AppendCode( "}" );
			cls.AppendBreak();
			cls.AppendCode( "return $filePath;" );
			return cls;
		}
	}
}
