using System;
using System.Configuration;
using System.Diagnostics;

namespace TrignoTesterCommon
{
    /// <summary>
    /// Where the test results go: the results database's connection string, the TPM RF results
    /// service and the results pages' server. Each is a setting of the running program's config
    /// (connectionStrings "TrignoTestResults", appSettings "TestDbServiceAddress" and
    /// "ResultsPagesAddress"), with the station's usual servers as defaults.
    /// </summary>
    public static class TesterSettings
    {
        public static string TrignoTestResultsConnectionString
        {
            get
            {
                ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["TrignoTestResults"];
                return setting != null ? setting.ConnectionString : "Data Source=TrignoTestResults.db";
            }
        }

        public static string TestDbServiceAddress
        {
            get { return ConfigurationManager.AppSettings["TestDbServiceAddress"] ?? "http://203.0.113.10/WCF/tpmrftester.svc"; }
        }

        public static string ResultsPagesAddress
        {
            get { return ConfigurationManager.AppSettings["ResultsPagesAddress"] ?? "http://203.0.113.10"; }
        }

        /// <summary>
        /// Opens a results page in the browser. Where the shell can't open a web address (Mono on
        /// Linux), xdg-open opens it, which honours $BROWSER; a page that can't be opened at all
        /// is only logged, so the results that were saved stay saved.
        /// </summary>
        public static void OpenResultsPage(string pathAndQuery)
        {
            string url = ResultsPagesAddress + pathAndQuery;
            try
            {
                Process.Start(url);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                try
                {
                    Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    Trace.WriteLine("Could not open " + url + ": " + e.Message);
                }
            }
        }
    }
}
