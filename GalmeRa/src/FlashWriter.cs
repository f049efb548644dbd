/*
 * Reads, writes and erases the descriptor kept in flash segment 0 of the first base, and turns the
 * results into user text. The segment is 32 bytes: the revision at 0, the sensor count at 1, the
 * DateTime ticks of the write at 2 to 9, and an ASCII serial number from 10, ended by a zero byte.
 * FillSegment and ParseSegment0 encode and decode that layout using the shared segment buffer.
 * Each public operation opens the BaseComms instance, runs its flash commands and closes it on
 * every path. Most return a message, or an empty string on success; ReadSegment returns hex text
 * instead.
 */
using System;
using System.Linq;
using System.Text;
using Base;

namespace GalmeRa
{
    class FlashWriter
    {
        /// <summary>
        /// Defaults are revision 0, 16 sensors and segment 0; serialNumber starts empty.
        /// </summary>
        public FlashWriter()
        {
            revision = 0;
            sensorCount = 16;
            segmentNumber = 0;
        }

        public Boolean FillSegment()
        {
            // The ticks are taken at this call in local time and stored in BitConverter's byte
            // order.
            byte[] tbuf = BitConverter.GetBytes(DateTime.Now.Ticks);
            Encoding ascii = Encoding.ASCII;

            for (int i = 0; i < 32; i++)
                segment[i] = 0;

            Byte[] sb = ascii.GetBytes(serialNumber);
            // At most 15 bytes fit, so bytes 10 to 24 hold the serial and byte 25 onward stays
            // zero, keeping a terminator for ParseSegment0. For example, "AB12" fills bytes 10 to
            // 13 and byte 14 stays zero.
            if (sb.Length > 15)
                return false;

            // revision and sensorCount are each cast to one byte.
            segment[0] = (byte)revision;
            segment[1] = (byte)sensorCount;
            Array.Copy(tbuf, 0, segment, 0 + 2, 8);
            Array.Copy(sb, 0, segment, 0 + 10, sb.Length);

            return true;
        }

        public void ParseSegment0(byte[] segment, out int revisionNumber, out int sensorCount, out DateTime time, out string serialNumber)
        {
            Encoding ascii = Encoding.ASCII;
            int nc = 0;
            revisionNumber = segment[0];
            sensorCount = segment[1];
            Int64 ticks = BitConverter.ToInt64(segment, 2);
            time = new DateTime(ticks);
            // Counts bytes from index 10 up to the first zero, so a 15-byte serial still ends at
            // byte 25.
            for (int i = 10; segment[i] != 0; i++)
                nc++;
            if (nc > 0)
                serialNumber = ascii.GetString(segment, 10, nc);
            else
                serialNumber = "";
        }

        public String read()
        {
            if (false == comms.Open())
            {
                return "No base detected.";
            }

            if (false == comms.ReadFlash(0, segment))
            {
                comms.Close();
                return "Could not read flash data.";
            }

            comms.Close();

            // 0xff in byte 0 is read as an erased segment, since erasing sets every byte to 0xff.
            if (segment[0] != 0xff)
            {
                // get new rev from segment[rev] and get proper Cts
                int revisionNumber, sensorCount;
                DateTime time;
                // The decoded serial is written into the serialNumber field, replacing its
                // previous value.
                ParseSegment0(segment, out revisionNumber, out sensorCount, out time, out serialNumber);

                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Revision: {0}\n", revisionNumber);
                sb.AppendFormat("Sensor Count: {0}\n", sensorCount);
                sb.AppendFormat("Date/Time: {0}\n", time);
                sb.AppendFormat("Serial Number: {0}", serialNumber);
                return sb.ToString();
            }
            return "Segment 0 is erased.";
        }

        public String write()
        {
            if (false == comms.Open())
            {
                return "No base detected.";
            }

            // The segment is filled before erasing, so a serial that is too long fails with the
            // flash untouched. The final read of segment 0 overwrites the buffer with what the
            // base stored.
            if (false == FillSegment())
            {
                comms.Close();
                return "Serial number is too long.";
            }

            if (false == comms.EraseFlash())
            {
                comms.Close();
                return "Erase of flash memory failed.";
            }

            if (false == comms.WriteFlash(0, segment))
            {
                comms.Close();
                return "Write of flash memory failed.";
            }

            if (false == comms.ReadFlash(0, segment))
            {
                comms.Close();
                return "Could not read flash data.";
            }

            comms.Close();
            return "";
        }

        public String erase()
        {
            if (false == comms.Open())
            {
                return "No base detected.";
            }

            if (false == comms.EraseFlash())
            {
                comms.Close();
                return "Erase of flash memory failed.";
            }

            comms.Close();
            return "";
        }

        public String EraseSegment()
        {
            if (false == comms.Open())
            {
                return "No base detected.";
            }

            // Sends the same whole-flash erase as erase; segmentNumber does not affect it.
            if (false == comms.EraseFlash())
            {
                comms.Close();
                return "Erase of flash memory failed.";
            }

            comms.Close();
            return "";
        }

        public String ReadSegment()
        {
            if (false == comms.Open())
            {
                return "No base detected.";
            }

            if (false == comms.ReadFlash(segmentNumber, segment))
            {
                comms.Close();
                return "Could not read flash data.";
            }

            comms.Close();
            string s = "";
            foreach (byte b in segment)
            {
                s += b.ToString("X2");
            }
            // Spaces go in at every third position from 2, so 64 hex digits become 32 pairs with
            // 31 spaces between them. For example, "0A1B2C" becomes "0A 1B 2C".
            for (int j = 2; j < s.Length; j += 3)
            {
                s = s.Insert(j, " ");
            }

            return s;
        }

        #region private_data
        /// <summary>
        /// Instance 0 is the first base found among the matching devices.
        /// </summary>
        BaseComms comms = new BaseComms(0);
        byte[] segment = new byte[32];
        internal int revision;
        internal string serialNumber = "";
        internal int sensorCount;
        internal int segmentNumber;
        #endregion

    }

}
