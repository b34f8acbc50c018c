// Stands in for System.Data.SqlClient, the SQL Server client of the .NET Framework: SQL Server can't
// be had here. It keeps only the members XMAS calls and hands the work to SQLite (Mono.Data.Sqlite).
// The program's T-SQL stays as written; SqlCommand.Translate changes only what SQLite refuses.
// The database is the file named by "Data Source" in the connection string (relative to the
// program's folder); when it doesn't exist yet, it is made by running xmas.sql from that folder.
using System.Collections;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
	public delegate void SqlInfoMessageEventHandler(object sender, SqlInfoMessageEventArgs e);

	/// <summary>
	/// SQLite sends no informational messages, so InfoMessage is never raised.
	/// </summary>
	public sealed class SqlInfoMessageEventArgs : EventArgs
	{
	}

	/// <summary>
	/// An error reported by the database.
	/// </summary>
	public sealed class SqlException : Exception
	{
		internal SqlException(Exception inner) : base(inner.Message, inner)
		{
		}
	}

	public sealed class SqlConnection : IDisposable
	{
		private string connectionString;
		private SqliteConnection connection;
		internal ArrayList readers = new ArrayList();

		public event SqlInfoMessageEventHandler InfoMessage;

		public SqlConnection()
		{
		}

		public SqlConnection(string connectionString)
		{
			this.connectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		internal SqliteConnection Sqlite
		{
			get
			{
				if (connection == null)
					throw new InvalidOperationException("The connection is closed.");
				return connection;
			}
		}

		public void Open()
		{
			if (connection != null)
				throw new InvalidOperationException("The connection was not closed.");
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = connectionString;
			string path = Path.Combine(folder, (string)builder["Data Source"]);
			builder["Data Source"] = path;
			// WAL lets one connection write while another has a reader or a transaction open.
			builder["Journal Mode"] = "WAL";
			string schema = File.Exists(path) ? null : File.ReadAllText(Path.Combine(folder, "xmas.sql"));

			SqliteConnection c = new SqliteConnection(builder.ConnectionString);
			try
			{
				c.Open();
				if (schema != null)
				{
					SqliteCommand cmd = c.CreateCommand();
					cmd.CommandText = schema;
					cmd.ExecuteNonQuery();
					cmd.Dispose();
				}
			}
			catch (SqliteException e)
			{
				c.Dispose();
				if (schema != null)
					File.Delete(path);
				throw new SqlException(e);
			}
			connection = c;
		}

		/// <summary>
		/// Closes the readers left open on this connection too; an open transaction is rolled back.
		/// </summary>
		public void Close()
		{
			while (readers.Count > 0)
				((SqlDataReader)readers[0]).Close();
			if (connection != null)
				connection.Dispose();
			connection = null;
		}

		public void Dispose()
		{
			Close();
		}

		public SqlTransaction BeginTransaction()
		{
			try
			{
				return new SqlTransaction(Sqlite.BeginTransaction());
			}
			catch (SqliteException e)
			{
				throw new SqlException(e);
			}
		}
	}

	public sealed class SqlTransaction
	{
		private SqliteTransaction transaction;

		internal SqlTransaction(SqliteTransaction transaction)
		{
			this.transaction = transaction;
		}

		public void Commit()
		{
			try
			{
				transaction.Commit();
			}
			catch (SqliteException e)
			{
				throw new SqlException(e);
			}
		}

		public void Rollback()
		{
			try
			{
				transaction.Rollback();
			}
			catch (SqliteException e)
			{
				throw new SqlException(e);
			}
		}
	}

	public sealed class SqlParameter
	{
		private string parameterName;
		private object value;

		internal SqlParameter(string parameterName, object value)
		{
			this.parameterName = parameterName;
			this.value = value;
		}

		/// <summary>
		/// The type is not kept: SQLite converts values by the column's declared type.
		/// </summary>
		public SqlParameter(string parameterName, SqlDbType dbType) : this(parameterName, null)
		{
		}

		public SqlParameter(string parameterName, SqlDbType dbType, int size, string sourceColumn) : this(parameterName, null)
		{
		}

		public SqlParameter(string parameterName, SqlDbType dbType, int size, ParameterDirection direction, bool isNullable,
			byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value) : this(parameterName, value)
		{
		}

		internal string ParameterName
		{
			get { return parameterName; }
		}

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}
	}

	public sealed class SqlParameterCollection : IEnumerable
	{
		private ArrayList list = new ArrayList();

		public SqlParameter Add(SqlParameter value)
		{
			list.Add(value);
			return value;
		}

		public SqlParameter Add(string parameterName, object value)
		{
			return Add(new SqlParameter(parameterName, value));
		}

		public void Clear()
		{
			list.Clear();
		}

		/// <summary>
		/// Names are matched case-insensitively, as SQL Server does.
		/// </summary>
		public SqlParameter this[string parameterName]
		{
			get
			{
				foreach (SqlParameter p in list)
					if (String.Compare(p.ParameterName, parameterName, true) == 0)
						return p;
				throw new IndexOutOfRangeException("No parameter named " + parameterName);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}

	public sealed class SqlCommand
	{
		private string commandText;
		private SqlConnection connection;
		private SqlTransaction transaction;
		private SqlParameterCollection parameters = new SqlParameterCollection();

		public SqlCommand()
		{
		}

		public SqlCommand(string commandText, SqlConnection connection)
		{
			this.commandText = commandText;
			this.connection = connection;
		}

		public string CommandText
		{
			get { return commandText; }
			set { commandText = value; }
		}

		public SqlConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		/// <summary>
		/// Kept for the callers only: a SQLite connection runs every command in its open transaction.
		/// </summary>
		public SqlTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		public SqlParameterCollection Parameters
		{
			get { return parameters; }
		}

		public int ExecuteNonQuery()
		{
			SqliteCommand cmd = Prepare();
			try
			{
				return cmd.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw new SqlException(e);
			}
			finally
			{
				cmd.Dispose();
			}
		}

		public SqlDataReader ExecuteReader()
		{
			SqliteCommand cmd = Prepare();
			try
			{
				return new SqlDataReader(connection, cmd, cmd.ExecuteReader());
			}
			catch (SqliteException e)
			{
				cmd.Dispose();
				throw new SqlException(e);
			}
		}

		public SqlDataReader ExecuteReader(CommandBehavior behavior)
		{
			return ExecuteReader();
		}

		/// <summary>
		/// The first column of the first row, or null when there is no row.
		/// </summary>
		public object ExecuteScalar()
		{
			SqlDataReader reader = ExecuteReader();
			try
			{
				return reader.Read() ? reader.GetValue(0) : null;
			}
			finally
			{
				reader.Close();
			}
		}

		/// <summary>
		/// A SQLite command for the translated text, with the parameters the text uses. A null value
		/// is bound as NULL, an enum as its name and a bool as 1 or 0.
		/// </summary>
		private SqliteCommand Prepare()
		{
			SqliteCommand cmd = connection.Sqlite.CreateCommand();
			try
			{
				cmd.CommandText = Translate(commandText, connection.Sqlite);
			}
			catch (SqliteException e)
			{
				cmd.Dispose();
				throw new SqlException(e);
			}
			foreach (SqlParameter p in parameters)
			{
				if (!Regex.IsMatch(cmd.CommandText, Regex.Escape(p.ParameterName) + @"(?!\w)", RegexOptions.IgnoreCase))
					continue;
				object value = p.Value;
				if (value == null)
					value = DBNull.Value;
				else if (value is Enum)
					value = value.ToString();
				else if (value is bool)
					value = (bool)value ? 1 : 0;
				cmd.Parameters.Add(new SqliteParameter(p.ParameterName, value));
			}
			return cmd;
		}

		/// <summary>
		/// Turns the T-SQL that SQLite refuses into SQLite: the dbo. prefix goes; "SELECT @@IDENTITY"
		/// after an INSERT (with or without a separator) becomes "; SELECT last_insert_rowid()"; a bare
		/// column name Cast is quoted; a table-valued function call "FROM F(a, b)" becomes a select on
		/// the schema's view F whose first columns are the function's parameters.
		/// </summary>
		private static string Translate(string sql, SqliteConnection c)
		{
			sql = Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @";?\s*SELECT\s+@@IDENTITY\b", "; SELECT last_insert_rowid()", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"(?<![\w@\[""'])Cast\b(?!\s*\()", "\"$0\"", RegexOptions.IgnoreCase);
			foreach (Match m in Regex.Matches(sql, @"\bFROM\s+(\w+)\s*\(([^)]*)\)", RegexOptions.IgnoreCase))
			{
				SqliteCommand cmd = c.CreateCommand();
				cmd.CommandText = "PRAGMA table_info(" + m.Groups[1].Value + ")";
				SqliteDataReader columns = cmd.ExecuteReader();
				string[] args = m.Groups[2].Value.Split(',');
				string where = "", select = "";
				for (int i = 0; columns.Read(); i++)
				{
					if (i < args.Length)
						where += (i == 0 ? "" : " AND ") + columns["name"] + " = " + args[i].Trim();
					else
						select += (select == "" ? "" : ", ") + columns["name"];
				}
				columns.Close();
				cmd.Dispose();
				if (select != "")
					sql = sql.Replace(m.Value, "FROM (SELECT " + select + " FROM " + m.Groups[1].Value + " WHERE " + where + ") AS " + m.Groups[1].Value);
			}
			return sql;
		}
	}

	public sealed class SqlDataReader
	{
		private SqlConnection connection;
		private SqliteCommand command;
		private SqliteDataReader reader;

		internal SqlDataReader(SqlConnection connection, SqliteCommand command, SqliteDataReader reader)
		{
			this.connection = connection;
			this.command = command;
			this.reader = reader;
			connection.readers.Add(this);
		}

		public bool Read()
		{
			try
			{
				return reader.Read();
			}
			catch (SqliteException e)
			{
				throw new SqlException(e);
			}
		}

		/// <summary>
		/// The first column of that name, in any case.
		/// </summary>
		public object this[string name]
		{
			get
			{
				for (int i = 0; i < reader.FieldCount; i++)
					if (String.Compare(reader.GetName(i), name, true) == 0)
						return GetValue(i);
				throw new IndexOutOfRangeException(name);
			}
		}

		/// <summary>
		/// Integers come back as Int32 (SQL Server's int) unless the column is declared BIGINT;
		/// DATETIME columns come back as DateTime.
		/// </summary>
		public object GetValue(int i)
		{
			object value = reader.GetValue(i);
			if (value is long && (long)value >= Int32.MinValue && (long)value <= Int32.MaxValue
				&& reader.GetDataTypeName(i).ToUpper().IndexOf("BIGINT") < 0)
				return (int)(long)value;
			return value;
		}

		public void Close()
		{
			if (reader == null)
				return;
			reader.Close();
			command.Dispose();
			reader = null;
			connection.readers.Remove(this);
		}
	}
}
