/*
 * Holds one unit's measured voltages, currents and two sampled voltage series, and uploads them
 * through the SmartSensor SOAP service. processIni must run before Save, because it fills the
 * private ini text and hash from usedParams. Save passes that text and hash to
 * IniFileUtils.InsertSmartSensorIniFile, and the result of that call becomes the first upload
 * argument. Save returns the service's long result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nini.Config;

namespace TrignoTesterCommon
{
    public class MP0721TestResults
    {
        public String Barcode;
        public String TestFixtureID;
        public float Vsupply;
        public float Vbuff1;
        public float Vbuff2;
        public float VbuffDiff;
        public float VtbuffDiff;
        public float Vbuff1Mean;
        public float Vbuff2Mean;
        public float Vbuff1ACrms;
        public float Vbuff2ACrms;
        public float VdiffNoise;
        public float IbuffBias1;
        public float IbuffBias2;
        public float IqBuff;
        /// <summary>
        /// Both sample lists start empty rather than null, so Save can call ToArray on them even
        /// when nothing was recorded. MathUtil.ArrayToString turns each list into one string.
        /// </summary>
        public List<Double> Vbuff1Array = new List<double>();
        public List<Double> Vbuff2Array = new List<double>();

        [NonSerialized]
        public IniConfigSource usedParams;
        private String localIniString;
        private String localHash;

        public Int32 iniFileID;
                
        public Int64 Save()
        {
            TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoapClient serviceClient = new TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoapClient();
            // Arguments are matched by position and most of them are float, so swapping two of
            // them still compiles but stores the values under the wrong fields.
            long returnValue = serviceClient.SaveMP0721BTestResults(
                IniFileUtils.InsertSmartSensorIniFile(localHash, localIniString)
                , Barcode
                , TestFixtureID
                , Vsupply
                , Vbuff1
                , Vbuff2
                , VbuffDiff
                , VtbuffDiff
                , Vbuff1Mean
                , Vbuff2Mean
                , Vbuff1ACrms
                , Vbuff2ACrms
                , VdiffNoise
                , IbuffBias1
                , IbuffBias2
                , IqBuff
                , MathUtil.ArrayToString(Vbuff1Array.ToArray())
                , MathUtil.ArrayToString(Vbuff2Array.ToArray())                
                );
            serviceClient.Close();
            return returnValue;
        }

        public void processIni()
        {
            IniFileUtils.processIni(usedParams, out localIniString, out localHash);
        }
    }      
}
