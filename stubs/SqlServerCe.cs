// STAND-IN for System.Data.SqlServerCe (SQL Server Compact, Windows only), over SQLite through
// Mono.Data.Sqlite. Only the members the project calls. It gives the given SQL what SQL Server
// Compact gives it: GETDATE(), SELECT @@IDENTITY (a decimal), COUNT(*) as an int, typed columns
// (datetime as DateTime, bit as bool, int as int, bigint as long), a text value compared with a
// datetime column read as a date, the INFORMATION_SCHEMA.TABLES and INFORMATION_SCHEMA.COLUMNS
// views, and every SQLite error as a SqlCeException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	[SqliteFunction(Name = "GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
	public class SqlCeGetDate : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture);
		}
	}

	public class SqlCeConnection : IDisposable
	{
		internal readonly SqliteConnection Connection;
		static bool sFunctionsRegistered;

		/// <summary>"Data Source=PATH", as for SQL Server Compact.</summary>
		public SqlCeConnection(string connectionString)
		{
			lock (typeof(SqlCeConnection))
				if (!sFunctionsRegistered)
				{
					SqliteFunction.RegisterFunction(typeof(SqlCeGetDate));
					sFunctionsRegistered = true;
				}
			Connection = new SqliteConnection(connectionString);
		}

		public void Open()
		{
			try
			{
				Connection.Open();
				using (SqliteCommand pragma = new SqliteCommand("PRAGMA foreign_keys = ON", Connection))
					pragma.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw new SqlCeException(e);
			}
		}

		public void Close()
		{
			Connection.Close();
		}

		public void Dispose()
		{
			Connection.Dispose();
		}
	}

	public class SqlCeParameterCollection
	{
		internal readonly List<KeyValuePair<string, object>> Items = new List<KeyValuePair<string, object>>();

		public void Add(string parameterName, object value)
		{
			Items.Add(new KeyValuePair<string, object>(parameterName, value));
		}
	}

	public class SqlCeCommand : IDisposable
	{
		static readonly Regex sTables = new Regex(@"INFORMATION_SCHEMA\.TABLES", RegexOptions.IgnoreCase);
		static readonly Regex sColumns = new Regex(@"INFORMATION_SCHEMA\.COLUMNS", RegexOptions.IgnoreCase);
		static readonly Regex sIdentity = new Regex(@"^\s*SELECT\s+@@IDENTITY\s*$", RegexOptions.IgnoreCase);
		static readonly Regex sCount = new Regex(@"^\s*SELECT\s+COUNT\s*\(", RegexOptions.IgnoreCase);
		static readonly Regex sCompared = new Regex(@"\bFROM\s+(\w+)\s+WHERE\s+(\w+)\s*[<>=]+\s*(@\w+)", RegexOptions.IgnoreCase);

		readonly string mText;
		readonly SqlCeConnection mConnection;
		readonly SqlCeParameterCollection mParameters = new SqlCeParameterCollection();

		public SqlCeCommand(string commandText, SqlCeConnection connection)
		{
			mText = commandText;
			mConnection = connection;
		}

		public SqlCeParameterCollection Parameters
		{
			get { return mParameters; }
		}

		/// <summary>The SQLite form of the command: SQL Server Compact's identity and schema views.</summary>
		SqliteCommand Prepare()
		{
			string text = sIdentity.IsMatch(mText) ? "SELECT last_insert_rowid()" : mText;
			text = sTables.Replace(text, "(SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%')");
			text = sColumns.Replace(text, "(SELECT m.name AS TABLE_NAME, p.name AS COLUMN_NAME, lower(p.type) AS DATA_TYPE, p.cid + 1 AS ORDINAL_POSITION " +
				"FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite_%')");
			SqliteCommand command = new SqliteCommand(text, mConnection.Connection);
			Match compared = sCompared.Match(text);
			foreach (KeyValuePair<string, object> p in mParameters.Items)
				if (Regex.IsMatch(text, Regex.Escape(p.Key) + @"\b"))
					command.Parameters.AddWithValue(p.Key, ComparedWithDate(compared, p) ? DateTime.Parse((string)p.Value, CultureInfo.CurrentCulture) : p.Value ?? DBNull.Value);
			return command;
		}

		/// <summary>A text value compared with a datetime column: SQL Server Compact reads it as a date.</summary>
		bool ComparedWithDate(Match m, KeyValuePair<string, object> p)
		{
			if (!(p.Value is string) || !m.Success || m.Groups[3].Value != p.Key)
				return false;
			using (SqliteCommand type = new SqliteCommand("SELECT lower(type) FROM pragma_table_info(@table) WHERE name = @column COLLATE NOCASE", mConnection.Connection))
			{
				type.Parameters.AddWithValue("@table", m.Groups[1].Value);
				type.Parameters.AddWithValue("@column", m.Groups[2].Value);
				return "datetime".Equals(type.ExecuteScalar());
			}
		}

		public int ExecuteNonQuery()
		{
			try
			{
				using (SqliteCommand command = Prepare())
					return command.ExecuteNonQuery();
			}
			catch (SqliteException e)
			{
				throw new SqlCeException(e);
			}
		}

		public object ExecuteScalar()
		{
			try
			{
				using (SqliteCommand command = Prepare())
				{
					object value = command.ExecuteScalar();
					if (sIdentity.IsMatch(mText))
						return Convert.ToDecimal(value);
					if (sCount.IsMatch(mText) && value is long)
						return (int)(long)value;
					return value;
				}
			}
			catch (SqliteException e)
			{
				throw new SqlCeException(e);
			}
		}

		public SqlCeDataReader ExecuteReader()
		{
			try
			{
				return new SqlCeDataReader(Prepare().ExecuteReader());
			}
			catch (SqliteException e)
			{
				throw new SqlCeException(e);
			}
		}

		public void Dispose()
		{
		}
	}

	public class SqlCeDataReader : IDisposable
	{
		readonly SqliteDataReader mReader;

		internal SqlCeDataReader(SqliteDataReader reader)
		{
			mReader = reader;
		}

		public bool Read()
		{
			try
			{
				return mReader.Read();
			}
			catch (SqliteException e)
			{
				throw new SqlCeException(e);
			}
		}

		public object this[int index]
		{
			get { return mReader[index]; }
		}

		public void Close()
		{
			mReader.Close();
		}

		public void Dispose()
		{
			mReader.Dispose();
		}
	}

	/// <summary>
	/// A database error, with the SQL Server Compact native error code that fits the SQLite error.
	/// </summary>
	public class SqlCeException : Exception
	{
		readonly int mNativeError;

		internal SqlCeException(SqliteException inner) : base(inner.Message, inner)
		{
			switch ((int)inner.ErrorCode)
			{
				case 19: mNativeError = 25016; break;   // constraint: a duplicate value or a missing link
				case 20: mNativeError = 25005; break;   // data type mismatch
				case 5:
				case 6: mNativeError = 25090; break;    // locked
				case 11:
				case 26: mNativeError = 25017; break;   // corrupt, not a database
				case 14: mNativeError = 25046; break;   // file can't be opened
				default: mNativeError = 25501; break;   // statement error, e.g. a missing table
			}
		}

		public int NativeError
		{
			get { return mNativeError; }
		}
	}
}
