using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;

namespace ZendeNo.ExtoolsD.Database
{
	/// <summary>
	/// Data model parser for tables
	/// </summary>
	public abstract class TableParser : DataModelParser
	{
		protected string mPrefix;
		protected string mTableBaseName;
		protected string mTableName;

		// For modules
		protected string mModuleName;
		protected bool mModuleFlag;

		protected OdbcDataReader mResult;

		private List<string> mErrorMessages;
		public string[] ErrorMessages
		{
			get
			{
				// Returns a copy, so changes to the array do not reach the stored list.
				return mErrorMessages.ToArray();
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="prefix">Prefix</param>
		/// <param name="tableName">Table name</param>
		public TableParser(string prefix, string tableName)
			: base()
		{
			mPrefix = prefix;
			mTableBaseName = tableName;
			mModuleName = "";
			mModuleFlag = false;
			mDataModel.Table = tableName;
			// The physical table name is the prefix, an underscore, then the base name, while the
			// data model keeps only the base name; for example "xoops" and "item" give xoops_item.
			mTableName = mPrefix + "_" + mTableBaseName;
			mErrorMessages = new List<string>();
		}

		/// <summary>
		/// Constructor(Module)
		/// </summary>
		/// <param name="prefix">Prefix</param>
		/// <param name="moduleName">Module name</param>
		/// <param name="tableName">Table name</param>
		public TableParser(string prefix, string moduleName, string tableName)
			: this(prefix, tableName)
		{
			mModuleName = moduleName;
			mModuleFlag = true;
			// Inserts the module between the prefix and the base name, for example
			// xoops_news_item. The assignment made by the chained constructor is replaced here.
			mTableName = mPrefix + "_" + mModuleName + "_" + mTableBaseName;
		}

		/// <summary>
		/// Read a single row
		/// </summary>
		/// <returns></returns>
		public virtual bool Read()
		{
			return false;
		}

		/// <summary>
		/// Parse the row read into an attribute
		/// </summary>
		/// <returns>DataModelAttribute</returns>
		protected virtual DataModelAttribute getField()
		{
			return null;
		}

		/// <summary>
		/// Add an error message
		/// </summary>
		/// <param name="message">Error message</param>
		protected void addErrorMessage(string message)
		{
			mErrorMessages.Add(message);
		}
	}
}
