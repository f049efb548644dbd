/*
 * Fills one MP0721 test result with readings and buffer-voltage samples, attaches settings.ini
 * from the program folder as its parameters, calls processIni, and prints what Save returns.
 */
using System;
using System.IO;
using Nini.Config;
using TrignoTesterCommon;

namespace TesterExample
{
	static class Program
	{
		static void Main()
		{
			MP0721TestResults result = new MP0721TestResults
			{
				Barcode = "MP0721B-000123",
				TestFixtureID = "FIX-1",
				Vsupply = 3.31f,
				Vbuff1 = 1.65f,
				Vbuff2 = 1.64f,
				VbuffDiff = 0.01f,
				IqBuff = 0.0021f
			};
			result.Vbuff1Array.AddRange(new[] { 1.651, 1.649, 1.650 });
			result.Vbuff2Array.AddRange(new[] { 1.641, 1.639, 1.640 });
			result.usedParams = new IniConfigSource(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.ini"));
			result.processIni();
			Console.WriteLine("Saved MP0721B result " + result.Save());
		}
	}
}
