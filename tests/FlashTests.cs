/*
 * Exercises FlashWriter, TrignoComms and BaseComms against the simulated base in a fresh state
 * folder. Results are checked through the calls' return values and through the files the simulated
 * base keeps under dev0, dev1 and so on. FlashWriter calls return an empty string on success and
 * an error text otherwise. A second FlashWriter reading the record back shows what the first one
 * stored on the base, not in its own fields. BaseComms is opened by base instance and closed
 * before its files are inspected.
 */
using System;
using System.IO;
using System.Linq;
using GalmeRa;
using Xunit;

namespace Tests
{
	public class FlashTests
	{
		[Fact]
		public void WrittenRecordIsReadBackByANewWriter()
		{
			SimulatedBaseState.Fresh();
			var writer = new FlashWriter { serialNumber = "SN-0042", revision = 3, sensorCount = 8 };
			// An empty string from write means success.
			Assert.Equal("", writer.write());
			string read = new FlashWriter().read();
			Assert.Contains("Revision: 3\n", read);
			Assert.Contains("Sensor Count: 8\n", read);
			Assert.Contains("Date/Time: ", read);
			// The serial number line ends the record, with no trailing newline.
			Assert.EndsWith("Serial Number: SN-0042", read);
		}

		[Fact]
		public void TooLongSerialLeavesTheRecordAsItWas()
		{
			SimulatedBaseState.Fresh();
			new FlashWriter { serialNumber = "SN-1" }.write();
			string before = new FlashWriter().read();
			// A 16-character serial is refused, and the record read back afterwards equals the one
			// written before.
			Assert.Equal("Serial number is too long.", new FlashWriter { serialNumber = "0123456789ABCDEF" }.write());
			Assert.Equal(before, new FlashWriter().read());
		}

		[Fact]
		public void EraseLeavesAnErasedSegmentDumpedAsSpacedHex()
		{
			SimulatedBaseState.Fresh();
			new FlashWriter { serialNumber = "SN-1" }.write();
			Assert.Equal("", new FlashWriter().erase());
			Assert.Equal("Segment 0 is erased.", new FlashWriter().read());
			string dump = new FlashWriter { segmentNumber = 0 }.ReadSegment();
			// An erased segment dumps as 32 bytes of FF, written as two hex digits each and
			// separated by single spaces.
			Assert.Equal(string.Join(" ", Enumerable.Repeat("FF", 32)), dump);
		}

		[Fact]
		public void SensorToolsFlashCallsReportTheBasesAnswer()
		{
			SimulatedBaseState.Fresh();
			// The device is opened through the static handle before TrignoComms is used and closed
			// after its last call.
			SLUSBXpressDLL.SI_Open(0, ref SLUSBXpressDLL.hUSBDevice);
			var comms = new TrignoComms();
			var segment = new byte[32];
			segment[1] = 5;
			Assert.True(comms.EraseFlash());
			Assert.True(comms.WriteFlash(0, segment));
			var back = new byte[32];
			Assert.True(comms.ReadFlash(0, back));
			SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);
			// The segment read back matches the one written, byte for byte.
			Assert.Equal(segment, back);
		}

		[Fact]
		public void RetriedCommandSendsItsPayloadUnchanged()
		{
			string state = SimulatedBaseState.Fresh();
			var bar = new Base.MessageBar();
			// Reading Handle creates the bar's window before Sysout is given the bar. The bar is
			// cleared again at the end so later tests do not reach it.
			IntPtr handle = bar.Handle;
			Base.Sysout.Get().MessageBar = bar;
			var comms = new BaseComms(0);
			Assert.True(comms.Open());
			// An unread status reply comes first and is taken for a wrong answer, so the write is sent again.
			comms.SendCommand(0xCE, 0, null);
			var segment = new byte[32];
			segment[0] = 3;
			segment[1] = 8;
			Assert.True(comms.WriteFlash(0, segment));
			comms.Close();
			Base.Sysout.Get().MessageBar = null;
			// Only the first 32 bytes of flash.bin are compared. The retried write must have
			// stored 3 and 8 at the start, not a shifted or altered payload.
			Assert.Equal(segment, File.ReadAllBytes(Path.Combine(state, "dev0", "flash.bin")).Take(32).ToArray());
		}

		[Fact]
		public void EveryCallSaysWhenThereIsNoBase()
		{
			string state = SimulatedBaseState.Fresh();
			File.WriteAllText(Path.Combine(state, "bases.txt"), "");
			var writer = new FlashWriter { serialNumber = "SN-1" };
			Assert.Equal("No base detected.", writer.read());
			Assert.Equal("No base detected.", writer.write());
			Assert.Equal("No base detected.", writer.erase());
			Assert.Equal("No base detected.", writer.ReadSegment());
			// The base count agrees with the error the other calls return.
			Assert.Equal(0, BaseComms.CountConnectedBases());
		}

		[Fact]
		public void SecondBaseIsOpenedByItsInstance()
		{
			string state = SimulatedBaseState.Fresh();
			File.WriteAllText(Path.Combine(state, "bases.txt"), "base_one\ntpm_other\nbase_two\n");
			// Two of the three names count as bases. Instance 1 is the third line of the list, so
			// its files land in dev2.
			Assert.Equal(2, BaseComms.CountConnectedBases());
			var comms = new BaseComms(1);
			Assert.True(comms.Open());
			Assert.True(comms.WriteFlash(0, new byte[32]));
			comms.Close();
			Assert.True(File.Exists(Path.Combine(state, "dev2", "flash.bin")));
			Assert.False(File.Exists(Path.Combine(state, "dev0", "flash.bin")));
		}

		[Fact]
		public void ControlCallsGetTheBasesAnswers()
		{
			string state = SimulatedBaseState.Fresh();
			var comms = new BaseComms(0);
			Assert.True(comms.Open());
			// A freshly set up base answers 16.
			Assert.Equal(16, comms.BaseSize());
			Assert.True(comms.Start());
			Assert.True(File.Exists(Path.Combine(state, "dev0", "running")));
			Assert.True(comms.Stop());
			Assert.False(File.Exists(Path.Combine(state, "dev0", "running")));
			Assert.True(comms.StartWithTriggers() && comms.Stop());
			Assert.True(comms.StartWithNoTriggers() && comms.Stop());
			Assert.True(comms.StartWithStartTrigger() && comms.Stop());
			Assert.True(comms.StartWithStopTrigger() && comms.Stop());
			Assert.True(comms.PairRequest(3));
			Assert.True(comms.Abort());
			comms.Flush();

			Assert.True(comms.EnableSensorInfoMode(true, true, false));
			// Two sets of mode flags give two different two-byte records in status.bin.
			Assert.Equal(new byte[] { 0x01, 0x02 }, File.ReadAllBytes(Path.Combine(state, "dev0", "status.bin")));
			Assert.True(comms.EnableSensorInfoMode(false, false, true));
			Assert.Equal(new byte[] { 0x02, 0x00 }, File.ReadAllBytes(Path.Combine(state, "dev0", "status.bin")));

			var segment = new byte[32];
			segment[1] = 8;
			Assert.True(comms.EraseFlash());
			Assert.True(comms.WriteFlash(0, segment));
			// After segment 0 is written with byte 1 set to 8, the base answers 8, so the size is
			// read from that flash byte.
			Assert.Equal(8, comms.BaseSize());
			comms.Close();
		}
	}
}
