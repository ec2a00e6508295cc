using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Odbc;
using ZendeNo.ExtoolsD.Database;

namespace ZendeNo.ExtoolsD.Mysql
{
	public class MySQLUtils
	{
		/// <summary>
		/// Retrieve all tables in the database
		/// </summary>
		public static string[] getTables()
		{
			List<string> result = new List<string>();

			// The ODBC data source name is fixed, so the DSN has to be set up on the machine that
			// runs this.
			string connectString = "DSN=xcube";

			OdbcConnection odbcConnect;
			OdbcCommand odbcCommand = new OdbcCommand();

			odbcConnect = new OdbcConnection(connectString);

			try
			{
				odbcConnect.Open();
			}
			catch (OdbcException e)
			{
				Console.WriteLine(Messages.Error + ":");
				Console.WriteLine(" " + e.Message);
				Console.WriteLine(Messages.DatabaseConnectError);
				// Null means the connection failed. Callers must check for null before using the
				// result.
				return null;
			}
			catch (InvalidOperationException e)
			{
				Console.WriteLine(Messages.Error + ":");
				Console.WriteLine(" " + e.Message);
				return null;
			}
			catch
			{
				return null;
			}

			// コマンドとコネクションを関連付け
			odbcCommand.Connection = odbcConnect;

			// SQLの作成
			StringBuilder sh = new StringBuilder();
			sh.Append("SHOW TABLES");

			// コマンドの設定
			odbcCommand.CommandText = sh.ToString();

			OdbcDataReader rslt = null;
			try
			{
				// CloseConnection closes the connection when the reader is closed.
				rslt = odbcCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			}
			catch
			{
				odbcConnect.Close();
				throw new Exception(String.Format(Messages.CanNotParse, Messages.Database));
			}

			while (rslt.Read())
			{
				// SHOW TABLES returns one column, which holds the table name.
				result.Add(rslt.GetValue(0).ToString());
			}
			rslt.Close();

			return result.ToArray();
		}
	}

	/// <summary>
	/// Data model parser for MySQL tables
	/// </summary>
	public class MySQLTableParser : TableParser
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="prefix">Prefix</param>
		/// <param name="table">Table name</param>
		public MySQLTableParser(string prefix, string table)
			: base(prefix, table)
		{
		}

		/// <summary>
		/// Constructor(Module)
		/// </summary>
		/// <param name="prefix">Prefix</param>
		/// <param name="module">Module name</param>
		/// <param name="table">Table name</param>
		public MySQLTableParser(string prefix, string module, string table)
			: base(prefix, module, table)
		{
		}

		/// <summary>
		/// Read the fields of the table into the data model
		/// </summary>
		/// <returns>true: at least one field was read</returns>
		public override bool Parse()
		{
			string connectString = "DSN=xcube";

			OdbcConnection odbcConnect;
			OdbcCommand odbcCommand = new OdbcCommand();

			odbcConnect = new OdbcConnection(connectString);

			try
			{
				odbcConnect.Open();
			}
			catch (OdbcException e)
			{
				addErrorMessage(Messages.DatabaseConnectError + e.Message);
				return false;
			}
			catch (InvalidOperationException e)
			{
				addErrorMessage(e.Message);
				return false;
			}
			catch
			{
				return false;
			}

			// コマンドとコネクションを関連付け
			odbcCommand.Connection = odbcConnect;

			// SQLの作成
			StringBuilder sh = new StringBuilder();
			// Backticks inside the name are doubled so the name stays one quoted identifier; for
			// example a`b becomes `a``b`.
			sh.Append("SHOW FULL FIELDS FROM `" + mTableName.Replace("`", "``") + "`");

			// コマンドの設定
			odbcCommand.CommandText = sh.ToString();

			try
			{
				mResult = odbcCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
			}
			catch (Exception e)
			{
				addErrorMessage(e.Message);
				odbcConnect.Close();
				return false;
			}

			while (Read())
			{
				mDataModel.AppendAttribute(getField());
			}
			mResult.Close();

			// An existing table with no fields and an empty result are both reported as false.
			return mDataModel.Attributes.Length > 0;
		}

		/// <summary>
		/// Read a single row
		/// </summary>
		/// <returns>true: a row was read</returns>
		public override bool Read()
		{
			return mResult.Read();
		}

		/// <summary>
		/// Parse the current row
		/// </summary>
		/// <returns>DataModelAttribute</returns>
		protected override DataModelAttribute getField()
		{
			DataModelAttribute attr = new DataModelAttribute();

			// The full listing has a collation column after the type
			int offset = (mResult.FieldCount == 9) ? 1 : 0;

			string type = mResult.GetValue(1).ToString();

			attr.Name = mResult.GetValue(0).ToString();
			attr.Type = parseType(type);
			attr.Length = parseLength(type);
			attr.NullAllow = parseNull(mResult.GetValue(2 + offset).ToString());
			attr.Default = mResult.GetValue(4 + offset).ToString();
			if (mResult.GetValue(3 + offset).ToString() == "PRI")
			{
				attr.Primary = true;
			}

			return attr;
		}

		/// <summary>
		/// Convert a column type into a Dtype
		/// </summary>
		/// <param name="type">Column type</param>
		/// <returns>Dtype</returns>
		public XOBJ_DTYPE parseType(string type)
		{
			// The order of the checks matters, because they are substring matches; "int" also
			// matches "point" and "tinyint".
			if (type.Contains("char"))
			{
				return XOBJ_DTYPE.STRING;
			}
			if (type.Contains("int"))
			{
				// A tinyint(1) is treated as a boolean, while any other tinyint length maps to
				// INT.
				if (type.Contains("tinyint") && parseLength(type) == 1)
				{
					return XOBJ_DTYPE.BOOL;
				}
				return XOBJ_DTYPE.INT;
			}
			if (type.Contains("text"))
			{
				return XOBJ_DTYPE.TEXT;
			}
			if (type.Contains("float") || type.Contains("double"))
			{
				return XOBJ_DTYPE.FLOAT;
			}
			if (type.Contains("decimal") || type.Contains("numeric"))
			{
				// A decimal with a scale is read as FLOAT; for example decimal(10,2) gives FLOAT,
				// and decimal(10) gives INT.
				return type.Contains(",") ? XOBJ_DTYPE.FLOAT : XOBJ_DTYPE.INT;
			}
			return XOBJ_DTYPE.NONE;
		}

		/// <summary>
		/// Read the length given in parentheses
		/// </summary>
		/// <param name="str">Column type</param>
		/// <returns>Length, 0 if none</returns>
		private int parseLength(string str)
		{
			int open = str.IndexOf("(");
			if (open < 0)
			{
				return 0;
			}

			// Stops at the comma so only the precision is read; for example "decimal(10,2)" gives
			// 10 and "varchar(255)" gives 255.
			int close = str.IndexOf(",", open);
			if (close == -1)
			{
				close = str.IndexOf(")", open);
			}

			int length;
			if (int.TryParse(str.Substring(open + 1, close - open - 1), out length))
			{
				return length;
			}
			return 0;
		}

		/// <summary>
		/// Whether the column allows NULL
		/// </summary>
		/// <param name="str">Null column value</param>
		/// <returns>true: NULL allowed</returns>
		public bool parseNull(string str)
		{
			return str == "YES";
		}
	}
}
