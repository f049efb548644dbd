/*
 * Exercises the TPM support classes and the USB base layer. Report tests build raw byte arrays
 * that start with a stream type byte, feed them to HMReportParser or the report and frame classes,
 * and check the parsed values, how frames are assembled from reports, and the errors. Mass storage
 * tests create letter-named Data folders under a temporary root set through TPM_VOLUME_ROOT. OSD
 * tests find the window among the open forms and act on it only through Invoke, because it runs on
 * another thread. USB tests reset the simulated base with SimulatedBaseState.Fresh and check its
 * answers and the files it writes.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TPMSupport;
using TrignoTesterCommon;
using Xunit;

namespace Tests
{
	public class TpmReportTests
	{
		/// <summary>
		/// A command response report is the stream type byte, the command number, the status byte,
		/// then the payload.
		/// </summary>
		static byte[] Response(byte command, EStatus status, params byte[] payload)
		{
			return new byte[] { (byte)HMStream.StreamType.StreamCommandResponse, command, (byte)status }.Concat(payload).ToArray();
		}

		[Fact]
		public void CommandResponsesParseTheValuesTheyCarry()
		{
			var parser = new HMReportParser();
			// The six responses carry commands 1, 3, 5, 7, 225 and 226, each with COMPLETE status,
			// and CommandResponseReports keeps them in arrival order.
			Assert.True(parser.AddReport(Response(1, EStatus.COMPLETE, 4, 0x01, 0x02, 0x03, 31, 6, 11)));
			Assert.True(parser.AddReport(Response(3, EStatus.COMPLETE, 2, 15, 52, 74)));
			Assert.True(parser.AddReport(Response(5, EStatus.COMPLETE, 0x12, 0x34, 0x56, 0x78)));
			Assert.True(parser.AddReport(Response(7, EStatus.COMPLETE, 0x12, 0x34, 0x56, 0x78)));
			Assert.True(parser.AddReport(Response(225, EStatus.COMPLETE, 3)));
			Assert.True(parser.AddReport(Response(226, EStatus.COMPLETE, 0x29, 0x09, 0x08, 0x01, 0x15, 0x03)));
			Assert.Equal(6, parser.CommandResponseReports.Count);

			byte sensorNum, sensorType; uint serial; ushort fw;
			Assert.True(parser.CommandResponseReports[0].ParsePairSensor(out sensorNum, out serial, out fw, out sensorType));
			// The three serial bytes 0x01, 0x02, 0x03 are read most significant first, giving
			// 0x010203.
			Assert.Equal(new object[] { (byte)4, 0x010203u, (ushort)0x3106, (byte)11 }, new object[] { sensorNum, serial, fw, sensorType });
			byte f1, f2, f3, f4;
			Assert.True(parser.CommandResponseReports[1].ParseGetFreqs(out f1, out f2, out f3, out f4));
			Assert.Equal(new byte[] { 2, 15, 52, 74 }, new[] { f1, f2, f3, f4 });
			ushort pin1, pin2;
			Assert.True(parser.CommandResponseReports[2].ParseGetDIOControl(out pin1, out pin2));
			Assert.Equal(new ushort[] { 0x1234, 0x5678 }, new[] { pin1, pin2 });
			Assert.True(parser.CommandResponseReports[3].ParseGetDataGatheringOptions(out pin1, out pin2));
			Assert.Equal(new ushort[] { 0x1234, 0x5678 }, new[] { pin1, pin2 });
			byte mode;
			Assert.True(parser.CommandResponseReports[4].ParseGetSystemMode(out mode));
			Assert.Equal(3, mode);
			string arm, dsp, msp;
			Assert.True(parser.CommandResponseReports[5].ParseGetFirmwareVersion(out arm, out dsp, out msp));
			// Each version is two payload bytes shown as two-digit hex numbers joined by a dash,
			// e.g. 0x29, 0x09 gives "29-09".
			Assert.Equal(new[] { "29-09", "08-01", "15-03" }, new[] { arm, dsp, msp });
			Assert.Contains("Command = 0xE2", parser.CommandResponseReports[5].ToString());
		}

		[Fact]
		public void ResponsesOfAnotherCommandOrStatusParseToFalse()
		{
			var freqs = new HMReportCommandResponse(Response(3, EStatus.COMPLETE, 2, 15, 52, 74));
			byte b1, b2, b3, b4; uint serial; ushort fw, p1, p2; string s1, s2, s3;
			// Each Parse method checks the command number, so a GetFreqs response fails every
			// other parser.
			Assert.False(freqs.ParsePairSensor(out b1, out serial, out fw, out b2));
			Assert.False(freqs.ParseGetDIOControl(out p1, out p2));
			Assert.False(freqs.ParseGetDataGatheringOptions(out p1, out p2));
			Assert.False(freqs.ParseGetSystemMode(out b1));
			Assert.False(freqs.ParseGetFirmwareVersion(out s1, out s2, out s3));
			// The right command with BAD_DATA status also fails, so the status is checked as well.
			Assert.False(new HMReportCommandResponse(Response(3, EStatus.BAD_DATA, 2, 15, 52, 74)).ParseGetFreqs(out b1, out b2, out b3, out b4));
			// This constructor builds an outgoing report from command, status and payload; its
			// Data ends with the payload byte 9.
			var sent = new HMReportCommandResponse(1, (byte)EStatus.COMPLETE, new byte[] { 9 });
			Assert.Equal(new byte[] { 1, 1, 0, 9 }, sent.Data);
			Assert.Equal(EDirection.SENT, sent.Direction);
		}

		static byte[] SensorReport(byte frame, byte sequence, byte type, params byte[] payload)
		{
			// A sensor data report is the stream type byte, frame number, sequence number within
			// the frame, a type byte that these tests set to 1 only on sequence 0, then a slice of
			// frame bytes.
			return new byte[] { (byte)HMStream.StreamType.StreamSensorData, frame, sequence, type }.Concat(payload).ToArray();
		}

		[Fact]
		public void FrameSentOutOfOrderIsAssembledAndParsedTriggersFirst()
		{
			// Frame: start of frame (4 bytes, size 16), TPM acc (4), start trigger (3), end of frame (2), GPS (3).
			byte[] frame = { 1, 4, 0, 16, 10, 4, 7, 8, 6, 3, 1, 2, 2, 9, 3, 5 };
			// Each group is a type byte, a length byte counting both header bytes, then data, e.g.
			// TPM acc is 10, 4, 7, 8. The slices 12 onward, 0 to 6 and 6 to 12 split groups across
			// reports.
			var parser = new HMReportParser();
			Assert.False(parser.AddReport(SensorReport(5, 2, 0, frame.Skip(12).ToArray())));
			Assert.False(parser.AddReport(SensorReport(5, 0, 1, frame.Take(6).ToArray())));
			// After sequences 2 and 0, frame 5 is still pending.
			Assert.True(parser.SensorFrames.ContainsKey(5));
			Assert.False(parser.AddReport(SensorReport(5, 1, 0, frame.Skip(6).Take(6).ToArray())));
			// Sequence 1 completes the frame, which then leaves SensorFrames even though AddReport
			// returned false.
			Assert.False(parser.SensorFrames.ContainsKey(5));
			HMFrameSensorData done = null;
			// Polls SensorFramesComplete under its lock, up to 100 tries of 50 ms, about five
			// seconds.
			for (int i = 0; i < 100 && done == null; i++, Thread.Sleep(50))
				lock (parser.SensorFramesComplete)
					done = parser.SensorFramesComplete.FirstOrDefault();
			Assert.NotNull(done);
			Assert.Equal(5, done.frameNo);
			// The start trigger is listed first though it is third in the bytes; the other groups
			// keep byte order.
			Assert.Equal(new[] { typeof(HMDataStartTrigger), typeof(HMDataStartOfFrame), typeof(HMDataTPMAcc), typeof(HMDataEndOfFrame), typeof(HMDataGPS) }, done.Groups.Select(g => g.GetType()).ToArray());
			// The lengths 3 + 4 + 4 + 2 + 3 add up to 16, the FrameSize read from the bytes 0, 16.
			Assert.Equal(new[] { 3, 4, 4, 2, 3 }, done.Groups.Select(g => g.Length).ToArray());
			Assert.Equal(16, ((HMDataStartOfFrame)done.Groups[1]).FrameSize);
		}

		[Fact]
		public void UnknownOrOverlongGroupIsRefused()
		{
			var frame = new HMFrameSensorData();
			// The start of frame claims 6 bytes and this one report carries exactly 6, so the
			// frame is complete; its second group has the unknown type 0x7E, which is 126.
			frame.AddReportToFrame(new HMReportSensorData(SensorReport(1, 0, 1, 1, 4, 0, 6, 0x7E, 2)));
			Assert.True(frame.IsFrameComplete());
			Assert.Equal("Unknown sensor data group of type = 126", Assert.Throws<Exception>(() => frame.ParseCompleteFrame()).Message);
			frame = new HMFrameSensorData();
			// Here the second group has type 2 but claims length 9 while only 2 bytes remain, so
			// parsing refuses it.
			frame.AddReportToFrame(new HMReportSensorData(SensorReport(1, 0, 1, 1, 4, 0, 6, 2, 9)));
			Assert.StartsWith("Invalid length 9", Assert.Throws<Exception>(() => frame.ParseCompleteFrame()).Message);
		}
	}

	public class TpmMassStorageTests
	{
		static TpmMassStorage Drive(string root, string letter)
		{
			// Sets TPM_VOLUME_ROOT for the whole process and creates the letter's Data folder
			// under the root.
			Environment.SetEnvironmentVariable("TPM_VOLUME_ROOT", root);
			Directory.CreateDirectory(Path.Combine(root, letter, "Data"));
			return new TpmMassStorage { DriveLetter = letter + ":", DataDirectory = new DirectoryInfo(Path.Combine(root, letter, "Data")) };
		}

		static void WriteDat(string path, string name)
		{
			byte[] text = System.Text.Encoding.ASCII.GetBytes(name);
			// The file is 0xFF, a length byte equal to the name length plus 5, the five bytes 1 to
			// 5, then the ASCII name; "protocols/gait/Walk" is 19 bytes, so the length byte is 24.
			File.WriteAllBytes(path, new byte[] { 0xFF, (byte)(text.Length + 5), 1, 2, 3, 4, 5 }.Concat(text).ToArray());
		}

		[Fact]
		public void DataFolderNamesItsProtocol()
		{
			TpmMassStorage drive = Drive(Path.Combine(Path.GetTempPath(), "tpm-" + Guid.NewGuid().ToString("N")), "E");
			// A file that is not .dat sits beside the data file.
			File.WriteAllText(Path.Combine(drive.DataDirectory.FullName, "readme.txt"), "not a data file");
			WriteDat(Path.Combine(drive.DataDirectory.FullName, "0001.dat"), "protocols/gait/Walk");
			// The stored name "protocols/gait/Walk" matches the protocol "Walk" but not "Run".
			Assert.True(drive.ContainsDataForProtocol("Walk"));
			Assert.False(drive.ContainsDataForProtocol("Run"));
		}

		[Fact]
		public void VolumeIsLockedOnceAndOnlyByOneHolder()
		{
			string root = Path.Combine(Path.GetTempPath(), "tpm-" + Guid.NewGuid().ToString("N"));
			// Both instances use the same letter under the same root, so they compete for one
			// volume.
			TpmMassStorage first = Drive(root, "F"), second = Drive(root, "F");
			first.Lock();
			IntPtr handle = first.Handle;
			// Locking again from the holder keeps the same handle.
			first.Lock();
			Assert.Equal(handle, first.Handle);
			Assert.Throws<IOException>(() => second.Lock());
			first.Unlock();
			// Unlock resets Handle to IntPtr.Zero, after which the other instance can lock.
			Assert.Equal(IntPtr.Zero, first.Handle);
			second.Lock();
			Assert.NotEqual(IntPtr.Zero, second.Handle);
			second.Unlock();
			Environment.SetEnvironmentVariable("TPM_VOLUME_ROOT", root);
			// No folder was created for Q under this root, so locking it throws IOException.
			Assert.Throws<IOException>(() => new TpmMassStorage { DriveLetter = "Q:" }.Lock());
		}
	}

	public class OsdWindowTests
	{
		static OSDWindow Shown()
		{
			// The ArrayList copy means forms that open or close on the OSD thread during the loop
			// don't change the collection being enumerated.
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f is OSDWindow && f.Visible)
					return (OSDWindow)f;
			return null;
		}

		static Control Find(Control parent, Type type)
		{
			// Only direct children are searched, and the first control of the type wins.
			foreach (Control c in parent.Controls)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		[Fact]
		public void MessageWithoutOkReturnsAtOnceAndCloses()
		{
			// With false the call returns at once and the window lives on another thread, so it is
			// polled for below.
			OSDWindow.ShowOSDText("Place sensor", false);
			OSDWindow osd = null;
			for (int i = 0; i < 100 && (osd = Shown()) == null; i++) Thread.Sleep(50);
			Assert.NotNull(osd);
			// Controls are read through Invoke on the window's own thread; the OK button stays
			// hidden for this message.
			Assert.Equal("Place sensor", (string)osd.Invoke((Func<string>)(() => Find(osd, typeof(Label)).Text)));
			Assert.False((bool)osd.Invoke((Func<bool>)(() => Find(osd, typeof(Button)).Visible)));
			// With cross-thread checks on, any direct access to the window from this thread inside
			// CloseOSD would throw, so CloseOSD has to marshal to the window's thread; the global
			// setting is turned off again afterwards.
			Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				OSDWindow.CloseOSD();
			}
			finally
			{
				Control.CheckForIllegalCrossThreadCalls = false;
			}
			for (int i = 0; i < 100 && Shown() != null; i++) Thread.Sleep(50);
			Assert.Null(Shown());
		}

		[Fact]
		public void MessageWithOkWaitsForOk()
		{
			var done = new ManualResetEvent(false);
			// ShowOSDText with true blocks until OK, so it runs on its own STA thread as Windows
			// Forms needs; being a background thread, a stuck wait cannot keep the process alive,
			// and done marks its return.
			var thread = new Thread(() => { OSDWindow.ShowOSDText("Press OK", true); done.Set(); });
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
			OSDWindow osd = null;
			for (int i = 0; i < 100 && (osd = Shown()) == null; i++) Thread.Sleep(50);
			Assert.NotNull(osd);
			// Not returning within 300 ms shows that the call waits for the button.
			Assert.False(done.WaitOne(300));
			// The click runs on the window's thread through Invoke, after which the blocked call
			// must return within 5 seconds.
			osd.Invoke((MethodInvoker)(() => ((Button)Find(osd, typeof(Button))).PerformClick()));
			Assert.True(done.WaitOne(5000));
		}
	}

	public class UsbBaseCommsTests
	{
		[Fact]
		public void BaseIsFoundOnlyWhenOneIsConnected()
		{
			// Fresh resets the simulated base and returns its state folder; with fresh state a
			// base is reported as connected.
			string state = SimulatedBaseState.Fresh();
			Assert.True(USBBaseComms.BaseComms.IsBaseConnected());
			// With only tpm_device listed in bases.txt, IsBaseConnected is false and Open fails.
			File.WriteAllText(Path.Combine(state, "bases.txt"), "tpm_device\n");
			Assert.False(USBBaseComms.BaseComms.IsBaseConnected());
			Assert.False(new USBBaseComms.BaseComms().Open(false));
		}

		[Fact]
		public void CallsGetTheSimulatedBasesAnswers()
		{
			// dev0 is the folder where the simulated device writes status.bin and dio.bin from the
			// settings it receives.
			string dev = Path.Combine(SimulatedBaseState.Fresh(), "dev0");
			var comms = new USBBaseComms.BaseComms();
			Assert.True(comms.Open(false));
			// Each start variant is paired with Stop, and both calls must report success.
			Assert.True(comms.Start() && comms.Stop());
			Assert.True(comms.StartWithTriggers() && comms.Stop());
			Assert.True(comms.StartWithNoTriggers() && comms.Stop());
			Assert.True(comms.StartWithStartTrigger() && comms.Stop());
			Assert.True(comms.StartWithStopTrigger() && comms.Stop());
			Assert.True(comms.EnableSensorInfoMode(true, false, false));
			Assert.Equal(new byte[] { 0x01, 0x00 }, File.ReadAllBytes(Path.Combine(dev, "status.bin")));
			Assert.True(comms.SetDIOPins(true, false));
			Assert.Equal(new byte[] { 0, 1, 0, 0 }, File.ReadAllBytes(Path.Combine(dev, "dio.bin")));
			Assert.True(comms.SetSettings(true, true, false, false, false, false, false, false));
			// SetSettings overwrites dio.bin, here with four 0xFF bytes, and SetSettingsWithDIO
			// then writes {0, 0, 0, 1}.
			Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, File.ReadAllBytes(Path.Combine(dev, "dio.bin")));
			Assert.True(comms.SetSettingsWithDIO(false, true, false, false, false, false, false, false));
			Assert.Equal(new byte[] { 0, 0, 0, 1 }, File.ReadAllBytes(Path.Combine(dev, "dio.bin")));

			var segment = new byte[32];
			segment[0] = 7;
			// After the erase, segment 1 holds the 32 bytes written to it, and segment 0, never
			// written, reads back as all 0xFF.
			Assert.True(comms.EraseFlash());
			Assert.True(comms.WriteFlash(1, segment));
			var back = new byte[32];
			Assert.True(comms.ReadFlash(1, back));
			Assert.Equal(segment, back);
			Assert.True(comms.ReadFlash(0, back));
			Assert.Equal(Enumerable.Repeat((byte)0xFF, 32).ToArray(), back);
			comms.ResetBase();
			comms.Close();
		}

		[Fact]
		public void StartWithoutItsReplyFails()
		{
			SimulatedBaseState.Fresh();
			using (var s = new FormSession(() => new Form()))
			{
				var comms = new USBBaseComms.BaseComms();
				Assert.True(comms.Open(false));
				foreach (Func<bool> start in new Func<bool>[] { comms.Start, comms.StartWithTriggers, comms.StartWithNoTriggers, comms.StartWithStartTrigger, comms.StartWithStopTrigger })
				{
					// An unread status reply comes first; its body does not fit, so no start reply is read.
					byte[] status = { 0xCE, 0 };
					int sent = 0;
					// SI_Write goes straight to the open device handle, so the two bytes are
					// queued ahead of the start call.
					SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref status[0], 2, ref sent, 0);
					Assert.False(start());
					// The flush drops whatever is left, so each start variant begins with an empty
					// queue.
					SLUSBXpressDLL.SI_FlushBuffers(SLUSBXpressDLL.hUSBDevice, 0, 0);
				}
				comms.Close();
				// Each of the five start variants must add "Start reply not received!" once;
				// Messages is read under its lock while waiting, with a limit of 10.
				Assert.True(s.WaitFor(() => { lock (s.Messages) return s.Messages.Count(m => m == "Start reply not received!") == 5; }, 10));
			}
		}
	}
}
