#pragma warning disable 1591

namespace cubson {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスがクラス プロパティを使用して自動生成されました
    // 文字列のいずれかを変更する場合、ResGen を実行し直すか、Visual Studio プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Globalization", "CA1302:DoNotHardcodeLocaleSpecificStrings", Justification="Gemerated code")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters", Justification="Gemerated code")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Usage", "CA1801:ReviewUnusedParameters", Justification="Gemerated code")]
    internal class CubStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CubStrings() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("cubson.CubStrings", typeof(CubStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   「追加しました」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Added {
            get {
                return ResourceManager.GetString("Added", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「追加するメッセージの名前」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string AddlangArgName {
            get {
                return ResourceManager.GetString("AddlangArgName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「言語ファイルのタイプを設定します。省略すると、フロント用言語ファイルを編集します。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string AddlangArgType {
            get {
                return ResourceManager.GetString("AddlangArgType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   言語ファイルに項目を追加します。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string AddLangDescription {
            get {
                return ResourceManager.GetString("AddLangDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「言語ファイル追加ウィザード」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string AddLangHeadline {
            get {
                return ResourceManager.GetString("AddLangHeadline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「追加するメッセージには、定義名のみを指定してください。XOOPS_MDFOO_Barを追加したい
        ///                          場合は、val追加オプションをつけて、##Bar##を追加してください。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string AddlangHint {
            get {
                return ResourceManager.GetString("AddlangHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「管理者用(admin)言語ファイルに追加する」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string AddlangOptionA {
            get {
                return ResourceManager.GetString("AddlangOptionA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ブロック用(block)言語ファイルに追加する」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string AddlangOptionB {
            get {
                return ResourceManager.GetString("AddlangOptionB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「インストール用(install)言語ファイルに追加する」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string AddlangOptionI {
            get {
                return ResourceManager.GetString("AddlangOptionI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「プロジェクト設定をチェック」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string CheckSetup_Headline {
            get {
                return ResourceManager.GetString("CheckSetup_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「使用できるコマンドは以下の通りです。
        ///
        ///[コマンド名][コマンドの説明]
        ///AddLang          [言語ファイルに項目を追加します。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string CommandList {
            get {
                return ResourceManager.GetString("CommandList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「IDE アップデートプロファイルを見つけることができませんでした。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string CommandNotExist {
            get {
                return ResourceManager.GetString("CommandNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「定数が見つかりません。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ConstantNotFound {
            get {
                return ResourceManager.GetString("ConstantNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}に書き込みのためのファイルを開くことができませんでした。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string CouldNotOpenWriteFile {
            get {
                return ResourceManager.GetString("CouldNotOpenWriteFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cutorial_announce に類似した型 System.Drawing.Bitmap のローカル化されたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Cutorial_announce {
            get {
                object obj = ResourceManager.GetObject("Cutorial_announce", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Cutorial_gbook に類似した型 System.Drawing.Bitmap のローカル化されたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Cutorial_gbook {
            get {
                object obj = ResourceManager.GetObject("Cutorial_gbook", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   「相違点:」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Difference {
            get {
                return ResourceManager.GetString("Difference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「不要なテンプレートを見つけることができませんでした。最適化は必要ありません。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Dont_Need_Optimize_TemplateList {
            get {
                return ResourceManager.GetString("Dont_Need_Optimize_TemplateList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「エラー」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}が作成できませんでした。権限やオープンされていないか確認してください。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_CouldNotCreate {
            get {
                return ResourceManager.GetString("Error_CouldNotCreate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0} ディレクトリに{1}を作成できませんでした。権限などを確認してください。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_CouldNotCreateTheFileIn {
            get {
                return ResourceManager.GetString("Error_CouldNotCreateTheFileIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{0}が読み込めませんでした。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_CouldNotLoadFile {
            get {
                return ResourceManager.GetString("Error_CouldNotLoadFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「書き込みのためにファイルを開くことができませんでした。権限を調整してください。 ファイル: {0}」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_CouldNotOpenFileToWrite {
            get {
                return ResourceManager.GetString("Error_CouldNotOpenFileToWrite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ファイル{0}に書き込みができませんでした。権限を調整してください。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_CouldNotWriteTo {
            get {
                return ResourceManager.GetString("Error_CouldNotWriteTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「行{0}、文字{1}を確認してください」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_XMLFileErrorPosition {
            get {
                return ResourceManager.GetString("Error_XMLFileErrorPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ファイル{0}は正しく読み込めません。XMLファイルが正しく記述されていない場合があります。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_XMLFileFormat {
            get {
                return ResourceManager.GetString("Error_XMLFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「MODULE_NAMEを設定してください。main.phpにMODULE_NAMEを設定し、XCube Direct Access を設定してください。 」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_YouHaveToSetMODULE_NAME {
            get {
                return ResourceManager.GetString("Error_YouHaveToSetMODULE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「XOOPS_ROOT_PATHを設定してください。main.phpにXOOPS_ROOT_PATHを設定し、XCube Direct Access を設定してください。 」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Error_YouHaveToSetXOOPS_ROOT_PATH {
            get {
                return ResourceManager.GetString("Error_YouHaveToSetXOOPS_ROOT_PATH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「言語ファイルの作成に失敗しました。権限などを確認してください。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ErrorCantCreateLanguage {
            get {
                return ResourceManager.GetString("ErrorCantCreateLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「言語ファイルをエクスポート機能」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ExportlangHeadline {
            get {
                return ResourceManager.GetString("ExportlangHeadline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「エクスポート機能は未実装です、ごめんね」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ExportlangHint {
            get {
                return ResourceManager.GetString("ExportlangHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「オブジェクトの抽象化が成功しました」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ExtractObject_Message_AbstractTheObject {
            get {
                return ResourceManager.GetString("ExtractObject_Message_AbstractTheObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「既存のクラスからオブジェクトを抽出します。
        ///
        ///cubson extractobject [クラスファイル]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ExtractObjectDescription {
            get {
                return ResourceManager.GetString("ExtractObjectDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「見つかりません: {0}」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「フォーマットファイルを正しく開けませんでした。権限などを確認してください。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string FormatFileOpenError {
            get {
                return ResourceManager.GetString("FormatFileOpenError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「生成しました」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Generated {
            get {
                return ResourceManager.GetString("Generated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「使用できるコマンドは以下の通りです。
        ///
        ///[コマンド名][コマンドの説明]
        ///SetModuleName    [モジュール名を設定する] // 互換性のため
        ///AddLang          [言語ファイルに項目を追加する]
        ///MakeAction       [アクションを作る]
        ///MakeForm         [フォームを作る]
        ///MakeFilter       [フィルタを作る]
        ///MakeModule       [モジュール全体を作る]
        ///MakeObject       [オブジェクト(ハンドラ)を作る]
        ///MakeProject      [プロジェクト全体を作る]
        ///MakeTemplate     [テンプレートを作る]
        ///UpdateBlockList  [ブロック制御ファイルを更新する] // 互換性のため
        ///UpdateProfile    [IDEのプロファイルを更新する]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string HelpOperation {
            get {
                return ResourceManager.GetString("HelpOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「ヒント:」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Hint {
            get {
                return ResourceManager.GetString("Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Image_Down に類似した型 System.Drawing.Bitmap のローカル化されたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Image_Down {
            get {
                object obj = ResourceManager.GetObject("Image_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Image_EmptyIcon に類似した型 System.Drawing.Bitmap のローカル化されたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Image_EmptyIcon {
            get {
                object obj = ResourceManager.GetObject("Image_EmptyIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Image_Up に類似した型 System.Drawing.Bitmap のローカル化されたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Image_Up {
            get {
                object obj = ResourceManager.GetObject("Image_Up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   「インポートするファイル名」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ImporlangArgFile {
            get {
                return ResourceManager.GetString("ImporlangArgFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「言語ファイルをインポートする」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ImportlangHeadline {
            get {
                return ResourceManager.GetString("ImportlangHeadline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「インポート機能は未実装です、ごめんね」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string ImportlangHint {
            get {
                return ResourceManager.GetString("ImportlangHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「対話モード」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string InteractiveModeOperation {
            get {
                return ResourceManager.GetString("InteractiveModeOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「配列引数( ->応用編で解説予定 ) 」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeAction_ArgTable {
            get {
                return ResourceManager.GetString("MakeAction_ArgTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「作成するアクションの種類を設定します。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeAction_ArgType {
            get {
                return ResourceManager.GetString("MakeAction_ArgType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「アクションクラスを作るウィザード」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeAction_Headline {
            get {
                return ResourceManager.GetString("MakeAction_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「管理者用(admin)アクションのみ作成する」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeAction_OptionA {
            get {
                return ResourceManager.GetString("MakeAction_OptionA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「Smartyアクションのみ作る」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeAction_OptionS {
            get {
                return ResourceManager.GetString("MakeAction_OptionS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「アクションクラスを作ります。
        ///
        ///cubson makeaction [アクション名]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeActionDescription {
            get {
                return ResourceManager.GetString("MakeActionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「フィルタを作るウィザードです。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeFilter_Headline {
            get {
                return ResourceManager.GetString("MakeFilter_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「フィルタを作ります。
        ///
        ///cubson makeform [フィルタ名]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeFilterDescription {
            get {
                return ResourceManager.GetString("MakeFilterDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「フォームクラスを作ります。
        ///
        ///cubson makeform [フォーム名]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeFom_Hint {
            get {
                return ResourceManager.GetString("MakeFom_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「フォームクラスを作るウィザード」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeForm_Headline {
            get {
                return ResourceManager.GetString("MakeForm_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「配列引数(「->応用編」で解説予定) 」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeForm_Hint {
            get {
                return ResourceManager.GetString("MakeForm_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「lang名を手動で設定する(言語ファイルのXOOPS_MDオプションを指定)」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeForm_OptionL {
            get {
                return ResourceManager.GetString("MakeForm_OptionL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「相互参照用カラム名を作成する」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeForm_OptionU {
            get {
                return ResourceManager.GetString("MakeForm_OptionU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「フォームを作ります」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeFormDescription {
            get {
                return ResourceManager.GetString("MakeFormDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「XMLフォームを作るウィザード」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeFormXML_Headline {
            get {
                return ResourceManager.GetString("MakeFormXML_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「XMLファイルをベースにフォームを作ります。
        ///
        ///cubson makeformxml [XMLファイル]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeFormXmlDescription {
            get {
                return ResourceManager.GetString("MakeFormXmlDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「モジュール全体を作ります。
        ///
        ///cubson makemodule [オブジェクトXMLファイル]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeModuleDescription {
            get {
                return ResourceManager.GetString("MakeModuleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「引数表の配列について、おいおい解説予定です。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeObjectArgumentTable {
            get {
                return ResourceManager.GetString("MakeObjectArgumentTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「オブジェクトを作ります。
        ///
        ///cubson makeobject [オブジェクト名1] [オブジェクト名2] ... [オブジェクト名n]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeObjectDescription {
            get {
                return ResourceManager.GetString("MakeObjectDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「SQLを出力しないコマンドです。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeObjectOptionS {
            get {
                return ResourceManager.GetString("MakeObjectOptionS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「オブジェクトクラスを作るウィザード」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeObjectXML_Headline {
            get {
                return ResourceManager.GetString("MakeObjectXML_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「XMLファイルを元にオブジェクトを作ります
        ///
        ///cubson makeobjectxml [オブジェクトXMLファイル]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeObjectXmlDescription {
            get {
                return ResourceManager.GetString("MakeObjectXmlDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「作成するモジュールの名前を設定します。すべてのコマンド中、最初に引数で渡されたコマンドの
        ///                              モジュール名を解釈し、処理を実行します。
        ///                              XOOPS直接アクセスなどの機能を使ってメインステップを実行した場合には、
        ///                              このオプションを指定しなくても引数を自動取得できます。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeProject_ArgModulename {
            get {
                return ResourceManager.GetString("MakeProject_ArgModulename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「プロジェクト作成ウィザード」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeProject_Headline {
            get {
                return ResourceManager.GetString("MakeProject_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「MODULE_NAME は XCube Direct Access の end.php の利用で正規化されます。残念なことに
        ///                              ijアクセスでは、XOOPS_MODULE_PATH から算出するしかmodule名を取得する
        ///                              方法がありません。そこで、Cubsonでは引数で与えたmodule名で、
        ///                              index.phpから取れるmodule名を上書きする方式を採用しています。
        ///                              XCube Direct Accessを使、かつCubson の--mname オプションを指定しない
        ///                              場合には、MODULE_NAME の値を優先します。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeProject_Message_SetToMODULE_NAME {
            get {
                return ResourceManager.GetString("MakeProject_Message_SetToMODULE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「作成しました。権限を変更しました。これでブラウザからは直接フォルダを見ることができなく
        ///                              なっているはずです。もし見えるようであれば、.htaccessを書く必要があります。
        /// 
        ///                              それでは、データベースモデルの作成から始めましょう。
        /// cubson makeobjectxml model.xml」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeProject_Message_Success {
            get {
                return ResourceManager.GetString("MakeProject_Message_Success", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「テンプレートを作るウィザードです。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeTemplate_Headline {
            get {
                return ResourceManager.GetString("MakeTemplate_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「テンプレートファイルを作ります。
        ///
        ///cubson maketemplate [テンプレートファイル名]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeTemplateDescription {
            get {
                return ResourceManager.GetString("MakeTemplateDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「チュートリアル用ファイルが見つかりません。インストールを確認してください。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeTutorial_Error_notutorial {
            get {
                return ResourceManager.GetString("MakeTutorial_Error_notutorial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「チュートリアル」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string MakeTutorial_Headline {
            get {
                return ResourceManager.GetString("MakeTutorial_Headline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{1} ディレクトリに{0}を作成しました。権限などを確認してください。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Message_CreatedTheFileIn {
            get {
                return ResourceManager.GetString("Message_CreatedTheFileIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「このコマンドを動作させるには、MODULE_NAMEを引数で与えるか、cubson --mname オプションを指定
        ///                                      する必要があります。XCubeDirectAccessを使用する場合には
        ///                                      MODULE_NAMEを設定しておくとcubson --mnameによる指定を省略できます。
        /// cubson --mname module setmodulename」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string NeedModuleNameVariable {
            get {
                return ResourceManager.GetString("NeedModuleNameVariable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「このコマンドを実行するためには、スイッチ"--database odbc"を付加する必要があります。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string NeedODBC {
            get {
                return ResourceManager.GetString("NeedODBC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「NG」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string NG {
            get {
                return ResourceManager.GetString("NG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「Note」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「見つかりません:」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string NotFound {
            get {
                return ResourceManager.GetString("NotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「OK」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「最適化しました。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Optimize_TemplateList_Completed {
            get {
                return ResourceManager.GetString("Optimize_TemplateList_Completed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「thml_listの最適化」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string OptimizeTemplateListHeadline {
            get {
                return ResourceManager.GetString("OptimizeTemplateListHeadline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「削除しました」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Removed {
            get {
                return ResourceManager.GetString("Removed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「言語ファイルのキーを変更します。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string RenameLangDescription {
            get {
                return ResourceManager.GetString("RenameLangDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「類似している値を発見しました」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Repetition {
            get {
                return ResourceManager.GetString("Repetition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「結果」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「From SourceForge.jp Project.」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string RightSubTitle {
            get {
                return ResourceManager.GetString("RightSubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「言語ファイルから項目を削除します。」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string RmLangDescription {
            get {
                return ResourceManager.GetString("RmLangDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「言語ファイル削除ウィザード」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string RmLangHeadline {
            get {
                return ResourceManager.GetString("RmLangHeadline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「例:」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Sample {
            get {
                return ResourceManager.GetString("Sample", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「保存しました」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Saved {
            get {
                return ResourceManager.GetString("Saved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「設定されているモジュール名を、再表示します。[後方互換性のため]」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string SetModuleNameOperation {
            get {
                return ResourceManager.GetString("SetModuleNameOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「XOOPS Cube 2.1 Simple Framework」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string SimpleFramework {
            get {
                return ResourceManager.GetString("SimpleFramework", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「cubson 使ってますか？」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string SubTitle {
            get {
                return ResourceManager.GetString("SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「作成するプロファイルファイルの名前」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string UpdateProfileArgumentFilename {
            get {
                return ResourceManager.GetString("UpdateProfileArgumentFilename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「作成するプロファイルファイルのIDEの種類」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string UpdateProfileArgumentIDEType {
            get {
                return ResourceManager.GetString("UpdateProfileArgumentIDEType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「出力ファイル名を、Visual Studio 2005 C#プロジェクトファイルにリネームする場合に指定するオプション」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string UpdateProfileOptionR {
            get {
                return ResourceManager.GetString("UpdateProfileOptionR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「IDE のアップデートプロファイルを作る」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string UpdateProfleDescription {
            get {
                return ResourceManager.GetString("UpdateProfleDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「XOOPS Cube 2.1 Programming Wizard」類似の型のローカル化された文字列を検索します。
        /// </summary>
        internal static string Wizard_Headline {
            get {
                return ResourceManager.GetString("Wizard_Headline", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
