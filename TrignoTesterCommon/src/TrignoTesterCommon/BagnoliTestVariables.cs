/*
 * Holds one test run's results for a device with a given number of channels and writes them to a
 * results database through typed table adapters. The caller fills the public fields and each
 * channel's nested result objects, then calls SaveRecord. SaveRecord reads the parameter file at
 * usedParams.SavePath, stores it with its MD5 hash, creates the test record with that file's ID,
 * and inserts per-channel values and frequency sweeps keyed by the new record ID. insertIniFile
 * and CreateTestRecord do those first two steps as separate calls, sharing state only through
 * iniFileID. emgGainResults also derives low-pass and high-pass corner frequencies from a gain
 * sweep.
 */
using System;

using System.Data;
using System.Linq;
using Nini.Config;
using System.Data.SqlClient;

namespace TrignoTesterCommon
{
    public class BagnoliTestResults
    {
        /// <summary>
        /// Set only by insertIniFile and read by CreateTestRecord, so it stays 0 in the new record
        /// unless insertIniFile ran first. SaveRecord neither reads nor sets it.
        /// </summary>
        public int iniFileID;
        public int testRecordID;
        /// <summary>
        /// Its SavePath must name a readable file, because insertIniFile and SaveRecord read the
        /// whole file as text and the StreamReader throws if it cannot open it.
        /// </summary>
        public IniConfigSource usedParams;
        public string fixtureID;
        public DateTime TestDate;
        public string testUser;
        public int dutModel;
        public string dutSerial;

        public bool dutPowerSource;

        /// <summary>
        /// These readings belong to the whole board, not one channel, yet SaveRecord inserts a copy
        /// of each in the rows of every saved channel.
        /// </summary>
        public double qPowerPosI;
        public double qPowerNegI;
        public double dutMainPowerPos;
        public double dutMainPowerNeg;
        public double dutIsoPowerPlusFive;
        public double dutIsoPowerMinusFive;
        public double inputModulePowerMonitorPos;
        public double inputModulePowerMonitorNeg;
        public double sensorPowerMonitorPos;
        public double sensorPowerMonitorNeg;
        public bool lineErrorCheck;
        public bool lineError60;

        /// <summary>
        /// Fixed by the constructor. SaveRecord walks this many entries of chanResults, so the two
        /// must stay the same length.
        /// </summary>
        public int m_numChannels;
        public channelResults[] chanResults;

        /// <summary>
        /// Each channel gets empty clip, line error and gain objects, but its meas_gain* fields
        /// stay null and chanNum stays 0 until the caller sets them. A count of zero gives an empty
        /// array, and SaveRecord then writes only the parameter file and the test record. A
        /// negative count makes the array allocation throw.
        /// </summary>
        public BagnoliTestResults(int numChannels)
        {
            m_numChannels = numChannels;
            chanResults = new channelResults[m_numChannels];
            for (int c = 0; c < m_numChannels; c++)
            {
                chanResults[c] = new channelResults();
                chanResults[c].clipErrorResults = new clipErrorResults();
                chanResults[c].lineErrorResults = new lineErrorResults();
                chanResults[c].gainResults = new emgGainResults();
            }
        }

        /// <summary>
        /// chanNum keys the sweep rows, while the per-value rows in SaveRecord use the array index
        /// instead. A chanNum of 0 marks a channel that SaveRecord skips entirely.
        /// </summary>
        public class channelResults
        {
            public int chanNum;
            public lineErrorResults lineErrorResults;
            public clipErrorResults clipErrorResults;
            public emgGainResults gainResults;
            public measurements meas_gain0;
            public measurements meas_gain100;
            public measurements meas_gain1k;
            public measurements meas_gain10k;
            public measurements meas_gainAux;
        }

        /// <summary>
        /// One set of readings at one gain setting. SaveRecord writes its five values under
        /// consecutive result-type codes, e.g. 14 to 18 for meas_gain100.
        /// </summary>
        public class measurements
        {
            public double offset;
            public double noiseMean;
            public double noisePkpk;
            public double noiseAcrms;
            public double gain;
        }

        public bool checkLineErrorResults(lineErrorResults res)
        {
            int lineErrorStart = 100;
            int lineErrorStop = 100;
            bool foundLineError = false;
            for (int i = 0; i < res.lineErrorFlagFsSweep.Length; i++)
            {
                if (res.lineErrorFlagFsSweep[i])
                {
                    lineErrorStart = res.inputFs[i];
                    foundLineError = true;
                }
                if (foundLineError && !res.lineErrorFlagFsSweep[i])
                    lineErrorStop = res.inputFs[i];
            }

            return true;
        }

