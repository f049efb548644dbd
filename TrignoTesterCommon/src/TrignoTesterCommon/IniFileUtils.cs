using System;
using System.Linq;
using System.Text;
using Nini.Config;
using System.Security.Cryptography;
using TrignoTesterCommon.SmartSensorServiceReference;

namespace TrignoTesterCommon
{
    class IniFileUtils
    {
        public static void processIni(IniConfigSource usedParams, out string localIniString, out string localHash)
        {
            //get string from IniConfigSource
            var sr = new System.IO.StreamReader(usedParams.SavePath);
            // The hash covers the file's text as saved on disk, so unsaved in-memory changes to
            // usedParams are not fingerprinted.
            localIniString = sr.ReadToEnd();
            sr.Close();
            //get hash
            using (MD5 md5Hash = MD5.Create())
            {
                // Identical file text always yields the same hash, which lets the service find an
                // existing record instead of adding a duplicate.
                localHash = GetMd5Hash(md5Hash, localIniString);
            }
        }

        //from http://msdn.microsoft.com/en-us/library/system.security.cryptography.md5.aspx
        public static string GetMd5Hash(MD5 md5Hash, string input)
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
                // Lowercase two-digit hex per byte; MD5's 16 bytes give a 32-character string.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Returns the service's record ID for this file, whether newly inserted or already
        /// present; network or service failures surface as exceptions.
        /// </summary>
        public static long InsertSmartSensorIniFile(string localHash, string localIniString)
        {
            var client = new SmartSensorWebServiceSoapClient();
            
            //find the unique or existing record
            return client.InsertOnlyUniqueAndReturnIDSmartSensors(localHash, localIniString);
        }


    }
}
