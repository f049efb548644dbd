using System;
using System.Threading;
using System.Windows.Forms;
using System.Media;

namespace GalmeRa
{
    public class TrignoComms
    {
        public void ResetAndFlush()
        {
            int n = 1;
            byte[] data = new byte[10];
            SendCommand(0xFA, 0, data);
            // Gives the base 5 s after the 0xFA command, then reads and discards until a read
            // returns no bytes.
            Thread.Sleep(5000);
            while (n > 0)
                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Read(SLUSBXpressDLL.hUSBDevice, ref data[0], data.Length, ref n, 0);
        }

        private Boolean SendCommand(Byte command, int n, byte[] data)
        {
            int nsent = 0;
            // The buffer holds two header bytes plus at most 34 payload bytes; an n above 34
            // indexes past it. n is sent as a single byte.
            byte[] buf = new byte[36];

            // fill the buffer with the command
            buf[0] = command;
            buf[1] = (byte)n;
            for (int i = 0; i < n; ++i)
                buf[2 + i] = data[i];

            // send the buffer to the base
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], n + 2, ref nsent, 0);
            if (nsent != n + 2 || SLUSBXpressDLL.Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            return true;
        }

        public Boolean PairRequest(int sensorNumber)
        {
            // send the get sensor version command
            int nsent = 0;
            byte[] b = new byte[] { 0xA0, 0x01, (byte)sensorNumber };
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref b[0], 3, ref nsent, 0);
            if (nsent != 3 || SLUSBXpressDLL.Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            return true;
        }

        // try to get the sensor version response
        public Boolean PairSensor(UpdateStatus ui, int sensor, out ushort fw, out uint sid, out byte sensorType)
        {
            sid = 0;
            sensorType = 0;
            fw = 0;
            int type, n;
            byte[] buf = new byte[128];

            // send the sensorversion command
            if (!PairRequest(sensor))
                return false;

            // read the response
            ReadFrame(out type, out n, buf);
            if (type != 0xA1)
                return false;

            // try to find the sensor
            WaitDlg dlg = new WaitDlg();
            // The dialog belongs to the UI thread, so showing and hiding it go through ui.Invoke.
            ui.Invoke(new MethodInvoker(delegate { dlg.Show(); }));
            Boolean paired = true;

            // Waits for a 0xA3 or 0xA7 frame carrying the sensor details. Other frames are
            // ignored, and only Abort on the wait dialog ends the loop without a sensor.
            while (paired)
            {
                ReadFrame(out type, out n, buf);
                if (type == 0xA3 || type == 0xA7)
                {
                    // get the sensor id
                    sid = buf[1];
                    // The sensor id is three bytes, most significant first. For example, bytes
                    // 0x01, 0x02, 0x03 give 0x010203 (66051).
                    sid = sid << 8;
                    sid = sid + buf[2];
                    sid = sid << 8;
                    sid = sid + buf[3];
                    // Firmware is two bytes, most significant first. For example, 0x01, 0x0A give
                    // 0x010A (266).
                    fw = buf[4];
                    fw = (ushort)(fw << 8);
                    fw = (ushort)(fw + buf[5]);
                    sensorType = buf[6];
                    paired = false;
                    SystemSounds.Beep.Play();
                    ui.Invoke(new MethodInvoker(delegate { dlg.Hide(); }));
                    return true;
                }
                if (dlg.DialogResult == DialogResult.Abort)
                    break;
            }

            ui.Invoke(new MethodInvoker(delegate { dlg.Hide(); }));
            return false;
        }

        // read the base info stored in flash memory
        public Boolean GetFlash(out int revisionNumber, out int sensorCount, out DateTime time, out string serialNumber)
        {
            byte[] segment0 = new byte[32];
            ReadFlash(0, segment0);

            // 0xFF in the revision byte means the segment is erased, so defaults of 16 sensors and
            // the current time are reported instead.
            if (segment0[0] == 0xFF)
            {
                revisionNumber = 0;
                sensorCount = 16;
                time = DateTime.Now;
                serialNumber = "";
                return true;
            }

            System.Text.Encoding ascii = System.Text.Encoding.ASCII;
            int nc = 0;
            revisionNumber = segment0[0];
            sensorCount = segment0[1];
            // Bytes 2..9 hold DateTime ticks in BitConverter's machine byte order, as
            // FlashWriter.FillSegment stores them.
            long ticks = BitConverter.ToInt64(segment0, 2);
            time = new DateTime(ticks);
            // The serial is ASCII from byte 10 up to the first zero byte. If the read failed, the
            // buffer stays all zero, which gives revision 0, DateTime.MinValue and an empty
            // serial.
            for (int i = 10; segment0[i] != 0; i++)
                nc++;
            if (nc > 0)
                serialNumber = ascii.GetString(segment0, 10, nc);
            else
                serialNumber = "";

            return true;
        }