        /// <summary>
        /// Reads the whole parameter file, hashes its text, and hands both hash and text to the
        /// adapter. It keeps the returned ID in iniFileID for CreateTestRecord. The ID comes back
        /// cast to long and is narrowed to int without a range check.
        /// </summary>
        public int insertIniFile()
        {
            string md5hash;
            TrignoTestResultsDataSetTableAdapters.TesterIniFilesTableAdapter iniTest = new TrignoTestResultsDataSetTableAdapters.TesterIniFilesTableAdapter();
            System.IO.StreamReader sr = new System.IO.StreamReader(usedParams.SavePath);
            string iniText = sr.ReadToEnd();
            sr.Close();
            using (System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create())
            {
                md5hash = GetMd5Hash(md5Hash, iniText);
            }
            long iniReturnID = (long)iniTest.InsertOnlyUniqueAndReturnID(md5hash, iniText);
            iniFileID = (int)iniReturnID;
            return (int)iniReturnID;
        }

        /// <summary>
        /// Returns the hash as lowercase hexadecimal, two characters per byte, so a 16-byte MD5
        /// hash always gives 32 characters.
        /// </summary>
        private static string GetMd5Hash(System.Security.Cryptography.MD5 md5Hash, string input)
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // x2 pads to two digits, so a byte of 5 becomes 05 rather than 5 and every byte
                // keeps a fixed position in the string.
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }


        /// <summary>
        /// Inserts the test record stamped with the local time of the call and returns its new ID.
        /// decimal.ToInt32 throws an OverflowException if that ID falls outside the int range. It
        /// uses whatever iniFileID holds at call time.
        /// </summary>
        public int CreateTestRecord()
        {
            TrignoTestResultsDataSetTableAdapters.BagnoliTestResultsTableAdapter testResultRecord = new TrignoTestResultsDataSetTableAdapters.BagnoliTestResultsTableAdapter();
            return decimal.ToInt32((decimal)testResultRecord.InsertAndReturnID(DateTime.Now, dutSerial, fixtureID, testUser, dutModel, dutPowerSource, iniFileID));
        }

