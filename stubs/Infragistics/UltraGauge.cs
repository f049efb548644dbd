// STAND-IN for the Infragistics gauge control (commercial, not served): only the members that
// DialogSignalQuality sets up and reads. It draws each radial gauge as a half dial: the dial face,
// each scale's ranges, tick marks and labels, and the visible needles at their values, with their
// back anchors in their centre colour, and repaints five times a second. Angles are in degrees,
// clockwise from three o'clock.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.UltraGauge.Resources;

namespace Infragistics.UltraGauge.Resources
{
	public enum RadialLabelOrientation { Horizontal }

	public class BrushElement
	{
		public virtual Color MainColor { get { return Color.Black; } }
	}

	public class SolidFillBrushElement : BrushElement
	{
		public Color Color = Color.Black;
		public override Color MainColor { get { return Color; } }
	}

	public class RadialGradientBrushElement : BrushElement
	{
		public PointF CenterPoint;
		public PointF FocusScales;
		public Color CenterColor = Color.White;
		public Color SurroundColor = Color.Black;
		public override Color MainColor { get { return SurroundColor.A > 0 ? SurroundColor : CenterColor; } }
	}

	public class BrushElementCollection : List<BrushElement> { }

	public class StrokeElement
	{
		public double Thickness = 1;
		public Color Color = Color.Black;
		public BrushElementCollection BrushElements = new BrushElementCollection();
	}

	public class Shadow
	{
		public int Depth;
	}

	/// <summary>Something drawn with brushes; BrushElement is the first of them.</summary>
	public class BrushedElement
	{
		public BrushElementCollection BrushElements = new BrushElementCollection();
		public StrokeElement StrokeElement = new StrokeElement();

		public BrushElement BrushElement
		{
			get { return BrushElements.Count > 0 ? BrushElements[0] : null; }
		}

		internal Color Fill(Color inDefault)
		{
			return BrushElement != null ? BrushElement.MainColor : inDefault;
		}
	}

	public class RadialGaugeDial : BrushedElement
	{
		public double StartAngle = 0;
	}

	public class NeedleAnchor : BrushedElement
	{
		public double Radius;
	}

	public class NumericAxis
	{
		public double StartValue = 0;
		public double EndValue = 10;
		public double TickmarkInterval = 1;
	}

	public class ScaleLabels : BrushedElement
	{
		public double Extent = 80;
		public double Frequency = 1;
		public double PostInitial = 0;
		public string FormatString = "<DATA_VALUE:0>";
		public RadialLabelOrientation Orientation;
		public Shadow Shadow = new Shadow();
	}

	public class Tickmarks : BrushedElement
	{
		public double Frequency = 1;
	}

	public class GaugeMarker : BrushedElement
	{
		public object Value = 0D;
		public bool Visible = true;
		public double Precision;
	}

	public class RadialGaugeNeedle : GaugeMarker
	{
		public NeedleAnchor Anchor = new NeedleAnchor();
		public NeedleAnchor BackAnchor = new NeedleAnchor();
		public double StartWidth, MidWidth, MidExtent, EndExtent = 80;
	}

	public class RadialGaugeRange : BrushedElement
	{
		public double StartValue, EndValue, InnerExtentStart, InnerExtentEnd;
		public Shadow Shadow = new Shadow();
	}

	public class RadialGaugeScale
	{
		public List<NumericAxis> Axes = new List<NumericAxis>();
		public double StartAngle, EndAngle = 360;
		public ScaleLabels Labels = new ScaleLabels();
		public Tickmarks MajorTickmarks = new Tickmarks();
		public Tickmarks MinorTickmarks = new Tickmarks();
		public List<GaugeMarker> Markers = new List<GaugeMarker>();
		public List<RadialGaugeRange> Ranges = new List<RadialGaugeRange>();

		internal NumericAxis Axis { get { return Axes.Count > 0 ? Axes[0] : new NumericAxis(); } }

		/// <summary>The angle of a value, clamped to the scale's arc.</summary>
		internal double Angle(double value)
		{
			NumericAxis axis = Axis;
			double share = (value - axis.StartValue) / (axis.EndValue - axis.StartValue);
			return StartAngle + Math.Max(0, Math.Min(1, share)) * (EndAngle - StartAngle);
		}
	}

	public class Gauge
	{
		public StrokeElement StrokeElement = new StrokeElement();
	}

	public class RadialGauge : Gauge
	{
		public RadialGaugeDial Dial = new RadialGaugeDial();
		public List<RadialGaugeScale> Scales = new List<RadialGaugeScale>();
	}
}

namespace Infragistics.Win.UltraWinGauge
{
	public class UltraGauge : Control
	{
		public List<Gauge> Gauges = new List<Gauge>();

		private readonly Timer mRepaint = new Timer { Interval = 200 };

		/// <summary>Markers are plain values here, so the gauge repaints itself to follow them.</summary>
		public UltraGauge()
		{
			DoubleBuffered = true;
			ResizeRedraw = true;
			mRepaint.Tick += delegate { Invalidate(); };
			mRepaint.Start();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				mRepaint.Dispose();
			base.Dispose(disposing);
		}

		static PointF At(PointF centre, double radius, double degrees)
		{
			double a = degrees * Math.PI / 180;
			return new PointF((float)(centre.X + radius * Math.Cos(a)), (float)(centre.Y + radius * Math.Sin(a)));
		}

