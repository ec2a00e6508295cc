/*
 * Reads one MySQL table's columns over ODBC with SHOW FULL FIELDS and turns each row into a Field
 * of a DatabaseDataModel, marking PRI columns as primary keys. If the connection or the query
 * fails, the error is logged and null comes back, or it is rethrown when the logger is null.
 * Overloads without a DSN use "xcube", and those without a logger use a new one, so they give null
 * on failure with the messages out of reach. Static GetTables lists the tables of a DSN in the
 * same way.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Text;
using System.Collections.Generic;

namespace ZendeNo.ExtoolsD.Object
{
    public class MySQLParser : IDatabaseParser
    {
        private string mPrefix;
        private string mNamespace;
        private string mName;
        private string mTableName;

        /* constructor
         * initialize DatabaseParser info.
         * prefix   : xoops DB prefix ( XoopsConfig.getDBPrefix() )
         * name_space   : entity namespace.
         * name     : entity name.
         */
        public MySQLParser(string prefix, string name_space, string name)
        {
            mPrefix = prefix;
            mNamespace = name_space;
            mName = name;

            // Prefix "xoops", namespace "news" and name "story" give "xoops_news_story".
            this.mTableName = this.mPrefix + "_" + this.mNamespace + "_" + this.mName;
        }

        public MySQLParser(string prefix, string name)
        {
            mPrefix = prefix;
            mNamespace = null;
            mName = name;

            this.mTableName = this.mPrefix + "_" + this.mName;
        }

		public DatabaseDataModel Parse(string dsn, Logger logger)
		{
			// The DSN names an ODBC data source configured outside this code.
			string connectionString = "DSN=" + dsn;
			OdbcCommand command = new OdbcCommand();
			OdbcConnection connection = new OdbcConnection(connectionString);
			
			try
			{
				connection.Open();
			}
			catch (Exception e)
			{
				if (logger != null)
				{
					logger.AddError("Could not connect database.");
					logger.AddError(e.Message);
					return null;
				}
				else
				{
					throw e;
				}
			}

			command.Connection = connection;
			
			StringBuilder buf = new StringBuilder();
			// Doubling backticks keeps the table name a single quoted identifier.
			buf.Append("SHOW FULL FIELDS FROM `" + this.mTableName.Replace("`", "``") + "`");

			command.CommandText = buf.ToString();
			OdbcDataReader dr = null;
			
			try
			{
				// CloseConnection closes the connection together with the reader, which is closed
				// after the last row.
				dr = command.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch (Exception e)
			{
				connection.Close();
				if (logger != null)
				{
					logger.AddError(e.Message);
					return null;
				}
				else
				{
					throw e;
				}
			}

			DatabaseDataModel model = new DatabaseDataModel();
			
			model.Name = this.mName;
			if (this.mNamespace != null)
			{
				model.Namespace = this.mNamespace;
			}
			
			while (dr.Read())
			{
				Field field = new Field();
				field.Name		= dr.GetValue(0).ToString();
				field.Type		= this.parseType(dr.GetValue(1).ToString());
				field.Length	= this.parseLength(dr.GetValue(1).ToString());

				// SHOW FULL FIELDS returns nine columns: Field, Type, Collation, Null, Key,
				// Default, Extra, Privileges and Comment. Any other count is read as the layout
				// without Collation, so Null, Key and Default move one place left.
				if (dr.FieldCount == 9)
				{
					field.Required	= this.parseRequired(dr.GetValue(3).ToString());
					// A NULL default arrives as DBNull, whose text is empty.
					field.Default	= dr.GetValue(5).ToString();
					// primary key ?
					if (dr.GetValue(4).ToString() == "PRI")
					{
						model.AddPrimaryKey(field.Name);
					}
				}
				else
				{
					field.Required	= this.parseRequired(dr.GetValue(2).ToString());
					field.Default	= dr.GetValue(4).ToString();
					// primary key ?
					if (dr.GetValue(3).ToString() == "PRI")
					{
						model.AddPrimaryKey(field.Name);
					}
				}

				model.AddField(field);
			}
			dr.Close();
			
			return model;
		}
		
		public DatabaseDataModel Parse(string dsn)
		{
			Logger logger = new Logger();
			return this.Parse(dsn, logger);
		}

		public DatabaseDataModel Parse(Logger logger)
		{
			return this.Parse("xcube", logger);
		}

		public DatabaseDataModel Parse()
		{
			return this.Parse("xcube");
		}
		
		/// <summary>
		/// The order of tests matters: "varchar(20)" gives string, "tinyint(1)" bool, "tinyint(4)"
		/// int, "mediumtext" text, "decimal(10,2)" float and "decimal(10)" int.
		/// </summary>
		private string parseType(string type)
		{
			if (type.Contains("char"))
			{
				return "string";
			}
			else if (type.Contains("int"))
			{
				if (type.Contains("tinyint") && this.parseLength(type) == 1)
				{
					return "bool";
				}
				else
				{
					return "int";
				}
			}
			else if (type.Contains("text"))
			{
				return "text";
			}
			else if (type.Contains("float") || type.Contains("double"))
			{
				return "float";
			}
			else if (type.Contains("decimal") || type.Contains("numeric"))
			{
				if (type.Contains(","))
				{
					return "float";
				}
				else
				{
					return "int";
				}
			}
			else
			{
				return "unknown";
			}
		}

		/// <summary>
		/// Returns the first number inside the parentheses: "decimal(10,2)" gives 10, "int(11)"
		/// gives 11, "text" and "enum('a','b')" give 0.
		/// </summary>
		private uint parseLength(string str)
		{
			int openParenthesisPos = str.IndexOf("(");
			if (openParenthesisPos >= 0)
			{
				int endPos = str.IndexOf(",", openParenthesisPos);
				if (endPos == -1)
				{
					endPos = str.IndexOf(")", openParenthesisPos);
				}

				string num = str.Substring (openParenthesisPos + 1, endPos - openParenthesisPos - 1);

				uint length;
				// When the text is not a number, TryParse leaves 0.
				uint.TryParse(num, out length);
				return length;
			}

			return 0;
		}

		/// <summary>
		/// MySQL reports a nullable column as "YES", so only that is not required.
		/// </summary>
		private bool parseRequired(string str)
		{
			if (str == "YES")
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/**
		 * 	@param dsn
		 * 	@return table list
		 * 	@note StaticAccess
		 */
		public static string[] GetTables(string dsn, Logger log)
		{
			// Every failure path writes to log without a null check, and a failure returns null,
			// while an empty database gives an empty array.
			List<string> tables = new List<string>();
			
			string connectionString = "DSN=" + dsn;
			OdbcCommand command = new OdbcCommand();
			OdbcConnection connection = new OdbcConnection(connectionString);
			
			try
			{
				connection.Open();
			}
			catch (OdbcException e)
			{
				log.AddError("Could not connect database.");
				log.AddError(e.Message);
				return null;
			}
			catch (InvalidOperationException e)
			{
				log.AddError(e.Message);
				return null;
			}
			catch
			{
				log.AddError("Could not connect database.");
				return null;
			}

			command.Connection = connection;
			
			StringBuilder buf = new StringBuilder();
			buf.Append("SHOW TABLES");

			command.CommandText = buf.ToString();
			OdbcDataReader dr = null;
			
			try
			{
				dr = command.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch (Exception e)
			{
				connection.Close();
				log.AddError(e.Message);
				return null;
			}

			while (dr.Read())
			{
				// SHOW TABLES returns the table name in its first column.
				tables.Add(dr.GetValue(0).ToString());
			}
			dr.Close();

			return tables.ToArray();
		}

		/**
		 * 	@param dsn
		 * 	@return table list(not log)
		 * 	@note StaticAccess
		 */
		public static string[] GetTables(string dsn)
		{
			Logger log = new Logger();
			return MySQLParser.GetTables(dsn, log);
		}
		
		/**
		 * 	@param dsn
		 * 	@return table list(auto, not log)
		 * 	@note StaticAccess
		 */
		public static string[] GetTables()
		{
			return MySQLParser.GetTables("xcube");
		}
    }
}
