// STAND-IN for the maker's test-results servers, which can't be had here: its results web service
// (SOAP 1.1, SmartSensorWebService), its TPM RF results service (OData, tpmrftester.svc) and its
// results pages. ResultsServer PORT DATABASE listens on 127.0.0.1:PORT and keeps every record in the
// SQLite file DATABASE, which the tester library's TableAdapters write too:
//   SOAP InsertOnlyUniqueAndReturnIDSmartSensors(s, t)  settings text t under its hash s in SmartSensorIniFiles
//   SOAP InsertOnlyUniqueAndReturnID(s, t)              the same in TesterIniFiles
//   SOAP Save<NAME>(fields...)                          one row of table NAME holding every field sent
//   POST .../tpmrftester.svc/<SET> (an Atom entry)      one row of table SET, each property stored as its m:type;
//                                                       answers 201 with the entry and its new ID
//   GET  .../Details.aspx?sensor=, BagnoliDetails.aspx?id=, TpmRfTestResults.aspx?id=
//                                                       the stored rows of that result as an HTML table
// Each SOAP call answers the id of the (new or existing) row.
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

		const string kData = "http://schemas.microsoft.com/ado/2007/08/dataservices";
		const string kMetadata = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";

		static void Handle(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			if (context.Request.HttpMethod == "GET" && path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
			{
				Answer(context, 200, "text/html; charset=utf-8", Page(Path.GetFileNameWithoutExtension(path).ToLowerInvariant(), context.Request.QueryString));
				return;
			}
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			int service = path.IndexOf(".svc/", StringComparison.OrdinalIgnoreCase);
			if (context.Request.HttpMethod == "POST" && service >= 0)
			{
				InsertEntry(context, path.Substring(0, service + 4), path.Substring(service + 5), body);
				return;
			}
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
				id = InsertRow(op.Substring(4), fields.ConvertAll(f => new KeyValuePair<string, object>(f.Key, f.Value)));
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

		/// <summary>A new row of the table, with a column for every field (added when first seen, typed as its value).</summary>
		static long InsertRow(string table, List<KeyValuePair<string, object>> fields)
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
					Scalar("ALTER TABLE " + table + " ADD COLUMN " + f.Key + (f.Value is long ? " INTEGER" : f.Value is double ? " REAL" : f.Value is bool ? " BOOLEAN" : f.Value is DateTime ? " DATETIME" : ""));
				names.Add(f.Key);
				values.Add("@" + f.Key);
				values.Add(f.Value);
			}
			Scalar("INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES (@" + string.Join(", @", names) + ")", values.ToArray());
			return Convert.ToInt64(Scalar("SELECT last_insert_rowid()"));
		}

		/// <summary>An OData (Atom) entry posted to an entity set: stored as a row, answered with its new ID.</summary>
		static void InsertEntry(HttpListenerContext context, string servicePath, string entitySet, string body)
		{
			if (!sName.IsMatch(entitySet))
				throw new InvalidOperationException("Unknown entity set " + entitySet);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(body);
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("m", kMetadata);
			ns.AddNamespace("a", "http://www.w3.org/2005/Atom");
			XmlElement properties = (XmlElement)doc.SelectSingleNode("//m:properties", ns);
			var fields = new List<KeyValuePair<string, object>>();
			foreach (XmlNode p in properties.ChildNodes)
				if (p is XmlElement && p.LocalName != "ID" && ((XmlElement)p).GetAttribute("null", kMetadata) != "true")
					fields.Add(new KeyValuePair<string, object>(p.LocalName, Typed((XmlElement)p)));
			long id = InsertRow(entitySet, fields);

			XmlElement idProperty = doc.CreateElement("d", "ID", kData);
			idProperty.SetAttribute("type", kMetadata, "Edm.Int64");
			idProperty.InnerText = id.ToString();
			foreach (XmlNode p in properties.SelectNodes("*[local-name()='ID']"))
				properties.RemoveChild(p);
			properties.PrependChild(idProperty);
			string root = "http://" + context.Request.Url.Authority + servicePath + "/";
			string self = entitySet + "(" + id + "L)";
			XmlElement entry = doc.DocumentElement;
			XmlElement idElement = (XmlElement)entry.SelectSingleNode("a:id", ns) ?? (XmlElement)entry.PrependChild(doc.CreateElement("id", "http://www.w3.org/2005/Atom"));
			idElement.InnerText = root + self;
			XmlElement edit = doc.CreateElement("link", "http://www.w3.org/2005/Atom");
			edit.SetAttribute("rel", "edit");
			edit.SetAttribute("href", self);
			entry.AppendChild(edit);

			context.Response.AddHeader("Location", root + self);
			context.Response.AddHeader("DataServiceVersion", "1.0;");
			Answer(context, 201, "application/atom+xml;charset=utf-8", doc.OuterXml);
		}

		/// <summary>A property's value as the type that the entry gives it (m:type; text when none).</summary>
		static object Typed(XmlElement property)
		{
			string text = property.InnerText;
			switch (property.GetAttribute("type", kMetadata))
			{
				case "Edm.Byte": case "Edm.SByte": case "Edm.Int16": case "Edm.Int32": case "Edm.Int64":
					return XmlConvert.ToInt64(text);
				case "Edm.Single": case "Edm.Double": case "Edm.Decimal":
					return XmlConvert.ToDouble(text);
				case "Edm.Boolean":
					return XmlConvert.ToBoolean(text);
				case "Edm.DateTime":
					return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
			}
			return text;
		}

		/// <summary>A results page: the stored rows of one result, as HTML tables.</summary>
		static string Page(string page, System.Collections.Specialized.NameValueCollection query)
		{
			long id;
			string[][] tables;
			if (page == "details" && long.TryParse(query["sensor"], out id))
				tables = new[] { new[] { "SensorTestResults", "ID" }, new[] { "SensorCmrr", "SensorTestResultsID" }, new[] { "SensorFilter", "SensorTestResultsID" } };
			else if (page == "bagnolidetails" && long.TryParse(query["id"], out id))
				tables = new[] { new[] { "BagnoliTestResults", "ID" }, new[] { "BagnoliTestData", "BagnoliTestResultsID" }, new[] { "BagnoliTestEmgGainSweep", "BagnoliTestResultsID" }, new[] { "BagnoliTestLineErrorSweep", "BagnoliTestResultsID" } };
			else if (page == "tpmrftestresults" && long.TryParse(query["id"], out id))
				tables = new[] { new[] { "TPMRfTestResults", "ID" }, new[] { "TPMRfRxTests", "TPMRfTestID" }, new[] { "TPMRfAccTests", "TPMRfTestID" } };
			else
				throw new InvalidOperationException("Unknown page " + page);

			var html = new StringBuilder("<html><body>");
			foreach (string[] t in tables)
			{
				html.Append("<h2>" + t[0] + "</h2><table border=\"1\">");
				if (Scalar("SELECT name FROM sqlite_master WHERE type = 'table' AND name = @t", "@t", t[0]) != null)
					using (SqliteCommand cmd = new SqliteCommand("SELECT * FROM " + t[0] + " WHERE " + t[1] + " = @id", sDb))
					{
						cmd.Parameters.AddWithValue("@id", id);
						using (SqliteDataReader r = cmd.ExecuteReader())
						{
							html.Append("<tr>");
							for (int i = 0; i < r.FieldCount; i++)
								html.Append("<th>" + System.Security.SecurityElement.Escape(r.GetName(i)) + "</th>");
							html.Append("</tr>");
							while (r.Read())
							{
								html.Append("<tr>");
								for (int i = 0; i < r.FieldCount; i++)
									html.Append("<td>" + System.Security.SecurityElement.Escape(Convert.ToString(r.GetValue(i), System.Globalization.CultureInfo.InvariantCulture)) + "</td>");
								html.Append("</tr>");
							}
						}
					}
				html.Append("</table>");
			}
			return html.Append("</body></html>").ToString();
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
