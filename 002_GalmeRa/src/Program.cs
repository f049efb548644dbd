using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace GalmeRa
{
    static class Program
    {
        /// <summary>
        /// GalmeRa.exe [CURRENT-BASE-VERSION] [--digital]: shows the downgrade window for the first
        /// base found.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            int devIdx = 0, numDevices = 0;
            StringBuilder product = new StringBuilder(256);
            SLUSBXpressDLL.SI_GetNumDevices(ref numDevices);
            while (devIdx < numDevices - 1 &&
                !(SLUSBXpressDLL.SI_GetProductString(devIdx, product, (int)SLUSBXpressDLL.SI_RETURN.SI_RETURN_SERIAL_NUMBER) == 0 && product.ToString().StartsWith("base_")))
                devIdx++;
            string version = args.FirstOrDefault(a => a != "--digital") ?? "";
            Application.EnableVisualStyles();
            Application.Run(new Downgrade(devIdx, args.Contains("--digital"), version));
        }
    }
}
