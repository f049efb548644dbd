/*
 * Talks to the base over a USB link through the static SLUSBXpressDLL wrapper, whose shared device
 * handle and Status field most methods here read or overwrite. Outgoing messages are a command
 * byte, a length byte and up to 34 data bytes built by SendCommand; incoming frames are a type
 * byte, a length byte and a payload, read by ReadFrame on top of Read. SendCommandWithReply pairs
 * the two and expects the reply type to be the command plus one. On bad replies it flushes,
 * resynchronises, resets and retries recursively, ending the process after more than five retries.
 * Flash access, start/stop and settings writes are short sequences of these primitives, and
 * register settings change by reading status, modifying it, writing it and reading it again.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Base;

namespace USBBaseComms
{
    /// <summary>
    /// Holds no device handle of its own. The handle lives in SLUSBXpressDLL and is shared by all
    /// instances and by the static IsBaseConnected; the open flag only records whether this
    /// instance opened it.
    /// </summary>
    public class BaseComms
    {
        /// <summary>
        /// Set by Open and cleared by Close. The SendCommandWithReply overload without a connect
        /// flag checks it to decide whether to open the device for one exchange and close it
        /// afterwards.
        /// </summary>
        bool open = false;

        public BaseComms()
        {
        }

        /// <summary>
        /// Sends one 32-byte block to the given segment with command 0x52 and needs two frames
        /// back. The first is the normal command+1 reply, whose payload must be exactly 34 bytes;
        /// the second must be type 0x5F carrying the single byte 0x00. wdata must hold at least 32
        /// bytes. Any other reply shape returns false without a further retry.
        /// </summary>
        public bool WriteFlash(int segment, byte[] wdata)
        {
            int nr;
            int type;
            // Request layout is segment high byte, segment low byte, then the data, so segment
            // 0x0123 gives 0x01, 0x23; only the low 16 bits are sent. The same 34-byte array then
            // receives the reply payloads, so a payload longer than 34 bytes makes Read refuse it.
            byte[] buf = new byte[2 + 32];
            buf[0] = (byte)(segment >> 8);
            buf[1] = (byte)segment;

            // Write the 32 bytes to write.
            for (int i = 0; i < 32; i++) buf[i + 2] = wdata[i];
            if (!SendCommandWithReply(0x52, 34, buf, out nr)) return false;
            // nr is the payload length of the first reply frame, not the number of bytes sent.
            if (nr != 34) return false;

            // Read the reply.
            if (!ReadFrame(out type, out nr, buf)) return false;

            // Any type other than 0x5F, any length other than one, or a nonzero status byte counts
            // as a failed write.
            if (type == 0x5F && nr == 1 && buf[0] == 0x00) return true;
            return false;
        }

      /// <summary>
      /// Sends only the two segment bytes with command 0x50 and reads the reply into the same
      /// buffer. The reply payload must be 34 bytes; bytes 2 to 33 are copied to rdata, which must
      /// hold at least 32 bytes, and the first two payload bytes are skipped.
      /// </summary>
      public bool ReadFlash(int segment, byte[] rdata)
        {
            int nr;
            byte[] buf = new byte[2 + 32];
            buf[0] = (byte)(segment >> 8);
            buf[1] = (byte)segment;
            if (!SendCommandWithReply(0x50, 2, buf, out nr)) return false;
            if (nr != 34) return false;
            for (int i = 0; i < 32; i++) rdata[i] = buf[i + 2];
            return true;
        }

        /// <summary>
        /// Read-modify-write of two status bytes. Command 0xCE fills the 10-byte buffer, where
        /// payload bytes 1 and 2 become reg1 and reg2; command 0xB8 then writes them back in the
        /// order reg2, reg1.
        /// </summary>
        public bool EnableSensorInfoMode(bool bEnable, bool econ, bool simulatedData)
        {
            int nr;
            byte reg1;
            byte reg2;
            byte[] buf = new byte[10];

            if (!SendCommandWithReply(0xCE, 0, buf, out nr))
            {
System.Diagnostics.Trace.WriteLine("Could not acquire base status.");
                return false;
            }
            reg1 = buf[1];
            reg2 = buf[2];
            // Enabling clears the low two bits of reg1 and sets bit 0, so 0x0B becomes 0x09; econ
            // sets or clears bit 1 of reg2. Disabling clears the same two reg1 bits, sets bit 1
            // only for simulatedData, and always clears reg2 bit 1 whatever econ is.
            if (bEnable)
            {
                reg1 &= 0xFC;
                reg1 |= 0x01;
                if (econ) reg2 |= 0x02;
                else reg2 &= 0xFD;
            }
            else
            {
                reg1 &= 0xFC;
                if (simulatedData) reg1 |= 0x02;
                reg2 &= 0xFD;
            }
// X4 on a byte prints four hex digits, so 0x09 is logged as 0x0009.
System.Diagnostics.Trace.WriteLine("Setting base status 0x" + reg2.ToString("X4") + " 0x" + reg1.ToString("X4"));
            if (!SendCommandWithReply(0xB8, 2, new byte[2] { reg2, reg1 }, out nr))
            {
System.Diagnostics.Trace.WriteLine("Failed to apply settings to base!");
                return false;
            }
            // Only when disabling with econ set, a start without triggers, a 3 second run, a stop
            // and a flush follow the register write. Their results are not checked and do not
            // change the return value.
            if (!bEnable && econ) // Clear sensor dump SECs.
            {
                StartWithNoTriggers();
                System.Threading.Thread.Sleep(3000);
                Stop();
                Flush();
            }

            return true;
        }

        /// <summary>
        /// Sends 0x54 with no data. The first reply goes through SendCommandWithReply, so it must
        /// have type 0x55 and its payload must fit the one-byte buffer. A second frame then reports
        /// the outcome and must be type 0x5F with the single byte 0x00.
        /// </summary>
        public bool EraseFlash()
        {
            int nr, type;
            byte[] buf = new byte[1];

            if (!SendCommandWithReply(0x54, 0, buf, out nr)) return false;

            // Timeouts are raised to 2500 ms only for that second frame. They are put back to 1000
            // ms on both the failure and the success path, the same value Open sets.
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(2500, 2500);
            if (!ReadFrame(out type, out nr, buf))
            {
                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);
                return false;
            }
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);
            if (type == 0x5F && nr == 1 && buf[0] == 0x00) return true;
            return false;
        }

        /// <summary>
        /// Static probe that picks the first device whose serial-number product string starts with
        /// "base_", opens it and immediately closes it. Returns true only if both calls succeed. It
        /// writes the same static hUSBDevice and Status fields that instances use.
        /// </summary>
        public static bool IsBaseConnected()
        {
            int n = 0;
            int found = -1;
            StringBuilder s = new StringBuilder(256);

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_GetNumDevices(ref n);
            // If enumeration fails the loop is skipped and found stays -1, so the result is false.
            if (SLUSBXpressDLL.Status == (int)SI_RETURN.SUCCESS)
                for (int i = 0; i < n; i++)
                {
                    // The same StringBuilder is reused for every device, and only its first five
                    // characters are compared.
                    SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_GetProductString(i, s, (int)SLUSBXpressDLL.SI_RETURN.SI_RETURN_SERIAL_NUMBER);
                    string ss = s.ToString(0, 5);
                    if (ss == "base_")
                    {
                        found = i;
                        break;
                    }
                }
            if (found == -1) return false;

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Open(found, ref SLUSBXpressDLL.hUSBDevice);
            if (SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);
            if (SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            return true;
        }

        /// <summary>
        /// Shows message boxes when the device cannot be found or opened.
        /// </summary>
        public bool Open()
        {
            return Open(true);
        }

        /// <summary>
        /// Same search as IsBaseConnected, but the device stays open; the 1000 ms timeouts are set
        /// before SI_Open. open becomes true only after a successful open. showMessages controls
        /// only the message boxes, not the result.
        /// </summary>
        public bool Open(bool showMessages)
        {
            int n = 0;
            int found = -1;
            StringBuilder s = new StringBuilder(256);

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_GetNumDevices(ref n);
            if(SLUSBXpressDLL.Status == (int)SI_RETURN.SUCCESS)
                for(int i=0;i<n;i++)
                {
                    SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_GetProductString(i, s, (int)SLUSBXpressDLL.SI_RETURN.SI_RETURN_SERIAL_NUMBER);
                    string ss = s.ToString(0, 5);
                    if( ss == "base_")
                    {
                        found = i;
                        break;
                    }
                }
            // found stays -1 both when enumeration fails and when no serial string starts with
            // "base_"; only the first match is ever used.
            if(found == -1)
            {
                if (showMessages) MessageBox.Show("Error finding USB device!");
                return false;
            }
            
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Open(found, ref SLUSBXpressDLL.hUSBDevice);
            if (SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS)
            {
                if (showMessages) MessageBox.Show("Error opening USB device!");
                return false;
            }

            open = true;
            return true;
        }

        /// <summary>
        /// open is cleared even when SI_Close fails, so later SendCommandWithReply calls on this
        /// instance will open the device again.
        /// </summary>
        public void Close()
        {
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Close(SLUSBXpressDLL.hUSBDevice);
            if (SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS)
            {
                MessageBox.Show("Error closing USB device!");
            }
            open = false;
        }

        /// <summary>
        /// Blocks until exactly num bytes are stored in buf from index 0, calling SI_Read for the
        /// remainder each time. For num = 5 with reads returning 2 and then 3 bytes, count goes 0,
        /// 2, 5. A non-success status returns false with earlier bytes left in buf, and a buffer
        /// shorter than num is refused before any read.
        /// </summary>
        public bool Read(int num, byte[] buf)
        {
            int actual = 0;
            int count = 0;
            if (buf.Length < num)
            {
                MessageBox.Show("BaseComms.Read called with inadequate buffer size!");
                return false;
            }
            while (count < num)
            {
                // ref buf[count] passes the next free element, so each read appends after the
                // bytes already received.
                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Read(SLUSBXpressDLL.hUSBDevice, ref buf[count], num - count, ref actual, 0);
                if (SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS)
                {
                    System.Diagnostics.Trace.WriteLine("Read count = " + num + " failed, status = " + SLUSBXpressDLL.Status);
                    return false;
                }
                count += actual;
            }

            return true;
        }

        /// <summary>
        /// Write-only: sends 0xA4 with a zero length byte and does not read any reply.
        /// </summary>
        public bool Abort()
        {
            int num = 0;

            byte[] buf = new byte[] { 0xA4, 0 };

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], 2, ref num, 0);
            if (num != 2 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            return true;
        }

        /// <summary>
        /// Write-only like Abort: sends 0xA0, length 1, then sensorNumber cut to its low byte, so
        /// 257 is sent as 1.
        /// </summary>
        public bool PairRequest(int sensorNumber)
        {
            int num = 0;

            byte[] buf = new byte[] { 0xA0, 1, (byte)sensorNumber };

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], 3, ref num, 0);
            if (num != 3 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            return true;
        }

        /// <summary>
        /// Sends 0xF0 with no data, then expects a frame of type 0xF1. The 2-byte buf is reused for
        /// the reply, so a payload longer than two bytes makes ReadFrame fail. A missing or wrong
        /// reply shows a message box. The other start methods follow this pattern with their own
        /// command and command+1 acknowledgement.
        /// </summary>
        public bool Start()
        {
            int num = 0;
            int ack;
            byte[] buf = new byte[] { 0xF0, 0 };

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], 2, ref num, 0);
            if (num != 2 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            if (!ReadFrame(out ack, out num, buf) || ack != 0xF1)
            {
                MessageBox.Show("Start reply not received!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Command 0xF4, acknowledged by 0xF5.
        /// </summary>
        public bool StartWithTriggers()
        {
            int num = 0;
            int ack;
            byte[] buf = new byte[] { 0xF4, 0 };

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], 2, ref num, 0);
            if (num != 2 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            if (!ReadFrame(out ack, out num, buf) || ack != 0xF5)
            {
                MessageBox.Show("Start reply not received!");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Command 0xF6, acknowledged by 0xF7; EnableSensorInfoMode uses it for a short run.
        /// </summary>
        public bool StartWithNoTriggers()
        {
            int num = 0;
            int ack;
            byte[] buf = new byte[] { 0xF6, 0 };

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], 2, ref num, 0);
            if (num != 2 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            if (!ReadFrame(out ack, out num, buf) || ack != 0xF7)
            {
                MessageBox.Show("Start reply not received!");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Command 0xEC, acknowledged by 0xED.
        /// </summary>
        public bool StartWithStartTrigger()
        {
            int num = 0;
            int ack;
            byte[] buf = new byte[] { 0xEC, 0 };

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], 2, ref num, 0);
            if (num != 2 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            if (!ReadFrame(out ack, out num, buf) || ack != 0xED)
            {
                MessageBox.Show("Start reply not received!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Command 0xEE, acknowledged by 0xEF.
        /// </summary>
        public bool StartWithStopTrigger()
        {
            int num = 0;
            int ack;
            byte[] buf = new byte[] { 0xEE, 0 };

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], 2, ref num, 0);
            if (num != 2 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            if (!ReadFrame(out ack, out num, buf) || ack != 0xEF)
            {
                MessageBox.Show("Start reply not received!");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Sends 0xF2, then reads and discards frames until one of type 0xF3 arrives. Returns false
        /// when the write fails or when a frame read fails before 0xF3 is seen. The 256-byte buffer
        /// fits any payload, because the one-byte length field caps it at 255.
        /// </summary>
        public bool Stop()
        {
            int num = 0;
            int ack;
            byte[] buf = new byte[] { 0xF2, 0 };

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], 2, ref num, 0);
            if (num != 2 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS)
            {
                MessageBox.Show("Could not send stop command!");
                return false;
            }

            // Sometimes there's an errant location info instead of a comm info stopped response
            buf = new byte[256];
            while (ReadFrame(out ack, out num, buf))
                if (ack == 0xF3) return true;

            return false;
        }

        /// <summary>
        /// Frames a message as command, length, then n data bytes in a 36-byte buffer, so n can be
        /// at most 34. data is not touched when n is 0, which lets callers pass null. Success needs
        /// the write to report exactly n + 2 bytes. No reply is read.
        /// </summary>
        public bool SendCommand(byte command, int n, byte[] data)
        {
            int num = 0;
            byte[] buf = new byte[36];

            buf[0] = command;
            buf[1] = (byte)n;
            for (int i = 0; i < n; i++) buf[2 + i] = data[i];

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice, ref buf[0], n + 2, ref num, 0);
            if (num != n + 2 || SLUSBXpressDLL.Status != (int)SI_RETURN.SUCCESS) return false;

            return true;
        }

        /// <summary>
        /// Opens the device for this one exchange only when this instance has not opened it, and
        /// closes it again afterwards. On success data holds the reply payload and nr holds its
        /// length.
        /// </summary>
        public bool SendCommandWithReply(byte command, int n, byte[] data, out int nr)
        {
            int retries = 0;
            return SendCommandWithReplyInternal(command, n, data, out nr, ref retries);
        }

        /// <summary>
        /// With connect true the device is opened before and closed after every attempt, regardless
        /// of the open field. With connect false no open or close is done, so the device must
        /// already be open.
        /// </summary>
        public bool SendCommandWithReply(byte command, int n, byte[] data, out int nr, bool connect)
        {
            int retries = 0;
            return SendCommandWithReplyInternal(command, n, data, out nr, connect, ref retries);
        }

        /// <summary>
        /// Recursive core of the connect overload. retries is shared through ref by all nested
        /// attempts, so the limit counts the whole call. Reply frames are read into data, so the
        /// caller's request buffer is overwritten by the reply payload. A send failure returns
        /// false at once. A lost-synch reply (failed read, or type 0xFF, 0x16 or 0x07) leads to
        /// resynch or reset and a retry; any other type besides command+1 leads to a flush and a
        /// retry.
        /// </summary>
        bool SendCommandWithReplyInternal(byte command, int n, byte[] data, out int nr, bool connect, ref int retries)
        {
            int type;
            nr = 0;
            if (connect && !Open()) return false;
            if (!SendCommand(command, n, data))
            {
                if (connect) Close(); return false;
            }
            if (ReadFrame(out type, out nr, data) == false || type == 0xFF || type == 0x16 || type == 0x07)
            { // Lost synch
                retries++;
                // retries > 5 means the sixth failed attempt in one call shows the message and
                // ends the whole process with exit code 0 instead of returning false.
                if (retries > 5)
                {
                    MessageBox.Show("Unable to synchronize USB communication.  Please power cycle the base before restarting the program.", 
                        "Trigno Communication Error", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
System.Diagnostics.Trace.WriteLine("Resync to USB  (attempt " + retries + ")...");

                // Sometimes the interface chip goes insane.  In this case the only option is to 
                // wait for the WDT to reboot it, the other case is to try a resynch.  We don't 
                // know what we are getting, but the case of a bad reply that is not just 
                // echo of the command cannot have been generated by the insane interface chip.
                // It looks like we should only try resynch if the ack is some sort of valid
                // garbage value, but it doesn't really seem to harm resynch for the 0xFF case.

                bool failed = false; // Resynch

                // For any type other than 0xFF, the incoming stream is scanned for a 0x02 byte,
                // then five more bytes are read and checked against a fixed pattern. Any failing
                // read sets failed.
                if (type != 0xFF)
                {
                    byte[] buf = new byte[1];
                    byte[] resynchpat = new byte[5];

                    do
                    {
                        while (buf[0] != 0x02)
                        {
                            if (!Read(1, buf))
                            {
                                failed = true; break;
                            }
                        }

                        if (!Read(5, resynchpat))
                        {
                            failed = true;
                            break;
                        }
                    } while (!failed &&
                            (resynchpat[0] != 0x14
                            && resynchpat[1] != 0xDE
                            && resynchpat[2] != 0x15
                            && resynchpat[3] != 0x00
                            && resynchpat[4] != 0x45));
                }
                // In case we couldn't resynch by trying again, so possibly require the full
                // reset here.
                if (failed)
                {
                    if (connect) Close();
                    // A read failure during the scan skips the reset and retries the command at
                    // once, with the retry count already raised.
                    return this.SendCommandWithReplyInternal(command, n, data, out nr, connect, ref retries);
                }

// Reset path, also taken for type 0xFF. It flushes the driver buffers, sends command 0xFA without
// waiting for a reply, and waits 3 seconds here. It then flushes again, so output produced by the
// reset is discarded before the command is retried.
System.Diagnostics.Trace.WriteLine("Resetting, wait 5 sec...");
                System.Threading.Thread.Sleep(100);
                SLUSBXpressDLL.SI_FlushBuffers(SLUSBXpressDLL.hUSBDevice, 0, 0);
                SendCommand(0xFA, 0, null);
                System.Threading.Thread.Sleep(3000);
                SLUSBXpressDLL.SI_FlushBuffers(SLUSBXpressDLL.hUSBDevice, 0, 0);
                if (connect) Close();
                return this.SendCommandWithReplyInternal(command, n, data, out nr, connect, ref retries);
            }
            // Example: command 0xCE must be answered with type 0xCF; any other type counts as a
            // transient error.
            if (type != command + 1)
            { // Transient, retry.
                retries++;
                if (retries > 5)
                {
                    MessageBox.Show("Unable to synchronize USB communication.  Please power cycle the base before restarting the program.",
                        "Trigno Communication Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    Environment.Exit(0);
                }

System.Diagnostics.Trace.WriteLine("Invalid reply (sent " + command.ToString("X2") + " got " + type.ToString("X2") + "), retrying...");
                // This overload flushes pending input before retrying; the overload without the
                // connect flag does not.
                this.Flush();
                if (connect) Close();
                return this.SendCommandWithReplyInternal(command, n, data, out nr, connect, ref retries);
            }
            // Reached only when type equals command + 1, so this fires for command 0xFA, as sent
            // by ResetBase, and waits 10 seconds here.
            if (type == 0xFB)
            {
                // Have to wait for reflash.
                Thread.Sleep(10000);
            }
            if (retries > 0)
            {
System.Diagnostics.Trace.WriteLine("...success!");
            }
            if (connect) Close();
            return true;

        }


        /// <summary>
        /// Same recovery scheme for the overload that relies on the open field. disconnect records
        /// whether this call opened the device, so only a device opened here is closed on each exit
        /// or before each retry. It differs from the connect variant in three ways: a 5 second wait
        /// after the reset command, no flush before a transient retry, and a 3 second wait after a
        /// 0xFB reply.
        /// </summary>
        bool SendCommandWithReplyInternal(byte command, int n, byte[] data, 
                                          out int nr, ref int retries)
        {
            int type;
            nr = 0;
            bool disconnect = false;
            // After Close on a retry path, open is false again, so each recursive attempt reopens
            // the device itself.
            if (!open) { if (!Open()) return false; disconnect = true; }
            if (!SendCommand(command, n, data))
            {
                if (disconnect) Close(); 
                return false;
            }
            if (ReadFrame(out type, out nr, data) == false || type == 0xFF || type == 0x16 || type == 0x07)
            { // Lost synch
                retries++;

                // Same limit as the connect variant: the sixth failure exits the process.
                if (retries > 5)
                {
                    MessageBox.Show("Unable to synchronize USB communication.  Please power cycle the base before restarting the program.",
                        "Trigno Communication Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
                System.Diagnostics.Trace.WriteLine("Resync to USB  (attempt " + retries + ")...");


                // Sometimes the interface chip goes insane.  In this case the only option is to 
                // wait for the WDT to reboot it, the other case is to try a resynch.  We don't 
                // know what we are getting, but the case of a bad reply that is not just 
                // echo of the command cannot have been generated by the insane interface chip.
                // It looks like we should only try resynch if the ack is some sort of valid
                // garbage value, but it doesn't really seem to harm resynch for the 0xFF case.

                bool failed = false; // Resynch

                if (type != 0xFF)
                {
                    byte[] buf = new byte[1];
                    byte[] resynchpat = new byte[5];

                    do
                    {
                        while (buf[0] != 0x02)
                        {
                            if (!Read(1, buf))
                            {
                                failed = true; break;
                            }
                        }

                        if (!Read(5, resynchpat))
                        {
                            failed = true;
                            break;
                        }
                    } while (!failed &&
                            (resynchpat[0] != 0x14
                            && resynchpat[1] != 0xDE
                            && resynchpat[2] != 0x15
                            && resynchpat[3] != 0x00
                            && resynchpat[4] != 0x45));
                }
                // In case we couldn't resynch by trying again, so possibly require the full
                // reset here.
                if (failed)
                {
                    if (disconnect) Close();
                    return this.SendCommandWithReplyInternal(command, n, data, out nr, ref retries);
                }

                System.Diagnostics.Trace.WriteLine("Resetting, wait 5 sec...");
                System.Threading.Thread.Sleep(100);
                SLUSBXpressDLL.SI_FlushBuffers(SLUSBXpressDLL.hUSBDevice, 0, 0);
                SendCommand(0xFA, 0, null);
                // 5 seconds here, against 3 in the connect variant.
                System.Threading.Thread.Sleep(5000);
                SLUSBXpressDLL.SI_FlushBuffers(SLUSBXpressDLL.hUSBDevice, 0, 0);
                if (disconnect) Close();
                return this.SendCommandWithReplyInternal(command, n, data, out nr, ref retries);
            }
            if (type != command + 1)
            { // Transient, retry.
                retries++;
                if (retries > 5)
                {
                    MessageBox.Show("Unable to synchronize USB communication.  Please power cycle the base before restarting the program.",
                        "Trigno Communication Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    Environment.Exit(0);
                }

System.Diagnostics.Trace.WriteLine("Invalid reply, retrying...");
                if (disconnect) Close();
                return this.SendCommandWithReplyInternal(command, n, data, out nr, ref retries);
            }
            // Only command 0xFA can produce this, since type must already equal command + 1.
            if (type == 0xFB)
            {
                // Have to wait for reflash.
                Thread.Sleep(3000);
            }
            if (retries > 0)
            {
System.Diagnostics.Trace.WriteLine("...success!");
            }
            if (disconnect) Close();
            return true;

        }


        /// <summary>
        /// Reads the two-byte header, type then payload length, and then exactly that many payload
        /// bytes into buf from index 0. type and n are zeroed first, so a failed header read
        /// reports 0, 0; if the payload read fails, they keep the header values. A zero length
        /// reads no payload, so buf may then be small.
        /// </summary>
        public bool ReadFrame(out int type, out int n, byte[] buf)
        {
            byte[] header = new byte[2];
            type = 0;
            n = 0;
            if (!Read(2, header)) return false;
            type = header[0]; n = header[1];
            if(n > 0) if (!Read(n, buf)) return false;
            return true;
        }

        /// <summary>
        /// Reads and discards one byte at a time until Read returns false.
        /// </summary>
        public void Flush()
        {
            byte[] b = new byte[1];
            while (Read(1, b));
        }

        /// <summary>
        /// Always returns false, after asserting with the given message.
        /// </summary>
        public bool EnableUpsampling(bool enable)
        {
            System.Diagnostics.Trace.Assert(false, "Upsampling not supported.");
            return false;
        }

        /// <summary>
        /// Sends 0xFA through the retrying path. The 1024-byte buffer takes any reply payload,
        /// since the length byte caps it at 255. The matching 0xFB reply makes
        /// SendCommandWithReplyInternal wait before returning.
        /// </summary>
        public void ResetBase()
        {
            // Send reset command
            int nr;

            byte[] buf = new byte[1024];

            if (!SendCommandWithReply(0xFA, 0, buf, out nr))
                MessageBox.Show("Failed to reset base!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Sends command 0xB4 with four bytes: pin1 as a high/low pair, then pin2 as a pair. Each
        /// pin value is 0 or 1, so its high byte, the value shifted right by 8, is 0. For example,
        /// pin1 true and pin2 false gives 0x00, 0x01, 0x00, 0x00.
        /// </summary>
        public bool SetDIOPins(bool pin1, bool pin2)
        {
            int nr;
            byte reg1 = 0;
            byte reg2 = 0;
            byte reg3 = 0;
            byte reg4 = 0;

            reg1 = (byte)((pin2 ? 0x01 : 0x00) >> 8);
            reg2 = (pin2 ? (byte)0x01 : (byte)0x00);
            
            reg3 = (byte)((pin1 ? 0x01 : 0x00) >> 8);
            reg4 = (pin1 ? (byte)0x01 : (byte)0x00);
            
            if (!SendCommandWithReply(0xB4, 4, new byte[] { reg3, reg4, reg1, reg2 }, out nr))
            {
                MessageBox.Show("Failed to set digital I/O lines!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads status with 0xCE, then drives the 0xB4 lines with 0xFF or 0x00 bytes:
        /// AccChipSelect sets the first pair and AccRangeHi the second. Next it writes reg2 and
        /// reg1 back through 0xB8 as they were read, then reads status again and logs it. Each
        /// failure shows a message box and returns false, leaving earlier steps applied.
        /// </summary>
        public bool SetSettings(bool AccChipSelect, bool AccRangeHi, bool DGMSimulatedData, bool DGMRfTestMode, bool Upsampling, bool DGMUsbDataOutputControl, bool DGMDacSincCorrection, bool DGMAnalogBoardOff)
        {
            byte reg1 = 0;
            byte reg2 = 0;
            int nr;
            byte[] buf = new byte[10];

            if (!SendCommandWithReply(0xCE, 0, buf, out nr))
            {
                MessageBox.Show("Could not acquire base status.");
                return false;
            }
            reg1 = buf[1];
            reg2 = buf[2];

            byte reg1a, reg1b;
            byte reg3a = 0;
            byte reg3b = 0;
            reg1a = AccRangeHi ? (byte)0xFF : (byte)0x00;
            reg1b = AccRangeHi ? (byte)0xFF : (byte)0x00;
            reg3a = AccChipSelect ? (byte)0xFF : (byte)0x00;
            reg3b = AccChipSelect ? (byte)0xFF : (byte)0x00;

            // Configure accelerometer.
            if (!SendCommandWithReply(0xB4, 4, new byte[] { reg3a, reg3b, reg1a, reg1b }, out nr))
            {
                MessageBox.Show("Failed to set digital I/O lines!");
                return false;
            }

            // Apply settings
            if (!SendCommandWithReply(0xB8, 2, new byte[2] { reg2, reg1 }
                                    , out nr))
            {
                MessageBox.Show("Failed to apply settings to base!");
                return false;
            }

            // Verify
            if (!SendCommandWithReply(0xCE, 0, buf, out nr))
            {
                MessageBox.Show("Could not acquire base status.");
                return false;
            }
            reg1 = buf[1];
            reg2 = buf[2];
            // The re-read values are only logged, not compared with what was written.
            System.Diagnostics.Trace.WriteLine("Set base data gathering configuration = 0x" + reg2.ToString("X4") + " 0x" + reg1.ToString("X4"));

            return true;
        }

        /// <summary>
        /// Same sequence as SetSettings, but the 0xB4 bytes come from the two pin flags, built as
        /// in SetDIOPins. The status bytes are written back unchanged.
        /// </summary>
        public bool SetSettingsWithDIO(bool pin1, bool pin2, bool DGMSimulatedData, bool DGMRfTestMode, bool Upsampling, bool DGMUsbDataOutputControl, bool DGMDacSincCorrection, bool DGMAnalogBoardOff)
        {
            byte reg1 = 0;
            byte reg2 = 0;
            int nr;
            byte[] buf = new byte[10];

            // Read status so we dont lose the state of the accelerometer.
            if (!SendCommandWithReply(0xCE, 0, buf, out nr))
            {
                MessageBox.Show("Could not acquire base status.");
                return false;
            }
            reg1 = buf[1];
            reg2 = buf[2];

            // Write the DIO
            byte reg1a, reg1b;
            byte reg3a = 0;
            byte reg3b = 0;
            reg1a = (byte)((pin2 ? 0x01 : 0x00) >> 8);
            reg1b = (pin2 ? (byte)0x01 : (byte)0x00);
            reg3a = (byte)((pin1 ? 0x01 : 0x00) >> 8);
            reg3b = (pin1 ? (byte)0x01 : (byte)0x00);

            // Configure accelerometer.
            if (!SendCommandWithReply(0xB4
                                              , 4
                                              , new byte[]{reg3a, reg3b, reg1a, reg1b}
                                              , out nr))
            {
                MessageBox.Show("Failed to set digital I/O lines!");
                return false;
            }

            // Apply settings
            if (!SendCommandWithReply(0xB8, 2, new byte[2] { reg2, reg1 }
                                    , out nr))
            {
                MessageBox.Show("Failed to apply settings to base!");
                return false;
            }

            // Verify
            if (!SendCommandWithReply(0xCE, 0, buf, out nr))
            {
                MessageBox.Show("Could not acquire base status.");
                return false;
            }
            reg1 = buf[1];
            reg2 = buf[2];
            System.Diagnostics.Trace.WriteLine("Set base data gathering configuration = 0x" + reg2.ToString("X4") + " 0x" + reg1.ToString("X4"));

            return true;
        }


        /// <summary>
        /// Every exchange here uses the connect overload, so the device is opened and closed around
        /// each of the four commands. AccRangeHi sets all four 0xB4 bytes to 0xFF or 0x00. reg1 and
        /// reg2 from the first status read are then changed bit by bit before being written with
        /// 0xB8.
        /// </summary>
        public bool SetSettings(bool AccRangeHi, bool DGMSimulatedData, bool DGMRfTestMode, bool Upsampling, bool DGMUsbDataOutputControl, bool DGMDacSincCorrection, bool DGMAnalogBoardOff)
        {
            byte reg1 = 0;
            byte reg2 = 0;
            int nr;
            byte[] buf = new byte[10];

            if (!SendCommandWithReply(0xCE, 0, buf, out nr,true))
            {
                MessageBox.Show("Could not acquire base status.");
                return false;
            }
            reg1 = buf[1];
            reg2 = buf[2];

            byte reg1a, reg1b;
            byte reg3a = 0;
            byte reg3b = 0;
            reg1a = AccRangeHi ? (byte)0xFF : (byte)0x00;
            reg1b = AccRangeHi ? (byte)0xFF : (byte)0x00;
            reg3a = AccRangeHi ? (byte)0xFF : (byte)0x00;
            reg3b = AccRangeHi ? (byte)0xFF : (byte)0x00;

            // Configure accelerometer.
            if (!SendCommandWithReply(0xB4
                                              , 4
                                              , new byte[] { reg3a, reg3b, reg1a, reg1b }
                                              , out nr, true))
            {
                MessageBox.Show("Failed to set digital I/O lines!");
                return false;
            }

            // Set simulated data.
            if (DGMSimulatedData)
            {
                // Simulated data sets bit 1 and clears bit 0 of reg1, so 0x05 becomes 0x06.
                // Otherwise both low bits are cleared, so 0x05 becomes 0x04.
                reg1 |= 0x02;
                reg1 &= 0xFE;
            }
            else reg1 &= 0xFC;

            // Both flags are expected to be false; neither one sets any bit below.
            System.Diagnostics.Trace.Assert(DGMRfTestMode == false);
            System.Diagnostics.Trace.Assert(Upsampling == false);

            // Set the USB optimization.
            if (DGMUsbDataOutputControl) reg1 |= 0x08;
            else reg1 &= 0xF7;

            // Set the DAC sinc correction.
            if (DGMDacSincCorrection) reg1 |= 0x10;
            else reg1 &= 0xEF;

            // Turn off the accelerometer for economy, must be set in frequent mode at all time.
            if (DGMAnalogBoardOff) reg2 |= 0x02;
            else reg2 &= 0xFD;

            // Apply settings
            if (!SendCommandWithReply(0xB8, 2, new byte[2] { reg2, reg1 }
                                    , out nr, true))
            {
                MessageBox.Show("Failed to apply settings to base!");
                return false;
            }

            // Verify
            if (!SendCommandWithReply(0xCE, 0, buf, out nr, true))
            {
                MessageBox.Show("Could not acquire base status.");
                return false;
            }
            // As in the other settings methods, the re-read bytes are only logged.
            reg1 = buf[1];
            reg2 = buf[2];
            System.Diagnostics.Trace.WriteLine("Set base data gathering configuration = 0x" + reg2.ToString("X4") + " 0x" + reg1.ToString("X4"));

            return true;
        }
    }
}
