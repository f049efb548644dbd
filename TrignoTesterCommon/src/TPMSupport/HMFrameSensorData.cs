/*
 * Reassembles one frame of sensor data from reports that may arrive out of order, then splits the
 * joined payload into typed data groups. Reports are added one at a time through AddReportToFrame,
 * which sums their byte counts and takes the frame's expected size from the start-of-frame report;
 * IsFrameComplete compares the two. ParseCompleteFrame may be called only once the frame is
 * complete. It orders the reports by sequence, joins their payloads after each header, and walks
 * the result group by group, choosing a group class from each leading type byte.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Diagnostics;

using System.Data.Services.Client;



namespace TPMSupport
{
    public class HMFrameSensorData
    {
        /// <summary>
        /// Starts at zero, and the parser's worker thread adds its running count, so frames end up
        /// numbered in the order they were parsed.
        /// </summary>
        public ulong frameSequence;
        public ushort frameNo;
        /// <summary>
        /// Expected payload size, which stays at 0xffff until the start-of-frame report supplies
        /// the real value, so a frame cannot look complete before that report arrives unless 65535
        /// bytes have already built up.
        /// </summary>
        public ushort frameBytes = 0xffff;
        /// <summary>
        /// Running sum of GetReportBytes over every report added, compared against frameBytes to
        /// decide completeness.
        /// </summary>
        public int currentFrameBytes = 0;
        public List<HMReportSensorData> Reports = new List<HMReportSensorData>();
        public List<HMSensorDataGroup> Groups = new List<HMSensorDataGroup>();
        public bool isDisplayedInUI = false;

        /// <summary>
        /// Returns true only for the sequence-0 start-of-frame report, after its size has been
        /// stored in frameBytes; every other report returns false but still adds to
        /// currentFrameBytes.
        /// </summary>
        public bool AddReportToFrame(HMReportSensorData report)
        {
            Reports.Add(report);
            currentFrameBytes += report.GetReportBytes();
            if (report.GetReportSequence() == 0x00)
            {
                byte reportType = report.GetReportType();
                switch (reportType)
                {
                    case HMReportSensorData.StartOfFrameReport:
                        report.ParseStartofFrame(out frameBytes);
                        return true;

                    default:
                        break;
                }
            }

            return false;
        }

        public bool IsFrameComplete()
        {
            return (currentFrameBytes >= frameBytes);
        }

        public void ParseCompleteFrame()
        {
            // frameBytes must be final here because it sizes the buffer below.
            Trace.Assert(IsFrameComplete());

            // Reports can arrive in any order, and sorting by sequence restores payload order;
            // List.Sort is not stable, so reports with the same sequence number keep no fixed
            // order.
            Reports.Sort(delegate(HMReportSensorData a, HMReportSensorData b)
            {
                return (a.GetReportSequence().CompareTo(b.GetReportSequence()));
            });

            byte[] frameData = new byte[frameBytes];
            int frameCurrentByte = 0;
            foreach (HMReportSensorData reportData in Reports)
            {
                // Copies each payload after its header, clipped to the space left: with frameBytes
                // 100 and three 40-byte payloads, 40, 40 and 20 bytes are copied and the rest is
                // dropped.
                int numBytesCopy = Math.Min(reportData.Data.Length - HMReportSensorData.HeaderLength, frameBytes - frameCurrentByte);
                Array.Copy(reportData.Data, HMReportSensorData.HeaderLength, frameData, frameCurrentByte, numBytesCopy);
                frameCurrentByte += numBytesCopy;
            }

            Groups.Clear();
            int dataByte = 0;
            while (dataByte < frameData.Length)
            {
                HMSensorDataGroup grp = null;
                switch (frameData[dataByte])
                {
                    case (byte)HMSensorDataGroup.SensorType.DataGroupStartOfFrame:
                        grp = new HMDataStartOfFrame(frameData, dataByte);
                        break;
                    case (byte)HMSensorDataGroup.SensorType.DataGroupEndOfFrame:
                        grp = new HMDataEndOfFrame(frameData, dataByte);
                        break;
                    case (byte)HMSensorDataGroup.SensorType.DataGroupWsDataExists:
                        grp = new HMDataWsDataExists(frameData, dataByte);
                        break;
                    case (byte)HMSensorDataGroup.SensorType.DataGroupWsData:
                        grp = new HMDataWsData(frameData, dataByte);
                        break;
                    case (byte)HMSensorDataGroup.SensorType.DataGroupHipModule:
                        grp = new HMDataHipModule(frameData, dataByte);
                        break;

                    case (byte)HMSensorDataGroup.SensorType.DataGroupStartTrigger:
                        grp = new HMDataStartTrigger(frameData, dataByte);
                        break;
                    case (byte)HMSensorDataGroup.SensorType.DataGroupStopTrigger:
                        grp = new HMDataStopTrigger(frameData, dataByte);
                        break;
    
                    case (byte)HMSensorDataGroup.SensorType.DataGroupRfDiagnostic:
                        grp = new HMDataRfDiagnostic(frameData, dataByte);
                        break;
                    case (byte)HMSensorDataGroup.SensorType.DataGroupGPS:
                        grp = new HMDataGPS(frameData, dataByte);
                        break;
                    case (byte)HMSensorDataGroup.SensorType.DataGroupTPMAcc:
                        grp = new HMDataTPMAcc(frameData, dataByte);
                        break;
                }

                // Each group reports its own Length, and a zero or overrunning length throws so
                // the walk can neither loop forever nor read past the buffer.
                if (grp == null) throw new Exception("Unknown sensor data group of type = " + frameData[dataByte]);
                if (grp.Length <= 0 || grp.Length > frameData.Length - dataByte)
                    throw new Exception("Invalid length " + grp.Length + " for sensor data group of type = " + frameData[dataByte]);
                // Because each trigger is inserted at index 0, triggers come before all other
                // groups and appear in reverse order among themselves.
                if (grp is HMDataStartTrigger || grp is HMDataStopTrigger)
                    Groups.Insert(0, grp);      //Push Trigger groups to front of group list
                else Groups.Add(grp);
                // Steps to the next group's type byte, so groups must sit back to back with no
                // padding between them.
                dataByte += grp.Length;
            }
        }
    }
}
