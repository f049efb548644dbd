using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

namespace GalmeRa {

    /// <summary>
    /// Static helpers for checking image files and sending them to the base. Each
    /// Firmware_Upgrade_* method follows the same exchange: an authorization request, then the
    /// image data, then a 0x80 reset message. Each request gets an echo reply that is compared from
    /// byte 1 onward, and usually a second reply whose byte 2 low nibble is an error code.
    /// </summary>
    public abstract class UpdateMethods {

        /**
          Summary:
            Communication methods with the USB controller
         **/
        [DllImport(@"C:\Program Files (x86)\Evrelix, Inc\GalmeRa Tool\USBUpdate.dll")]
        public static extern bool OpenDevice();

        [DllImport(@"C:\Program Files (x86)\Evrelix, Inc\GalmeRa Tool\USBUpdate.dll")]
        public static extern bool OpenImageFile(string path);

        [DllImport(@"C:\Program Files (x86)\Evrelix, Inc\GalmeRa Tool\USBUpdate.dll")]
        public static extern bool Download();

        [DllImport(@"C:\Program Files (x86)\Evrelix, Inc\GalmeRa Tool\USBUpdate.dll")]
        public static extern bool ResetBase();


        /**
          Summary:
            Calculates the CRC32 for the given block of data using
            the 0x04C11DB7 polynomial (most significant bit first).

          Parameters:
            result - the CRC32 of the data.

            data - the data on which to calculate the CRC32.
         **/
        private static uint Calculate_CRC32(ref uint result, ref byte[] data) {
            int i;

            // The CRC is returned through result; the return value is always 0. The caller seeds
            // result (0xFFFFFFFF here), and no final inversion is applied, so the stored checksum
            // must match the raw register value.
            for (i = 0; i < data.Length; i++) {
                uint cur_byte = Convert.ToUInt32(data[i]);
                int j;
                for (j = 0; j < 8; j++) {
                    // The top bit of the byte is compared with the top bit of the register; when
                    // they differ, the shifted register is XORed with the polynomial.
                    if (((cur_byte >> 7) ^ (result >> 31)) != 0) {
                        result = (result << 1) ^ 0x04C11DB7;
                    } else {
                        result = (result << 1);
                    }
                    cur_byte <<= 1;
                    // Masking keeps cur_byte to 8 bits, so on the next pass >>7 sees only the next
                    // data bit and not earlier bits shifted upward.
                    cur_byte &= 0xFF;
                }
            }

            return 0;
        }


        /**
          Summary:
            Calculates the checksum for a packet given a pointer, the
            offset of the start of the packet payload, and the length of
            the payload.

          Parameters:
            packet - the packet for which to calculate the checksum.

            offset - the offset of the packet payload from the beginning
            of the packet.  Should be 2 unless there is an error in the
            calling function.

            length - the length of the packet payload.
         **/
        private static byte Compute_Packet_Checksum(ref byte[] packet, int offset, int length) {
            uint sum = 0;
            int i;

            // Sums packet[offset] through packet[offset + length - 1]. Callers pass (2, 33), which
            // covers bytes 2..34, and store the result at byte 35.
            for (i = offset; i < (length + offset); i++) {
                sum += Convert.ToUInt32(packet[i]);
                sum &= 0xFF;
            }

            // Two's complement of the 8-bit sum, so the covered bytes plus the checksum total 0
            // mod 256. For example, bytes 0x01 and 0x02 sum to 3 and give 0xFD; 3 + 0xFD = 0x100.
            return Convert.ToByte(((~sum + 1)) & 0xFF);
        }


