namespace ZendeNo.ExtoolsD
{
	/// <summary>
	/// Data model parser
	/// </summary>
	public abstract class DataModelParser
	{
		/// <summary>
		/// Created in the constructor, and subclasses fill it during Parse.
		/// </summary>
		protected DataModel mDataModel;

		/// <summary>
		/// Constructor
		/// </summary>
		public DataModelParser()
		{
			mDataModel = new DataModel();
		}

		/// <summary>
		/// Parse
		/// </summary>
		public virtual bool Parse()
		{
			return false;
		}

		public DataModel getDataModel()
		{
			return mDataModel;
		}
	}
}
