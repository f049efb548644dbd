/*
 * Holds gain, offset, baseline noise and current results for one unit. Save opens a SmartSensor
 * SOAP client, makes one call with the barcode and fixture ID, closes the client and returns the
 * service's long result.
 */
using System;

namespace TrignoTesterCommon
{
    public class MP0729TestResults
    {
        public String Barcode;
        public String TestFixtureID;
        
        public float Gain1;
        public float Gain2;
        public float GainOverall;
        public float Offset1;
        public float Offset2;

        public float[] BaselineNoise1;
        public float[] BaselineNoise2;
        public float BaselineFs;
        public float PowerOffCurrent;
        public float PowerOnCurrent;

        public Int64 Save()
        {
            // Both noise arrays are copied to raw float bytes, four bytes per value. They must be
            // non-null, or Save throws before it contacts the service.
            Byte[] BaselineNoiseBytes = new byte[BaselineNoise1.Length * sizeof(float)];
            Buffer.BlockCopy(BaselineNoise1, 0, BaselineNoiseBytes, 0, BaselineNoiseBytes.Length);
            Byte[] BaselineNoiseBytes2 = new byte[BaselineNoise2.Length * sizeof(float)];
            Buffer.BlockCopy(BaselineNoise2, 0, BaselineNoiseBytes2, 0, BaselineNoiseBytes2.Length);

            TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoapClient serviceClient = new TrignoTesterCommon.SmartSensorServiceReference.SmartSensorWebServiceSoapClient();
            long returnValue = serviceClient.SaveMP0729TestResults(
                Barcode
                , TestFixtureID
            );
            serviceClient.Close();
            return returnValue;
        }
    }
}
