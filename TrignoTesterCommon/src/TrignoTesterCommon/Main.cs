/*
 * Declares shared accelerometer-test types: per-range X/Y/Z gains, offsets and baselines,
 * serializable test results, initialization states, and a status-text callback delegate.
 */
using System;
using System.Windows.Forms;

namespace TrignoTesterCommon
{
	public struct ACC_RANGE
	{
		public Testrange range;
		public double GainAccX;
		public double GainAccY;
		public double GainAccZ;
		public double OffsetAccX;
		public double OffsetAccY;
		public double OffsetAccZ;
		public double BaselineAccX;
		public double BaselineAccY;
		public double BaselineAccZ;
	}

	public enum InitializationState
	{
		NotConnected,
		Initializing,
		Ready
	}
	public enum Testrange
	{
		range1_6 = 0,
		range6,
		range_notsure,	
		range_notsure1
	}
	/// <summary>
	/// Every field is an array reference, so a default instance holds nulls until each is
	/// allocated.
	/// </summary>
	[Serializable()]	
	public struct ACC_TEST_RESULT
	{
		public float[] mean;
		public float[] test;
		public float[] acrms;
		public System.Collections.Generic.List<double>[] accSamples;
		
	}
	public delegate void SetStatusDelegate(String s);
}