        /// <summary>
        /// Runs the whole save in one call: parameter file, test record, per-channel values, gain
        /// sweep, line error sweep, then the results page. It returns the test record ID. It
        /// repeats the hashing done by insertIniFile and uses a local ID rather than iniFileID.
        /// </summary>
        public int SaveRecord()
        {
            string md5hash;
            TrignoTestResultsDataSetTableAdapters.TesterIniFilesTableAdapter iniTest = new TrignoTestResultsDataSetTableAdapters.TesterIniFilesTableAdapter();
            System.IO.StreamReader sr = new System.IO.StreamReader(usedParams.SavePath);
            string iniText = sr.ReadToEnd();
            sr.Close();
            using (System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create())
            {
                md5hash = GetMd5Hash(md5Hash, iniText);
            }
            long iniReturnID = (long)iniTest.InsertOnlyUniqueAndReturnID(md5hash, iniText);

            TrignoTestResultsDataSetTableAdapters.BagnoliTestResultsTableAdapter testResultRecord = new TrignoTestResultsDataSetTableAdapters.BagnoliTestResultsTableAdapter();
            // Same DateTime.Now stamp and ID conversion as CreateTestRecord, but with the
            // parameter-file ID just returned above.
            int testResultsID = decimal.ToInt32((decimal)testResultRecord.InsertAndReturnID(DateTime.Now, dutSerial, fixtureID, testUser, dutModel, dutPowerSource, iniReturnID));

            TrignoTestResultsDataSetTableAdapters.BagnoliTestDataTableAdapter testResults = new TrignoTestResultsDataSetTableAdapters.BagnoliTestDataTableAdapter();



            for (int i = 0; i < m_numChannels; i++)
            {
                // The constructor leaves chanNum at 0, so the caller must set chanNum on each
                // channel it wants saved.
                if (chanResults[i].chanNum != 0)
                {
                    // Each value is inserted on its own, so a null meas_gain* object (a value not
                    // measured) loses only that one value; a failed insert reaches the caller. The
                    // second number is a fixed result-type code.
                    try { testResults.Insert(testResultsID, i, 0, chanResults[i].meas_gain0.offset); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 1, chanResults[i].meas_gain0.noiseMean); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 2, chanResults[i].meas_gain0.noisePkpk); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 3, chanResults[i].meas_gain0.noiseAcrms); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 4, chanResults[i].meas_gain0.gain); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 5, chanResults[i].clipErrorResults.inputVpp100); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 6, chanResults[i].clipErrorResults.inputVpp1k); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 7, chanResults[i].clipErrorResults.inputVpp10k); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 8, chanResults[i].lineErrorResults.inputVpp100); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 9, chanResults[i].lineErrorResults.inputVpp1k); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 10, chanResults[i].lineErrorResults.inputVpp10k); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 11, qPowerNegI); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 12, qPowerPosI); } catch (NullReferenceException e) { }
                    // lineErrorCheck is stored as 1.0 for true and 0.0 for false.
                    try { testResults.Insert(testResultsID, i, 13, (lineErrorCheck ? 1.0 : 0.0)); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 14, chanResults[i].meas_gain100.offset); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 15, chanResults[i].meas_gain100.noiseMean); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 16, chanResults[i].meas_gain100.noisePkpk); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 17, chanResults[i].meas_gain100.noiseAcrms); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 18, chanResults[i].meas_gain100.gain); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 19, chanResults[i].meas_gain1k.offset); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 20, chanResults[i].meas_gain1k.noiseMean); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 21, chanResults[i].meas_gain1k.noisePkpk); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 22, chanResults[i].meas_gain1k.noiseAcrms); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 23, chanResults[i].meas_gain1k.gain); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 24, chanResults[i].meas_gain10k.offset); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 25, chanResults[i].meas_gain10k.noiseMean); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 26, chanResults[i].meas_gain10k.noisePkpk); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 27, chanResults[i].meas_gain10k.noiseAcrms); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 28, chanResults[i].meas_gain10k.gain); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 29, chanResults[i].meas_gainAux.offset); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 30, chanResults[i].meas_gainAux.noiseMean); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 31, chanResults[i].meas_gainAux.noisePkpk); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 32, chanResults[i].meas_gainAux.noiseAcrms); } catch (NullReferenceException e) { }
                    try { testResults.Insert(testResultsID, i, 33, chanResults[i].meas_gainAux.gain); } catch (NullReferenceException e) { }
                    // The board-level power readings repeat for every saved channel. For example,
                    // with two saved channels dutMainPowerPos is inserted twice under code 36,
                    // once per channel index.
                    try { testResults.Insert(testResultsID, i, 36, dutMainPowerPos); }catch (NullReferenceException) { }
                    try { testResults.Insert(testResultsID, i, 37, dutMainPowerNeg); }catch (NullReferenceException) { }
                    try { testResults.Insert(testResultsID, i, 38, dutIsoPowerPlusFive); }catch (NullReferenceException) { }
                    try { testResults.Insert(testResultsID, i, 39, dutIsoPowerMinusFive); }catch (NullReferenceException) { }
                    try { testResults.Insert(testResultsID, i, 40, inputModulePowerMonitorPos); }catch (NullReferenceException) { }
                    try { testResults.Insert(testResultsID, i, 41, inputModulePowerMonitorNeg); }catch (NullReferenceException) { }
                    try { testResults.Insert(testResultsID, i, 42, sensorPowerMonitorPos); }catch (NullReferenceException) { }
                    try { testResults.Insert(testResultsID, i, 43, sensorPowerMonitorNeg); }catch (NullReferenceException) { }
                    // GetValueOrDefault turns a null clipFlag100 into false, so an unmeasured flag
                    // and a false flag are both stored as 0.0.
                    try
                    {
                        testResults.Insert(testResultsID, i, 45, chanResults[i].clipErrorResults.clipFlag100.GetValueOrDefault() ? 1.0 : 0.0);
                    }
                    catch (NullReferenceException e)
                    {

                    }
                }
            }

            // Each channel's sweep has its own try block, so a channel whose sweep arrays are missing
            // or shorter than its frequencies loses only its own remaining points. Points written
            // before that stay in the table, and a failed insert reaches the caller.
            TrignoTestResultsDataSetTableAdapters.BagnoliTestEmgGainSweepTableAdapter emgGainSweep = new TrignoTestResultsDataSetTableAdapters.BagnoliTestEmgGainSweepTableAdapter();

            for (int i = 0; i < m_numChannels; i++)
            {
                if (chanResults[i].chanNum != 0)
                {
                    try
                    {
                        // filterInputFs sets the number of points. Each row pairs a frequency with
                        // the gain at the same index and is keyed by chanNum, not by the array
                        // index used for the per-value rows.
                        for (int j = 0; j < chanResults[i].gainResults.filterInputFs.Length; j++)
                        {
                            emgGainSweep.Insert(testResultsID,
                                chanResults[i].chanNum,
                                chanResults[i].gainResults.filterInputFs[j],
                                chanResults[i].gainResults.filterGain[j]);
                        }
                    }
                    catch (NullReferenceException e)
                    {

                    }
                    catch (IndexOutOfRangeException e)
                    {

                    }
                }
            }

            // The line error sweep is kept the same way, one channel at a time.
            TrignoTestResultsDataSetTableAdapters.BagnoliTestLineErrorSweepTableAdapter lineError60Sweep = new TrignoTestResultsDataSetTableAdapters.BagnoliTestLineErrorSweepTableAdapter();
            for (int i = 0; i < m_numChannels; i++)
            {
                if (chanResults[i].chanNum != 0)
                {
                    try
                    {
                        // inputFs sets the point count, and each frequency is stored with the flag
                        // at the same index.
                        for (int j = 0; j < chanResults[i].lineErrorResults.inputFs.Length; j++)
                        {
                            lineError60Sweep.Insert(testResultsID,
                                chanResults[i].chanNum,
                                chanResults[i].lineErrorResults.inputFs[j],
                                chanResults[i].lineErrorResults.lineErrorFlagFsSweep[j]);
                        }
                    }
                    catch (NullReferenceException e)
                    {

                    }
                    catch (IndexOutOfRangeException e)
                    {

                    }
                }
            }



            // Passes TesterSettings.OpenResultsPage a relative path carrying the new record ID.
            // The ID is returned only after that call completes.
            TesterSettings.OpenResultsPage("/TrignoTester/BagnoliDetails.aspx?id=" + testResultsID);
            return testResultsID;
        }
    }

    /// <summary>
    /// Holds a gain-versus-frequency sweep as two parallel arrays indexed together. SaveRecord and
    /// the corner-frequency methods read it.
    /// </summary>
    public class emgGainResults
    {
        public double[] filterInputFs;
        public double[] filterGain;

        /// <summary>
        /// Takes 0.707 of the gain at the point whose frequency is exactly 100 as the threshold. It
        /// returns the frequency of the last step where the gain falls from above to below that
        /// threshold. E.g. frequencies {10, 100, 500, 1000} with gains {1, 1, 0.9, 0.5} give a
        /// threshold of 0.707, and only the step to 1000 crosses downward, so it returns 1000. It
        /// returns 0 when no step crosses. With no 100 point the threshold stays 0, and an empty
        /// gain array throws at filterGain[0].
        /// </summary>
        public int GetLowPassValue()
        {
            int LPF = 0;

            double thresh = 0;
            for (int i = 0; i < filterInputFs.Length; i++)
            {
                // This is exact equality on a double, so the sweep must contain 100 itself. If 100
                // appears more than once, the last one sets the threshold.
                if (filterInputFs[i] == 100)
                    thresh = filterGain[i] * .707;
            }
            double prev_val = filterGain[0];
            for (int i = 1; i < filterInputFs.Length; i++)
            {
                if (prev_val > thresh && filterGain[i] < thresh)
                    LPF = (int)filterInputFs[i];
                prev_val = filterGain[i];
            }
            return LPF;
        }

        /// <summary>
        /// Mirrors GetLowPassValue with the same threshold but looks for the last rising step. E.g.
        /// frequencies {5, 20, 100} with gains {0.3, 0.9, 1} give a threshold of 0.707; the step
        /// from 0.3 to 0.9 crosses it, so it returns 20. A gain exactly equal to the threshold
        /// counts as neither below nor above it.
        /// </summary>
        public int GetHighPassValue()
        {
            int HPF = 0;

            double thresh = 0;
            for (int i = 0; i < filterInputFs.Length; i++)
            {
                if (filterInputFs[i] == 100)
                    thresh = filterGain[i] * .707;
            }
            double prev_val = filterGain[0];
            for (int i = 1; i < filterInputFs.Length; i++)
            {
                // Both comparisons are strict, so a sweep that lands exactly on the threshold and
                // then rises is not counted as a crossing.
                if (prev_val < thresh && filterGain[i] > thresh)
                    HPF = (int)filterInputFs[i];
                prev_val = filterGain[i];
            }
            return HPF;
        }
    }

    /// <summary>
    /// The three nullable flags start null, meaning not yet measured. SaveRecord stores only
    /// clipFlag100, under code 45, alongside inputVpp100, inputVpp1k and inputVpp10k.
    /// </summary>
    public class clipErrorResults
    {
        public double inputVpp0;
        public double inputVpp100;
        public double inputVpp1k;
        public double inputVpp10k;
        public double inputVppAux;

        public bool? clipFlag100 = null;
        public bool? clipFlag1k = null;
        public bool? clipFlag10k = null;
    }

    /// <summary>
    /// inputFs and lineErrorFlagFsSweep are parallel arrays indexed together. The flag array must
    /// be at least as long as inputFs for SaveRecord to store the full sweep.
    /// </summary>
    public class lineErrorResults
    {
        public int[] inputFs;
        public bool[] lineErrorFlagFsSweep;
        public double inputVpp0;
        public double inputVpp100;
        public double inputVpp1k;
        public double inputVpp10k;
        public double inputVppAux;
    }
}
