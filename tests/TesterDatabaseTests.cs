/*
 * Saves three kinds of tester results through their own save methods. The tests then check the
 * rows that land in the SQLite file behind the results server run by ResultsServerFixture, and the
 * HTML pages that server returns. One fixture is shared by every test in the class, so the
 * database is emptied only once. Each test therefore finds its own rows by the IDs its saves
 * return. Scalar runs SQL with name and value parameter pairs; COUNT results come back as long,
 * hence the L literals. The -3 dB and validation tests need no server at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Nini.Config;
using TrignoTesterCommon;
using Xunit;

namespace Tests
{
	public class TesterDatabaseTests : IClassFixture<ResultsServerFixture>
	{
		readonly ResultsServerFixture mServer;

		public TesterDatabaseTests(ResultsServerFixture server)
		{
			mServer = server;
		}

		/// <summary>
		/// Downloads a page from the results server on its fixed local port.
		/// </summary>
		static string Page(string pathAndQuery)
		{
			return new WebClient().DownloadString("http://127.0.0.1:" + ResultsServerFixture.Port + pathAndQuery);
		}

		static ACC_RANGE Range(double gain)
		{
			// The Y and Z gains are offset by 0.01 and 0.02 from X, so each stored column shows
			// which axis it came from; Range(2.0) gives a Y gain of 2.01.
			return new ACC_RANGE { GainAccX = gain, GainAccY = gain + 0.01, GainAccZ = gain + 0.02, OffsetAccX = 0.5, BaselineAccZ = 0.125 };
		}

		[Fact]
		public void SensorResultsAreStoredWithTheirPointsAndShownOnTheirPage()
		{
			var acc = new SensorAccResult();
			acc.addTestRange(Range(1.0));
			acc.addTestRange(Range(2.0));
			var results = new SensorTestResults
			{
				SensorHWID = 4242, SensorFirmware = "31-00", SensorType = 1, DFPercentage = 99.5,
				AccResults = new[] { acc },
				BaselineEmgRms = 1.5e-6, BaselineEmgVpp = 9e-6, BaselineEmgOffset = 0.001,
				CmrrInputAmplitude = new[] { 0.1, 0.2, 0.3 }, CmrrDb = new[] { -80.0, -81.0, -82.0 },
				FilterInputFs = new[] { 10.0, 20.0, 400.0, 500.0 }, FilterGain = new[] { 900.0, 1000.0, 1000.0, 700.0 }
			};
			// Save returns the ID of the new row, which all later queries key on.
			int id = results.Save(0);
			Assert.Equal(4242, mServer.Scalar("SELECT SensorHWID FROM SensorTestResults WHERE ID = @id", "@id", id));
			// GainAccY2 holds the Y gain of the second range added: 2.0 + 0.01.
			Assert.Equal(2.01, mServer.Scalar("SELECT GainAccY2 FROM SensorTestResults WHERE ID = @id", "@id", id));
			// Each CMRR and filter point becomes its own row tied to the result ID: three rows and
			// four rows here.
			Assert.Equal(3L, mServer.Scalar("SELECT COUNT(*) FROM SensorCmrr WHERE SensorTestResultsID = @id", "@id", id));
			Assert.Equal(4L, mServer.Scalar("SELECT COUNT(*) FROM SensorFilter WHERE SensorTestResultsID = @id", "@id", id));
			Assert.Equal(-82.0, mServer.Scalar("SELECT CmrrDb FROM SensorCmrr WHERE SensorTestResultsID = @id AND InputAmplitude = 0.3", "@id", id));

			string page = Page("/trignotester/Details.aspx?sensor=" + id + "&sensorno=1");
			Assert.Contains("<td>4242</td>", page);
			// The page shows -81.0 as -81.
			Assert.Contains("<td>-81</td>", page);
			Assert.Contains("<td>500</td>", page);
		}

		static BagnoliTestResults Amplifier(IniConfigSource settings)
		{
			// The constructor argument 4 matches the four channels filled below.
			var results = new BagnoliTestResults(4) { usedParams = settings, dutSerial = "AMP-7", fixtureID = "FIX-B", testUser = "tester", dutModel = 16, dutPowerSource = true, qPowerPosI = 0.25 };
			for (int c = 0; c < 4; c++)
			{
				var chan = results.chanResults[c];
				chan.chanNum = c + 1;
				var m = new BagnoliTestResults.measurements { offset = 0.001 * c, noiseMean = 0.5, noisePkpk = 2, noiseAcrms = 0.25, gain = 1000 };
				// One measurements object is shared by all five gain settings of the channel.
				chan.meas_gain0 = chan.meas_gain100 = chan.meas_gain1k = chan.meas_gain10k = chan.meas_gainAux = m;
				chan.gainResults.filterInputFs = new[] { 10.0, 100.0, 450.0 };
				chan.gainResults.filterGain = new[] { 700.0, 1000.0, 600.0 };
				chan.lineErrorResults.inputFs = new[] { 50, 60 };
				// Only the channel at index 2 flags a line error, at 60 Hz, which gives one
				// flagged row in total.
				chan.lineErrorResults.lineErrorFlagFsSweep = new[] { false, c == 2 };
			}
			return results;
		}

		[Fact]
		public void AmplifierResultsStoreSettingsOnceTheRecordChannelsAndSweeps()
		{
			string path = Path.Combine(Path.GetTempPath(), "bagnoli-" + Guid.NewGuid().ToString("N") + ".ini");
			File.WriteAllText(path, "[Bagnoli]\nChannels = 4\n");
			BagnoliTestResults results = Amplifier(new IniConfigSource(path));
			// A second insert of the same settings returns the same ID, so the ini text is stored
			// once.
			int iniId = results.insertIniFile();
			Assert.Equal(iniId, results.insertIniFile());
			int record = results.CreateTestRecord();
			Assert.Equal((long)iniId, mServer.Scalar("SELECT TesterIniFileID FROM BagnoliTestResults WHERE ID = @id", "@id", record));

			int saved = results.SaveRecord();
			// SaveRecord writes a new record rather than filling in the one from CreateTestRecord.
			Assert.NotEqual(record, saved);
			Assert.Equal(1L, mServer.Scalar("SELECT COUNT(*) FROM TesterIniFiles WHERE IniText = @t", "@t", File.ReadAllText(path)));
			Assert.Equal("AMP-7", mServer.Scalar("SELECT DutSerial FROM BagnoliTestResults WHERE ID = @id", "@id", saved));
			Assert.Equal(true, mServer.Scalar("SELECT DutPowerSource FROM BagnoliTestResults WHERE ID = @id", "@id", saved));
			Assert.Equal(4L * 43, mServer.Scalar("SELECT COUNT(*) FROM BagnoliTestData WHERE BagnoliTestResultsID = @id", "@id", saved));
			Assert.Equal(0.003, mServer.Scalar("SELECT Value FROM BagnoliTestData WHERE BagnoliTestResultsID = @id AND Channel = 3 AND ResultType = 0", "@id", saved));
			// Four channels times three sweep points gives 12 gain rows. Line error rows are four
			// times two, with one of them flagged.
			Assert.Equal(12L, mServer.Scalar("SELECT COUNT(*) FROM BagnoliTestEmgGainSweep WHERE BagnoliTestResultsID = @id", "@id", saved));
			Assert.Equal(1L, mServer.Scalar("SELECT COUNT(*) FROM BagnoliTestLineErrorSweep WHERE BagnoliTestResultsID = @id AND LineError", "@id", saved));
			Assert.Contains("<td>AMP-7</td>", Page("/TrignoTester/BagnoliDetails.aspx?id=" + saved));
		}

		[Fact]
		public void AChannelWithoutSweepsLosesOnlyItsOwnPointsAndAFailedInsertIsReported()
		{
			string path = Path.Combine(Path.GetTempPath(), "bagnoli-" + Guid.NewGuid().ToString("N") + ".ini");
			File.WriteAllText(path, "[Bagnoli]\nChannels = 4\n");
			BagnoliTestResults results = Amplifier(new IniConfigSource(path));
			// Channel 1 loses its three gain points and two line error points. This leaves 9 and 6
			// rows, and the other channels keep all of theirs.
			results.chanResults[1].gainResults.filterInputFs = null;
			results.chanResults[1].lineErrorResults.inputFs = null;
			int saved = results.SaveRecord();
			Assert.Equal(9L, mServer.Scalar("SELECT COUNT(*) FROM BagnoliTestEmgGainSweep WHERE BagnoliTestResultsID = @id", "@id", saved));
			Assert.Equal(6L, mServer.Scalar("SELECT COUNT(*) FROM BagnoliTestLineErrorSweep WHERE BagnoliTestResultsID = @id", "@id", saved));

			// Renaming the data table makes the next save fail, and SaveRecord must throw instead
			// of returning. The name is restored in finally, because later tests share the
			// database.
			mServer.Scalar("ALTER TABLE BagnoliTestData RENAME TO BagnoliTestDataAway");
			try
			{
				Assert.ThrowsAny<Exception>(() => results.SaveRecord());
			}
			finally
			{
				mServer.Scalar("ALTER TABLE BagnoliTestDataAway RENAME TO BagnoliTestData");
			}
		}

		[Fact]
		public void MinusThreeDecibelPointsOfASweep()
		{
			var sweep = new emgGainResults
			{
				filterInputFs = new[] { 5.0, 10.0, 20.0, 100.0, 400.0, 450.0, 500.0 },
				filterGain = new[] { 300.0, 650.0, 900.0, 1000.0, 900.0, 690.0, 400.0 }
			};
			// With a peak of 1000, the -3 dB level is about 707.9. The expected 450 is the first
			// point past the peak below that level (690), and 20 is the first rising point above
			// it (900, after 650 at 10).
			Assert.Equal(450, sweep.GetLowPassValue());
			Assert.Equal(20, sweep.GetHighPassValue());
			var flat = new emgGainResults { filterInputFs = new[] { 10.0, 100.0, 500.0 }, filterGain = new[] { 1000.0, 1000.0, 1000.0 } };
			// A flat sweep never crosses the -3 dB level, so both calls give 0.
			Assert.Equal(0, flat.GetLowPassValue());
			Assert.Equal(0, flat.GetHighPassValue());
		}

		/// <summary>
		/// Builds TPM results that pass every limit, so Validate on them returns nothing.
		/// </summary>
		static TpmRfTestResults GoodTpm()
		{
			var r = new TpmRfTestResults
			{
				DutSerial = "TPM-5", FixtureFirmware = "1.0", DutFirmware = "2.0", OnCurrent = 0.0005,
				ButtonSoft1Test = true, ButtonSoft2Test = true, ButtonSoft3Test = true, ButtonLeftTest = true,
				ButtonRightTest = true, ButtonUpTest = true, ButtonDownTest = true, ButtonEnterTest = true,
				RadiosOnCurrent = 0.02, Supply33V = 3.3, Supply27V = 2.7, LnaLowCurrent = 0.02, LnaHighCurrent = 0.04,
				LnaBypassCurrent = 0.001, Pa1Current = 0.1, Vcont = 1.77,
				CheckRadio1 = "Passed", CheckRadio2 = "Passed", CheckRadio3 = "Passed", CheckRadio4 = "Passed", CheckRadio = "Passed ", CheckRadioOmap = "Passed",
				Tx2402CurrentRms = 0.1, Tx2440CurrentRms = 0.1, Tx2474CurrentRms = 0.1,
				Tx2402Power = 14.0, Tx2440Power = 14.0, Tx2474Power = 14.0, Tx2402OmapPower = 14.2,
				FixtureCalibrationValues = new Dictionary<string, double> { { "TX_2402", -1.5 }, { "TX_2440", -1 }, { "TX_2474", -1 }, { "RX1_2402", 2 }, { "RX2_2440", 2 } }
			};
			foreach (string axis in new[] { "X", "Y", "Z" })
				foreach (string range in new[] { "1_5g", "4g", "6g", "9g" })
				{
					// The 12 gain and 12 offset accelerometer fields, for 3 axes by 4 ranges, are
					// set by building their names for reflection.
					typeof(TpmRfTestResults).GetField("AccGain" + axis + range).SetValue(r, 1.0);
					typeof(TpmRfTestResults).GetField("AccOffset" + axis + range).SetValue(r, 0.25);
				}
			r.RxTest.Add(new TpmRfTestResults.RadioResults { Radio = 1, Freq = 2402, Power = -88, ProportionRecv = 0.99 });
			r.RxTest.Add(new TpmRfTestResults.RadioResults { Radio = 2, Freq = 2440, Power = -85, ProportionRecv = 0.98 });
			return r;
		}

		[Fact]
		public void TpmValidationListsEachFailingLimit()
		{
			Assert.Empty(GoodTpm().Validate());
			TpmRfTestResults bad = GoodTpm();
			bad.OnCurrent = 0.002;
			bad.ButtonUpTest = false;
			bad.AccGainZ9g = 1.2;
			bad.Supply33V = 3.2;
			bad.CheckRadio3 = "Failed";
			bad.Tx2440Power = 18.0;
			bad.Tx2402OmapPower = 15.0;
			bad.RxTest[1].Power = -98;
			// Validate gives one message per failing limit, in this fixed order.
			Assert.Equal(new[] { "On current failure", "Button Up failure", "ACC Gain Z (9g) failure", "3.3V supply failure", "Radio 3 failure",
				"TX 2440 transmit power failure, power = 19 dBm", "TX 2402 OMAP power failure", "RX radio 2 2440 sensitivity failure" }, bad.Validate().ToArray());
		}

		/// <summary>The rows of each table on a results page, header rows left out.</summary>
		static int[] Rows(string page)
		{
			// Splits the page at each h2 heading and drops the text before the first one. For each
			// section it counts the pieces split at tr and subtracts 2: the text before the first
			// row and the header row. For example, a header and three data rows make five pieces,
			// which gives 3.
			return page.Split(new[] { "<h2>" }, StringSplitOptions.None).Skip(1).Select(t => t.Split(new[] { "<tr>" }, StringSplitOptions.None).Length - 2).ToArray();
		}

		[Fact]
		public void TpmResultsAreSavedThroughTheServiceAndListedOnTheirPage()
		{
			// Each save returns a new positive ID, and the stored comment starts with the station
			// text.
			int id = GoodTpm().Save();
			TpmRfTestResults other = GoodTpm();
			other.DutSerial = "TPM-6";
			other.RxTest[0].Power = -77;
			int otherId = other.Save();
			Assert.True(id > 0 && otherId != id);
			Assert.StartsWith("Tested at station ", (string)mServer.Scalar("SELECT Comments FROM TPMRfTestResults WHERE ID = @id", "@id", id));
			string page = Page("/trignotester/TpmRfTestResults.aspx?id=" + id), otherPage = Page("/trignotester/TpmRfTestResults.aspx?id=" + otherId);
			// Both pages list tables of 1, 2 and 24 rows. Each page shows only its own record's
			// serial and RX power.
			Assert.Equal(new[] { 1, 2, 24 }, Rows(page));
			Assert.Equal(new[] { 1, 2, 24 }, Rows(otherPage));
			Assert.Contains("<td>TPM-5</td>", page);
			Assert.DoesNotContain("TPM-6", page);
			Assert.Contains("<td>-77</td>", otherPage);
			Assert.DoesNotContain("<td>-77</td>", page);
		}
	}
}