        /**
          Summary:
            Checks the validity of a sensor code file (HEX formatted).
            This checks the 16 bit checksum computed for every image in the
            HEX file rather than the CRC32.

          Parameters:
            code - the HEX formatted file to check.
         **/
        public static void Check_Sensor_Code_File_Validity(byte[] code) {
            // The first 36 bytes are a text header. Characters 0-20 must read "Sensor Firmware
            // Image" and characters 23-33 must name one of the two accepted parts. Characters
            // 21-22 and 34-35 are not checked. Intel HEX records follow the header.
            MemoryStream file = new MemoryStream(code);

            byte[] first_line = new byte[36];
            string first_part = "";
            string second_part = "";
            int i;
            int crc = 0;
            // 65536 cannot equal a 16-bit masked sum. If an image ends without a record carrying
            // its stored checksum, the comparison at its end record therefore fails.
            int crc_calc = 65536;
            int cur_byte;

            if (file.Read(first_line, 0, 36) != 36) {
                throw new Exception("Not enough data in file.");
            }

            for (i = 0; i < 21; i++) {
                first_part += (char)first_line[i];
            }

            for (i = 23; i < 34; i++) {
                second_part += (char)first_line[i];
            }

            if (!first_part.Equals("Sensor Firmware Image") ||
                (!second_part.Equals("MSP430F2252") && (!second_part.Equals("MSP430F2272")))) {

                throw new Exception("Unexpected hex file formatting.");
            }

            // Skips to the first ':' (58), which starts a record. The loop below ends when no
            // further ':' is found.
            while ((cur_byte = file.ReadByte()) != 58 && cur_byte != -1) {
                continue;
            }

            while (cur_byte != -1) {
                byte[] temp = new byte[2];
                file.Read(temp, 0, 2);
                // The two hex digits after ':' are the data byte count. Record checksums (below)
                // are computed from this count as well.
                int length = Convert.ToInt32(Encoding.ASCII.GetString(temp), 16);

                if (length > 16) {
                    throw new Exception("Unexpected hex file formatting.");
                }

                // The rest of the record is address (4 chars), type (2), data (count*2) and
                // checksum (2). This gives count*2 + 8 characters.
                byte[] data = new byte[length * 2 + 8];
                file.Read(data, 0, length * 2 + 8);

                string check = Encoding.ASCII.GetString(data);

                int pos;
                // val starts with the count and adds every remaining byte, so a valid record
                // totals 0 mod 256, as in standard Intel HEX.
                int val = length;
                for (pos = 0; pos < length * 2 + 8; pos += 2) {
                    val += Convert.ToInt32(check.Substring(pos, 2), 16);

                    // Only data bytes count toward the image sum: characters 6 through count*2+5.
                    // Address, type and checksum are skipped.
                    if (pos > 5 && pos < length * 2 + 6) {
                        crc += Convert.ToInt32(check.Substring(pos, 2), 16);
                    }
                }

                int address = Convert.ToInt32(check.Substring(0, 4), 16);
                int bounds1;
                int bounds2;

                if (second_part.Equals("MSP430F2272")) {
                    bounds1 = 0xBDF0;
                    bounds2 = 0xBDFF;
                } else {
                    bounds1 = 0xDDF0;
                    bounds2 = 0xDDFF;
                }

                // A record with more than one data byte in either address window carries the
                // image's stored 16-bit checksum in its last two data bytes, low byte first. For
                // example, trailing data "34 12" gives crc_calc = 0x1234.
                if (length > 1) {
                    if ((address >= bounds1 && address <= bounds2) ||
                        (address >= 0xFDF0 && address <= 0xFDFF)) {

                        crc_calc = Convert.ToInt32(check.Substring(length * 2 + 2, 2), 16);
                        crc_calc |= Convert.ToInt32(check.Substring(length * 2 + 4, 2), 16) << 8;
                        // Those two bytes were already added to crc above. Taking them back out
                        // leaves only the code bytes in the sum.
                        crc -= (crc_calc >> 8) & 0xFF;
                        crc -= (crc_calc) & 0xFF;
                    }
                }

                if ((val & 0xFF) != 0) {
                    throw new Exception("Bad checksum found in hex file.");
                }

                // A type 01 (end) record closes one image. The sum is checked only if the image
                // contributed data, and both accumulators are then reset for the next image.
                if (Convert.ToInt32(check.Substring(4, 2), 16) == 1 && crc > 0) {

                    if ((crc & 0xFFFF) != crc_calc) {
                        throw new Exception("Code had bad checksum.");
                    }
                    crc = 0;
                    crc_calc = 65536;
                }

                while ((cur_byte = file.ReadByte()) != 58 && cur_byte != -1) {
                    continue;
                }
            }

            file.Close();
        }


        /**
          Summary:
            Checks the validity of a Master or DAC processor code file.
            Validity is checked by computing the CRC32 code for each image
            and comparing it to the CRC32 code included with the image.

          Parameters:
            code - the file to check.
         **/
        public static void Check_TMS470_Code_File_Validity(byte[] code) {
            // The file starts with two big-endian 32-bit offsets, one for each image. Each image
            // starts with a 12-byte header: stored CRC32 (big-endian), code length, and 4 more
            // bytes. A 64-byte table follows, and only the code after that table is checked. For
            // example, bytes 00 00 01 00 read as 256.
            MemoryStream file = new MemoryStream(code);

            int start = 0;
            int offset = 0;

            for (uint i = 0; i < 4; i++) {
                int cur_byte = file.ReadByte();
                if (cur_byte < 0) {
                    throw new Exception("Not enough info in code file.");
                }
                start += cur_byte;

                if (i < 3) {
                    start = start << 8;
                }
            }

            for (uint i = 0; i < 4; i++) {
                int cur_byte = file.ReadByte();
                if (cur_byte < 0) {
                    throw new Exception("Not enough info in code file.");
                }
                offset += cur_byte;

                if (i < 3) {
                    offset = offset << 8;
                }
            }

            file.Position = start;
            uint known_checksum = 0;
            for (uint i = 0; i < 4; i++) {
                int cur_byte = file.ReadByte();
                if (cur_byte < 0) {
                    throw new Exception("Not enough info in code file.");
                }
                known_checksum += Convert.ToUInt32(cur_byte);

                if (i < 3) {
                    known_checksum = known_checksum << 8;
                }
            }

            int length = 0;
            for (uint i = 0; i < 4; i++) {
                int cur_byte = file.ReadByte();
                if (cur_byte < 0) {
                    throw new Exception("Not enough info in code file.");
                }
                length += cur_byte;

                if (i < 3) {
                    length = length << 8;
                }
            }

            /* begin beyond header and interrupt table */
            file.Position = start + 12 + 64;

            // The stored length is the number of bytes covered by the CRC, counted from start +
            // 76.
            byte[] data = new byte[length];

            if (file.Read(data, 0, length) < length) {
                throw new Exception("Not enough info in code file.");
            }

            uint calculated_checksum = 0xFFFFFFFF;
            UpdateMethods.Calculate_CRC32(ref calculated_checksum, ref data);

            if (known_checksum != calculated_checksum) {
                throw new Exception("Bad checksum given for image 1.");
            }

            file.Position = offset;
            known_checksum = 0;
            for (uint i = 0; i < 4; i++) {
                int cur_byte = file.ReadByte();
                if (cur_byte < 0) {
                    throw new Exception("Not enough info in code file.");
                }
                known_checksum += Convert.ToUInt32(cur_byte);

                if (i < 3) {
                    known_checksum = known_checksum << 8;
                }
            }

            length = 0;
            for (uint i = 0; i < 4; i++) {
                int cur_byte = file.ReadByte();
                if (cur_byte < 0) {
                    throw new Exception("Not enough info in code file.");
                }
                length += cur_byte;

                if (i < 3) {
                    length = length << 8;
                }
            }

            /* begin beyond header and interrupt table */
            file.Position = offset + 12 + 64;

            byte[] data2 = new byte[length];

            if (file.Read(data2, 0, length) < length) {
                throw new Exception("Not enough info in code file.");
            }

            calculated_checksum = 0xFFFFFFFF;
            UpdateMethods.Calculate_CRC32(ref calculated_checksum, ref data2);

            if (known_checksum != calculated_checksum) {
                throw new Exception("Bad checksum given for image 2.");
            }

            file.Close();
        }


