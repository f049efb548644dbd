/*
 * Holds one sensor's test results and writes them through typed dataset table adapters: identity,
 * accelerometer gains, offsets and baselines per range, EMG baseline, and CMRR and filter sweeps.
 * Save inserts one main row and gets its ID. It then inserts one CMRR row and one filter row per
 * sweep point, each keyed by that ID, and finally opens the results page for it. SensorAccResult
 * collects accelerometer ranges in insertion order, and Save reads only the first two.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace TrignoTesterCommon
{
    public class SensorAccResult
    {
        /// <summary>
        /// Order matters: Save stores index 0 and index 1 as its two ranges. At least two ranges
        /// must therefore be added, or Save throws ArgumentOutOfRangeException.
        /// </summary>
        public List<ACC_RANGE> ranges;

        public SensorAccResult()
        {
            ranges = new List<ACC_RANGE>();
        }

        /// <summary>
        /// Appends without any check, so the first call supplies Save's range 0 and the second call
        /// its range 1.
        /// </summary>
        public void addTestRange(ACC_RANGE range)
        {
            ranges.Add(range);            
        }
    }

    public class SensorTestResults
    {
        public int SensorHWID;
        public string SensorFirmware;
        public int SensorType;
        public double DFPercentage;
        /// <summary>
        /// Holds one entry per sensor slot, indexed by the zero-based sensorNo passed to Save. This
        /// class never creates the array, so it must be assigned before Save runs.
        /// </summary>
        public SensorAccResult[] AccResults;
        public double BaselineEmgRms;
        public double BaselineEmgVpp;
        public double BaselineEmgOffset;
        /// <summary>
        /// Parallel arrays: CmrrDb[i] is the result for CmrrInputAmplitude[i]. Save loops over the
        /// length of CmrrInputAmplitude, so CmrrDb needs at least that many entries.
        /// </summary>
        public double[] CmrrInputAmplitude;
        public double[] CmrrDb;
        /// <summary>
        /// FilterGain[i] pairs with FilterInputFs[i] in the same way, and Save loops over
        /// FilterInputFs.Length.
        /// </summary>
        public double[] FilterInputFs;
        public double[] FilterGain;
        public string[] SensorTypeNames;

        public SensorTestResults()
        {
            
            // Thirteen labels, at indices 0 to 12. The constructor fills only this list and leaves
            // every other field at its default.
            SensorTypeNames = new string[] { "A- Legacy EMG Sensor",
                                             "B- Spring Contact",
                                             "C- Legacy EMG Sensor",
                                             "D- Legacy EMG Sensor",
                                             "E- Legacy EMG Sensor",
                                             "F- Legacy EMG Sensor",
                                             "G- Legacy EMG Sensor",
                                             "H- Legacy EMG Sensor",
                                             "I- Legacy EMG Sensor", 
                                             "J- Legacy EMG Sensor", 
                                             "K- Legacy EMG Sensor", 
                                             "K- Legacy EMG Sensor"
                                             , "AE- Type 30 Test Sensor"};   //new sensors    
        }

        public int Save(int sensorNo)
        {
            TrignoTesterCommon.TrignoTestResultsDataSetTableAdapters.SensorTestResultsTableAdapter sensorTestResultsTableAdapter = new TrignoTesterCommon.TrignoTestResultsDataSetTableAdapters.SensorTestResultsTableAdapter();
            // The new row's ID comes back from InsertAndReturnID, is cast to decimal and then
            // converted with decimal.ToInt32, which drops any fraction and throws
            // OverflowException outside the Int32 range. The timestamp is local time from
            // DateTime.Now. For gains, offsets and baselines alike, range 0 fills the first X, Y
            // and Z slots and range 1 fills the next three.
            int sensorTestResultsID = decimal.ToInt32((decimal)sensorTestResultsTableAdapter.InsertAndReturnID(DateTime.Now,
                                                                                                               SensorHWID,
                                                                                                               SensorFirmware,
                                                                                                               SensorType,
                                                                                                               DFPercentage,
                                                                                                               AccResults[sensorNo].ranges[0].GainAccX,
                                                                                                               AccResults[sensorNo].ranges[0].GainAccY,
                                                                                                               AccResults[sensorNo].ranges[0].GainAccZ,
                                                                                                               AccResults[sensorNo].ranges[1].GainAccX,
                                                                                                               AccResults[sensorNo].ranges[1].GainAccY,
                                                                                                               AccResults[sensorNo].ranges[1].GainAccZ,
                                                                                                               AccResults[sensorNo].ranges[0].OffsetAccX,
                                                                                                               AccResults[sensorNo].ranges[0].OffsetAccY,
                                                                                                               AccResults[sensorNo].ranges[0].OffsetAccZ,
                                                                                                               AccResults[sensorNo].ranges[1].OffsetAccX,
                                                                                                               AccResults[sensorNo].ranges[1].OffsetAccY,
                                                                                                               AccResults[sensorNo].ranges[1].OffsetAccZ,
                                                                                                               AccResults[sensorNo].ranges[0].BaselineAccX,
                                                                                                               AccResults[sensorNo].ranges[0].BaselineAccY,
                                                                                                               AccResults[sensorNo].ranges[0].BaselineAccZ,
                                                                                                               AccResults[sensorNo].ranges[1].BaselineAccX,
                                                                                                               AccResults[sensorNo].ranges[1].BaselineAccY,
                                                                                                               AccResults[sensorNo].ranges[1].BaselineAccZ,
                                                                                                               BaselineEmgRms,
                                                                                                               BaselineEmgVpp,
                                                                                                               BaselineEmgOffset));
            TrignoTesterCommon.TrignoTestResultsDataSetTableAdapters.SensorCmrrTableAdapter cmrrTestResultsTableAdapter = new TrignoTesterCommon.TrignoTestResultsDataSetTableAdapters.SensorCmrrTableAdapter();
            // Each sweep point becomes its own row tied to the main row's ID. If one insert
            // throws, this method does not remove the rows already written before it.
            for (int i = 0; i < CmrrInputAmplitude.Length; i++)
                cmrrTestResultsTableAdapter.Insert(sensorTestResultsID, CmrrInputAmplitude[i], CmrrDb[i]);

            TrignoTesterCommon.TrignoTestResultsDataSetTableAdapters.SensorFilterTableAdapter filterTestResultsTableAdapter = new TrignoTesterCommon.TrignoTestResultsDataSetTableAdapters.SensorFilterTableAdapter();
            for (int i = 0; i < FilterInputFs.Length; i++)
                filterTestResultsTableAdapter.Insert(sensorTestResultsID, FilterInputFs[i], FilterGain[i]);
            
            // sensorNo is zero-based, but the page receives it plus one. For example, ID 42 with
            // sensorNo 0 opens "/trignotester/Details.aspx?sensor=42&sensorno=1". This runs only
            // after all the rows have been inserted.
            TesterSettings.OpenResultsPage("/trignotester/Details.aspx?sensor=" + sensorTestResultsID + "&sensorno=" + (sensorNo+1));
            return sensorTestResultsID;
        }        
    }
}
