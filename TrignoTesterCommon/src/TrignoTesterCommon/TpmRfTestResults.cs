/*
 * Holds one unit's RF test measurements, checks them against fixed pass windows and stores them
 * through a WCF Data Services context. Callers fill the public fields, the RxTest list and
 * FixtureCalibrationValues, then call Validate to get failure messages and Save to persist. Save
 * first inserts the master row and saves it so the server assigns its ID. It then adds the RX
 * detail rows and saves, then adds the accelerometer rows and saves again, with every detail row
 * keyed by that ID. Both Validate and Save read fixture calibration entries by key, so the
 * dictionary must hold every key they look up.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel;
using System.Data.Services.Client;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using TrignoTesterCommon.testdbservice;

namespace TrignoTesterCommon
{
    // Results of the TPM RF test

    public class TpmRfTestResults
    {

        // Public data

        public string DutSerial;
        public string FixtureFirmware;
        public string DutFirmware;
        public double OnCurrent;
        public bool ButtonSoft1Test = false;
        public bool ButtonSoft2Test = false;
        public bool ButtonSoft3Test = false;
        public bool ButtonLeftTest = false;
        public bool ButtonRightTest = false;
        public bool ButtonUpTest = false;
        public bool ButtonDownTest = false;
        public bool ButtonEnterTest = false;
        public double AccGainX1_5g;
        public double AccGainY1_5g;
        public double AccGainZ1_5g;
        public double AccGainX4g;
        public double AccGainY4g;
        public double AccGainZ4g;
        public double AccGainX6g;
        public double AccGainY6g;
        public double AccGainZ6g;
        public double AccGainX9g;
        public double AccGainY9g;
        public double AccGainZ9g;
        public double AccOffsetX1_5g;
        public double AccOffsetY1_5g;
        public double AccOffsetZ1_5g;
        public double AccOffsetX4g;
        public double AccOffsetY4g;
        public double AccOffsetZ4g;
        public double AccOffsetX6g;
        public double AccOffsetY6g;
        public double AccOffsetZ6g;
        public double AccOffsetX9g;
        public double AccOffsetY9g;
        public double AccOffsetZ9g;
        public double RadiosOnCurrent;
        public double Supply33V;
        public double Supply27V;
        public double LnaLowCurrent;
        public double LnaHighCurrent;
        public double LnaBypassCurrent;
        public double Pa1Current;
        public double Vcont;
        /// <summary>
        /// Each entry becomes one RX sensitivity check in Validate and one detail row in Save; an
        /// empty list adds neither.
        /// </summary>
        public List<RadioResults> RxTest = new List<RadioResults>();
        public string CheckRadio1;
        public string CheckRadio2;
        public string CheckRadio3;
        public string CheckRadio4;
        public string CheckRadio;
        public string CheckRadioOmap;
        public double Tx2402CurrentRms;
        public double Tx2402Power;
        public double Tx2440CurrentRms;
        public double Tx2440Power;
        public double Tx2474CurrentRms;
        public double Tx2474Power;
        public double Tx2402OmapPower;
        /// <summary>
        /// Must contain "TX_2402", "TX_2440" and "TX_2474", plus an "RX{Radio}_{Freq}" entry for
        /// each RxTest item; Validate and Save index it directly, so a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<string, double> FixtureCalibrationValues;

        // Wcf data

        private testdbEntities context;

        // Helper class for RX tests

        public class RadioResults
        {
            /// <summary>
            /// Radio and Freq together form the calibration key, so their text form must match the
            /// dictionary keys exactly.
            /// </summary>
            public int Radio;
            public int Freq;
            public double Power;
            public double ProportionRecv;
        }
        

        // Validate all tests return list or error strings

        public List<string> Validate()
        {
            // Every check runs and adds its own message, so one call reports all failures at once
            // instead of stopping at the first.
            List<string> errorList = new List<string>();

            // Both bounds are inclusive passes: 0.0 and 0.001 pass, and only values outside that
            // window fail.
            if (OnCurrent < 0.0 || OnCurrent > 0.001) errorList.Add("On current failure");
            if (ButtonSoft1Test == false) errorList.Add("Button Soft 1 failure");
            if (ButtonSoft2Test == false) errorList.Add("Button Soft 2 failure");
            if (ButtonSoft3Test == false) errorList.Add("Button Soft 3 failure");
            if (ButtonLeftTest == false) errorList.Add("Button Left failure");
            if (ButtonRightTest == false) errorList.Add("Button Right failure");
            if (ButtonUpTest == false) errorList.Add("Button Up failure");
            if (ButtonDownTest == false) errorList.Add("Button Down failure");
            if (ButtonEnterTest == false) errorList.Add("Button Enter failure");
            // All twelve gain values share the same 0.85 to 1.15 window; the offset fields are
            // never checked here and are only saved.
            if (AccGainX1_5g < 0.85 || AccGainX1_5g > 1.15) errorList.Add("ACC Gain X (1.5g) failure");
            if (AccGainY1_5g < 0.85 || AccGainY1_5g > 1.15) errorList.Add("ACC Gain Y (1.5g) failure");
            if (AccGainZ1_5g < 0.85 || AccGainZ1_5g > 1.15) errorList.Add("ACC Gain Z (1.5g) failure");
            if (AccGainX4g < 0.85 || AccGainX4g > 1.15) errorList.Add("ACC Gain X (4g) failure");
            if (AccGainY4g < 0.85 || AccGainY4g > 1.15) errorList.Add("ACC Gain Y (4g) failure");
            if (AccGainZ4g < 0.85 || AccGainZ4g > 1.15) errorList.Add("ACC Gain Z (4g) failure");
            if (AccGainX6g < 0.85 || AccGainX6g > 1.15) errorList.Add("ACC Gain X (6g) failure");
            if (AccGainY6g < 0.85 || AccGainY6g > 1.15) errorList.Add("ACC Gain Y (6g) failure");
            if (AccGainZ6g < 0.85 || AccGainZ6g > 1.15) errorList.Add("ACC Gain Z (6g) failure");
            if (AccGainX9g < 0.85 || AccGainX9g > 1.15) errorList.Add("ACC Gain X (9g) failure");
            if (AccGainY9g < 0.85 || AccGainY9g > 1.15) errorList.Add("ACC Gain Y (9g) failure");
            if (AccGainZ9g < 0.85 || AccGainZ9g > 1.15) errorList.Add("ACC Gain Z (9g) failure");
            if (RadiosOnCurrent < 0.0 || RadiosOnCurrent > 0.050) errorList.Add("Radios on current failure");
            if (Supply33V < 3.25 || Supply33V > 3.35) errorList.Add("3.3V supply failure");
            if (Supply27V < 2.65 || Supply27V > 2.75) errorList.Add("2.7V supply failure");
            if (LnaLowCurrent < 0.018 || LnaLowCurrent > 0.028) errorList.Add("LNA Low draw failure");
            if (LnaHighCurrent < 0.029 || LnaHighCurrent > 0.059) errorList.Add("LNA High draw failure");
            if (LnaBypassCurrent < 0.0 || LnaBypassCurrent > 0.005) errorList.Add("LNA Bypass draw failure");
            if (Pa1Current < 0.065 || Pa1Current > 0.145) errorList.Add("PA1 draw failure");
            if (Vcont < 1.76 || Vcont > 1.78) errorList.Add("Vcont failure");
            // The string is trimmed, then compared case-sensitively to "Passed", so "passed"
            // fails; a null string throws NullReferenceException instead of adding a message.
            if (CheckRadio1.Trim().Equals("Passed") == false) errorList.Add("Radio 1 failure");
            if (CheckRadio2.Trim().Equals("Passed") == false) errorList.Add("Radio 2 failure");
            if (CheckRadio3.Trim().Equals("Passed") == false) errorList.Add("Radio 3 failure");
            if (CheckRadio4.Trim().Equals("Passed") == false) errorList.Add("Radio 4 failure");
            if (CheckRadio.Trim().Equals("Passed") == false) errorList.Add("Radio (MSP) failure");
            if (CheckRadioOmap.Trim().Equals("Passed") == false) errorList.Add("Radio (OMAP) failure");
            if (Tx2402CurrentRms < 0.075 || Tx2402CurrentRms > 0.175) errorList.Add("TX 2402 draw failure");
            if (Tx2440CurrentRms < 0.075 || Tx2440CurrentRms > 0.175) errorList.Add("TX 2440 draw failure");
            if (Tx2474CurrentRms < 0.075 || Tx2474CurrentRms > 0.175) errorList.Add("TX 2474 draw failure");
            // Measured power minus the fixture calibration must fall in 10.0 to 18.0 dBm. For
            // example, a reading of 20.0 with a calibration of 5.0 gives 15.0 and passes, while a
            // reading of 24.0 gives 19.0 and fails, with 19.0 shown in the message.
            if (Tx2402Power - FixtureCalibrationValues["TX_2402"] < 10.0 || Tx2402Power - FixtureCalibrationValues["TX_2402"] > 18.0) errorList.Add("TX 2402 transmit power failure, power = " + (Tx2402Power - FixtureCalibrationValues["TX_2402"]) + " dBm");
            if (Tx2440Power - FixtureCalibrationValues["TX_2440"] < 10.0 || Tx2440Power - FixtureCalibrationValues["TX_2440"] > 18.0) errorList.Add("TX 2440 transmit power failure, power = " + (Tx2440Power - FixtureCalibrationValues["TX_2440"]) + " dBm");
            if (Tx2474Power - FixtureCalibrationValues["TX_2474"] < 10.0 || Tx2474Power - FixtureCalibrationValues["TX_2474"] > 18.0) errorList.Add("TX 2474 transmit power failure, power = " + (Tx2474Power - FixtureCalibrationValues["TX_2474"]) + " dBm");
            // The OMAP reading is compared with the raw Tx2402Power, not the calibrated one, and
            // must lie within 0.5 of it in either direction.
            if (Tx2402OmapPower < (Tx2402Power - 0.5) || Tx2402OmapPower > (Tx2402Power + 0.5)) errorList.Add("TX 2402 OMAP power failure");

            // RX power plus fixture cal

            foreach (RadioResults rr in RxTest)
            {
                // The key is built from the radio and frequency, so Radio 2 at Freq 2440 looks up
                // "RX2_2440".
                double cal = FixtureCalibrationValues["RX" + rr.Radio + "_" + rr.Freq];

                // Both bounds fail on equality. For example, Power -90.0 with cal 3.0 gives -87.0
                // and passes, while a corrected value of exactly -96.0 or -77.0 fails.
                if (rr.Power + cal <= -96.0 || rr.Power + cal >= -77.0)
                {
                    errorList.Add("RX radio " + rr.Radio + " " + rr.Freq + " sensitivity failure");
                }
            }

            // An empty list means every check passed.
            return errorList;
        }

        public int Save()
        {
            // A new context is made on each call and kept in the field, so AccInsert adds to the
            // same context that the last SaveChanges flushes.
            context = new testdbEntities(new Uri(TesterSettings.TestDbServiceAddress));
            // The handler runs for every HTTP request the context sends, including each
            // SaveChanges.
            context.SendingRequest += new EventHandler<SendingRequestEventArgs>(context_SendingRequest);

            TPMRfTestResult r = new TPMRfTestResult();

            // Uses the local clock of the machine running the test.
            r.TestDate = DateTime.Now;
            r.DutSerial = DutSerial;
            r.FixtureFirmware = FixtureFirmware;
            r.DutFirmware = DutFirmware;
            r.OnCurrent = OnCurrent;
            r.ButtonSoft1Test = ButtonSoft1Test;
            r.ButtonSoft2Test = ButtonSoft2Test;
            r.ButtonSoft3Test = ButtonSoft3Test;
            r.ButtonLeftTest = ButtonLeftTest;
            r.ButtonRightTest = ButtonRightTest;
            r.ButtonUpTest = ButtonUpTest;
            r.ButtonDownTest = ButtonDownTest;
            r.ButtonEnterTest = ButtonEnterTest;
            r.RadiosOnCurrent = RadiosOnCurrent;
            r.Supply33V = Supply33V;
            r.Supply27V = Supply27V;
            r.LnaLowCurrent = LnaLowCurrent;
            r.LnaHighCurrent = LnaHighCurrent;
            r.LnaBypassCurrent = LnaBypassCurrent;
            r.Pa1Current = Pa1Current;
            r.Vcont = Vcont;
            r.CheckRadio1 = CheckRadio1;
            r.CheckRadio2 = CheckRadio2;
            r.CheckRadio3 = CheckRadio3;
            r.CheckRadio4 = CheckRadio4;
            r.CheckRadio =CheckRadio;
            r.CheckRadioOmap = CheckRadioOmap;
            r.Tx2402CurrentRms = Tx2402CurrentRms;
            r.Tx2402Power = Tx2402Power;
            r.Tx2402OmapPower = Tx2402OmapPower;
            r.Tx2402FixtureCal = FixtureCalibrationValues["TX_2402"];
            r.Tx2440CurrentRms = Tx2440CurrentRms;
            r.Tx2440Power = Tx2440Power;
            r.Tx2440FixtureCal = FixtureCalibrationValues["TX_2440"];
            r.Tx2474CurrentRms = Tx2474CurrentRms;
            r.Tx2474Power = Tx2474Power;
            r.Tx2474FixtureCal = FixtureCalibrationValues["TX_2474"];
            // Records which station ran the test by its fully qualified domain name.
            r.Comments = "Tested at station " + MathUtil.GetFQDN();

            // Insert master record first and Id is returned.

            context.AddToTPMRfTestResults(r);
            // This save sends only the master row, so the server can assign r.ID before any detail
            // row needs it as a foreign key.
            context.SaveChanges();

            // Read after SaveChanges; before that call the ID has not been assigned yet.
            long id = r.ID;

            // Radio tests

            for (int n = 0; n < RxTest.Count; n++)
            {
                // Uses the same key lookup as Validate, so the saved FixtureCal matches the value
                // used in the pass check.
                double cal = FixtureCalibrationValues["RX" + RxTest[n].Radio + "_" + RxTest[n].Freq];

                // Add detail row

                TPMRfRxTest rt = new TPMRfRxTest();
                rt.TPMRfTestID = id;
                rt.Radio = RxTest[n].Radio;
                rt.Freq = RxTest[n].Freq;
                rt.Power = RxTest[n].Power;
                rt.ProportionRecv = RxTest[n].ProportionRecv;
                rt.FixtureCal = cal;

                // Only queues the row on the context; nothing is sent until the next SaveChanges.
                context.AddToTPMRfRxTests(rt);
            }

            // Save all detail rows

            context.SaveChanges();

            // ACC calibrations

            AccInsert(id, "X", 1.5, true, AccOffsetX1_5g);
            // Writes twelve offset rows and then twelve gain rows, one for each axis and range,
            // told apart by the IsOffset flag. All of them are queued and sent together by the
            // final SaveChanges.
            AccInsert(id, "X", 4.0, true, AccOffsetX4g);
            AccInsert(id, "X", 6.0, true, AccOffsetX6g);
            AccInsert(id, "X", 9.0, true, AccOffsetX9g);

            AccInsert(id, "Y", 1.5, true, AccOffsetY1_5g);
            AccInsert(id, "Y", 4.0, true, AccOffsetY4g);
            AccInsert(id, "Y", 6.0, true, AccOffsetY6g);
            AccInsert(id, "Y", 9.0, true, AccOffsetY9g);

            AccInsert(id, "Z", 1.5, true, AccOffsetZ1_5g);
            AccInsert(id, "Z", 4.0, true, AccOffsetZ4g);
            AccInsert(id, "Z", 6.0, true, AccOffsetZ6g);
            AccInsert(id, "Z", 9.0, true, AccOffsetZ9g);

            // Same axes and ranges as the offsets above, but with IsOffset false, so the rows hold
            // gains.
            AccInsert(id, "X", 1.5, false, AccGainX1_5g);
            AccInsert(id, "X", 4.0, false, AccGainX4g);
            AccInsert(id, "X", 6.0, false, AccGainX6g);
            AccInsert(id, "X", 9.0, false, AccGainX9g);

            AccInsert(id, "Y", 1.5, false, AccGainY1_5g);
            AccInsert(id, "Y", 4.0, false, AccGainY4g);
            AccInsert(id, "Y", 6.0, false, AccGainY6g);
            AccInsert(id, "Y", 9.0, false, AccGainY9g);

            AccInsert(id, "Z", 1.5, false, AccGainZ1_5g);
            AccInsert(id, "Z", 4.0, false, AccGainZ4g);
            AccInsert(id, "Z", 6.0, false, AccGainZ6g);
            AccInsert(id, "Z", 9.0, false, AccGainZ9g);

            // Save all detail rows

            context.SaveChanges();

            // Launch the web page for this object

            TesterSettings.OpenResultsPage("/trignotester/TpmRfTestResults.aspx?id=" + id);

            // Return the new id generated - not used

            return (int)id;



        }

        // Request compressed responses from the service

        void context_SendingRequest(object sender, SendingRequestEventArgs e)
        {
            // The header asks the service for compressed bodies, and AutomaticDecompression makes
            // HttpWebRequest expand gzip or deflate responses before the context parses them.
            e.RequestHeaders.Add("Accept-Encoding", "gzip, deflate");
            ((HttpWebRequest)e.Request).AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
        }

        // Insertion of accelerometer data

        void AccInsert(long id, string Axis, double Range, bool IsOffset, double Value)
        {
            // Builds one accelerometer row linked to master row id and queues it on the shared
            // context; it depends on Save having created that context first.
            TPMRfAccTest acc = new TPMRfAccTest();
            acc.TPMRfTestID = id;
            acc.Axis = Axis;
            acc.Range = Range;
            acc.IsOffset = IsOffset;
            acc.Value = Value;

            context.AddToTPMRfAccTests(acc);
        }

    }
}
