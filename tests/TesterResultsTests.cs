/*
 * Saves tester results through their Save method against one shared results server fixture, then
 * reads single columns back with the fixture's Scalar query to check how each field was stored.
 * Results are built in memory and, where settings are involved, given ini text written to a
 * temporary file and run through processIni before Save. Scalars and number lists come back as
 * text, with lists joined by commas, while some MP0727 arrays come back as Base64 of their raw
 * bytes. One test stops the server to check that Save fails, and restarts it in a finally block so
 * the shared fixture stays usable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Nini.Config;
using TrignoTesterCommon;
using Xunit;

namespace Tests
{
	public class TesterResultsTests : IClassFixture<ResultsServerFixture>
	{
		readonly ResultsServerFixture mServer;

		public TesterResultsTests(ResultsServerFixture server)
		{
			mServer = server;
		}

		static IniConfigSource Settings(string text)
		{
			// Each call writes to a new GUID-named file, so two settings sources never share a
			// file even when their text is equal.
			string path = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N") + ".ini");
			File.WriteAllText(path, text);
			return new IniConfigSource(path);
		}

		static MP0721TestResults Mp0721(string barcode, IniConfigSource settings)
		{
			var r = new MP0721TestResults { Barcode = barcode, TestFixtureID = "FIX-7", Vsupply = 3.3f, Vbuff1 = 1.5f, IqBuff = 0.25f };
			r.Vbuff1Array.AddRange(new[] { 1.5, 1.25 });
			r.Vbuff2Array.AddRange(new[] { -0.5 });
			r.usedParams = settings;
			r.processIni();
			return r;
		}

		[Fact]
		public void Mp0721ResultIsStoredWithItsSettingsOnce()
		{
			// The GUID in the ini comment line makes this text, and so its MD5, differ from any
			// text saved by an earlier run, so the lookup by hash finds the row this save created.
			string text = "[Limits]\nVsupplyMin = 3.2\n; run " + Guid.NewGuid() + "\n";
			long id = Mp0721("BC-0721-1", Settings(text)).Save();
			Assert.Equal("BC-0721-1", mServer.Scalar("SELECT Barcode FROM MP0721BTestResults WHERE ID = @id", "@id", id));
			Assert.Equal("FIX-7", mServer.Scalar("SELECT FixtureId FROM MP0721BTestResults WHERE ID = @id", "@id", id));
			Assert.Equal("3.3", mServer.Scalar("SELECT Vsupply FROM MP0721BTestResults WHERE ID = @id", "@id", id));
			Assert.Equal("0.25", mServer.Scalar("SELECT IqBuff FROM MP0721BTestResults WHERE ID = @id", "@id", id));
			// Double lists are stored comma-joined in order: {1.5, 1.25} becomes "1.5,1.25".
			Assert.Equal("1.5,1.25", mServer.Scalar("SELECT Vbuff1Array FROM MP0721BTestResults WHERE ID = @id", "@id", id));
			Assert.Equal("-0.5", mServer.Scalar("SELECT Vbuff2Array FROM MP0721BTestResults WHERE ID = @id", "@id", id));
			// The ini row is found by the lowercase hex MD5 of the UTF-8 settings text, two digits
			// per byte.
			string md5 = string.Concat(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
			object iniId = mServer.Scalar("SELECT ID FROM SmartSensorIniFiles WHERE MD5 = @md5", "@md5", md5);
			Assert.Equal(text, mServer.Scalar("SELECT IniText FROM SmartSensorIniFiles WHERE MD5 = @md5", "@md5", md5));
			Assert.Equal(Convert.ToString(iniId), mServer.Scalar("SELECT Ini_ID FROM MP0721BTestResults WHERE ID = @id", "@id", id));

			long rowsBefore = (long)mServer.Scalar("SELECT COUNT(*) FROM SmartSensorIniFiles");
			// A second result with identical settings text must get its own result row but reuse
			// the existing ini row: the ini row count stays the same and Ini_ID points to the
			// first save's ini ID.
			long second = Mp0721("BC-0721-2", Settings(text)).Save();
			Assert.NotEqual(id, second);
			Assert.Equal(rowsBefore, (long)mServer.Scalar("SELECT COUNT(*) FROM SmartSensorIniFiles"));
			Assert.Equal(Convert.ToString(iniId), mServer.Scalar("SELECT Ini_ID FROM MP0721BTestResults WHERE ID = @id", "@id", second));
		}

		static ACC_TEST_RESULT Acc(float g)
		{
			// The x, y and z means are g, g+1 and g+2, and only the third sample list holds
			// values, g and -g.
			return new ACC_TEST_RESULT
			{
				mean = new[] { g, g + 1, g + 2 },
				acrms = new[] { 0.5f, 0.5f, 0.5f },
				test = new[] { 1f, 1f, 0f },
				accSamples = new[] { new List<double>(), new List<double>(), new List<double> { g, -g } }
			};
		}

		[Fact]
		public void Mp0727ResultWithFourRangesIsStored()
		{
			var r = new MP0727TestResults
			{
				Barcode = "BC-0727",
				TestFixtureID = "FIX-27",
				FilterInputFs = new[] { 10f, 20f },
				FilterGain = new[] { 0.5f, 0.25f },
				BaselineNoise = new[] { 1.5f, -2.25f, 3f },
				PowerOnCurrent = new[] { 0.125f },
				CmrrInputAmpl = new[] { 1f },
				CmrrLevel = new[] { -90f },
				AccRangePass = new[] { true, false, true, true },
				ACC15 = Acc(1.5f), ACC6 = Acc(6f), ACC4 = Acc(4f), ACC9 = Acc(9f),
				usedParams = Settings("[MP0727]\nGain = 2\n")
			};
			r.processIni();
			long id = r.Save();
			Func<string, string> field = name => (string)mServer.Scalar("SELECT " + name + " FROM MP0727TestResults WHERE ID = @id", "@id", id);
			Assert.Equal("BC-0727", field("Barcode"));
			Assert.Equal("10,20", field("FilterInputFs"));
			float[] noise = new float[3];
			// Baseline holds the floats' raw bytes in Base64: three 4-byte floats make 12 bytes.
			Buffer.BlockCopy(Convert.FromBase64String(field("Baseline")), 0, noise, 0, 12);
			Assert.Equal(new[] { 1.5f, -2.25f, 3f }, noise);
			Assert.Equal(BitConverter.GetBytes(0.125f), Convert.FromBase64String(field("current")));
			// Each bool of AccRangePass is stored as one byte, 1 or 0.
			Assert.Equal(new byte[] { 1, 0, 1, 1 }, Convert.FromBase64String(field("accRangePass")));
			// ACC6 was built from 6f, so its z mean is 6 + 2 = 8.
			Assert.Equal("8", field("accz6gMean"));
			// ACC9's third sample list is {9, -9}, stored comma-joined.
			Assert.Equal("9,-9", field("acc9gData"));
		}

		[Fact]
		public void Mp0729ResultKeepsBarcodeAndFixture()
		{
			var r = new MP0729TestResults { Barcode = "BC-0729", TestFixtureID = "FIX-29", BaselineNoise1 = new float[2], BaselineNoise2 = new float[2] };
			long id = r.Save();
			Assert.Equal("BC-0729", mServer.Scalar("SELECT Barcode FROM MP0729TestResults WHERE ID = @id", "@id", id));
			Assert.Equal("FIX-29", mServer.Scalar("SELECT FixtureId FROM MP0729TestResults WHERE ID = @id", "@id", id));
		}

		[Fact]
		public void SaveFailsWhileTheServiceIsDown()
		{
			mServer.Stop();
			try
			{
				var r = new MP0729TestResults { Barcode = "BC-down", TestFixtureID = "FIX", BaselineNoise1 = new float[0], BaselineNoise2 = new float[0] };
				Assert.ThrowsAny<CommunicationException>(() => r.Save());
			}
			finally
			{
				mServer.Start();
			}
		}

		[Fact]
		public void StatisticsPrintWithTheirUnit()
		{
			var stats = new DoubleStats("mV") { AVG = 1.23456, RMS = 2, AC_RMS = 0.5, PKPK = 12 };
			// AVG is printed rounded to three decimals, 1.23456 becoming 1.235; the default form
			// puts avg, ac and pkpk on CRLF-separated lines and leaves RMS out.
			Assert.Equal("1.235mVavg\r\n0.5mVac\r\n12mVpkpk", stats.ToString());
			Assert.Equal("0.5mVrms | 12mVpkpk", stats.ToString(" | "));
			Assert.Equal("1.235mVavg 0.5mVac 12mVpkpk", stats.ToStringOneLine());
		}
	}
}
