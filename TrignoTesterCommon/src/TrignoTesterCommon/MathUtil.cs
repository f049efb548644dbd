using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;

namespace TrignoTesterCommon
{
    /// <summary>
    /// Number formatting for results and reports, and this machine's name.
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// Four significant digits, invariant culture: 1.23456 gives "1.235".
        /// </summary>
        public static string Format(double value)
        {
            return value.ToString("G4", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The values comma-separated in invariant culture, as the results service stores arrays.
        /// </summary>
        public static string ArrayToString(double[] values)
        {
            return string.Join(",", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
        }

        public static string ArrayToString(float[] values)
        {
            return string.Join(",", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// This machine's fully qualified domain name (the host name alone without a domain).
        /// </summary>
        public static string GetFQDN()
        {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            string host = properties.HostName;
            string domain = properties.DomainName;
            if (string.IsNullOrEmpty(domain) || domain == "(none)" || host.EndsWith("." + domain))
                return host;
            return host + "." + domain;
        }
    }
}
