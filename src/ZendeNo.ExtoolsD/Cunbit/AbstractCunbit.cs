using ZendeNo.ExtoolsD.SourceTemplate;

namespace ZendeNo.ExtoolsD.Cunbit
{
	/// <summary>
	/// Built-in function
	/// </summary>
	public abstract class AbstractCunbit
	{
		public AbstractCunbit()
		{
		}

		/// <summary>
		/// Minimum number of parameters
		/// </summary>
		/// <returns>Minimum number of parameters</returns>
		
		protected virtual int getMinParams()
		{
			return 0;
		}

		/// <summary>
		/// Maximum number of parameters
		/// </summary>
		/// <returns></returns>
		
		protected virtual int getMaxParams()
		{
			return 0;
		}
	}
}