        /**
          Summary:
            Checks the validity of a beacon code file (HEX formatted).
            Unlike the Sensor HEX file, this checks the 8-bit checksum
            computed for each line of data.

          Parameters:
            code - the HEX formatted file to check.
         **/
        public static void Check_Beacon_Code_File_Validity(byte[] code) {
            // Same header layout as the sensor file, but only one part name is accepted. Each
            // record's Intel HEX checksum is checked; no per-image sum is kept.
            MemoryStream file = new MemoryStream(code);

            byte[] first_line = new byte[36];
            string first_part = "";
            string second_part = "";
            int j;
            int cur_byte;

            if (file.Read(first_line, 0, 36) != 36) {
                throw new Exception("Not enough data in file.");
            }

            for (j = 0; j < 21; j++) {
                first_part += (char)first_line[j];
            }

            for (j = 23; j < 34; j++) {
                second_part += (char)first_line[j];
            }

            if (!first_part.Equals("Beacon Firmware Image") ||
                (!second_part.Equals("MSP430F2232"))) {

                throw new Exception("Unexpected hex file formatting.");
            }

            while ((cur_byte = file.ReadByte()) != 58 && cur_byte != -1) {
                continue;
            }

            while (cur_byte != -1) {
                byte[] temp = new byte[2];
                file.Read(temp, 0, 2);
                int length = Convert.ToInt32(Encoding.ASCII.GetString(temp), 16);

                if (length > 16) {
                    throw new Exception("Unexpected hex file formatting.");
                }

                byte[] data = new byte[length * 2 + 8];
                file.Read(data, 0, length * 2 + 8);

                string check = Encoding.ASCII.GetString(data);

                // The count byte is included, so a valid record sums to 0 mod 256.
                int sum = length;
                for (int i = 0; i < length * 2 + 8; i += 2) {
                    sum += Convert.ToInt32(check.Substring(i, 2), 16);
                }

                if ((sum & 0xFF) != 0) {
                    throw new Exception("Bad checksum found in hex file.");
                }

                while ((cur_byte = file.ReadByte()) != 58 && cur_byte != -1) {
                    continue;
                }
            }

            file.Close();
        }


