using System;
using System.Collections.Generic;

namespace SQ
{
	/// <summary>
	/// Signal quality of EMG channels. Each channel's samples (volts) are cut into 0.2 s blocks,
	/// of which the last 10 s are kept. For each block the mean and the 50 Hz and 60 Hz components
	/// are taken out; what is left is its noise. The quietest stretch of history (one second of
	/// blocks whose noise stays within a factor of 1.5) gives the noise baseline and the mains hum;
	/// the signal is the whole history's RMS.
	/// </summary>
	public class SignalQualityProcessing
	{
		public enum PercentHistoryCompleteResults { pct_wait_for_sensor = -1 }

		/// <summary>Share of samples at the range limits above which a channel is clipping.</summary>
		public static double ClippingThreshold = 0.01;

		public const double BlockSeconds = 0.2;
		public const int HistoryBlocks = 50;
		public const int QuietBlocks = 5;
		public const double QuietSpread = 1.5;

		/// <summary>
		/// A channel as the program feeds it: its sample rate, its input range (volts, either
		/// side of zero) and its recent samples.
		/// </summary>
		public class SQ_AnalogInputBlockChannel
		{
			public readonly double SampleRate;
			public readonly double RangeVolts;
			private readonly Queue<double> mRecent = new Queue<double>();

			public SQ_AnalogInputBlockChannel(double inSampleRate, double inRangeVolts)
			{
				SampleRate = inSampleRate;
				RangeVolts = inRangeVolts;
			}

			// The channel that the dialog hands to the processor:
			public SQ_AnalogInputBlockChannel aibc_chan { get { return this; } }

			/// <summary>New samples in volts; only the last history's worth is kept until read.</summary>
			public void AddSamples(params double[] inVolts)
			{
				lock (mRecent)
				{
					foreach (double v in inVolts)
						mRecent.Enqueue(v);
					while (mRecent.Count > SampleRate * BlockSeconds * HistoryBlocks)
						mRecent.Dequeue();
				}
			}

			internal double[] TakeSamples()
			{
				lock (mRecent)
				{
					double[] samples = mRecent.ToArray();
					mRecent.Clear();
					return samples;
				}
			}
		}

		private class Block
		{
			public double NoiseSquare, SignalSquare, MainsSquare, Clipped;
		}

		private class History
		{
			public List<double> Pending = new List<double>();
			public List<Block> Blocks = new List<Block>();
		}

		private readonly Dictionary<object, History> mHistory = new Dictionary<object, History>();

		private History Update(object inChan)
		{
			SQ_AnalogInputBlockChannel chan = (SQ_AnalogInputBlockChannel)inChan;
			History history;
			lock (mHistory)
				if (!mHistory.TryGetValue(chan, out history))
					mHistory[chan] = history = new History();
			history.Pending.AddRange(chan.TakeSamples());
			int n = (int)Math.Round(chan.SampleRate * BlockSeconds);
			while (history.Pending.Count >= n)
			{
				history.Blocks.Add(Measure(history.Pending.GetRange(0, n).ToArray(), chan));
				history.Pending.RemoveRange(0, n);
				if (history.Blocks.Count > HistoryBlocks)
					history.Blocks.RemoveAt(0);
			}
			return history;
		}

		private static Block Measure(double[] x, SQ_AnalogInputBlockChannel chan)
		{
			int n = x.Length;
			double mean = 0;
			foreach (double v in x)
				mean += v;
			mean /= n;
			double[] rest = new double[n];
			Block b = new Block();
			for (int i = 0; i < n; i++)
			{
				rest[i] = x[i] - mean;
				b.SignalSquare += rest[i] * rest[i] / n;
				if (Math.Abs(x[i]) >= 0.99 * chan.RangeVolts)
					b.Clipped += 1.0 / n;
			}
			// A block holds whole cycles of 50 Hz and 60 Hz, so each mains component is found by
			// projecting on its sine and cosine, and taken out.
			foreach (double hz in new[] { 50.0, 60.0 })
			{
				double a = 0, c = 0, w = 2 * Math.PI * hz / chan.SampleRate;
				for (int i = 0; i < n; i++)
				{
					a += 2.0 / n * rest[i] * Math.Sin(w * i);
					c += 2.0 / n * rest[i] * Math.Cos(w * i);
				}
				b.MainsSquare += (a * a + c * c) / 2;
				for (int i = 0; i < n; i++)
					rest[i] -= a * Math.Sin(w * i) + c * Math.Cos(w * i);
			}
			foreach (double v in rest)
				b.NoiseSquare += v * v / n;
			return b;
		}

