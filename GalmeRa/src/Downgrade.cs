/*
 * Shows a dialog that flashes older bundled firmware onto a base and a paired sensor through the
 * SLUSBXpressDLL driver. Picking a combo box entry loads one set of firmware images and version
 * strings. It then builds the base version string and enables the base link only when that string
 * differs from the base's current version. The base link flashes the USB controller, master,
 * beacon and, for non-digital bases, DAC images in that order on a background thread. The sensor
 * link pairs a sensor, compares its firmware with the chosen image and, after a prompt, flashes
 * it. Both threads lock tc and share the driver's static handle and status, opening and closing
 * the device around their work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace GalmeRa
{
    public class Downgrade : Form
    {
        /// <summary>
        /// Used both for base resets and pairing, and as the lock object that keeps the base and
        /// sensor threads from talking to the device at once.
        /// </summary>
        private TrignoComms tc = new TrignoComms();

        /// <summary>
        /// Index passed to every SI_Open call, so both threads open the same device.
        /// </summary>
        public int TrignoDeviceIdx;
        /// <summary>
        /// When true, the base downgrade skips the DAC controller image.
        /// </summary>
        public bool digBase = false;
        /// <summary>
        /// Checked on each base link click; cleared only after a base flash runs to the end, so a
        /// finished downgrade is not offered again.
        /// </summary>
        public bool baseDowngradeAvailable = true;
        /// <summary>
        /// Built by the combo box handler from the chosen image versions; shown in the confirm
        /// prompt and compared with the current base label.
        /// </summary>
        private string downVersionBase;

        private IContainer components;
        private Label label1;
        private Label lbl_currentBaseFirmware;
        private LinkLabel link_downgradeBaseFirmware;
        private Label label2;
        private Label lbl_currentSensorFirmware;
        private LinkLabel lbl_downgradeSensorFirmware;
        private UpdateStatus downgradeStatus;
        private LinkLabel lbl_confirmDowngrade;
        private ComboBox comboBox1;
        private Label label3;

        /// <summary>
        /// Image arrays and version strings are filled together by the combo box handler. The
        /// constructor selects an entry, so they are set before any link can be clicked.
        /// </summary>
        private byte[] masterCode = null;
        private byte[] usbCode = null;
        private byte[] beaconCode = null;
        private byte[] dacCode = null;
        private byte[] classicSensCode = null;
        private byte[] imuSensCode = null;
        private string masterVersion;
        private string usbVersion;
        private string beaconVersion;
        private string dacVersion;
        private string classicSensorVersion;
        private string imuSensorVersion;
        /// <summary>
        /// Written by PairSensor on the sensor thread and read afterwards inside Invoke and in the
        /// flash step.
        /// </summary>
        private UInt16 firmware;
        private UInt32 sid;
        private byte sensorType;

        /// <summary>
        /// Backing field for downgradeAvailable. The sensor check writes it directly so the base
        /// link is left alone.
        /// </summary>
        private bool mDowngradeAvailable = false;
        public bool isAvanti = false;
        public bool isIM = false;

        /// <summary>
        /// The label is set before the combo index so the index-change handler compares against the
        /// base's existing version. Setting index 2 raises that handler, which loads the newest
        /// image set and sets the base link state.
        /// </summary>
        public Downgrade(int devIdx, bool isDig, string existingBaseVer)
        {
            InitializeComponent();
            TrignoDeviceIdx = devIdx;
            digBase = isDig;
            lbl_currentBaseFirmware.Text = existingBaseVer;
            comboBox1.SelectedIndex = 2;
        }

        /// <summary>
        /// Runs the whole base downgrade on a worker thread after a confirm prompt. The link is
        /// turned off at once and turned back on only if the flash throws.
        /// </summary>
        private void link_downgradeBaseFirmware_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (baseDowngradeAvailable)
            {
                if (MessageBox.Show("You are about to downgrade to the following version:\r\n" + downVersionBase, "Warning", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Stops the first running process whose name contains the given text before
                    // the device is opened. A failed kill is ignored and the downgrade goes on.
                    foreach (Process process in Process.GetProcesses())
                    {
                        if (process.ProcessName.Contains("EvrelixDeviceManager") == true)
                        {
                            try
                            {
                                process.Kill();
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        }
                    }

                    // A local copy is captured so the label shows the version chosen at click
                    // time, even if the combo box changes while flashing.
                    string version = downVersionBase;
                    new Thread(new ThreadStart(() =>
                    {
                        // One conversation with the base at a time: the driver's handle and status are
                        // shared with the sensor check.
                        lock (tc)
                        {
                            try
                            {
                                // The USB controller is flashed first. The device is closed, the
                                // handle zeroed and the device reopened after a pause, so the
                                // later steps run on a fresh handle.
                                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Open(TrignoDeviceIdx, ref SLUSBXpressDLL.hUSBDevice);
                                try
                                {
                                    UpdateMethods.Firmware_Upgrade_USB_Controller(downgradeStatus, usbCode, true);
                                    SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);
                                    SLUSBXpressDLL.hUSBDevice = 0;
                                    Thread.Sleep(1000);
                                    SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Open(TrignoDeviceIdx, ref SLUSBXpressDLL.hUSBDevice);
                                    tc.ResetAndFlush();
                                }
                                catch (Exception)
                                {
                                    SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);
                                    SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Open(TrignoDeviceIdx, ref SLUSBXpressDLL.hUSBDevice);
                                    tc.ResetAndFlush();
                                }

                                // Each image is checked and flashed, then the base is reset. Any
                                // exception from these steps skips the rest and lands in the outer
                                // catch below.
                                UpdateMethods.Check_TMS470_Code_File_Validity(masterCode);
                                UpdateMethods.Firmware_Upgrade_TMS470(downgradeStatus, "Master", masterCode, true);
                                tc.ResetAndFlush();

                                UpdateMethods.Check_Beacon_Code_File_Validity(beaconCode);
                                UpdateMethods.Firmware_Upgrade_Beacon(downgradeStatus, beaconCode, true);
                                tc.ResetAndFlush();

                                if (digBase == false)
                                {
                                    UpdateMethods.Check_TMS470_Code_File_Validity(dacCode);
                                    UpdateMethods.Firmware_Upgrade_TMS470(downgradeStatus, "DAC Controller", dacCode, true);
                                    tc.ResetAndFlush();
                                }

                                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);

                                // Only a completed flash shows the new version, and the base is not
                                // offered the downgrade again.
                                baseDowngradeAvailable = false;
                                this.Invoke((MethodInvoker)(() => lbl_currentBaseFirmware.Text = version));
                                downgradeStatus.ShowSpinner = false;
                                downgradeStatus.StatusText = "Update Complete";
                            }
                            catch (Exception ex)
                            {
                                downgradeStatus.ShowWarning = true;
                                downgradeStatus.StatusText = "Error: " + ex.Message;
                                // Nothing was downgraded, so the link is offered again.
                                this.Invoke((MethodInvoker)(() =>
                                {
                                    link_downgradeBaseFirmware.Text = "Downgrade Base";
                                    link_downgradeBaseFirmware.Enabled = true;
                                }));
                            }
                        }
                    }
                    )).Start();
                }
                else
                {
                    // Returning here skips the lines that disable the link, so a cancelled prompt
                    // leaves the base link usable.
                    downgradeStatus.StatusText = "Downgrade Aborted"; 
                    return;
                }
                // This runs on the UI thread right after the flash thread starts, not when
                // flashing ends: the link stays off while the base is flashed.
                link_downgradeBaseFirmware.Text = "Not Available";
                link_downgradeBaseFirmware.Enabled = false;
            }
            else MessageBox.Show("Base downgrade unavailable due to one of the following reasons:\r\n" +
                "  1) Mismatched firmware\r\n" +
                "  2) Firmware already downgraded");
        }

        /// <summary>
        /// Setting this also enables or disables the base downgrade link. The sensor check writes
        /// only its field, so it leaves the base link as it is.
        /// </summary>
        public bool downgradeAvailable
        {
            // Disables the link even while baseDowngradeAvailable is true. Enabling it again does
            // not reset that flag, so a click after a finished downgrade still gets the
            // unavailable message.
            set
            {
                link_downgradeBaseFirmware.Enabled = value;
                mDowngradeAvailable = value;
            }

            get
            {
                return mDowngradeAvailable;
            }
        }
        private void lbl_downgradeSensorFirmware_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            PairSensorForFirmwareCheck();
        }
        /// <summary>
        /// Starts the pairing and optional sensor flash on a worker thread and returns true at
        /// once. The outcome shows up only in the sensor label and the status control.
        /// </summary>
        public bool PairSensorForFirmwareCheck()
        {
            new Thread(new ThreadStart(() =>
            {
                // One conversation with the base at a time, as in the base downgrade.
                lock (tc)
                {
                    try
                    {
                        // check sensor firmware            
                        SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Open(TrignoDeviceIdx, ref SLUSBXpressDLL.hUSBDevice);
                        tc.SetFrequencySet(2, 15, 52, 74);
                        // Fills firmware, sid and sensorType through out parameters. The Invoke
                        // that follows reads them on the UI thread.
                        tc.PairSensor(downgradeStatus, 0, out firmware, out sid, out sensorType);
                        this.Invoke((MethodInvoker)(() =>
                        {
                            // Types 14 and above are never offered a downgrade. Type 11 is checked
                            // against the IMU image and every other type against the classic
                            // image.
                            if (sensorType >= 14)
                            {
                                mDowngradeAvailable = false;
                            }
                            else if (sensorType == 11)
                            {
                                // The high byte of firmware is the major version and the low byte the
                                // minor. A sensor at or below the chosen IMU image ("25-64" is
                                // 0x2564) is not offered a downgrade.
                                if (firmware <= Convert.ToUInt16(imuSensorVersion.Replace("-", ""), 16)) mDowngradeAvailable = false;
                                else
                                {
                                    mDowngradeAvailable = true;
                                    isIM = true;
                                }
                            }
                            else
                            {
                                // Types other than 11 are compared with the chosen classic image.
                                if (firmware <= Convert.ToUInt16(classicSensorVersion.Replace("-", ""), 16)) mDowngradeAvailable = false;
                                else
                                {
                                    mDowngradeAvailable = true;
                                    isIM = false;
                                }
                            }
                            if (sensorType >= 14)
                            {
                                lbl_currentSensorFirmware.Text = string.Format("SID-{0:0000} Firmware {1:x2}-{2:x2} Type {3}.", 
                                    sid, 
                                    Int16.Parse((firmware >> 8).ToString(), System.Globalization.NumberStyles.HexNumber), 
                                    Int16.Parse((firmware & 0xff).ToString(), System.Globalization.NumberStyles.HexNumber), 
                                    sensorType);
                            }
                            else
                            {
                                // The high and low bytes are printed as two hex digits each, so
                                // firmware 0x3020 with sid 42 and type 3 gives "SID-0042 Firmware
                                // 30-20 Type 3.".
                                lbl_currentSensorFirmware.Text = string.Format("SID-{0:0000} Firmware {1:x2}-{2:x2} Type {3}.", sid, firmware >> 8, firmware & 0xff, sensorType);
                            }
                            // The getter returns mDowngradeAvailable, which was set just above in
                            // this same delegate.
                            if (downgradeAvailable == true)
                            {
                                downgradeStatus.StatusText = "";
                            }
                            else
                            {
                                downgradeStatus.StatusText = "No downgrade available";
                            }
                        }));
                        // The device is closed after pairing and reopened below only if a flash
                        // may follow.
                        SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);
                    }
                    catch (Exception ex)
                    {
                        this.Invoke((MethodInvoker)(() =>
                       {
                           downgradeStatus.ShowWarning = true;
                           downgradeStatus.StatusText = "Error: " + ex.Message;
                       }));
                        // Without a pairing result there is no sensor to offer a downgrade to.
                        return;
                    }
                    // Invoke returns only after the UI delegate has run, so this test sees the pairing
                    // result.
                    if (downgradeAvailable == true)                    
                    {
                        // If the prompt is cancelled, nothing is flashed, fw stays empty and the
                        // label written at the end shows no firmware version.
                        string fw = "";
                        SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Open(TrignoDeviceIdx, ref SLUSBXpressDLL.hUSBDevice);
                        try
                        {
                            // The sensor type read during pairing picks which image and version
                            // are offered, matching the comparison made in the UI delegate.
                            if (sensorType == 11)
                            { 
                                if (MessageBox.Show("Current Sensor Info: " + lbl_currentSensorFirmware.Text + "\r\n" + "Downgrade to v" + imuSensorVersion + "?", "Confirm", MessageBoxButtons.OKCancel) == DialogResult.OK)
                                {
                                    UpdateMethods.Check_Sensor_Code_File_Validity(imuSensCode);
                                    UpdateMethods.Firmware_Upgrade_Sensor(downgradeStatus, imuSensCode, true);
                                    fw = imuSensorVersion;
                                }
                            }
                            else
                            {
                                if (MessageBox.Show("Current Sensor Info: " + lbl_currentSensorFirmware.Text + "\r\n" + "Downgrade to v" + classicSensorVersion + "?", "Confirm", MessageBoxButtons.OKCancel) == DialogResult.OK)
                                {
                                    UpdateMethods.Check_Sensor_Code_File_Validity(classicSensCode);
                                    UpdateMethods.Firmware_Upgrade_Sensor(downgradeStatus, classicSensCode, true);
                                    fw = classicSensorVersion;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed check or flash is shown, and the device is closed.
                            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);
                            this.Invoke((MethodInvoker)(() =>
                            {
                                downgradeStatus.ShowWarning = true;
                                downgradeStatus.StatusText = "Error: " + ex.Message;
                            }));
                            return;
                        }
                        // The device is closed on the success path too. The label is rebuilt with
                        // the chosen version string in place of the paired firmware bytes.
                        SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);
                        this.Invoke((MethodInvoker)(() =>
                        {
                            lbl_currentSensorFirmware.Text = string.Format("SID-{0:0000} Firmware {1} Type {2}.", sid, fw, sensorType);
                        }));
                    }

                    else
                    {
                        MessageBox.Show("Current Sensor Info: " + lbl_currentSensorFirmware.Text + "\r\n" + "No sensor firmware downgrade is available.");
                    }


                }
            }
            )).Start();  
   
        return true;
        }

        /// <summary>
        /// Hides and disables this link and shows and enables the sensor downgrade link in its
        /// place. Both sit at nearly the same spot on the form.
        /// </summary>
        private void lbl_confirmDowngrade_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lbl_confirmDowngrade.Visible = false;
            lbl_confirmDowngrade.Enabled = false;
            lbl_downgradeSensorFirmware.Visible = true;
            lbl_downgradeSensorFirmware.Enabled = true;
            
        }

        /// <summary>
        /// Cases 0 to 2 match the three combo box entries in order. Each loads a full set of base
        /// and sensor images with their version strings. The DAC image is the same in all three.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboBox1.SelectedIndex)
            {
                case 0:
                    masterCode = Properties.Resources.base_main_TMS470_fwup_v2903_TMS320_v0801;
                    masterVersion = "2903";
                    beaconCode = Properties.Resources.base_main_MSP430_fwup_v1500;
                    beaconVersion = "1500";
                    usbCode = Properties.Resources.base_main_C8051_v2001;
                    usbVersion = "2001";
                    dacCode = Properties.Resources.base_dac_TMS470_fwup_v0900;
                    dacVersion = "0900";
                    classicSensCode = Properties.Resources.sensor_MSP430F227x_fwup_v3008;
                    classicSensorVersion = "30-08";
                    imuSensCode = Properties.Resources.sensor_MSP430F227x_fwup_v2508_type11;
                    imuSensorVersion = "25-08";
                    break;
                case 1:
                    masterCode = Properties.Resources.base_main_TMS470_fwup_v2906_TMS320_v0801;
                    masterVersion = "2906";
                    beaconCode = Properties.Resources.base_main_MSP430_fwup_v1502;
                    beaconVersion = "1502";
                    usbCode = Properties.Resources.base_main_C8051_v2003;
                    usbVersion = "2003";
                    dacCode = Properties.Resources.base_dac_TMS470_fwup_v0900;
                    dacVersion = "0900";
                    classicSensCode = Properties.Resources.sensor_MSP430F227x_fwup_v3016;
                    classicSensorVersion = "30-16";
                    imuSensCode = Properties.Resources.sensor_MSP430F227x_fwup_v2564;
                    imuSensorVersion = "25-64";
                    break;
                case 2:
                    masterCode = Properties.Resources.base_main_TMS470_fwup_v2909_TMS320_v0801;
                    masterVersion = "2909";
                    beaconCode = Properties.Resources.base_main_MSP430_fwup_v1503;
                    beaconVersion = "1503";
                    usbCode = Properties.Resources.base_main_C8051_v2004;
                    usbVersion = "2004";
                    dacCode = Properties.Resources.base_dac_TMS470_fwup_v0900;
                    dacVersion = "0900";
                    classicSensCode = Properties.Resources.sensor_MSP430F227x_fwup_v3016;
                    classicSensorVersion = "30-16";
                    imuSensCode = Properties.Resources.sensor_MSP430F227x_fwup_v2564;
                    imuSensorVersion = "25-64";
                    break;
            }
            // The DS part is fixed at 0801. Index 2 gives "MA2909-BE1503-DS0801-US2004-DA0900". An
            // exact match with the current base label means the base already runs this set, so the
            // link is disabled.
            downVersionBase = "MA" + masterVersion + "-BE" + beaconVersion + 
                "-DS0801-US" + usbVersion + "-DA" + dacVersion;
            if (lbl_currentBaseFirmware.Text == downVersionBase)
            {
                this.downgradeAvailable = false;
            }
            else
            {
                this.downgradeAvailable = true;
            }
        }

        /// <summary>
        /// Disposes the component container only when called with disposing true, then lets the
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the labels, links, status control and combo box, and wires the three
        /// link handlers and the combo box handler. The confirm link starts hidden and disabled,
        /// and the sensor label starts as "Pair to view".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Downgrade));
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_currentBaseFirmware = new System.Windows.Forms.Label();
            this.link_downgradeBaseFirmware = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_currentSensorFirmware = new System.Windows.Forms.Label();
            this.lbl_downgradeSensorFirmware = new System.Windows.Forms.LinkLabel();
            this.lbl_confirmDowngrade = new System.Windows.Forms.LinkLabel();
            this.downgradeStatus = new UpdateStatus();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(14, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Current Base Firmware:";
            // 
            // lbl_currentBaseFirmware
            // 
            this.lbl_currentBaseFirmware.AutoSize = true;
            this.lbl_currentBaseFirmware.Location = new System.Drawing.Point(23, 89);
            this.lbl_currentBaseFirmware.Name = "lbl_currentBaseFirmware";
            this.lbl_currentBaseFirmware.Size = new System.Drawing.Size(35, 13);
            this.lbl_currentBaseFirmware.TabIndex = 1;
            this.lbl_currentBaseFirmware.Text = "label2";
            // 
            // link_downgradeBaseFirmware
            // 
            this.link_downgradeBaseFirmware.AutoSize = true;
            this.link_downgradeBaseFirmware.Location = new System.Drawing.Point(269, 88);
            this.link_downgradeBaseFirmware.Name = "link_downgradeBaseFirmware";
            this.link_downgradeBaseFirmware.Size = new System.Drawing.Size(89, 13);
            this.link_downgradeBaseFirmware.TabIndex = 2;
            this.link_downgradeBaseFirmware.TabStop = true;
            this.link_downgradeBaseFirmware.Text = "Downgrade Base";
            this.link_downgradeBaseFirmware.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_downgradeBaseFirmware_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(14, 138);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(134, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Sensor Firmware:";
            // 
            // lbl_currentSensorFirmware
            // 
            this.lbl_currentSensorFirmware.AutoSize = true;
            this.lbl_currentSensorFirmware.Location = new System.Drawing.Point(23, 155);
            this.lbl_currentSensorFirmware.Name = "lbl_currentSensorFirmware";
            this.lbl_currentSensorFirmware.Size = new System.Drawing.Size(62, 13);
            this.lbl_currentSensorFirmware.TabIndex = 4;
            this.lbl_currentSensorFirmware.Text = "Pair to view";
            // 
            // lbl_downgradeSensorFirmware
            // 
            this.lbl_downgradeSensorFirmware.AutoSize = true;
            this.lbl_downgradeSensorFirmware.Location = new System.Drawing.Point(269, 155);
            this.lbl_downgradeSensorFirmware.Name = "lbl_downgradeSensorFirmware";
            this.lbl_downgradeSensorFirmware.Size = new System.Drawing.Size(98, 13);
            this.lbl_downgradeSensorFirmware.TabIndex = 5;
            this.lbl_downgradeSensorFirmware.TabStop = true;
            this.lbl_downgradeSensorFirmware.Text = "Downgrade Sensor";
            this.lbl_downgradeSensorFirmware.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_downgradeSensorFirmware_LinkClicked);
            // 
            // lbl_confirmDowngrade
            // 
            this.lbl_confirmDowngrade.AutoSize = true;
            this.lbl_confirmDowngrade.Enabled = false;
            this.lbl_confirmDowngrade.Location = new System.Drawing.Point(267, 155);
            this.lbl_confirmDowngrade.Name = "lbl_confirmDowngrade";
            this.lbl_confirmDowngrade.Size = new System.Drawing.Size(100, 13);
            this.lbl_confirmDowngrade.TabIndex = 8;
            this.lbl_confirmDowngrade.TabStop = true;
            this.lbl_confirmDowngrade.Text = "Confirm Downgrade";
            this.lbl_confirmDowngrade.Visible = false;
            this.lbl_confirmDowngrade.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbl_confirmDowngrade_LinkClicked);
            // 
            // downgradeStatus
            // 
            this.downgradeStatus.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.downgradeStatus.Location = new System.Drawing.Point(-5, 186);
            this.downgradeStatus.Name = "downgradeStatus";
            this.downgradeStatus.Size = new System.Drawing.Size(385, 47);
            this.downgradeStatus.TabIndex = 7;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "EMGworks 4.3.2 | MA2903-BE1500-DS0801-US2001-DA0900",
            "EMGworks 4.5.4 | MA2906-BE1502-DS0801-US2003-DA0900",
            "EMGworks 4.7.9 | MA2909-BE1503-DS0801-US2004-DA0900"});
            this.comboBox1.Location = new System.Drawing.Point(13, 27);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(354, 21);
            this.comboBox1.TabIndex = 9;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(128, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Select downgrade option:";
            // 
            // Downgrade
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 245);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.lbl_confirmDowngrade);
            this.Controls.Add(this.downgradeStatus);
            this.Controls.Add(this.lbl_downgradeSensorFirmware);
            this.Controls.Add(this.lbl_currentSensorFirmware);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.link_downgradeBaseFirmware);
            this.Controls.Add(this.lbl_currentBaseFirmware);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Downgrade";
            this.Text = "Downgrade";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
