/*
 * Collects every measurement from one board test and uploads them in one SOAP call: noise,
 * reference and supply voltages, currents, filter and CMRR sweeps, fuse reset checks and four
 * accelerometer range results. The calls must run in order. First usedParams is set; then
 * processIni reads the config file it points to and stores its text and MD5 hex hash. Save then
 * calls insertIniFile, which sends that pair to the service and returns a long that Save passes as
 * the first upload argument. Arrays go either through MathUtil.ArrayToString or become raw float
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Nini.Config;
using System.IO;
using System.Security.Cryptography;

namespace TrignoTesterCommon
{
    [Serializable]
    public class MP0727TestResults
    {
        public string Barcode;
        public string TestFixtureID;
        
        public float[] FilterInputFs;
        public float[] FilterGain;
        public float BaselineFs;
        public float[] BaselineNoise;
        
        public float vnoise;
        public float vnoiseACrms;
        public float vref;
        public float vrefAcrms;
        /// <summary>
        /// Always four flags. Save sends them as a byte array with 1 for true and 0 for false, so
        /// {true, false, true, true} becomes {1, 0, 1, 1}.
        /// </summary>
        public bool[] AccRangePass = new bool[4];
        public List<Double>[] accSamples1_5g = new List<Double>[3];
        public List<Double>[] accSamples6g = new List<Double>[3];
        public List<Double>[] accSamples4g = new List<Double>[3];
        public List<Double>[] accSamples9g = new List<Double>[3];
        public float vOffset;
        public float iBias;        

        public float PowerOffCurrent;
        public float[] PowerOnCurrent;
        public float PowerOnCurrentFs;

        public float[] CmrrInputAmpl;
        public float[] CmrrLevel;
        
        public float vGain;
        public float vSupply;
        public float vSupplyACrms;
        public float leakCurrent;
        public float Vbatt;
        public float VregACrms;
        public float Vreg;
        public float VregOff;
        public float VregOffACrms;
        public float iqCurrent;

        public bool FuseSoftResetPass;
        public bool FuseHardResetPass;
        public float FuseHardResetTime;
        public bool FuseIntegrity;

        public float vsoftTrip;
        public float vsoftReset;
        public float vsoftRecover;
        public float vhardRecover;

        /// <summary>
        /// In this Serializable class, NonSerialized keeps the config source out of binary
        /// serialization. A deserialized copy therefore has usedParams null, and processIni cannot
        /// run until it is set again.
        /// </summary>
        [NonSerialized]
        public IniConfigSource usedParams;
        private String localIniString;
        private String localHash;

        public ACC_TEST_RESULT ACC15;
        public ACC_TEST_RESULT ACC6;
        public ACC_TEST_RESULT ACC4;
        public ACC_TEST_RESULT ACC9;

        public Int32 iniFileID;

        public Int64 Save()
        {
            // BlockCopy copies the raw float bits, four bytes per value, in the machine's byte
            // order, so three noise values give a 12-byte array. A null BaselineNoise or
            // PowerOnCurrent throws here, before any service call is made.
            Byte[] BaselineNoiseBytes = new byte[BaselineNoise.Length * sizeof(float)];
            Buffer.BlockCopy(BaselineNoise, 0, BaselineNoiseBytes, 0, BaselineNoiseBytes.Length);
            Byte[] PowerOnCurrentBytes = new byte[PowerOnCurrent.Length * sizeof(float)];
            Buffer.BlockCopy(PowerOnCurrent, 0, PowerOnCurrentBytes, 0, PowerOnCurrentBytes.Length);
            TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoapClient serviceClient = new TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoapClient();
            
            // C# evaluates arguments left to right, so insertIniFile opens and closes its own
            // client and returns before this upload is sent. If processIni was skipped,
            // insertIniFile is handed a null hash and null text. All later arguments are
            // positional, and many share the float type, so a reordering compiles but misfiles
            // values.
            long returnValue = serviceClient.SaveMP0727TestResults(
                insertIniFile()      //ini file ID, created by calling InsertOnlyUniqueAndReturnID
                , Barcode
                , TestFixtureID                                
                , vnoise     
                , vnoiseACrms     
                , vref          
                , vrefAcrms     
                , vOffset       
                , iBias         
                , vSupply       
                , vSupplyACrms  
                , leakCurrent   
                , VregOff       
                , VregOffACrms  
                , Vreg          
                , VregACrms     
                , iqCurrent     
                //soft and hard reset test results
                , vsoftTrip
                , vsoftRecover
                , vhardRecover
                //arrays, converted to strings
                , MathUtil.ArrayToString(FilterInputFs) 
                , MathUtil.ArrayToString(FilterGain)
                , BaselineNoiseBytes    
                , BaselineFs            
                , MathUtil.ArrayToString(CmrrInputAmpl)
                , MathUtil.ArrayToString(CmrrLevel)
                , PowerOffCurrent       
                , PowerOnCurrentBytes   
                , PowerOnCurrentFs      
                , FuseSoftResetPass
                , FuseHardResetPass
                , FuseIntegrity
                //ACC range pass flags
                , Array.ConvertAll(AccRangePass, b => b ? (byte)1 : (byte)0 )
                , FuseHardResetTime
                , ACC15.mean[0], ACC15.mean[1], ACC15.mean[2], 
                ACC15.acrms[0], ACC15.acrms[1], ACC15.acrms[2],
                ACC15.test[0], ACC15.test[1], ACC15.test[2],
                ACC6.mean[0], ACC6.mean[1], ACC6.mean[2],
                ACC6.acrms[0], ACC6.acrms[1], ACC6.acrms[2],
                ACC6.test[0], ACC6.test[1], ACC6.test[2],
                ACC4.mean[0], ACC4.mean[1], ACC4.mean[2],
                ACC4.acrms[0], ACC4.acrms[1], ACC4.acrms[2],
                ACC4.test[0], ACC4.test[1], ACC4.test[2],
                ACC9.mean[0], ACC9.mean[1], ACC9.mean[2],
                ACC9.acrms[0], ACC9.acrms[1], ACC9.acrms[2],
                ACC9.test[0], ACC9.test[1], ACC9.test[2]
                ,MathUtil.ArrayToString(ACC15.accSamples[2].ToArray())
                ,MathUtil.ArrayToString(ACC6.accSamples[2].ToArray())
                ,MathUtil.ArrayToString(ACC4.accSamples[2].ToArray()),
                MathUtil.ArrayToString(ACC9.accSamples[2].ToArray())
            );
            serviceClient.Close();
            return returnValue;
        }

        public void processIni()
        {
            // Reads the whole file at usedParams.SavePath, so the hash covers exactly the saved
            // text. A missing file or a null usedParams throws here.
            System.IO.StreamReader sr = new System.IO.StreamReader(usedParams.SavePath);
            localIniString = sr.ReadToEnd();
            sr.Close();
            using (MD5 md5Hash = MD5.Create())
            {
                localHash = GetMd5Hash(md5Hash, localIniString);
            }           
        }

        public long insertIniFile()
        {
            TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoapClient serviceClient = new TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoapClient();            
            // Needs processIni to have run first, since both the hash and the text come from it.
            // The hash goes first and the text second, and the service's long result is returned
            // unchanged.
            long returnValue = serviceClient.InsertOnlyUniqueAndReturnID(localHash,localIniString);
            serviceClient.Close();
            return returnValue;
        }

        /// <summary>
        /// Produces lowercase hex with two digits per byte through "x2", so the 16-byte MD5 digest
        /// becomes a 32-character string and byte 0x0A becomes "0a". Because UTF-8 bytes are
        /// hashed, the same ini text always yields the same string.
        /// </summary>
        static string GetMd5Hash(MD5 md5Hash, string input)
        {

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }
    }    
}
