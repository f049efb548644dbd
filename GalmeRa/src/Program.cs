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
        /// base found. GalmeRa.exe flash read | write SERIAL [REVISION [SENSORCOUNT]] | erase |
        /// dump SEGMENT: reads, writes, erases or dumps the base's information segment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 1 && args[0] == "flash")
            {
                string result = Flash(args);
                if (result != "")
                    Console.WriteLine(result);
                return;
            }
            int devIdx = 0, numDevices = 0;
            StringBuilder product = new StringBuilder(256);
            SLUSBXpressDLL.SI_GetNumDevices(ref numDevices);
            while (devIdx < numDevices &&
                !(SLUSBXpressDLL.SI_GetProductString(devIdx, product, (int)SLUSBXpressDLL.SI_RETURN.SI_RETURN_SERIAL_NUMBER) == SLUSBXpressDLL.SI_SUCCESS && product.ToString().StartsWith("base_")))
                devIdx++;
            string version = args.FirstOrDefault(a => a != "--digital") ?? "";
            Application.EnableVisualStyles();
            Application.Run(new Downgrade(devIdx, args.Contains("--digital"), version));
        }

        static string Flash(string[] args)
        {
            FlashWriter writer = new FlashWriter();
            switch (args[1])
            {
                case "read":
                    return writer.read();
                case "write":
                    writer.serialNumber = args.Length > 2 ? args[2] : "";
                    if (args.Length > 3)
                        writer.revision = int.Parse(args[3]);
                    if (args.Length > 4)
                        writer.sensorCount = int.Parse(args[4]);
                    return writer.write();
                case "erase":
                    return writer.erase();
                case "dump":
                    writer.segmentNumber = args.Length > 2 ? int.Parse(args[2]) : 0;
                    return writer.ReadSegment();
            }
            return "Usage: GalmeRa.exe flash read | write SERIAL [REVISION [SENSORCOUNT]] | erase | dump SEGMENT";
        }
    }
}
