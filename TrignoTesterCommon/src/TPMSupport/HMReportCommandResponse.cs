using System;
using System.Linq;

// This class represents the command response packet specific to the HMS board.
// See HMSBoardReport.cs for more details.
namespace TPMSupport
{
    // This message is sent from the TPM in response to a TPMReportCommand packet sent
    // from the HMS OMAP.

    [Serializable]
    public class HMReportCommandResponse : HMReportBase
    {
        // The receive constructor takes the full report packet including 1 byte Cluster Number

        public HMReportCommandResponse(byte[] data) : base(data)
        {
            // The received packet must already hold cluster, command and status in bytes 0 to 2,
            // because the helpers below index them directly.
            Direction = EDirection.RECV;
        }

        // The send constructor takes the command, status and any data and prepends the
        // cluster number before sending the packet to OMAP

        public HMReportCommandResponse(byte command, byte status, byte[] data)
        {
            // Layout is cluster number, command, status, then the payload, so the packet is three
            // bytes longer than data; a null data array throws here.
            mData = new byte[data.Length + 3];
            // The cluster number is always written as 1 by this constructor.
            mData[0] = 1;
            mData[1] = command;
            mData[2] = status;
            Array.Copy(data, 0, mData, 3, data.Length);
            Direction = EDirection.SENT;
        }
        public override byte[] Data
        {
            get
            {
                return mData;
            }
        }

        // Common helper functions for derived types

        public byte GetReportCommand()
        {
            return mData[1];
        }

        // GetReportStatus helper

        public EStatus GetReportStatus()
        {
            return (EStatus)mData[2];
        }

        // Override the ToString and show only the first few bytes of the data payload

        public override string ToString()
        {
            string s = base.ToString();
            s += ", Command = 0x" + GetReportCommand().ToString("X2");
            s += ", Status = " + GetReportStatus().ToString();
            // At most four payload bytes are shown; a three-byte packet has no payload and prints
            // no Data section.
            int max = 4;

            // Data.Length - 3 is the payload size, e.g. a 5-byte packet gives max = 2.
            if (max > (Data.Length - 3))
            {
                max = (Data.Length - 3);
            }

            if (max > 0)
            {
                s += ", Data = ";

                for (int i = 0; i < max; i++)
                {
                    s += Data[i + 3].ToString("X2") + " ";
                }
            }

            return s;
        }

        /// <summary>
        /// Returns false and leaves the defaults when the command is not 1 or the status is not
        /// COMPLETE; on success it reads bytes 3 to 9, so a shorter packet throws.
        /// </summary>
        public bool ParsePairSensor(out byte sensorNum, out uint serialNum, out ushort fw, out byte sensorType)
        {
            // assign out params to avoid compiler messages

            sensorNum = 0;
            serialNum = 0x00;
            sensorType = 0x1F;
            fw = 0x00;

            // Protocol Reference 4.11.2.3
            // Make sure its the correct report and no error

            if (GetReportCommand() != 1 || GetReportStatus() != EStatus.COMPLETE) return false;

            // Protocol Reference 4.11.2.5.2
            sensorNum = mData[3];

            // Protocol Reference 4.11.2.5.3
            serialNum = mData[4];
            // Bytes 4, 5 and 6 form a 24-bit big-endian serial, e.g. 01 02 03 gives 0x010203.
            serialNum <<= 8;
            serialNum += mData[5];
            serialNum <<= 8;
            serialNum += mData[6];

            // Protocol Reference 4.11.2.5.4
            fw = Convert.ToUInt16((mData[7].ToString()), 16);
            // After the shift, fw holds byte 7's parsed value in the high byte and byte 8's in the
            // low byte.
            fw <<= 8;
            fw += Convert.ToUInt16((mData[8].ToString()), 16);

            // Protocol Reference 4.11.2.5.5
            sensorType = mData[9];

            return true;
        }

        public bool ParseGetFreqs(out byte freq1, out byte freq2, out byte freq3, out byte freq4)
        {
            // assign out params to avoid compiler messages

            freq4 = freq3 = freq2 = freq1 = 0;

            // Protocol Reference 4.11.2.18

            if (GetReportCommand() != 3 || GetReportStatus() != EStatus.COMPLETE) return false;

            // Protocol Reference 3.3.2.2
            freq1 = mData[3];

            // Protocol Reference 3.3.2.2
            freq2 = mData[4];

            // Protocol Reference 3.3.2.2
            freq3 = mData[5];

            // Protocol Reference 3.3.2.3
            freq4 = mData[6];

            return true;
        }

        // This packet is currently a 32 for the OMAP, should be 16 in the eventual release

        public bool ParseGetDIOControl(out ushort pin1, out ushort pin2)
        {
            // assign out params to avoid compiler messages

            pin1 = pin2 = 0;

            // Protocol Reference 4.11.2.22.8
            // Make sure its the correct report and no error
            if (GetReportCommand() != 5 || GetReportStatus() != EStatus.COMPLETE) return false;

            // Each value is built from two bytes, the first one high; 0x12 0x34 gives 0x1234.
            pin1 = mData[3];
            pin1 <<= 8;
            pin1 += mData[4];

            // Protocol Reference 4.11.2.22.9
            pin2 = mData[5];
            pin2 <<= 8;
            pin2 += mData[6];

            return true;
        }

        // This packet is currently a 32 for the OMAP, should be 16 in the eventual release

        public bool ParseGetDataGatheringOptions(out ushort pin1, out ushort pin2)
        {
            // assign out params to avoid compiler messages

            pin1 = pin2 = 0;

            // Protocol Reference 4.11.2.24.3
            // Make sure its the correct report and no error

            if (GetReportCommand() != 7 || GetReportStatus() != EStatus.COMPLETE) return false;

            // Same packing as ParseGetDIOControl: two bytes, the first one high.
            pin1 = mData[3];
            pin1 <<= 8;
            pin1 += mData[4];

            pin2 = mData[5];
            pin2 <<= 8;
            pin2 += mData[6];

            return true;
        }

        public bool ParseGetSystemMode(out byte sysMode)
        {
            // assign out params to avoid compiler messages

            sysMode = 0;

            // Protocol Reference 4.11.2.35
            // Make sure its the correct report and no error

            if (GetReportCommand() != 225 || GetReportStatus() != EStatus.COMPLETE) return false;

            // Only the single byte at index 3 is read; the packet must hold at least four bytes.
            sysMode = mData[3];

            return true;
        }

        // Parse get firmware which returns a 2 byte version for ARM, DSP and MSP430
        // This is really redundant because we already know the firmware version and build date from
        // the sensor info.

        public bool ParseGetFirmwareVersion(out string ARMversion, out string DSPversion, out string MSPversion)
        {
            // assign out params to avoid compiler messages

            ARMversion = "";
            // Every output stays empty unless the command is 226 with COMPLETE status.
            DSPversion = "";
            MSPversion = "";

            // Protocol Reference 4.11.2.36.5
            // Make sure its the correct report and no error

            if (GetReportCommand() != 226 || GetReportStatus() != EStatus.COMPLETE) return false;

            // ARM version

            ARMversion = String.Format("{0:x2}-{1:x2}", mData[3], mData[4]);

            // DSP version

            DSPversion = String.Format("{0:x2}-{1:x2}", mData[5], mData[6]);

            // MSP version

            MSPversion = String.Format("{0:x2}-{1:x2}", mData[7], mData[8]);

            return true;
        }
    }
}
