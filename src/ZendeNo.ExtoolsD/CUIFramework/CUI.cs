/*
 * Runs a command-line shell over command factories that a subclass registers. Run either starts an
 * interactive loop or runs a single command, and every command name ends up in RunCommand.
 * RunCommand asks each factory, in registration order, for a command. It gives the first match
 * this CUI and a fresh Logger, checks its precondition, passes the remaining arguments and prints
 * the log. Initialize must register the factories before any command runs, and every Run overload
 * calls it first.
 */
using System;
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.CUIFramework
{
	/// <summary>
	/// コマンドラインUIフレームワークを提供するクラス。
	/// </summary>
	public abstract class CUI
	{
		// --------------------
		// Protected Field
		// --------------------
		protected string Name = "";
		protected string Prompt = "";
		protected string Version = "";
		
		// --------------------
		// Private Field
		// --------------------
		private List<ICommandFactory> mFactories;

		/// <summary>
		/// 派生クラスで、コマンドのファクトリーを登録する。
		/// </summary>
		protected abstract void Initialize();
		
		/// <summary>
		/// ヘルプを返す。
		/// </summary>
		protected abstract string[] GetHelp();
		
		/// <summary>
		/// インスタンスを初期化する。
		/// </summary>
		protected CUI()
		{
			mFactories = new List<ICommandFactory>();
		}
		
		/// <summary>
		/// コマンドのファクトリーを登録する。
		/// </summary>
		protected void RegisterFactory(ICommandFactory factory)
		{
			mFactories.Add(factory);
		}

		/// <summary>
		/// コマンドプロンプトを起動する。
		/// コマンドプロンプトを使用している限り、このメソッドから戻って
		/// 来ることはない。
		/// </summary>
		public bool Run()
		{
			// Factories must be registered before the first command is looked up.
			Initialize();
			
			// Each RunPrompt call reads one line. The loop ends only on an exit command or end of
			// input, and the method then returns true.
			do {
			} while (RunPrompt());
			
			return true;
		}

		/// <summary>
		/// 文字列配列で渡されたコマンド引数を解釈し、実行する。
		/// </summary>
		public bool Run(string[] args)
		{
			// With no arguments the interactive prompt runs instead of a single command.
			if (args.Length == 0) {
				return Run();
			}
			
			Initialize();
			return RunCommand(args);
		}
		
		/// <summary>
		/// スペース区切りで渡されたコマンド引数を解釈し、実行する。
		/// </summary>
		public bool Run(string line)
		{
			// Splitting on single spaces never yields an empty array. An empty line gives one
			// empty element, so it runs as a command named "" rather than opening the prompt, and
			// "a  b" gives "a", "", "b".
			string[] args = line.Split(new char[]{' '});
			return Run(args);
		}

		/// <summary>
		/// プロンプトを1回分、実行する。
		/// プロンプトが終了された場合はfalseが、未だ継続する場合は
		/// trueが返される。
		/// </summary>
		protected bool RunPrompt()
		{
			Console.Write(Prompt);
			
			// ReadLine returns null at end of input, which ends the prompt like exit.
			string str = Console.ReadLine();
			if (str == null) {
				return false;
			}
			string[] cmds = str.Split(new char[]{' '});
			
			if (cmds.Length > 0) {
				string command = cmds[0];
				// Exit words are compared case-sensitively, so "Exit" is passed on as an ordinary
				// command.
				if (IsExitCommand(command)) {
					return false;
				}
				
				RunCommand(cmds);
			}
			
			return true;
		}
		
		/// <summary>
		/// 1つのコマンドを実行する。
		/// コマンドライン引数に与えられた配列の、最初の要素がコマンド
		/// （CUICommand）となる。
		/// args.Lengthに「0」を指定してはならない。
		/// </summary>
		protected bool RunCommand(string[] args)
		{
			if (args.Length == 0) {
				return false;
			}
			
			string command = args[0];
			if (IsHelpCommand(command)) {
				DisplayHelp();
				return false;
			}
			
			// Factories are tried in registration order and the first non-null command wins. If
			// none matches, nothing is printed and false is returned.
			foreach (ICommandFactory fact in mFactories) {
				ICommand cmd = fact.CreateInstance(command);
				if (cmd != null) {
					cmd.SetCUI(this);
					
					Logger logger = new Logger();
					cmd.SetLogger(logger);

					// A failed precondition stops before Run and shows whatever the command
					// logged.
					if (!cmd.IsPrecondition()) {
						DisplayLog(logger);
						return false;
					}
					
					if (args.Length > 1) {
						// Example: ["gen", "-f", "x"] gives the command ["-f", "x"].
						string[] tmp = new string[args.Length - 1];
						for (int i=1; i<args.Length; i++) {
							tmp[(i-1)] = args[i];
						}
						cmd.Run(tmp);
					} else {
						string[] tmp = new string[0];
						cmd.Run(tmp);
					}
					
					DisplayLog(logger);
					return logger.IsError ? false : true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// 入力されたコマンドが、終了コマンドかどうか。
		/// </summary>
		protected bool IsExitCommand(string command)
		{
			return command == "quit" || command == "exit";
		}

		/// <summary>
		/// 入力されたコマンドが、ヘルプコマンドかどうか。
		/// </summary>
		protected bool IsHelpCommand(string command)
		{
			return command == "help" || command == "?";
		}
		
		/// <summary>
		/// ヘルプを表示する。
		/// ヘルプの内容は、派生クラスの抽象メソッドをオーバーライド
		/// する事で指定する。
		/// </summary>
		protected void DisplayHelp()
		{
			string[] helps = GetHelp();
			foreach (string h in helps) {
				Console.WriteLine(h);
			}
		}
		
		/// <summary>
		/// Loggerが保持しているログ（エラーよりもログの方が含む範囲が広い）を
		/// 標準出力に表示する。
		/// </summary>
		protected void DisplayLog(Logger logger)
		{
			foreach (string msg in logger.Messages) {
				Console.WriteLine(msg);
			}
		}
	}
}