        /**
          Summary:
            Write the contents of an updated image file to the sensor.

          Parameters:
            ui - pointer to the progress update form.

            code - the file to write to the sensor.
         **/
        public static void Firmware_Upgrade_Sensor(UpdateStatus ui, byte[] code, bool downgrading) {
            // Runs off the form's thread, as the ui.Invoke calls below show. The file is expected
            // to have passed Check_Sensor_Code_File_Validity, so that no record exceeds 16 data
            // bytes.
            ui.ShowSpinner = true;
            ui.StatusText = "Waiting for sensor...";
            byte[] packet = new byte[30];
            int cur_byte;

            /* set USB timeouts to infinite while the user toggles the sensor */
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(0xFFFFFFFF, 0xFFFFFFFF);

            /* message 1: request authorization to open update image store */
            byte[] auth = new byte[3];
            auth[0] = 0x70;     /* update data type */
            auth[1] = 0x01;     /* length of payload */
            auth[2] = 0x01;     /* update sensor flag */

            UpdateMethods.Write_Packet(ref auth, 3);
            UpdateMethods.Read_Packet(ref packet, 30);

            int j;
            for (j = 1; j < 3; j++) {
                // Byte 0 (the data type) is not compared; only length and flag must echo.
                if (auth[j] != packet[j]) {
                    throw new Exception("Reply payload did not match request payload.");
                }
            }

            WaitDlg dlg = new WaitDlg();
            // Show and Hide go through ui.Invoke so they run on the form's thread while this
            // thread blocks in Read_Packet.
            ui.Invoke((MethodInvoker)delegate {
                dlg.Show();
            });

            // With infinite timeouts, this read blocks until the sensor answers.
            UpdateMethods.Read_Packet(ref packet, 30);

            ui.Invoke((MethodInvoker)delegate {
                dlg.Hide();
            });

            // Byte 2 of this reply packs two values: the low nibble is an error code and the high
            // nibble is the image slot (1 or 2) to write.
            if ((packet[2] & 0x0F) != 0) {
                throw new Exception("Error message received.  Error = " + packet[2] + ".");
            }

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(15000, 15000);

            if (downgrading == false) {
                ui.StatusText = "Updating...";
            } else {
                ui.StatusText = "Downgrading...";
            }

            /* begin writing updated firmware to the sensor */
            MemoryStream file = new MemoryStream(code);

            /* skip past header */
            file.Position = 36;
            // Picks which of the file's images ("Image One" or "Image Two") is sent.
            int image_num = (packet[2] & 0xF0) >> 4;
            string image_status;

            if (image_num == 1) {
                image_status = "Image One";
            } else if (image_num == 2) {
                image_status = "Image Two";
            } else {
                throw new Exception("Invalid image number returned by sensor.");
            }

            /* parse through file line by line until the status text matches
             * the status text of the image being updated */
            byte[] image_check = new byte[9];

            do {
                // Scans for 'I' (73). Stepping back one byte lets the 9-byte read include that
                // 'I'. If the text is not a match, scanning resumes after the 9 bytes.
                while ((cur_byte = file.ReadByte()) != 73 && cur_byte != -1) {
                    continue;
                }

                if (cur_byte == -1) {
                    throw new Exception("Reached end of file searching for image.");
                }

                file.Position--;
                file.Read(image_check, 0, 9);
            } while (!Encoding.ASCII.GetString(image_check).Equals(image_status));

            /* configure packets */
            byte[] data = new byte[50];
            byte[] write = new byte[23];

            /* set update data type and packet length */
            write[0] = 0x72;
            // 0x15 = 21 payload bytes, enough for a whole binary record with 16 data bytes: count,
            // 2 address bytes, type, 16 data bytes and checksum.
            write[1] = 0x15;

            /* read until the ':' which indicates the beginning of a line */
            while ((cur_byte = file.ReadByte()) != 58 && cur_byte != -1) {
                continue;
            }

            if (cur_byte == -1) {
                throw new Exception("Reached end of file searching for ':'.");
            }

            /* read the rest of the line */
            file.Read(data, 0, 2);
            int size = Convert.ToInt32(Encoding.ASCII.GetString(data, 0, 2), 16);
            // data[0..1] already hold the count, so check starts with the count characters and the
            // type sits at characters 6-7.
            file.Read(data, 2, size * 2 + 8);
            string check = Encoding.ASCII.GetString(data);

            int type = Convert.ToInt32(check.Substring(6, 2), 16);

            // Only type 00 (data) records are sent. The first record of any other type ends the
            // transfer.
            while (type == 0) {
                // Data records with a zero count are skipped without sending anything.
                if (size > 0) {
                    int index = 0;
                    int dx;
                    // Copies count + 5 bytes (count, address, type, data, checksum) into
                    // write[2..]. For 16 data bytes this fills write[2..22] exactly.
                    for (dx = 2; dx < size + 7; dx++) {
                        write[dx] = Convert.ToByte(check.Substring(index, 2), 16);
                        index += 2;
                    }

                    // Zero padding keeps bytes from a longer previous record out of the packet and
                    // out of its echo comparison.
                    for (; dx < 23; dx++) {
                        write[dx] = 0;
                    }

                    /* write the data to the sensor and check its reply */
                    UpdateMethods.Write_Packet(ref write, 23);

                    // The echo must match the whole packet after byte 0, padding included.
                    UpdateMethods.Read_Packet(ref packet, 30);
                    int i;
                    for (i = 1; i < 23; i++) {
                        if (write[i] != packet[i]) {
                            throw new Exception("Reply payload did not match request payload.");
                        }
                    }

                    /* check for an error moving the data to flash
                     * fatal */
                    UpdateMethods.Read_Packet(ref packet, 30);
                    if ((packet[2] & 0x0F) != 0) {
                        throw new Exception("Error message received.  Error = " + packet[2] + ".");
                    }
                }

                /* move to next line */
                while ((cur_byte = file.ReadByte()) != 58 && cur_byte != -1) {
                    continue;
                }

                if (cur_byte == -1) {
                    throw new Exception("Reached end of file searching for ':'.");
                }

                // data is reused from record to record. Only the characters of the current record
                // are read through check; later characters are stale.
                file.Read(data, 0, 2);

                /* read the rest of the line */
                size = Convert.ToInt32(Encoding.ASCII.GetString(data, 0, 2), 16);
                file.Read(data, 2, size * 2 + 9);
                check = Encoding.ASCII.GetString(data);

                type = Convert.ToInt32(check.Substring(6, 2), 16);
            }

            file.Close();

            /* send message 0x80 to tell sensor to reset */
            byte[] reset = new byte[2];
            reset[0] = 0x80;
            reset[1] = 0x00;
    
            UpdateMethods.Write_Packet(ref reset, 2);
            UpdateMethods.Read_Packet(ref packet, 30);
            // The reset has no payload, so only the length byte is echoed.
            for (j = 1; j < 2; j++) {
                if (reset[j] != packet[j]) {
                    throw new Exception("Reply payload did not match request payload.");
                }
            }

            /* check for an error closing flash and setting reset flag
             * fatal */
            UpdateMethods.Read_Packet(ref packet, 30);
            if ((packet[2] & 0x0F) != 0) {
                throw new Exception("Error message received.  Error = " + packet[2] + ".");
            }

            ui.ShowCheckmark = true;

            if (downgrading == false) {
                ui.StatusText = "Sensor update complete.";
            } else {
                ui.StatusText = "Sensor downgrade complete.";
            }
        }