		/// <summary>The first block of the quietest stretch, or -1 while there is none.</summary>
		private static int QuietestStretch(History h)
		{
			int best = -1;
			double bestPower = 0;
			for (int start = 0; start + QuietBlocks <= h.Blocks.Count; start++)
			{
				double min = double.MaxValue, max = 0, power = StretchMean(h, start, b => b.NoiseSquare);
				for (int i = start; i < start + QuietBlocks; i++)
				{
					min = Math.Min(min, Math.Sqrt(h.Blocks[i].NoiseSquare));
					max = Math.Max(max, Math.Sqrt(h.Blocks[i].NoiseSquare));
				}
				if (max <= QuietSpread * min && (best < 0 || power < bestPower))
				{
					best = start;
					bestPower = power;
				}
			}
			return best;
		}

		private static double StretchMean(History h, int start, Func<Block, double> of)
		{
			double sum = 0;
			for (int i = start; i < start + QuietBlocks; i++)
				sum += of(h.Blocks[i]);
			return sum / QuietBlocks;
		}

		/// <summary>
		/// How full the channel's history is, in percent, or pct_wait_for_sensor until a quiet
		/// stretch has been seen.
		/// </summary>
		public int PercentHistoryComplete(object inChan)
		{
			History h = Update(inChan);
			if (QuietestStretch(h) < 0)
				return (int)PercentHistoryCompleteResults.pct_wait_for_sensor;
			return 100 * h.Blocks.Count / HistoryBlocks;
		}

		/// <summary>The noise baseline in volts rms: the quietest stretch, else the quietest block so far.</summary>
		public double NoiseBaseline(object inChan)
		{
			History h = Update(inChan);
			int quiet = QuietestStretch(h);
			if (quiet >= 0)
				return Math.Sqrt(StretchMean(h, quiet, b => b.NoiseSquare));
			double min = 0;
			for (int i = 0; i < h.Blocks.Count; i++)
				min = i == 0 ? h.Blocks[i].NoiseSquare : Math.Min(min, h.Blocks[i].NoiseSquare);
			return Math.Sqrt(min);
		}

		private static double Mean(History h, Func<Block, double> of)
		{
			double sum = 0;
			foreach (Block b in h.Blocks)
				sum += of(b);
			return h.Blocks.Count > 0 ? sum / h.Blocks.Count : 0;
		}

		/// <summary>
		/// The mains hum's rms in the quietest stretch (where no activity hides it) against the
		/// baseline: under 2 is good.
		/// </summary>
		public double LineScore(object inChan)
		{
			History h = Update(inChan);
			int quiet = QuietestStretch(h);
			if (quiet < 0)
				return 0;
			double baseline = StretchMean(h, quiet, b => b.NoiseSquare);
			return baseline > 0 ? Math.Sqrt(StretchMean(h, quiet, b => b.MainsSquare) / baseline) : 0;
		}

		/// <summary>The signal's rms over the whole history against the baseline.</summary>
		public double SNR(object inChan)
		{
			double baseline = NoiseBaseline(inChan);
			double signal = Math.Sqrt(Mean(Update(inChan), b => b.SignalSquare));
			return baseline > 0 ? signal / baseline : 0;
		}

		/// <summary>The share of the history's samples at the channel's range limits.</summary>
		public double ClippingScore(object inChan)
		{
			return Mean(Update(inChan), b => b.Clipped);
		}

		/// <summary>Forgets every channel's history.</summary>
		public void Flush()
		{
			lock (mHistory)
				mHistory.Clear();
		}
	}
}
