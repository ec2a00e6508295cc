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
		/// Presumably checked before Run; the shown code does not show the call order.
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