        /**
          Summary:
            Write the contents of an updated image file to the USB Controller.

          Parameters:
            ui - pointer to the update status form.

            code - the file to write to the USBC.
         **/
        public static void Firmware_Upgrade_USB_Controller(UpdateStatus ui, byte[] code, bool downgrading) {
            // Step 1 of 4 of the base update; the other steps are in Firmware_Upgrade_TMS470 and
            // Firmware_Upgrade_Beacon.
            ui.ShowSpinner = true;
            if (downgrading == false) {
                ui.StatusText = "Updating (1 of 4)...";
            } else {
                ui.StatusText = "Downgrading (1 of 4)...";
            }
            byte[] packet = new byte[30];

            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(10000, 10000);

            /* message 1: request authorization to enter update mode */
            byte[] auth = new byte[3];
            auth[0] = 0x70;     /* update data type */
            auth[1] = 0x01;     /* length of payload */
            auth[2] = 0x04;     /* update USB flag */

            // No status reply is read for this request; only the echo is checked.
            Thread.Sleep(500);
            UpdateMethods.Write_Packet(ref auth, 3);
            Thread.Sleep(500);
            UpdateMethods.Read_Packet(ref packet, 30);
            Thread.Sleep(500);
            for (int i = 1; i < 3; i++) {
                if (auth[i] != packet[i]) {
                    throw new Exception("Reply payload did not match request payload.");
                }
            }

            string temp = Path.GetTempFileName();
            // Path.GetTempFileName has already created an empty file, which FileMode.Truncate
            // requires. The native loader takes a path, not the bytes.
            BinaryWriter writer = new BinaryWriter(new FileStream(temp, FileMode.Truncate));
            writer.Write(code);
            writer.Close();

            Thread.Sleep(5000);

            // The native calls must run in this order: open device, load image, download, reset
            // base. Any false aborts with an exception; the temporary copy goes either way.
            try {
                if (!OpenDevice()) {
                    throw new Exception("Could not open USB device.");
                }

                if (!OpenImageFile(temp)) {
                    throw new Exception("Could not open image file.");
                }

                if (!Download()) {
                    throw new Exception("Could not download image file.");
                }

                if (!ResetBase()) {
                    throw new Exception("Could not reset base.");
                }
            } finally {
                File.Delete(temp);
            }
        }


