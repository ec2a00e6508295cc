using ZendeNo.ExtoolsD.Legacy;

namespace ZendeNo.ExtoolsD.CUIFramework
{
	/**
	 * 	@interface ICommand
	 */
    public interface ICommand
    {
		void SetCUI(CUI cui);
		void SetLogger(Logger logger);
		/// <summary>
		/// Checked by CUI.RunCommand before Run; false stops the command.
		/// </summary>
		bool IsPrecondition();
        void Run(string[] args);
    }

	/**
	 * 	@interface ICommandFactory
	 */
    public interface ICommandFactory
    {
        /// <summary>
        /// May return null when no command matches.
        /// </summary>
        ICommand CreateInstance(string command_name);
    }
}
