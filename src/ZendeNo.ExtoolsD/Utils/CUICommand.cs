/*
 * Base for named, versioned commands with overridable argument limits, option flags and help. By
 * default both limits are zero and the help is a single line of name and version.
 */
using System;

namespace ZendeNo.ExtoolsD.Utils
{
	public abstract class CUICommand
	{
		public abstract string getName();
		public abstract string getVersion();

		public CUICommand()
		{
		}

		/**
		 * このコマンドが必要とする引数の最低限を返す
		 */
		protected virtual int getMinimumArgCount()
		{
			return 0;
		}

		protected virtual int getMaximumArgCount()
		{
			return 0;
		}

		protected virtual string[] getOptionFlag()
		{
			return null;
		}

		protected abstract int execute(string[] args);

		/**
		 * ヘルプを取得
		 */
		public virtual string[] getHelp()
		{
			string[] helps = { getName() + " " + getVersion() };
			return helps;
		}

		public virtual int main(string[] args)
		{
			return 0;
		}

		public bool run(string args)
		{
			// Arguments are split on single spaces, so consecutive spaces yield empty elements.
			string[] buf = args.Split(new char[]{' '});
			return this.run(buf);
		}

		public bool run(string[] args)
		{
			return true;
		}
	}
}