        /**
          Summary:
            Write the contents of an updated image file to the Master or DAC processors.

          Parameters:
            ui - pointer to the update status form.

            processor - specifies processor to update

            code - the file to write to the processor.
         **/
        public static void Firmware_Upgrade_TMS470(UpdateStatus ui, string processor, byte[] code, bool downgrading) {
            ui.ShowSpinner = true;
            byte[] packet = new byte[40];

            /* set USB timeouts to 60s while erasing flash */
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(60000, 60000);

            /* message 1: request authorization to enter update mode */
            byte[] auth = new byte[3];
            auth[0] = 0x70;         /* update data type */
            auth[1] = 0x01;         /* length of payload */

            // Only these two processor names are accepted. The name also selects the data type
            // (0x74 or 0x7A) further down and the step number shown.
            if (processor.Equals("Master")) {
                auth[2] = 0x02;     /* update Master flag */
                if (downgrading == false) {
                    ui.StatusText = "Updating (2 of 4)...";
                } else {
                    ui.StatusText = "Downgrading (2 of 4)...";
                }
            } else if (processor.Equals("DAC Controller")) {
                auth[2] = 0x05;     /* update DAC flag */
                if (downgrading == false) {
                    ui.StatusText = "Updating (4 of 4)...";
                } else {
                    ui.StatusText = "Downgrading (4 of 4)...";
                }
            } else {
                throw new Exception("Processor not specified for TMS470 function.");
            }

            UpdateMethods.Write_Packet(ref auth, 3);
            UpdateMethods.Read_Packet(ref packet, 40);
            int i;
            for (i = 1; i < 3; i++) {
                if (auth[i] != packet[i]) {
                    throw new Exception("Reply payload did not match request payload.");
                }
            }

            UpdateMethods.Read_Packet(ref packet, 40);
            if ((packet[2] & 0x0F) != 0) {
                throw new Exception("Error message received.  Error = " + packet[2] + ".");
            }

            /* revert to normal timeouts */
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(10000, 10000);

            /* offset into image file to begin our message */
            MemoryStream file = new MemoryStream(code);

            // As with the sensor, the high nibble of the status byte selects the image. Image 1's
            // offset is at file bytes 0-3 and image 2's at bytes 4-7, both big-endian.
            int image_num = (packet[2] & 0xF0) >> 4;

            int image_offset = 0;
            int k;
            if (image_num == 1) {
                for (k = 0; k < 4; k++) {
                    image_offset += file.ReadByte();
                    if (k < 3) {
                        image_offset = image_offset << 8;
                    }
                }
            } else if (image_num == 2) {
                file.Position = 4;
                for (k = 0; k < 4; k++) {
                    image_offset += file.ReadByte();
                    if (k < 3) {
                        image_offset = image_offset << 8;
                    }
                }
            } else {
                throw new Exception("Invalid image number.");
            }

            file.Position = image_offset;

            byte[] update_image_req = new byte[36];

            /* set update data type */
            if (processor.Equals("Master")) {
                update_image_req[0] = 0x74;
            } else if (processor.Equals("DAC Controller")) {
                update_image_req[0] = 0x7A;
            }
            // Payload length 34 covers bytes 2..35: command, 32 data bytes and checksum.
            update_image_req[1] = 34;

            /* set update command for processor to image type */
            update_image_req[2] = 0x01;

            /* 12 byte header */
            file.Read(update_image_req, 3, 12);

            /* zero the rest of the packet */
            for (k = 15; k < 36; k++) {
                update_image_req[k] = 0;
            }

            /* set checksum */
            update_image_req[35] = UpdateMethods.Compute_Packet_Checksum(ref update_image_req, 2, 33);

            /* write to processor */
            UpdateMethods.Write_Packet(ref update_image_req, 36);

            // The echo comparison includes the checksum at byte 35.
            UpdateMethods.Read_Packet(ref packet, 40);

            for (k = 1; k < 36; k++) {
                if (update_image_req[k] != packet[k]) {
                    throw new Exception("Reply payload did not match request payload.");
                }
            }

            /* check for errors after write */
            UpdateMethods.Read_Packet(ref packet, 40);
            if ((packet[2] & 0x0F) != 0) {
                throw new Exception("Error message received.  Error = " + packet[2] + ".");
            }

            /* number of parts, taken from the last 4 bytes of the header */
            int num_parts = 0;
            // Header bytes 8-11 landed at update_image_req[11..14]; read big-endian they give the
            // number of part entries.
            for (k = 0; k < 4; k++) {
                num_parts += Convert.ToInt32(update_image_req[k + 11]);
                if (k < 3) {
                    num_parts = num_parts << 8;
                }
            }

            int[] parts = new int[num_parts];

            for (k = 0; k < num_parts; k++) {
                /* set update command for processor to update */
                update_image_req[2] = 0x02;

                /* get next 8 bytes */
                file.Read(update_image_req, 3, 8);

                // Clears the previous header bytes so they do not enter this packet's checksum or
                // echo.
                for (i = 11; i < 36; i++) {
                    update_image_req[i] = 0;
                }

                /* set checksum */
                update_image_req[35] = UpdateMethods.Compute_Packet_Checksum(ref update_image_req, 2, 33);

                /* write to processor */
                UpdateMethods.Write_Packet(ref update_image_req, 36);

                UpdateMethods.Read_Packet(ref packet, 40);
                for (i = 1; i < 36; i++) {
                    if (update_image_req[i] != packet[i]) {
                        throw new Exception("Reply payload did not match request payload.");
                    }
                }

                /* check for errors after write */
                UpdateMethods.Read_Packet(ref packet, 40);
                if ((packet[2] & 0x0F) != 0) {
                    throw new Exception("Error message received.  Error = " + packet[2] + ".");
                }

                // The last 4 bytes of each entry, big-endian, give the part size in bytes.
                parts[k] = 0;
                for (i = 0; i < 4; i++) {
                    parts[k] += Convert.ToInt32(update_image_req[i + 7]);
                    if (i < 3) {
                        parts[k] = parts[k] << 8;
                    }
                }
            }

            /* now that we are beyond the header and the 64 byte interrupt table, continue sending
             * messages of 32 bytes until we reach the end of each part */
            file.Position = image_offset + 12 + 64;

            // Parts are read one after another from image_offset + 76, in entry order.
            for (k = 0; k < num_parts; k++) {
                // Full 32-byte chunks use command 0xA0. For example, a 70-byte part is sent as two
                // 0xA0 packets (64 bytes) and then one 0x86 packet carrying 6 bytes.
                while (parts[k] >= 32) {
                    /* set update command for processor to update */
                    update_image_req[2] = 0xA0;    /* 0xA0 = write 32 bytes of data */

                    /* get next 32 bytes */
                    file.Read(update_image_req, 3, 32);

                    /* set checksum */
                    update_image_req[35] = UpdateMethods.Compute_Packet_Checksum(ref update_image_req, 2, 33);

                    /* write to processor */
                    UpdateMethods.Write_Packet(ref update_image_req, 36);

                    UpdateMethods.Read_Packet(ref packet, 40);
                    for (i = 1; i < 36; i++) {
                        if (update_image_req[i] != packet[i]) {
                            throw new Exception("Reply payload did not match request payload.");
                        }
                    }

                    /* check for errors after write */
                    UpdateMethods.Read_Packet(ref packet, 40);
                    if ((packet[2] & 0x0F) != 0) {
                        throw new Exception("Error message received.  Error = " + packet[2] + ".");
                    }

                    parts[k] -= 32;
                }

                if (parts[k] > 0) {

                    // The remainder (1..31) is added to 0x80, so the command byte also carries the
                    // byte count.
                    update_image_req[2] = Convert.ToByte(0x80 + parts[k]);

                    /* get next bytes */
                    file.Read(update_image_req, 3, parts[k]);

                    /* zero until checksum */
                    for (i = 3 + parts[k]; i < 36; i++) {
                        // Stale bytes after the remainder are zeroed. Byte 35 is then overwritten
                        // by the checksum.
                        update_image_req[i] = 0;
                    }

                    /* set checksum */
                    update_image_req[35] = UpdateMethods.Compute_Packet_Checksum(ref update_image_req, 2, 33);

                    /* write to processor */
                    UpdateMethods.Write_Packet(ref update_image_req, 36);

                    UpdateMethods.Read_Packet(ref packet, 40);
                    for (i = 1; i < 36; i++) {
                        if (update_image_req[i] != packet[i]) {
                            throw new Exception("Reply payload did not match request payload.");
                        }
                    }

                    /* check for errors after write */
                    UpdateMethods.Read_Packet(ref packet, 40);
                    if ((packet[2] & 0x0F) != 0) {
                        throw new Exception("Error message received.  Error = " + packet[2] + ".");
                    }

                    parts[k] = 0;
                }
            }

            file.Close();

            byte[] reset = new byte[2];
            reset[0] = 0x80;         /* update data type */
            reset[1] = 0x00;         /* length of payload */

            UpdateMethods.Write_Packet(ref reset, 2);

            UpdateMethods.Read_Packet(ref packet, 40);
            for (i = 1; i < 2; i++) {
                if (reset[i] != packet[i]) {
                    throw new Exception("Reply payload did not match request payload.");
                }
            }

            /* check for an error closing flash and setting reset flag
             * fatal */
            UpdateMethods.Read_Packet(ref packet, 40);
            if ((packet[2] & 0x0F) != 0) {
                throw new Exception("Error message received.  Error = " + packet[2] + ".");
            }

            // The DAC is step 4 of 4 and the last base step, so the checkmark is set only here.
            if (processor.Equals("DAC Controller")) {
                ui.ShowCheckmark = true;
                if (downgrading == false) {
                    ui.StatusText = "Base updates completed.";
                } else {
                    ui.StatusText = "Base downgrades completed.";
                }
            }
        }


