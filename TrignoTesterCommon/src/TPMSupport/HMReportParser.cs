/*
 * Sorts incoming raw reports by their first byte, keeps command responses in a list and gathers
 * sensor-data reports into frames keyed by frame number. AddReport runs on the caller's thread.
 * Once a frame's byte count is reached, the frame moves from SensorFrames to a pending list under
 * SensorFramesCompleteSync and an event is signalled. A lowest-priority background thread started
 * by the constructor waits on that event, drains the pending list, parses each frame, stamps it
 * with a running sequence number and appends it to SensorFramesComplete, which is locked on the
 * list itself.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using System.Data.Services.Client;



namespace TPMSupport
{
    public class HMReportParser
    {
        public List<HMReportCommandResponse> CommandResponseReports;
        public Dictionary<ushort, HMFrameSensorData> SensorFrames;
        public List<HMFrameSensorData> SensorFramesCompletePendingProcessing;
        public List<HMFrameSensorData> SensorFramesComplete;
        /// <summary>
        /// Guards only SensorFramesCompletePendingProcessing; SensorFramesComplete is locked on its
        /// own instance instead.
        /// </summary>
        public object SensorFramesCompleteSync = new Object();
        /// <summary>
        /// Auto-reset, so several Set calls before the worker wakes count as one wake-up, which is
        /// why the worker drains the whole pending list each time.
        /// </summary>
        public AutoResetEvent mSensorFramesPendingProcessing = new AutoResetEvent(false);

        public HMReportParser()
        {
            CommandResponseReports = new List<HMReportCommandResponse>();
            SensorFrames = new Dictionary<ushort, HMFrameSensorData>();
            SensorFramesComplete = new List<HMFrameSensorData>();
            SensorFramesCompletePendingProcessing = new List<HMFrameSensorData>();
            Thread mFrameParserThread = new Thread(ParseCompletedSensorFramesWorker);
            mFrameParserThread.Priority = ThreadPriority.Lowest;
            // A background thread does not keep the process alive, and its loop never exits on its
            // own.
            mFrameParserThread.IsBackground = true;
            mFrameParserThread.Start();
        }

        private void ParseCompletedSensorFramesWorker()
        {
            ulong sequence = 0;
            while (true)
            {
                mSensorFramesPendingProcessing.WaitOne();
                while (SensorFramesCompletePendingProcessing.Count > 0)
                {
                    HMFrameSensorData framedata = null;
                    lock (SensorFramesCompleteSync)
                    {
                        framedata = SensorFramesCompletePendingProcessing[0];
                        SensorFramesCompletePendingProcessing.RemoveAt(0);
                    }

                    // Parsing runs outside the lock so AddReport can keep queuing frames in the
                    // meantime.
                    framedata.ParseCompleteFrame();
                    // frameSequence is still zero here, so frames are numbered 0, 1, 2 in the
                    // order this thread parses them.
                    framedata.frameSequence += sequence++;

                    lock (SensorFramesComplete)
                    {
                        SensorFramesComplete.Add(framedata);
                    }
                }
            }
        }

        public bool AddReport(byte[] data)
        {
            return (AddReport(null, false, false, data));
        }

        public bool AddReport(StreamWriter sw, bool rawExportMode, bool exportOnly, byte[] data)
        {
            StringBuilder sb;

            // Raw export writes one CSV line per report, the current tick count followed by each
            // byte as two hex digits such as ticks,03,1A, so sw must be non-null in this mode.
            if (rawExportMode)
            {
                sb = new StringBuilder();
                sb.Length = 0;
                sb.Append(DateTime.Now.Ticks.ToString());
                foreach (byte b in data)
                    sb.AppendFormat(",{0:X2}", b);
                sw.WriteLine(sb.ToString());
            }

            // The first byte selects the stream type, so an empty array throws here, and
            // unrecognised types are ignored and return false.
            switch (data[0])
            {
                case (byte)HMStream.StreamType.StreamCommandResponse:
                    // With exportOnly set, reports are only written out and are never stored or
                    // framed.
                    if (!exportOnly)
                    {
                        HMReportCommandResponse cmdReport = new HMReportCommandResponse(data);
                        CommandResponseReports.Add(cmdReport);
                    }
                    // True means a command response was seen, even in export-only mode, while
                    // sensor data always returns false.
                    return (true);

                case (byte)HMStream.StreamType.StreamSensorData:
                    if (!exportOnly)
                    {
                        HMReportSensorData sensordata = new HMReportSensorData(data);
                        ushort frame = sensordata.GetReportFrame();
                        if (SensorFrames.ContainsKey(frame))
                        {
                            HMFrameSensorData framedata = SensorFrames[frame];
                            framedata.AddReportToFrame(sensordata);
                            if (framedata.IsFrameComplete())
                            {
                                // Removed from the in-progress map before queuing, so a later
                                // report with the same frame number starts a fresh frame.
                                SensorFrames.Remove(frame);

                                lock (SensorFramesCompleteSync)
                                {
                                    SensorFramesCompletePendingProcessing.Add(framedata);
                                    mSensorFramesPendingProcessing.Set();
                                }
                            }
                        }
                        else
                        {
                            HMFrameSensorData framedata = new HMFrameSensorData();
                            framedata.frameNo = frame;
                            framedata.AddReportToFrame(sensordata);
                            // A first report can already complete a frame when the size it
                            // announces is no larger than its own byte count, and such a frame
                            // skips the dictionary entirely.
                            if (framedata.IsFrameComplete())
                            {
                                lock (SensorFramesCompleteSync)
                                {
                                    SensorFramesCompletePendingProcessing.Add(framedata);
                                    mSensorFramesPendingProcessing.Set();
                                }
                            }
                            else
                            {
                                SensorFrames.Add(frame, framedata);
                            }
                        }
                    }
                    return (false);
            }
            return (false);
        }
    }
}
