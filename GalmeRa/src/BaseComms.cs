/*
 * Talks to one base station through a USB driver library. It finds the devices whose serial string
 * begins with "base_" and opens the one chosen by the instance index. It then exchanges frames
 * made of a type byte, a length byte and that many payload bytes. Read gathers exact byte counts,
 * ReadFrame splits one frame on top of it, and the command methods write a frame and check the
 * reply type against the command. SendCommandWithReply opens and closes the device itself when it
 * is not open, and retries with resynchronization and a base reset. The handle, the open flag and
 * the last driver status are shared fields, so Open must succeed before the other calls use the
 * handle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using Base;


namespace GalmeRa
{
    public class BaseComms
    {
        /// <summary>
        /// instanceID is a zero-based position among the matching bases that Open finds, not a raw
        /// device index.
        /// </summary>
        public BaseComms(int instanceID)
        {
            m_instanceID = instanceID;
        }

        //On a dockable station, there could be multiple bases connected, each with a different product id.
        static public int CountConnectedBases()
        {
            int numDevices = 0;

            Dictionary<int, string> baseDevices = new Dictionary<int, string>();
            System.Text.StringBuilder prodString = new System.Text.StringBuilder(256);

            // If the device count call fails, the loop is skipped and the dictionary stays empty,
            // so the result is 0.
            if (SLUSBXpressDLL.SI_GetNumDevices(ref numDevices) == (int)SLUSBXpressDLL.SI_RETURN.SI_SUCCESS)
            {
                for (int i = 0; i < numDevices; i++)
                {
                    // Each device's serial string is read into the same builder. Only those
                    // starting with "base_" are counted, so other devices on the same station are
                    // ignored.
                    SLUSBXpressDLL.SI_GetProductString(i, prodString, (int)SLUSBXpressDLL.SI_RETURN.SI_RETURN_SERIAL_NUMBER);
                    String devsn = prodString.ToString();
                    if (devsn.StartsWith("base_"))
                        baseDevices.Add(i, devsn);
                }
            }

            return baseDevices.Count;
        }

        public Boolean Open()
        {
            return Open(true);
        }

        public Boolean Open(Boolean showMessages)
        {
            int numDevices = 0;

            Dictionary<int, string> baseDevices = new Dictionary<int, string>();
            System.Text.StringBuilder prodString = new System.Text.StringBuilder(256);

            // This is the same scan as CountConnectedBases, but the matches are kept keyed by
            // device index so that one of them can be chosen.
            Status = SLUSBXpressDLL.SI_GetNumDevices(ref numDevices);
            if (Status == (int)SLUSBXpressDLL.SI_RETURN.SI_SUCCESS)
            {
                for (int i = 0; i < numDevices; i++)
                {
                    Status = SLUSBXpressDLL.SI_GetProductString(i, prodString, (int)SLUSBXpressDLL.SI_RETURN.SI_RETURN_SERIAL_NUMBER);
                    String devsn = prodString.ToString();
                    if (devsn.StartsWith("base_"))
                        baseDevices.Add(i, devsn);
                }
            }

            // When no base is found, the method fails without touching the handle or the open
            // flag.
            if (baseDevices.Count == 0)
                return false;

            // Read and write timeouts are set to 1000 ms before opening; EraseFlash raises them
            // for one read and then restores this value.
            Status = SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);
            int first = -1;
            int index = 0;
            // Walks the matches, counting from zero, until the count equals m_instanceID. For
            // example, if devices 0 to 3 are attached, only 1 and 3 are bases and they are yielded
            // in that order, instance 1 selects device 3.
            foreach (KeyValuePair<int, string> indexField in baseDevices)
            {
                if (index == m_instanceID)
                {
                    first = indexField.Key;
                    break;
                }
                index++;
            }

            Status = SLUSBXpressDLL.SI_Open(first, ref hUSBDevice);
            
            if (Status != (int)SLUSBXpressDLL.SI_RETURN.SI_SUCCESS)
                return false;

            // open is the flag SendCommandWithReply checks to decide whether it must open and
            // close the device around a command.
            open = true;
            return true;
        }

        public void Close()
        {
            // open is cleared whatever the driver returns, so the next SendCommandWithReply will
            // try to open the device again.
            Status = SLUSBXpressDLL.SI_Close(hUSBDevice);
            open = false;
        }

        /// <summary>
        /// Fills buf from index 0 with exactly num bytes, calling the driver until the running
        /// position reaches num. For num 5, a read of 2 bytes and then one of 3 ends the loop at
        /// pos 5. It fails at once if buf is shorter than num or if any driver read fails.
        /// </summary>
        public Boolean Read(Int32 num, byte[] buf)
        {
            int count = 0;
            int pos = 0;
            if (buf.Length < num)
                return false;

            while (pos < num)
            {
                // Each call asks only for the bytes still missing and writes them after the bytes
                // already received.
                Status = SLUSBXpressDLL.SI_Read(hUSBDevice, ref buf[pos], num - pos, ref count, 0);
                if (Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                {
                    System.Diagnostics.Trace.WriteLine("Read count = " + num + " failed, status = " + Status);
                    return false;
                }
                pos += count;
            }

            return true;
        }

        //added to alleviate lockout on a base when a sensor requests a pair action
        //but the user does not complete the operation
        public Boolean Abort()
        {
            //turn off pairing
            Int32 count = 0;
            // Writes a two-byte frame with an empty payload and reads no reply; success only means
            // the driver accepted both bytes.
            byte[] data = new byte[] { 0xA4, 0x00 };
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref data[0], 2, ref count, 0);
            if (count != 2 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;
            return true;
        }

        public Boolean PairRequest(int sensorNumber)
        {
            // send the sensorversion command
            Int32 count = 0;
            // The sensor number is cast to one byte. The reply frames are left for the caller to
            // read.
            byte[] b = new byte[] { 0xA0, 0x01, (byte)sensorNumber };
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref b[0], 3, ref count, 0);
            if (count != 3 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;
            return true;
        }

        public Boolean Start()
        {
            // send the start command
            int count = 0;
            // A start frame has an empty payload. The same two-byte array then receives the reply
            // body, so a reply with more than two payload bytes makes ReadFrame fail.
            byte[] data = new byte[] { 0xf0, 0x00 };
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref data[0], 2, ref count, 0);
            if (count != 2 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            // read the response
            int type = 0;
            if (ReadFrame(out type, out count, data))
            {
                // The reply type must be the command plus one, so 0xf0 expects 0xf1; the other
                // start variants below pair their codes the same way.
                if (type != 0xf1)
                    return false;
            }
            else
                return false;
            return true;
        }

        public Boolean StartWithTriggers()
        {
            // send the start command
            int count = 0;
            // Same exchange as Start, with command 0xf4 and expected reply 0xf5.
            byte[] data = new byte[] { 0xf4, 0x00 };
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref data[0], 2, ref count, 0);
            if (count != 2 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            // read the response
            int type = 0;
            if (ReadFrame(out type, out count, data))
            {
                if (type != 0xf5)
                    return false;
            }
            else
                return false;
            return true;
        }

        public Boolean StartWithNoTriggers()
        {
            // send the start command
            int count = 0;
            byte[] data = new byte[] { 0xf6, 0x00 };
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref data[0], 2, ref count, 0);
            if (count != 2 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            // read the response
            int type = 0;
            if (ReadFrame(out type, out count, data))
            {
                if (type != 0xf7)
                    return false;
            }
            else
                return false;
            return true;
        }

        public Boolean StartWithStartTrigger()
        {
            // send the start command
            int count = 0;
            // Same exchange as Start, with command 0xec and expected reply 0xed.
            byte[] data = new byte[] { 0xec, 0x00 };
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref data[0], 2, ref count, 0);
            if (count != 2 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            // read the response
            int type = 0;
            if (ReadFrame(out type, out count, data))
            {
                if (type != 0xed)
                    return false;
            }
            else
                return false;
            return true;
        }

        public Boolean StartWithStopTrigger()
        {
            // send the start command
            int count = 0;
            byte[] data = new byte[] { 0xee, 0x00 };
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref data[0], 2, ref count, 0);
            if (count != 2 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            // read the response
            int type = 0;
            if (ReadFrame(out type, out count, data))
            {
                if (type != 0xef)
                    return false;
            }
            else
                return false;
            return true;
        }

        public Boolean Stop()
        {
            //
            // send the stop command
            //
            int count = 0;
            byte[] data = new byte[] { 0xf2, 0x00 };
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref data[0], 2, ref count, 0);
            if (count != 2 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            //
            // read the stop frame back, this last stop frame is the actual response to the command
            //
            data = new byte[256];
            int type;
            // Frames from the base are read and dropped until one of type 0xf3 arrives. The
            // 256-byte buffer holds any body, since the length byte is at most 255. A failed read
            // ends the loop and returns false.
            while (ReadFrame(out type, out count, data))
            {
                if (type == 0xf3)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the command byte, the length byte and n payload bytes in a 36-byte buffer, so n
        /// may be at most 34. data may be null only when n is 0, as with the reset command 0xFA. No
        /// reply is read.
        /// </summary>
        public Boolean SendCommand(Byte command, int n, byte[] data)
        {
            int count = 0;

            // fill the buffer with the command
            byte[] buf = new byte[36];
            buf[0] = command;
            buf[1] = (byte)n;
            for (int i = 0; i < n; ++i)
                buf[2 + i] = data[i];

            // send the buffer to the base
            Status = SLUSBXpressDLL.SI_Write(hUSBDevice, ref buf[0], n + 2, ref count, 0);
            if (count != n + 2 || Status != (int)SLUSBXpressDLL.SI_STATUS.SI_SUCCESS)
                return false;

            return true;
        }

        public Boolean SendCommandWithReply(byte command, int n, byte[] data, out int nr)
        {
            int retries = 0;
            // retries starts at zero here and is passed by reference through every retry, so the
            // limit counts all failures of one call together.
            return SendCommandWithReplyInternal(command, n, data, out nr, ref retries);
        }

        private Boolean SendCommandWithReplyInternal(byte command, int n, byte[] data, out int nr, ref int retries)
        {
            int type = 0;
            nr = 0;
            Boolean needToClose = false;
            // When the device is closed, it is opened for this one exchange and closed again on
            // every return path, including before each retry, which then reopens it.
            if (open == false)
            {
                //we were told to open ourselves
                if (false == Open())
                    return false;

                needToClose = true;
            }

            Boolean success = SendCommand(command, n, data);
            if (!success)
            {
                if (needToClose) Close();
                return false;
            }
            // A failed read, or a reply of type 0xff, 0x16 or 0x07, counts as lost sync. The reply
            // is read apart from the payload, so a retry sends the payload unchanged.
            byte[] reply = new byte[data.Length];
            if (!ReadFrame(out type, out nr, reply) ||
                 type == 0xff ||
                 type == 0x16 ||
                 type == 0x07)
            {
                retries++;

                // A sixth failure shows a modal error box and gives up.
                if (retries > 5 /* tunable */)
                {
                    MessageBox.Show("Unable to synchronize USB communication.  Please power cycle the base and refresh devices.",
                        "Trigno Communication Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (needToClose) Close();
                    return false;
                }

                success = false;
                // After a 0xff reply no scan is made, and the code goes straight to the reset
                // below.
                if (type != 0xff)
                {
                    byte[] s = new byte[1];
                    byte[] header = new byte[5];

                    while (true)
                    {
                        // Bytes are discarded one at a time until a 0x02 appears. A failed read
                        // sets success and leaves the scan, which leads to a plain retry without a
                        // reset.
                        while (s[0] != 0x2)  // sync until we see a real 2
                        {
                            if (!Read(1, s))
                            {
                                success = true;
                                break; // timeout? too bad
                            }
                        }
                        // we did see a start of frame, see what the message is...
                        if (!Read(5, header))
                        {
                            success = true;
                        }
                        else if (!success)
                        {
                            // After a start byte, the next five bytes are compared with a fixed
                            // pattern to decide whether to keep scanning. When they are read,
                            // success stays false and the base is reset below.
                            if (header[0] != 0x14 && header[1] != 0xde &&
                                header[2] != 0x15 && header[3] != 0x00 &&
                                header[4] != 0x45)
                            {
                                continue;  // keep looking for start of frame
                            }
                        }
                        break;
                    }
                }

                if (success == true)
                {
                    // retry the command
                    if (needToClose) Close();
                    return SendCommandWithReplyInternal(command, n, data, out nr, ref retries);
                }

                // attempt reset
                Thread.Sleep(100);
                // Reset path: flush both driver buffers, send command 0xFA with no payload, wait
                // five seconds, flush again, then retry the whole command.
                SLUSBXpressDLL.SI_FlushBuffers(hUSBDevice, 0, 0);
                SendCommand(0xFA, 0, null);
                Thread.Sleep(5000);
                SLUSBXpressDLL.SI_FlushBuffers(hUSBDevice, 0, 0);

                if (needToClose) Close();

                // retry the command
                return SendCommandWithReplyInternal(command, n, data, out nr, ref retries);
            }
            // A well-formed reply of the wrong type counts against the same retry limit. For
            // example, a 0x53 reply to command 0x50, which expects 0x51, is resent after a message
            // to the user.
            if (type != (command + 1))
            {
                retries++;

                if (retries > 5 /* tunable */)
                {
                    MessageBox.Show("Unable to synchronize USB communication.  Please power cycle the base and refresh devices.",
                        "Trigno Communication Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (needToClose) Close();
                    return false;
                }

                Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "Invalid reply, retrying...");
                if (needToClose) Close();

                // wait and retry
                return SendCommandWithReplyInternal(command, n, data, out nr, ref retries);
            }

            // After a reply of type 0xfb, the call waits three seconds before returning.
            if (type == 251 /* 0xfb */)
                Thread.Sleep(3000);

            if (retries > 0)
                Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, "...success!");

            // Only the nr reply bytes are copied over the start of data, so data carries the
            // payload in and the reply out; bytes past nr keep their sent values.
            Array.Copy(reply, data, nr);
            if (needToClose) Close();
            return true;
        }

        // read any message from the base and return the data in a packet
        public Boolean ReadFrame(out int type, out int n, byte[] buf)
        {
            // The two header bytes give the type and the body length. The body goes to buf from
            // index 0, so buf must hold at least n bytes or the frame read fails. When n is 0, no
            // body is read.
            byte[] hdr = new byte[2];
            type = 0;
            n = 0;

            if (!Read(2, hdr))
                return false;

            type = hdr[0];
            n = hdr[1];

            // read the message body
            if (n > 0)
            {
                if (!Read(n, buf))
                    return false;
            }

            return true;
        }

        // try to read any extraneous data
        public void Flush()
        {
            byte[] buffer = new byte[1];

            // Reads single bytes and discards them; the loop ends only when a driver read fails.
            do
            {
            } while (Read(1, buffer));
        }

        public Boolean EnableSensorInfoMode(Boolean bEnable, Boolean econ, Boolean simulatedData)
        {
            int nread;

            //read status
            byte[] buf = new byte[10];
            // Command 0xCE reads the status; reply bytes 1 and 2 are the two status bytes changed
            // below.
            if (!SendCommandWithReply(0xCE, 0, buf, out nread))
                return false;
            byte status1 = buf[1];
            byte status2 = buf[2];

            // Only the low two bits of status1 and bit 1 of status2 change. For example, status1
            // 0x07 becomes 0x05 when enabling, and 0x04, or 0x06 with simulatedData, when
            // disabling.
            if (bEnable)
            {
                //clear the bits for the mode
                status1 &= 0xfc;
                //then set the right bits 
                status1 |= 0x01;

                if (econ)
                {
                    status2 |= 0x02;
                }
                else
                {
                    status2 &= 0xfd;
                }
            }
            else
            {
                //clear the bits for the mode
                status1 &= 0xfc;

                //some sensors report sensor info in normal mode
                //with this on, the simulated mode for things like the avanti will
                //show sensors in lieu of actual data
                if (simulatedData)
                    status1 |= 0x02;

                //econ mode can allow us to go faster
                status2 &= 0xfd;
            }

            Trace.WriteLine("Setting base status 0x" + status2.ToString("X4") + " 0x" + status1.ToString("X4"));
            // The two bytes go back with command 0xB8 in the order status2, status1, the reverse
            // of how they were read.
            if (!SendCommandWithReply(0xB8, 2, new byte[] { status2, status1 }, out nread))
                return false;

            // Disabling with econ set runs a start without triggers, waits three seconds, stops
            // and flushes leftover bytes. The results of these calls are not checked.
            if ((bEnable == false) && (econ == true))
            {
                StartWithNoTriggers();
                Thread.Sleep(3000);
                Stop();
                Flush();
            }

            return true;
        }

        public bool ReadFlash(int segment, byte[] rdata)
        {
            int nread;
            // The payload buffer is 34 bytes because the reply reuses it. The segment number goes
            // big-endian in the first two bytes, so segment 258 is sent as 0x01, 0x02.
            byte[] data = new byte[34];    // send the segment number
            data[0] = (byte)(segment >> 8);
            data[1] = (byte)(segment & 0xff);
            // Success needs a 34-byte reply. Its first two bytes are skipped and the other 32 go
            // to rdata, which must hold at least 32 bytes.
            if (!SendCommandWithReply(0x50, 2, data, out nread) || nread != 34)
                return false;

            // copy out the data
            for (int i = 0; i < 32; i++)
                rdata[i] = data[i + 2];
            return true;
        }

        public Boolean WriteFlash(int segment, byte[] wdata)
        {
            int nread, type;
            byte[] data = new byte[34];    // send the segment number

            data[0] = (byte)(segment >> 8);
            data[1] = (byte)(segment & 0xff);
            for (int i = 0; i < 32; i++)
                data[i + 2] = wdata[i];

            // The 0x52 reply must carry 34 bytes, and then a second frame of type 0x5f with one
            // zero byte confirms the write.
            if (!SendCommandWithReply(0x52, 34, data, out nread) || nread != 34)
                return false;

            if (!ReadFrame(out type, out nread, data))
                return false;

            if (type == 0x5f && nread == 1 && data[0] == 0)
                return true;
            return false;
        }

        // erase the flash by setting it to all 0xff bytes
        public Boolean EraseFlash()
        {
            int nread;
            int type;
            byte[] rdata = new byte[1];
            if (!SendCommandWithReply(0x54, 0, rdata, out nread))
                return false;
            // The erase is confirmed by a second frame, read with 2500 ms timeouts; both paths
            // restore the 1000 ms that Open set.
            Status = SLUSBXpressDLL.SI_SetTimeouts(2500, 2500);
            if (!ReadFrame(out type, out nread, rdata))
            {
                Status = SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);
                return false;
            }

            Status = SLUSBXpressDLL.SI_SetTimeouts(1000, 1000);
            if (type == 0x5f && nread == 1 && rdata[0] == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Returns byte 1 of segment 0, capped at 16, so erased flash (0xff) gives 16. A failed
        /// read leaves the zeroed buffer, which gives 0.
        /// </summary>
        public int BaseSize()
        {
            byte[] data = new byte[32];
            ReadFlash(0, data);

            if (data[1] <= 16)
                return data[1];

            return 16;
        }

        #region private_data
        /// <summary>
        /// Return code of the latest driver call; every method that calls the driver overwrites it.
        /// </summary>
        private Int32 Status;
        /// <summary>
        /// Handle set by SI_Open and used by every read, write, flush and close.
        /// </summary>
        private UInt32 hUSBDevice;
        /// <summary>
        /// True between a successful Open and the next Close.
        /// </summary>
        private Boolean open = false;
        private int m_instanceID = -1;
        #endregion
    }
}
