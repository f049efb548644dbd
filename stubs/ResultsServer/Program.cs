// STAND-IN for the maker's test-results web service (SOAP 1.1, SmartSensorWebService), which can't
// be had here. ResultsServer PORT DATABASE listens on 127.0.0.1:PORT and keeps every record in the
// SQLite file DATABASE, so a run can read them back:
//   InsertOnlyUniqueAndReturnIDSmartSensors(s, t)  settings text t under its hash s in SmartSensorIniFiles
//   InsertOnlyUniqueAndReturnID(s, t)              the same in TesterIniFiles
//   Save<NAME>(fields...)                          one row of table NAME holding every field sent
// Each answers the id of the (new or existing) row.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Mono.Data.Sqlite;

namespace ResultsServer
{
	public static class Program
	{
		static SqliteConnection sDb;
		static readonly Regex sName = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");

		public static void Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: ResultsServer PORT DATABASE");
				Environment.Exit(2);
			}
			sDb = new SqliteConnection("Data Source=" + args[1]);
			sDb.Open();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
			listener.Start();
			Console.WriteLine("Results server on http://127.0.0.1:" + args[0] + "/ with " + args[1]);
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					lock (sDb)
						Handle(context);
				}
				catch (Exception ex)
				{
					Answer(context, 500, "text/xml", Fault(ex.Message));
				}
			}
		}

		static void Handle(HttpListenerContext context)
		{
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(body);
			XmlElement call = null;
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
				if (node.LocalName == "Body")
					foreach (XmlNode child in node.ChildNodes)
						if (child is XmlElement && call == null)
							call = (XmlElement)child;
			if (call == null)
				throw new InvalidOperationException("No SOAP body.");

			var fields = new List<KeyValuePair<string, string>>();
			foreach (XmlNode field in call.ChildNodes)
				if (field is XmlElement)
					fields.Add(new KeyValuePair<string, string>(field.LocalName, field.InnerText));

			string op = call.LocalName;
			long id;
			if (op == "InsertOnlyUniqueAndReturnIDSmartSensors")
				id = InsertOnlyUnique("SmartSensorIniFiles", Field(fields, "s"), Field(fields, "t"));
			else if (op == "InsertOnlyUniqueAndReturnID")
				id = InsertOnlyUnique("TesterIniFiles", Field(fields, "s"), Field(fields, "t"));
			else if (op.StartsWith("Save") && sName.IsMatch(op))
				id = InsertRow(op.Substring(4), fields);
			else
				throw new InvalidOperationException("Unknown operation " + op);

			Answer(context, 200, "text/xml; charset=utf-8",
				"<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + op + "Response xmlns=\"http://tempuri.org/\"><" +
				op + "Result>" + id + "</" + op + "Result></" + op + "Response></s:Body></s:Envelope>");
		}

		static string Field(List<KeyValuePair<string, string>> fields, string name)
		{
			foreach (var f in fields)
				if (f.Key == name)
					return f.Value;
			return null;
		}

		static object Scalar(string sql, params object[] nameValues)
		{
			using (SqliteCommand cmd = new SqliteCommand(sql, sDb))
			{
				for (int i = 0; i < nameValues.Length; i += 2)
					cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>The id of the settings text with this hash, stored the first time it is seen.</summary>
		static long InsertOnlyUnique(string table, string md5, string text)
		{
			Scalar("CREATE TABLE IF NOT EXISTS " + table + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, MD5 TEXT UNIQUE NOT NULL, IniText TEXT)");
			object found = Scalar("SELECT ID FROM " + table + " WHERE MD5 = @md5", "@md5", md5);
			if (found != null)
				return Convert.ToInt64(found);
			Scalar("INSERT INTO " + table + " (MD5, IniText) VALUES (@md5, @text)", "@md5", md5, "@text", text);
			return Convert.ToInt64(Scalar("SELECT last_insert_rowid()"));
		}

		/// <summary>A new row of the table, with a column for every field (added when first seen).</summary>
		static long InsertRow(string table, List<KeyValuePair<string, string>> fields)
		{
			Scalar("CREATE TABLE IF NOT EXISTS " + table + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, Saved TEXT)");
			var columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			using (SqliteCommand cmd = new SqliteCommand("PRAGMA table_info(" + table + ")", sDb))
			using (SqliteDataReader r = cmd.ExecuteReader())
				while (r.Read())
					columns.Add(r.GetString(1));
			var names = new List<string> { "Saved" };
			var values = new List<object> { "@Saved", DateTime.Now.ToString("s") };
			foreach (var f in fields)
			{
				if (!sName.IsMatch(f.Key) || names.Contains(f.Key))
					continue;
				if (!columns.Contains(f.Key))
					Scalar("ALTER TABLE " + table + " ADD COLUMN " + f.Key);
				names.Add(f.Key);
				values.Add("@" + f.Key);
				values.Add(f.Value);
			}
			Scalar("INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES (@" + string.Join(", @", names) + ")", values.ToArray());
			return Convert.ToInt64(Scalar("SELECT last_insert_rowid()"));
		}

		static string Fault(string message)
		{
			return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Server</faultcode><faultstring>" +
				System.Security.SecurityElement.Escape(message) + "</faultstring></s:Fault></s:Body></s:Envelope>";
		}

		static void Answer(HttpListenerContext context, int status, string type, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