        // erase the flash by setting it to all 0xff bytes
        public Boolean EraseFlash()
        {
            int nread;
            int type;
            byte[] rdata = new byte[1];
            SendCommandWithReply(0x54, 0, rdata, out nread);
            // The completion frame is awaited with 2.5 s timeouts, which are put back to 1 s on
            // both exit paths. SI_SetTimeouts takes no device handle, so it changes every read.
            SLUSBXpressDLL.SI_SetTimeouts(2500, 2500);
            ReadFrame(out type, out nread, rdata);
            if (nread != 1)
            {
                SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);
                return false;
            }

            SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);

            if (type == 0x5f && nread == 1 && rdata[0] == 0)
                return true;
            return false;
        }

        // read a specific memory segment(0-2)
        public bool ReadFlash(int segment, byte[] rdata)
        {
            int nread;
            byte[] data = new byte[34];    // send the segment number

            // The segment number goes out as two bytes, high byte first. The reply must be exactly
            // 34 bytes, and the 32 data bytes follow its first two.
            data[0] = (byte)(segment >> 8);
            data[1] = (byte)(segment & 0xff);
            SendCommandWithReply(0x50, 2, data, out nread);
            if (nread != 34)
                return false;

            // copy out the data
            for (int i = 0; i < 32; i++)
                rdata[i] = data[i + 2];
            return true;
        }

        // write a specific flash memory segment(0-2)
        public bool WriteFlash(int segment, byte[] wdata)
        {
            int nread, type;
            byte[] data = new byte[34];    // send the segment number

            data[0] = (byte)(segment >> 8);
            data[1] = (byte)(segment & 0xff);
            // The payload is 2 segment bytes plus 32 data bytes, 34 in all, which exactly fills
            // the 36-byte command buffer together with its header.
            for (int i = 0; i < 32; i++)
                data[i + 2] = wdata[i];

            SendCommandWithReply(0x52, 34, data, out nread);
            if (nread != 34)
                return false;
            ReadFrame(out type, out nread, data);
            if (nread != 1)
                return false;

            if (type == 0x5f && nread == 1 && data[0] == 0)
                return true;
            return false;
        }

        // read any message from the base and return the data in a packet
        public void ReadFrame(out int type, out int n, byte[] buf)
        {
            byte[] hdr = new byte[2];
            type = 0;
            n = 0;

            int count = 0;
            int got = 0;
            int need = 2;
            // This waits until both header bytes arrive. A read that times out before any byte of a
            // frame returns type 0 and n 0, so a caller waiting for a sensor can check for an abort.
            while (got < need)
            {
                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Read(SLUSBXpressDLL.hUSBDevice, ref hdr[got], 2 - got, ref count, 0);
                if (count == 0 && got == 0)
                    return;
                got += count;
            }
            type = hdr[0];
            n = hdr[1];
            // read the message body: exactly its n bytes, so the frames after it stay unread; a
            // body longer than buf is read whole and cut to fit
            if (n > 0)
            {
                byte[] body = new byte[n];
                got = 0;
                need = n;
                while (got < need)
                {
                    SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Read(SLUSBXpressDLL.hUSBDevice, ref body[got], need - got, ref count, 0);
                    got += count;
                }
                Array.Copy(body, buf, Math.Min(n, buf.Length));
            }
        }

        // send a command that follows the rules for TrignoG2 USB communication
        // get back the message in the buffer and the byte read count
        public void SendCommandWithReply(Byte command, int n, byte[] data, out int nread)
        {
            // send the command
            int nsent = 0;
            // A frame is a command byte, a payload length byte, then the payload; replies use the
            // same two-byte header.
            Byte[] buf = new byte[36];
            buf[0] = command;
            buf[1] = (byte)n;
            for (int i = 0; i < n; ++i)
                buf[2 + i] = data[i];
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], n + 2, ref nsent, 0);

            int nr = 0;
            int got = 0;
            int need = 2;

            // read the response
            while (nr < need)
            {
                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Read(SLUSBXpressDLL.hUSBDevice, ref buf[nr], buf.Length - nr, ref got, 0);
                if (got > 0)
                {
                    nr += got;
                    // Once the header is in, the frame's length byte tells how much is still due.
                    if (nr >= 2)
                        need = buf[1] + 2;
                }
            }
            Array.Copy(buf, 2, data, 0, Math.Min(nr - 2, data.Length));
            nread = nr - 2;
        }

        /// <summary>
        /// Sends the four frequency bytes with command 0xB2. The reply is read into data and not
        /// checked.
        /// </summary>
        public void SetFrequencySet(Byte freq1, Byte freq2, Byte freq3, Byte freq4)
        {
            int nread;
            byte[] data = new byte[4];
            data[0] = freq1;
            data[1] = freq2;
            data[2] = freq3;
            data[3] = freq4;
            SendCommandWithReply(0xB2, 4, data, out nread);
        }
    }
}