        /**
          Summary:
            Write the contents of an updated image file to the beacon.

          Parameters:
            ui - pointer to the update status form.

            code - the file to write to the beacon.
         **/
        public static void Firmware_Upgrade_Beacon(UpdateStatus ui, byte[] code, bool downgrading) {
            // Step 3 of 4. The beacon image is sent as one stream with no image slot selection;
            // the file is expected to have passed Check_Beacon_Code_File_Validity.
            ui.ShowSpinner = true;
            if (downgrading == false) {
                ui.StatusText = "Updating (3 of 4)...";
            } else {
                ui.StatusText = "Downgrading (3 of 4)...";
            }
            byte[] packet = new byte[30];
            int cur_byte;

            // USBXpress takes the read timeout first: 15 s for reads and 5 s for writes.
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_SetTimeouts(15000, 5000);

            /* message 1: request authorization to open update image store */
            byte[] auth = new byte[3];
            auth[0] = 0x70;     /* update data type */
            auth[1] = 0x01;     /* length of payload */
            auth[2] = 0x03;     /* update dongle flag */

            UpdateMethods.Write_Packet(ref auth, 3);
            UpdateMethods.Read_Packet(ref packet, 30);
            int i;
            for (i = 1; i < 3; i++) {
                if (auth[i] != packet[i]) {
                    throw new Exception("Reply payload did not match request payload.");
                }
            }

            UpdateMethods.Read_Packet(ref packet, 30);
            if ((packet[2] & 0x0F) != 0) {
                throw new Exception("Error message received.  Error = " + packet[2] + ".");
            }

            /* begin writing updated firmware to the beacon */
            MemoryStream file = new MemoryStream(code);

            /* skip past header */
            file.Position = 36;

            /* configure packets */
            byte[] data = new byte[50];
            byte[] write = new byte[23];

            /* set update data type and packet length */
            write[0] = 0x76;
            // Same 23-byte record packet as for the sensor; only the data type differs.
            write[1] = 0x15;

            /* read until the ':' which indicates the beginning of a line */
            while ((cur_byte = file.ReadByte()) != 58 && cur_byte != -1) {
                continue;
            }

            if (cur_byte == -1) {
                throw new Exception("Reached end of file searching for ':'.");
            }

            /* read the rest of the line */
            file.Read(data, 0, 2);
            int size = Convert.ToInt32(Encoding.ASCII.GetString(data, 0, 2), 16);
            file.Read(data, 2, size * 2 + 8);
            string check = Encoding.ASCII.GetString(data);

            int type = Convert.ToInt32(check.Substring(6, 2), 16);

            while (type == 0) {
                if (size > 0) {
                    int index = 0;
                    int j;
                    // Copies count + 5 bytes of the binary record into write[2..]. Records above
                    // 16 data bytes would not fit.
                    for (j = 2; j < size + 7; j++) {
                        write[j] = Convert.ToByte(check.Substring(index, 2), 16);
                        index += 2;
                    }

                    for (; j < 23; j++) {
                        write[j] = 0;
                    }

                    /* write the data to the beacon and check its reply */
                    UpdateMethods.Write_Packet(ref write, 23);

                    UpdateMethods.Read_Packet(ref packet, 30);
                    for (i = 1; i < 23; i++) {
                        if (write[i] != packet[i]) {
                            throw new Exception("Reply payload did not match request payload.");
                        }
                    }

                    /* check for an error moving the data to flash
                     * fatal */
                    UpdateMethods.Read_Packet(ref packet, 30);
                    if ((packet[2] & 0x0F) != 0) {
                        throw new Exception("Error message received.  Error = " + packet[2] + ".");
                    }
                }

                /* move to next line */
                while ((cur_byte = file.ReadByte()) != 58 && cur_byte != -1) {
                    continue;
                }

                if (cur_byte == -1) {
                    throw new Exception("Reached end of file searching for ':'.");
                }

                file.Read(data, 0, 2);

                /* read the rest of the line */
                size = Convert.ToInt32(Encoding.ASCII.GetString(data, 0, 2), 16);
                file.Read(data, 2, size * 2 + 9);
                check = Encoding.ASCII.GetString(data);

                type = Convert.ToInt32(check.Substring(6, 2), 16);
            }

            file.Close();

            /* send message 0x80 to tell the beacon to reset */
            byte[] reset = new byte[2];
            reset[0] = 0x80;
            reset[1] = 0x00;
    
            UpdateMethods.Write_Packet(ref reset, 2);
            UpdateMethods.Read_Packet(ref packet, 30);
            for (i = 1; i < 2; i++) {
                if (reset[i] != packet[i]) {
                    throw new Exception("Reply payload did not match request payload.");
                }
            }

            /* check for an error closing flash and setting reset flag
             * fatal */
            UpdateMethods.Read_Packet(ref packet, 30);
            if ((packet[2] & 0x0F) != 0) {
                throw new Exception("Error message received.  Error = " + packet[2] + ".");
            }
        }


