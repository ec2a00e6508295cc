using System;
using System.Collections.Generic;
using ZendeNo.ExtoolsD.SourceTemplate;

namespace ZendeNo.ExtoolsD.CUIFramework
{
	/// <summary>
	/// CUIのコマンドを定義するクラス。
	/// 新たなコマンドを定義する場合は、抽象メソッドを適切に上書きし、
	/// CUICommandFactoryを使用して、CUIに登録する事。
	/// </summary>
	public abstract class CUICommand : ICommand
	{
		// --------------------
		// Protected Field
		// --------------------
		protected string Name = "";
		protected string Version = "";
		protected CUI mCui;
		protected Logger mLogger;

		// --------------------
		// Private Field
		// --------------------
		private string[] mOptionPrefixes = {"-","/"};
		/// <summary>
		/// Switch and option names start empty, so every prefixed argument is ignored until the
		/// subclass sets them.
		/// </summary>
		private string[] mSwitchNames;
		private List<string> mSwitches;
		private string[] mOptionNames;
		private Dictionary<string, string> mOptions;
		private List<string> mParameter;
		/// <summary>
		/// Both limits default to 0, so a command accepts no parameters unless it raises the
		/// maximum.
		/// </summary>
		private uint mMinParamNumber;
		private uint mMaxParamNumber;
		
		/// <summary>
		/// コマンドを作成する。
		/// </summary>
		protected CUICommand()
		{
			mSwitches = new List<string>();
			mOptions = new Dictionary<string, string>();
			mParameter = new List<string>();
			mMinParamNumber = 0;
			mMaxParamNumber = 0;
			mSwitchNames = new string[0];
			mOptionNames = new string[0];
		}

		/// <summary>
		/// コマンド本体を実行する前に、本来実行されるべきでない場合に
		/// も呼び出される。
		/// </summary>
		public abstract bool IsPrecondition();
		
		/// <summary>
		/// コマンドの実行可否を返す。
		/// コマンド本体の実行前に実行される。
		/// </summary>
		protected abstract bool EnableRunCommand();
		
		/// <summary>
		/// コマンドのヘルプを返す。
		/// </summary>
		protected abstract string[] GetHelp();

		/// <summary>
		/// コマンド本体。
		/// </summary>
		protected abstract void RunCommand();
		
		/// <summary>
		/// パラメータ。
		/// コマンドに与えられた「パラメータ」を配列で返す。
		/// </summary>
		protected string[] Parameters
		{
			get {
				return mParameter.ToArray();
			}
		}

		/// <summary>
		/// CUIを登録する。
		/// </summary>
		public void SetCUI(CUI cui)
		{
			mCui = cui;
		}
		
		/// <summary>
		/// ロガーを登録する。
		/// </summary>
		public void SetLogger(Logger logger)
		{
			mLogger = logger;
		}
		
		/// <summary>
		/// 引数に指定するコマンドパラメータの最小値を設定する。
		/// </summary>
		protected void SetMinParamNumber(uint min)
		{
			mMinParamNumber = min;
		}
		
		/// <summary>
		/// 引数に指定するコマンドパラメータの最大値を設定する。
		/// </summary>
		protected void SetMaxParamNumber(uint max)
		{
			mMaxParamNumber = max;
		}
		
		/// <summary>
		/// コマンドへの真偽型の値を渡すための「スイッチ」の名前を
		/// カンマ区切りで指定する。
		/// スイッチとは、
		///  Abc -Toggle
		/// の様に指定する引数の事を指す。
		/// </summary>
		protected void SetSwitchNames(string names)
		{
			// Comma separated, for example "force,quiet".
			char[] sep = {','};
			mSwitchNames = names.Split(sep);
		}
		
		/// <summary>
		/// コマンド実行時にスイッチ文字が渡されているかどうか。
		/// </summary>
		protected bool IsSwitch(string switch_mark)
		{
			foreach (string s in mSwitches) {
				if (s == switch_mark) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// コマンドへ詳細な情報を渡すための「オプション引数」の
		/// 名前をアンダースコア区切りで指定する。
		/// オプション引数とは、
		///  Abc -Name test
		/// の様に記述する引数で値を必要とする引数の事。
		/// </summary>
		protected void SetOptionNames(string names)
		{
			// Separated by underscores, not commas: "name_path" gives "name" and "path", so an
			// option name cannot contain an underscore.
			char[] sep = {'_'};
			mOptionNames = names.Split(sep);
		}

		/// <summary>
		/// 指定された名前のオプション引数がコマンドで指定されているかを
		/// 返す。
		/// </summary>
		protected bool IsOption(string option_prefix)
		{
			return mOptions.ContainsKey(option_prefix);
		}

		/// <summary>
		/// 指定された名前のオプション引数がコマンドで指定されている
		/// 場合、その値を返す。
		/// </summary>
		protected string GetOptionValue(string option_prefix)
		{
			if (IsOption(option_prefix)) {
				return mOptions[option_prefix];
			}
			return "";
		}
		
		/// <summary>
		/// ヘルプを表示する。
		/// </summary>
		protected void DisplayHelp()
		{
			string[] helps = GetHelp();
			foreach (string h in helps) {
				mLogger.AddReport(h);
			}
		}
		
		/// <summary>
		/// コマンドを実行する。
		/// </summary>
		public void Run(string[] args)
		{
			// isOption stays true after an option flag, so the next plain argument becomes that
			// option's value; the arguments after it are parameters again.
			bool isOption = false;
			string option = "";
			for (int i=0; i<args.Length; i++) {
				string arg = args[i];
				bool isOption_prefix = false;
				
				foreach (string oprefix in mOptionPrefixes) {
					// The length check keeps a bare "-" or "/" as a plain parameter. Unrecognised
					// prefixed arguments are dropped.
					if (arg.Length > oprefix.Length && arg.StartsWith(oprefix)) {
						isOption_prefix = true;
						bool found_names = false;
						// A new flag cancels a pending option that never received a value.
						if (isOption) {
							isOption = false;
						}
						
						foreach (string name in mSwitchNames) {
							if (arg == oprefix + name) {
								mSwitches.Add(name);
								found_names = true;
								break;
							}
						}
						
						if (!found_names) {
							foreach (string name in mOptionNames) {
								if (arg == oprefix + name) {
									isOption = true;
									option = name;
									break;
								}
							}
						}
					}
				}
				
				// 普通の引数
				if (!isOption_prefix) {
					if (isOption) {
						// Repeating an option makes Dictionary.Add throw ArgumentException.
						mOptions.Add(option, arg);
						isOption = false;
					} else {
						mParameter.Add(arg);
					}
				}
			}

			// With a parameter count outside the range, help is reported instead of running, and
			// EnableRunCommand is never called.
			if (Parameters.Length < mMinParamNumber || Parameters.Length > mMaxParamNumber) {
				string[] helps = GetHelp();
				foreach (string h in helps) {
					mLogger.AddReport(h);
				}
				return;
			}
			// mLogger must be set before Run; CUI.RunCommand does this.
			if (!EnableRunCommand()) {
				string[] helps = GetHelp();
				foreach (string h in helps) {
					mLogger.AddReport(h);
				}
				return;
			}
			RunCommand();
		}
	}
}
