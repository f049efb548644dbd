using System;

// The byte layouts of the TPM's reports, kept in one place:
//
//   every report        [0] stream type (HMStream.StreamType)
//   command response    [0] 1  [1] command  [2] status (EStatus)  [3..] payload
//   sensor data         [0] 2  [1] frame number  [2] sequence within the frame  [3] report type
//                       [4..] payload: the report's part of the frame's bytes
//
// A frame's bytes are the payloads of its reports in sequence order. They hold data groups one
// after another, each [0] group type (HMSensorDataGroup.SensorType) [1] group length in bytes,
// these two included, then its data. The first report of a frame (sequence 0, report type 1)
// starts with the start-of-frame group, whose data is the frame's size in bytes, big-endian.
namespace TPMSupport
{
    public class HMStream
    {
        public enum StreamType : byte
        {
            StreamCommandResponse = 1,
            StreamSensorData = 2
        }
    }

    [Serializable]
    public class HMReportBase
    {
        protected byte[] mData;

        public HMReportBase()
        {
        }

        public HMReportBase(byte[] data)
        {
            mData = data;
        }

        public EDirection Direction { get; set; }

        public virtual byte[] Data
        {
            get { return mData; }
        }

        public override string ToString()
        {
            return Direction.ToString() + ", Stream = " + mData[0] + ", Length = " + mData.Length;
        }
    }

    [Serializable]
    public class HMReportSensorData : HMReportBase
    {
        public const int HeaderLength = 4;
        public const byte StartOfFrameReport = 0x01;

        public HMReportSensorData(byte[] data) : base(data)
        {
            Direction = EDirection.RECV;
        }

        public ushort GetReportFrame()
        {
            return mData[1];
        }

        public byte GetReportSequence()
        {
            return mData[2];
        }

        public byte GetReportType()
        {
            return mData[3];
        }

        /// <summary>The number of frame bytes this report carries.</summary>
        public int GetReportBytes()
        {
            return mData.Length - HeaderLength;
        }

        /// <summary>The frame size from the start-of-frame group at the front of the payload.</summary>
        public bool ParseStartofFrame(out ushort frameSize)
        {
            frameSize = 0;
            if (GetReportType() != StartOfFrameReport || mData[HeaderLength] != (byte)HMSensorDataGroup.SensorType.DataGroupStartOfFrame)
                return false;
            frameSize = new HMDataStartOfFrame(mData, HeaderLength).FrameSize;
            return true;
        }
    }

    /// <summary>
    /// One data group of a frame: its type, its length (header included) and its data.
    /// </summary>
    public class HMSensorDataGroup
    {
        public enum SensorType : byte
        {
            DataGroupStartOfFrame = 1,
            DataGroupEndOfFrame = 2,
            DataGroupWsDataExists = 3,
            DataGroupWsData = 4,
            DataGroupHipModule = 5,
            DataGroupStartTrigger = 6,
            DataGroupStopTrigger = 7,
            DataGroupRfDiagnostic = 8,
            DataGroupGPS = 9,
            DataGroupTPMAcc = 10
        }

        public SensorType Type;
        public int Length;
        public byte[] GroupData;

        public HMSensorDataGroup(byte[] frame, int offset)
        {
            Type = (SensorType)frame[offset];
            Length = offset + 1 < frame.Length ? frame[offset + 1] : 0;
            GroupData = new byte[Math.Max(0, Math.Min(Length, frame.Length - offset) - 2)];
            Array.Copy(frame, Math.Min(offset + 2, frame.Length), GroupData, 0, GroupData.Length);
        }
    }

    public class HMDataStartOfFrame : HMSensorDataGroup
    {
        public ushort FrameSize;

        public HMDataStartOfFrame(byte[] frame, int offset) : base(frame, offset)
        {
            if (GroupData.Length >= 2)
                FrameSize = (ushort)((GroupData[0] << 8) | GroupData[1]);
        }
    }

    public class HMDataEndOfFrame : HMSensorDataGroup
    {
        public HMDataEndOfFrame(byte[] frame, int offset) : base(frame, offset) { }
    }

    public class HMDataWsDataExists : HMSensorDataGroup
    {
        public HMDataWsDataExists(byte[] frame, int offset) : base(frame, offset) { }
    }

    public class HMDataWsData : HMSensorDataGroup
    {
        public HMDataWsData(byte[] frame, int offset) : base(frame, offset) { }
    }

    public class HMDataHipModule : HMSensorDataGroup
    {
        public HMDataHipModule(byte[] frame, int offset) : base(frame, offset) { }
    }

    public class HMDataStartTrigger : HMSensorDataGroup
    {
        public HMDataStartTrigger(byte[] frame, int offset) : base(frame, offset) { }
    }

    public class HMDataStopTrigger : HMSensorDataGroup
    {
        public HMDataStopTrigger(byte[] frame, int offset) : base(frame, offset) { }
    }

    public class HMDataRfDiagnostic : HMSensorDataGroup
    {
        public HMDataRfDiagnostic(byte[] frame, int offset) : base(frame, offset) { }
    }

    public class HMDataGPS : HMSensorDataGroup
    {
        public HMDataGPS(byte[] frame, int offset) : base(frame, offset) { }
    }

    public class HMDataTPMAcc : HMSensorDataGroup
    {
        public HMDataTPMAcc(byte[] frame, int offset) : base(frame, offset) { }
    }
}