		static string Label(string format, double value)
		{
			int start = format.IndexOf(':'), end = format.LastIndexOf('>');
			return value.ToString(start >= 0 && end > start ? format.Substring(start + 1, end - start - 1) : "0", CultureInfo.InvariantCulture);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			float radius = Math.Max(10, Math.Min(Width / 2f, Height * 0.8f) - 8);
			PointF centre = new PointF(Width / 2f, Height * 0.85f);
			foreach (Gauge gauge in Gauges)
			{
				RadialGauge radial = gauge as RadialGauge;
				// In this stub, any gauge that is not a RadialGauge is skipped without drawing,
				// whereas the Infragistics control also renders its linear and digital gauge
				// kinds.
				if (radial == null)
					continue;
				RectangleF face = new RectangleF(centre.X - radius, centre.Y - radius, 2 * radius, 2 * radius);
				using (Brush fill = new SolidBrush(radial.Dial.Fill(Color.White)))
					g.FillPie(fill, face.X, face.Y, face.Width, face.Height, (float)radial.Dial.StartAngle, 180);
				StrokeElement edge = radial.Dial.StrokeElement;
				using (Pen stroke = new Pen(edge.BrushElements.Count > 0 ? edge.BrushElements[0].MainColor : edge.Color, (float)Math.Max(1, edge.Thickness)))
					g.DrawPie(stroke, face.X, face.Y, face.Width, face.Height, (float)radial.Dial.StartAngle, 180);
				foreach (RadialGaugeScale scale in radial.Scales)
					DrawScale(g, scale, centre, radius);
				foreach (RadialGaugeScale scale in radial.Scales)
					foreach (GaugeMarker marker in scale.Markers)
						if (marker.Visible && marker is RadialGaugeNeedle)
							DrawNeedle(g, scale, (RadialGaugeNeedle)marker, centre, radius);
			}
		}

		void DrawScale(Graphics g, RadialGaugeScale scale, PointF centre, float radius)
		{
			float r = radius * 0.62f;
			foreach (RadialGaugeRange range in scale.Ranges)
			{
				double a0 = scale.Angle(range.StartValue), a1 = scale.Angle(range.EndValue);
				using (Pen arc = new Pen(range.Fill(Color.Gray), radius * 0.12f))
					g.DrawArc(arc, centre.X - r, centre.Y - r, 2 * r, 2 * r, (float)a0, (float)(a1 - a0));
			}
			NumericAxis axis = scale.Axis;
			double step = axis.TickmarkInterval;
			using (Pen major = new Pen(scale.MajorTickmarks.Fill(scale.MajorTickmarks.StrokeElement.Color), 2))
			using (Pen minor = new Pen(scale.MinorTickmarks.StrokeElement.BrushElements.Count > 0 ? scale.MinorTickmarks.StrokeElement.BrushElements[0].MainColor : Color.Black, 1))
			{
				if (scale.MinorTickmarks.Frequency > 0)
					for (double v = axis.StartValue; v <= axis.EndValue + 1e-9; v += scale.MinorTickmarks.Frequency * step)
						g.DrawLine(minor, At(centre, radius * 0.66, scale.Angle(v)), At(centre, radius * 0.7, scale.Angle(v)));
				if (scale.MajorTickmarks.Frequency > 0)
					for (double v = axis.StartValue; v <= axis.EndValue + 1e-9; v += scale.MajorTickmarks.Frequency * step)
						g.DrawLine(major, At(centre, radius * 0.62, scale.Angle(v)), At(centre, radius * 0.72, scale.Angle(v)));
			}
			if (scale.Labels.Frequency > 0)
				using (Brush text = new SolidBrush(scale.Labels.Fill(Color.Black)))
				using (StringFormat middle = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
					for (double v = axis.StartValue + scale.Labels.PostInitial; v <= axis.EndValue + 1e-9; v += scale.Labels.Frequency * step)
						g.DrawString(Label(scale.Labels.FormatString, v), Font, text, At(centre, radius * (scale.Labels.Extent + 10) / 100, scale.Angle(v)), middle);
		}

		void DrawNeedle(Graphics g, RadialGaugeScale scale, RadialGaugeNeedle needle, PointF centre, float radius)
		{
			double angle = scale.Angle(Convert.ToDouble(needle.Value, CultureInfo.InvariantCulture));
			float back = (float)(radius * needle.BackAnchor.Radius / 100);
			RadialGradientBrushElement glow = needle.BackAnchor.BrushElement as RadialGradientBrushElement;
			using (Brush anchor = new SolidBrush(glow != null ? glow.CenterColor : needle.BackAnchor.Fill(Color.Transparent)))
				g.FillEllipse(anchor, centre.X - back, centre.Y - back, 2 * back, 2 * back);
			using (Pen line = new Pen(needle.Fill(Color.Black), (float)Math.Max(2, needle.StartWidth)))
				g.DrawLine(line, centre, At(centre, radius * needle.EndExtent / 100, angle));
			float hub = (float)(radius * needle.Anchor.Radius / 100);
			using (Brush hubBrush = new SolidBrush(needle.Anchor.Fill(Color.Black)))
				g.FillEllipse(hubBrush, centre.X - hub, centre.Y - hub, 2 * hub, 2 * hub);
		}
	}
}
