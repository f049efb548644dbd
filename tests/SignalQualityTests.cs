/*
 * Tests the signal quality figures and the dialog that shows them by feeding channels synthetic
 * samples at 2000 Hz. The samples are Gaussian noise of a chosen rms, plus an optional 60 Hz sine
 * and an optional opening stretch held at the channel's range limit. The Random is seeded with 7,
 * so each run gets the same samples and the tolerance ranges hold run after run. Most tests call
 * SignalQualityProcessing directly on channels. The dialog test runs DialogSignalQuality in a
 * FormSession and reads its gauge markers and labels on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Base;
using Infragistics.UltraGauge.Resources;
using Infragistics.Win.UltraWinGauge;
using SQ;
using Xunit;
using Channel = SQ.SignalQualityProcessing.SQ_AnalogInputBlockChannel;

namespace Tests
{
	public class SignalQualityTests
	{
		const double Rate = 2000;
		readonly Random mNoise = new Random(7);

		/// <summary>
		/// Box-Muller method. Because 1 - NextDouble lies in (0, 1], Log never receives zero. The
		/// result has mean 0 and unit variance, and Feed scales it to the wanted rms.
		/// </summary>
		double Gaussian()
		{
			return Math.Sqrt(-2 * Math.Log(1 - mNoise.NextDouble())) * Math.Cos(2 * Math.PI * mNoise.NextDouble());
		}

		/// <summary>Seconds of samples: a noise floor (V rms), plus mains hum (V amplitude) and a stretch at the range limit.</summary>
		void Feed(Channel chan, double seconds, double floor, double hum = 0, double clipSeconds = 0)
		{
			// For example, 1.5 seconds gives 3000 samples.
			int n = (int)(seconds * Rate);
			double[] x = new double[n];
			for (int i = 0; i < n; i++)
				x[i] = i < clipSeconds * Rate ? chan.RangeVolts : floor * Gaussian() + hum * Math.Sin(2 * Math.PI * 60 * i / Rate);
			chan.AddSamples(x);
		}

		[Fact]
		public void BaselineComesFromTheQuietestStretchAndSnrIsSignalOverIt()
		{
			var sq = new SignalQualityProcessing();
			var chan = new Channel(Rate, 0.005);
			Feed(chan, 1.5, 100e-6);
			Feed(chan, 1.5, 5e-6);
			Feed(chan, 1.5, 100e-6);
			// The baseline matches the 5 µV middle stretch even though 100 µV stretches surround
			// it, so it comes from the quietest part rather than an average.
			Assert.InRange(sq.NoiseBaseline(chan.aibc_chan) * 1e6, 4.5, 5.5);
			// Signal is the rms over all 4.5 seconds: sqrt((2·100² + 5²)/3) ≈ 81.7 µV, so the SNR
			// should be about 16.3, give or take 10%.
			double signal = Math.Sqrt((100e-6 * 100e-6 * 2 + 5e-6 * 5e-6) / 3);
			Assert.InRange(sq.SNR(chan), 0.9 * signal / 5e-6, 1.1 * signal / 5e-6);
		}

		[Fact]
		public void LineScoreRisesWithMainsHum()
		{
			var sq = new SignalQualityProcessing();
			var clean = new Channel(Rate, 0.005);
			var hum = new Channel(Rate, 0.005);
			Feed(clean, 2, 5e-6);
			Feed(hum, 2, 5e-6, 50e-6);
			Assert.True(sq.LineScore(clean) < 0.5);
			// A 50 µV hum lifts the line score into 6 to 8.2, while the baseline still reads the 5
			// µV noise floor.
			Assert.InRange(sq.LineScore(hum), 6, 8.2);
			Assert.InRange(sq.NoiseBaseline(hum) * 1e6, 4.5, 5.5);
		}

		[Fact]
		public void ClippingScoreCountsSamplesAtTheRangeLimits()
		{
			var sq = new SignalQualityProcessing();
			var clipped = new Channel(Rate, 0.005);
			var clean = new Channel(Rate, 0.005);
			Feed(clipped, 2, 5e-6, 0, 0.05);
			Feed(clean, 2, 5e-6);
			// 100 samples at the limit out of 4000 gives 0.025, the fraction of samples at the
			// range limit.
			Assert.InRange(sq.ClippingScore(clipped), 0.024, 0.026);
			Assert.True(sq.ClippingScore(clipped) > SignalQualityProcessing.ClippingThreshold);
			Assert.Equal(0, sq.ClippingScore(clean));
		}

		[Fact]
		public void WaitsForAQuietStretchAndForgetsOnFlush()
		{
			var sq = new SignalQualityProcessing();
			var chan = new Channel(Rate, 0.005);
			Feed(chan, 0.6, 5e-6);
			// After 0.6 seconds (1200 samples) the call returns the wait code instead of a
			// percentage. After 1.2 seconds it reports 12.
			Assert.Equal((int)SignalQualityProcessing.PercentHistoryCompleteResults.pct_wait_for_sensor, sq.PercentHistoryComplete(chan));
			Feed(chan, 0.6, 5e-6);
			Assert.Equal(12, sq.PercentHistoryComplete(chan));
			// Flush clears the stored history: the baseline drops to 0 and the wait code comes
			// back.
			sq.Flush();
			Assert.Equal(0, sq.NoiseBaseline(chan));
			Assert.Equal((int)SignalQualityProcessing.PercentHistoryCompleteResults.pct_wait_for_sensor, sq.PercentHistoryComplete(chan));
		}

		static RadialGauge Gauge(FormSession s, string name)
		{
			// Each UltraGauge holds one RadialGauge, and the markers are read from its scales.
			return (RadialGauge)s.Field<UltraGauge>(name).Gauges[0];
		}

		static Color AnchorColor(GaugeMarker needle)
		{
			// The colour that marks a value good or bad is read from the centre of the needle's
			// back anchor brush.
			return ((RadialGradientBrushElement)((RadialGaugeNeedle)needle).BackAnchor.BrushElement).CenterColor;
		}

		[Fact]
		public void DialogShowsEachChannelsQuality()
		{
			var quiet = new Channel(Rate, 0.005);
			var humming = new Channel(Rate, 0.005);
			using (var s = new FormSession(() =>
			{
				var dialog = new DialogSignalQuality();
				dialog.AddChan("quiet", quiet);
				dialog.AddChan("hum", humming);
				dialog.SetupChannelList();
				return dialog;
			}))
			{
				var dialog = (DialogSignalQuality)s.Form;
				Feed(quiet, 0.4, 5e-6);
				s.OnUi(() => { dialog.UpdateValues(true); return 0; });
				// 0.4 seconds of data is too little, so the dialog shows its insufficient-data
				// label.
				Assert.True(s.OnUi(() => s.Field<Label>("labelInsufficientData").Visible));

				Feed(quiet, 1, 200e-6);
				Feed(quiet, 2, 5e-6);
				// The second channel gets 100 µV of hum and 0.1 seconds (200 samples) at the range
				// limit. Its line gauge should therefore turn red and its clipping label appear.
				Feed(humming, 3, 5e-6, 100e-6, 0.1);
				s.OnUi(() => { dialog.UpdateValues(true); return 0; });
				GaugeMarker baseline = Gauge(s, "ultraGaugeBaseline").Scales[0].Markers[0];
				Assert.InRange(Convert.ToDouble(baseline.Value), 4, 6);
				// Lime marks the roughly 5 µV baseline of the quiet channel.
				Assert.Equal(Color.Lime, AnchorColor(baseline));
				Assert.False(s.OnUi(() => s.Field<Label>("labelInsufficientData").Visible));
				GaugeMarker snrHigh = Gauge(s, "ultraGaugeSNR").Scales[1].Markers[0];
				// The second scale of the SNR gauge carries a marker that is shown for this high
				// SNR.
				Assert.True(snrHigh.Visible);
				Assert.True(Convert.ToDouble(snrHigh.Value) > 10);

				// Selecting the second item switches the gauges to the humming channel.
				s.OnUi(() => s.Field<ComboBox>("comboBoxChanSelector").SelectedIndex = 1);
				s.OnUi(() => { dialog.UpdateValues(false); return 0; });
				GaugeMarker line = Gauge(s, "ultraGaugeLineNoise").Scales[0].Markers[0];
				Assert.True(Convert.ToDouble(line.Value) > 2);
				Assert.Equal(Color.Red, AnchorColor(line));
				Assert.True(s.OnUi(() => s.Field<Label>("label_clipping").Visible));
				// The timer's updates settle on the line score that an immediate update shows.
				for (int i = 0; i < 12; i++)
					s.OnUi(() => { dialog.UpdateValues(false); return 0; });
				double settled = Convert.ToDouble(line.Value);
				s.OnUi(() => { dialog.UpdateValues(true); return 0; });
				// After twelve updates of the timer's kind, the value is within 1% of an immediate
				// update.
				Assert.InRange(settled, 0.99 * Convert.ToDouble(line.Value), 1.01 * Convert.ToDouble(line.Value));

				// After Close the dialog can be shown again, with both channels still in its list.
				s.OnUi(() => { dialog.Close(); return 0; });
				Assert.False(s.OnUi(() => dialog.Visible));
				s.OnUi(() => { dialog.Show(); return 0; });
				Assert.True(s.OnUi(() => dialog.Visible));
				Assert.Equal(2, s.OnUi(() => s.Field<ComboBox>("comboBoxChanSelector").Items.Count));
			}
		}
	}
}