        /**
          Summary:
            Write a packet out to the tSBS Base.

          Parameters:
            packet - the packet to write.

            length - the length of the packet to write.

          Return:
            The number of bytes written to the base.
         **/
        private static int Write_Packet(ref byte[] packet, int length) {
            // Any status other than success, or a short write, throws. A normal return therefore
            // reports at least length bytes.
            int num_bytes_written = 0;
            SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Write(SLUSBXpressDLL.hUSBDevice,
                ref packet[0], length, ref num_bytes_written, 0);

            if (SLUSBXpressDLL.Status != SLUSBXpressDLL.SI_SUCCESS ||
                num_bytes_written < length) {

                throw new Exception("Error writing to USB.");
            }

            return num_bytes_written;
        }


        /**
          Summary:
            Read a packet in from the tSBS Base.

          Parameters:
            packet - the packet to read.

            max_length - the size of the packet buffer.

          Return:
            The number of bytes read from the base.
         **/
        private static int Read_Packet(ref byte[] packet, int max_length) {
            // Reads the 2-byte header (type, payload length) first and then exactly packet[1] more
            // bytes into packet[2..]. A reply with a zero length reads no payload.
            int iter = 2;
            int num_bytes = 0;

            if (max_length < 2) {
                throw new Exception("Packet buffer too small.");
            }

            while (iter > 0) {
                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Read(SLUSBXpressDLL.hUSBDevice,
                    ref packet[2 - iter], iter, ref num_bytes, 0);
                if (SLUSBXpressDLL.Status == SLUSBXpressDLL.SI_READ_TIMED_OUT) {
                    throw new Exception("USB read timed out.");
                } else if (SLUSBXpressDLL.Status != SLUSBXpressDLL.SI_SUCCESS) {
                    throw new Exception("Error reading from USB.");
                }
                iter -= num_bytes;
            }

            // The payload must fit after the header. With a 30-byte buffer, at most 28 payload
            // bytes are accepted.
            if (packet[1] > (max_length - 2)) {
                throw new Exception("Packet buffer too small for payload.");
            }

            iter = packet[1];
            while (iter > 0) {
                SLUSBXpressDLL.Status = SLUSBXpressDLL.SI_Read(SLUSBXpressDLL.hUSBDevice,
                    ref packet[2 + packet[1] - iter], iter, ref num_bytes, 0);
                if (SLUSBXpressDLL.Status == SLUSBXpressDLL.SI_READ_TIMED_OUT) {
                    throw new Exception("USB read timed out.");
                } else if (SLUSBXpressDLL.Status != SLUSBXpressDLL.SI_SUCCESS) {
                    throw new Exception("Error reading from USB.");
                }
                iter -= num_bytes;
            }

            // Total bytes received: header plus payload.
            return packet[1] + 2;
        }
    }
}
