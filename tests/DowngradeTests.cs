/*
 * Drives the Downgrade form end to end against a simulated base station whose state lives in a new
 * temporary folder for each test. The tests then check both what the form shows and which firmware
 * images were written into that folder. Each test calls SimulatedBaseState.Fresh before opening a
 * FormSession, which points SIMBASE_DIR at the new folder. It then invokes a link handler by name,
 * polls the status text until the expected outcome, and reads the chip files back through Chip
 * after the session has closed. SensorWaitTests covers aborting the sensor wait dialog.
 * ImageCheckTests passes the shipped firmware resources, and copies altered in one place, to the
 * UpdateMethods validity checks, which report each fault by throwing a plain Exception with a
 * message.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalmeRa;
using Xunit;

namespace Tests
{
	public class DowngradeTests
	{
		/// <summary>
		/// The base release handed to the form as its current firmware. It differs from the
		/// downgrade target MA2909-BE1503-DS0801-US2004-DA0900, so the base link starts enabled.
		/// </summary>
		const string Current = "MA2903-BE1500-DS0801-US2001-DA0900";

		/// <summary>
		/// Returns the ASCII text of an image that the simulated base wrote under the state folder,
		/// or null when that file was never written. A chip that must not be flashed can therefore
		/// be checked with Assert.Null.
		/// </summary>
		static string Chip(string state, string name)
		{
			string f = Path.Combine(state, name);
			return File.Exists(f) ? Encoding.ASCII.GetString(File.ReadAllBytes(f)) : null;
		}

		[Fact]
		public void StartShowsTheCurrentVersionAndDisablesTheLinkForTheSameRelease()
		{
			// The returned folder is not needed here, but Fresh still points the simulated base at
			// empty state.
			SimulatedBaseState.Fresh();
			using (var s = new FormSession(() => new Downgrade(0, false, Current)))
			{
				// The label shows exactly the string passed to the constructor.
				Assert.Equal(Current, s.OnUi(() => s.Field<Label>("lbl_currentBaseFirmware").Text));
				Assert.True(s.OnUi(() => s.Field<LinkLabel>("link_downgradeBaseFirmware").Enabled));
			}
			// A base that already reports the downgrade target gets the link disabled.
			using (var s = new FormSession(() => new Downgrade(0, false, "MA2909-BE1503-DS0801-US2004-DA0900")))
				Assert.False(s.OnUi(() => s.Field<LinkLabel>("link_downgradeBaseFirmware").Enabled));
		}

		/// <summary>
		/// Runs once for each value of the constructor's second argument. With true, no DAC image
		/// may be written, so dac.bin must stay absent.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void DowngradeBaseSendsEachChipItsImage(bool digital)
		{
			string state = SimulatedBaseState.Fresh();
			using (var s = new FormSession(() => new Downgrade(0, digital, Current)))
			{
				// The control object is fetched once; only its StatusText is read through OnUi on
				// the UI thread.
				UpdateStatus status = s.Field<UpdateStatus>("downgradeStatus");
				s.Click("link_downgradeBaseFirmware_LinkClicked");
				// Allows up to 90 seconds for the whole flash sequence. On timeout, the last
				// status text becomes the assertion message.
				Assert.True(s.WaitFor(() => s.OnUi(() => status.StatusText) == "Update Complete", 90), s.OnUi(() => status.StatusText));
				// The first message box is the confirmation, which the session answers OK; it
				// names the target release.
				Assert.Contains("MA2909-BE1503-DS0801-US2004-DA0900", s.Messages[0]);
				// Once the flash succeeds, the label switches from Current to the target release.
				Assert.Equal("MA2909-BE1503-DS0801-US2004-DA0900", s.OnUi(() => s.Field<Label>("lbl_currentBaseFirmware").Text));
			}
			// Each chip file under dev0 carries the version from its part of the target string:
			// US2004, MA2909, BE1503 and, for the analog case only, DA0900.
			Assert.Contains("USB CONTROLLER v2004", Chip(state, "dev0/usb.bin"));
			Assert.Contains("MASTER v2909", Chip(state, "dev0/master.bin"));
			Assert.Contains("BEACON v1503", Chip(state, "dev0/beacon.bin"));
			if (digital)
				Assert.Null(Chip(state, "dev0/dac.bin"));
			else
				Assert.Contains("DAC v0900", Chip(state, "dev0/dac.bin"));
		}

		/// <summary>
		/// Runs the program through its entry point with Current as the only argument, after
		/// writing the simulated device list. The base is therefore chosen from that list, not from
		/// a constructor index. Form becomes the first form the program shows.
		/// </summary>
		static FormSession Start(string state, string devices)
		{
			// The simulated base reads one device name per line from bases.txt.
			File.WriteAllText(Path.Combine(state, "bases.txt"), devices);
			return new FormSession(() => typeof(Downgrade).Assembly.EntryPoint.Invoke(null, new object[] { new[] { Current } }));
		}

		/// <summary>
		/// The first list holds no device that the program takes as a base, so the flash fails. The
		/// second list has its base on line two, so the flash goes to dev1 and dev0 is never
		/// created.
		/// </summary>
		[Fact]
		public void StartTakesTheFirstBaseDeviceAndNoOther()
		{
			string state = SimulatedBaseState.Fresh();
			using (var s = Start(state, "usbdongle_x\nhub_y\n"))
			{
				UpdateStatus status = s.Field<UpdateStatus>("downgradeStatus");
				s.Click("link_downgradeBaseFirmware_LinkClicked");
				// With no usable base, the status ends on the USB write error instead of Update
				// Complete.
				Assert.True(s.WaitFor(() => s.OnUi(() => status.StatusText) == "Error: Error writing to USB.", 30), s.OnUi(() => status.StatusText));
				// Nothing was flashed: the version stays and the link is offered again.
				Assert.True(s.WaitFor(() => s.OnUi(() => s.Field<LinkLabel>("link_downgradeBaseFirmware").Enabled), 10));
				Assert.Equal(Current, s.OnUi(() => s.Field<Label>("lbl_currentBaseFirmware").Text));
			}
			// A failed flash creates no chip folder for either listed device.
			Assert.False(Directory.Exists(Path.Combine(state, "dev0")) || Directory.Exists(Path.Combine(state, "dev1")));
			// The same state folder is reused, so the later dev0 check shows that the non-base
			// first line was skipped, not cleared.
			using (var s = Start(state, "hub_y\nbase_sim1\n"))
			{
				UpdateStatus status = s.Field<UpdateStatus>("downgradeStatus");
				s.Click("link_downgradeBaseFirmware_LinkClicked");
				Assert.True(s.WaitFor(() => s.OnUi(() => status.StatusText) == "Update Complete", 90), s.OnUi(() => status.StatusText));
			}
			// The folder number follows the device's position in the list, not a count of bases
			// found.
			Assert.Contains("MASTER v2909", Chip(state, "dev1/master.bin"));
			Assert.False(Directory.Exists(Path.Combine(state, "dev0")));
		}

		[Fact]
		public void CancelledDowngradeLeavesTheBaseAsItWas()
		{
			string state = SimulatedBaseState.Fresh();
			using (var s = new FormSession(() => new Downgrade(0, false, Current)))
			{
				// Answering the confirmation box with Cancel must stop the downgrade before
				// anything is sent.
				s.Answer = DialogResult.Cancel;
				s.Click("link_downgradeBaseFirmware_LinkClicked");
				Assert.True(s.WaitFor(() => s.OnUi(() => s.Field<UpdateStatus>("downgradeStatus").StatusText) == "Downgrade Aborted", 10));
				Assert.Equal(Current, s.OnUi(() => s.Field<Label>("lbl_currentBaseFirmware").Text));
				Assert.True(s.OnUi(() => s.Field<LinkLabel>("link_downgradeBaseFirmware").Enabled));
			}
			// The master image was never written.
			Assert.Null(Chip(state, "dev0/master.bin"));
		}

		[Fact]
		public void DowngradeSensorPairsAndSendsTheClassicImage()
		{
			string state = SimulatedBaseState.Fresh();
			// Sets the simulated sensor that the form pairs with; the expected texts below are how
			// the form reports it.
			File.WriteAllText(Path.Combine(state, "sensor.txt"), "010203 3100 1");
			// The base already runs the chosen release, so its link stays off whatever the sensor shows.
			using (var s = new FormSession(() => new Downgrade(0, false, "MA2909-BE1503-DS0801-US2004-DA0900")))
			{
				UpdateStatus status = s.Field<UpdateStatus>("downgradeStatus");
				// The sensor link works even though the base link is disabled for this base.
				s.Click("lbl_downgradeSensorFirmware_LinkClicked");
				Assert.True(s.WaitFor(() => s.OnUi(() => status.StatusText) == "Sensor downgrade complete.", 30), s.OnUi(() => status.StatusText));
				Assert.Contains("SID-66051 Firmware 31-00 Type 1.", s.Messages[0]);
				// The offered image, v30-16, is the one later found in sensor.bin as SENSOR v3016.
				Assert.Contains("Downgrade to v30-16?", s.Messages[0]);
				// The sensor label is polled rather than read once, because it is updated
				// separately from the status.
				Assert.True(s.WaitFor(() => s.OnUi(() => s.Field<Label>("lbl_currentSensorFirmware").Text) == "SID-66051 Firmware 30-16 Type 1.", 10));
				Assert.False(s.OnUi(() => s.Field<LinkLabel>("link_downgradeBaseFirmware").Enabled));
			}
			Assert.Contains("SENSOR v3016", Chip(state, "sensor.bin"));
		}

		/// <summary>
		/// Neither sensor is offered an image. Each run ends with a message and the No downgrade
		/// available status, and sensor.bin is never written.
		/// </summary>
		[Theory]
		[InlineData("000042 2500 11")]
		[InlineData("010203 3010 1")]
		public void SensorWithoutAnOlderImageGetsNoDowngrade(string sensor)
		{
			string state = SimulatedBaseState.Fresh();
			File.WriteAllText(Path.Combine(state, "sensor.txt"), sensor);
			using (var s = new FormSession(() => new Downgrade(0, false, Current)))
			{
				s.Click("lbl_downgradeSensorFirmware_LinkClicked");
				// Messages is read under its lock because the session's UI timer adds to it from
				// the form's thread.
				Assert.True(s.WaitFor(() => { lock (s.Messages) return s.Messages.Count > 0; }, 30));
				Assert.Contains("No sensor firmware downgrade is available", s.Messages[0]);
				Assert.Equal("No downgrade available", s.OnUi(() => s.Field<UpdateStatus>("downgradeStatus").StatusText));
			}
			Assert.Null(Chip(state, "sensor.bin"));
		}
	}

	/// <summary>
	/// The state folder gets no sensor.txt, so the sensor link leaves the form waiting, with its
	/// wait dialog shown, until the dialog's button ends the wait.
	/// </summary>
	public class SensorWaitTests
	{
		[Fact]
		public void AbortEndsTheWaitForASensorThatDoesNotAnswer()
		{
			string state = SimulatedBaseState.Fresh();
			using (var s = new FormSession(() => new Downgrade(0, false, "MA2903-BE1500-DS0801-US2001-DA0900")))
			{
				s.Click("lbl_downgradeSensorFirmware_LinkClicked");
				WaitDlg wait = null;
				// The wait dialog is searched for on the UI thread among visible forms that need
				// no Invoke, and is kept in wait for the click.
				Assert.True(s.WaitFor(() => (wait = s.OnUi(() => Application.OpenForms.OfType<WaitDlg>().FirstOrDefault(f => f.Visible && !f.InvokeRequired))) != null, 10), "no wait dialog");
				// Controls[1] of the dialog is clicked on the UI thread.
				s.OnUi(() => { ((Button)wait.Controls[1]).PerformClick(); return 0; });
				Assert.True(s.WaitFor(() => { lock (s.Messages) return s.Messages.Count > 0; }, 10), "no message");
				Assert.Contains("No sensor firmware downgrade is available", s.Messages[0]);
			}
			// Aborting ends the same way as a sensor with no older image: the message, and no
			// sensor image written.
			Assert.False(File.Exists(Path.Combine(state, "sensor.bin")));
		}
	}

	/// <summary>
	/// Each check returns normally on a good image and throws a plain Exception whose message names
	/// the fault.
	/// </summary>
	public class ImageCheckTests
	{
		[Fact]
		public void ShippedImagesPassTheirChecks()
		{
			UpdateMethods.Check_Sensor_Code_File_Validity(GalmeRa.Properties.Resources.sensor_MSP430F227x_fwup_v3016);
			UpdateMethods.Check_Sensor_Code_File_Validity(GalmeRa.Properties.Resources.sensor_MSP430F227x_fwup_v2508_type11);
			UpdateMethods.Check_Beacon_Code_File_Validity(GalmeRa.Properties.Resources.base_main_MSP430_fwup_v1503);
			UpdateMethods.Check_TMS470_Code_File_Validity(GalmeRa.Properties.Resources.base_main_TMS470_fwup_v2909_TMS320_v0801);
			UpdateMethods.Check_TMS470_Code_File_Validity(GalmeRa.Properties.Resources.base_dac_TMS470_fwup_v0900);
		}

		/// <summary>
		/// Treats a hex image as ASCII text and returns a copy with every occurrence of from
		/// replaced by to.
		/// </summary>
		static byte[] Changed(byte[] image, string from, string to)
		{
			return Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(image).Replace(from, to));
		}

		[Fact]
		public void HexImagesRefuseAWrongHeaderABadRecordAndABadSum()
		{
			byte[] sensor = GalmeRa.Properties.Resources.sensor_MSP430F227x_fwup_v3016;
			byte[] beacon = GalmeRa.Properties.Resources.base_main_MSP430_fwup_v1503;
			// Changing a name in the image header fails as a formatting error.
			Assert.Equal("Unexpected hex file formatting.", Assert.Throws<Exception>(() => UpdateMethods.Check_Sensor_Code_File_Validity(Changed(sensor, "MSP430F2272", "MSP430F1111"))).Message);
			Assert.Equal("Unexpected hex file formatting.", Assert.Throws<Exception>(() => UpdateMethods.Check_Beacon_Code_File_Validity(Changed(beacon, "Beacon", "Bacon!"))).Message);
			// A changed data byte breaks its record's checksum.
			Assert.Equal("Bad checksum found in hex file.", Assert.Throws<Exception>(() => UpdateMethods.Check_Sensor_Code_File_Validity(Changed(sensor, ":0EC0000053", ":0EC0000054"))).Message);
			Assert.Equal("Bad checksum found in hex file.", Assert.Throws<Exception>(() => UpdateMethods.Check_Beacon_Code_File_Validity(Changed(beacon, ":0CE0000042", ":0CE0000043"))).Message);
			// A changed data byte with its record checksum mended still breaks the image's sum.
			Assert.Equal("Code had bad checksum.", Assert.Throws<Exception>(() => UpdateMethods.Check_Sensor_Code_File_Validity(Changed(sensor, ":0EC0000053454E534F522076333031362031A7", ":0EC0000054454E534F522076333031362031A6"))).Message);
		}

		[Fact]
		public void Tms470ImagesRefuseABadCrc()
		{
			byte[] image = (byte[])GalmeRa.Properties.Resources.base_main_TMS470_fwup_v2909_TMS320_v0801.Clone();
			// Flipping the low bit of the last byte breaks the checksum that this file gives for
			// its second image.
			image[image.Length - 1] ^= 0x01;
			Assert.Equal("Bad checksum given for image 2.", Assert.Throws<Exception>(() => UpdateMethods.Check_TMS470_Code_File_Validity(image)).Message);
			image = (byte[])GalmeRa.Properties.Resources.base_dac_TMS470_fwup_v0900.Clone();
			// A bit flipped at offset 84 lands in the first image of the DAC file.
			image[8 + 76] ^= 0x01;
			Assert.Equal("Bad checksum given for image 1.", Assert.Throws<Exception>(() => UpdateMethods.Check_TMS470_Code_File_Validity(image)).Message);
			// Six bytes are too few for the check to read any image.
			Assert.Equal("Not enough info in code file.", Assert.Throws<Exception>(() => UpdateMethods.Check_TMS470_Code_File_Validity(new byte[6])).Message);
		}
	}
}
