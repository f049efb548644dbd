using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Mono.Data.Sqlite;

namespace Tests
{
	/// <summary>
	/// Runs the stand-in results server on the port and over the (emptied) SQLite file that the
	/// tests' config names, and reads its rows back.
	/// </summary>
	public sealed class ResultsServerFixture : IDisposable
	{
		public const int Port = 18732;
		/// <summary>The file that the tests' config names as the results database.</summary>
		public readonly string Database = ConfigurationManager.ConnectionStrings["TrignoTestResults"].ConnectionString.Substring("Data Source=".Length);
		private Process mServer;

		public ResultsServerFixture()
		{
			File.Delete(Database);
			Start();
		}

		public void Start()
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ResultsServer.exe");
			mServer = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + Database + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
			for (int i = 0; i < 100; i++, Thread.Sleep(100))
				try { using (new TcpClient("127.0.0.1", Port)) return; }
				catch (SocketException) { }
			throw new InvalidOperationException("The results server did not start.");
		}

		public void Stop()
		{
			mServer.Kill();
			mServer.WaitForExit();
		}

		public object Scalar(string sql, params object[] nameValues)
		{
			using (var db = new SqliteConnection("Data Source=" + Database))
			{
				db.Open();
				using (var cmd = new SqliteCommand(sql, db))
				{
					for (int i = 0; i < nameValues.Length; i += 2)
						cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
					return cmd.ExecuteScalar();
				}
			}
		}

		public void Dispose()
		{
			if (!mServer.HasExited)
				Stop();
		}
	}
}
