/*
 * Shows signal quality for one chosen channel on three dials (estimated SNR, baseline noise and
 * line noise), along with clipping and wait-for-sensor hints. Callers register channels with
 * AddChan and then fill the selector with SetupChannelList. Once the form is shown, a 250 ms timer
 * calls UpdateValues, which asks the SignalQualityProcessing instance for the selected channel's
 * readings and moves and recolours the needles. UpdateValues does nothing unless Start has set
 * running. Changing the selection flushes the processor, and a user close only hides the form, so
 * the same instance is reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.UltraGauge.Resources;
using SQ;
using Convert = System.Convert;

namespace Base {
    public class DialogSignalQuality : Form {
        /// <summary>
        /// Keys become the selector's items in SetupChannelList, and values are the channel objects
        /// that SelectedChannel hands to every processor call.
        /// </summary>
        Dictionary<String, object> chanList = new Dictionary<string, object>();

        /// <summary>
        /// Created in the constructor, and read only through SqProcessor, so every reading and
        /// Flush goes to this one instance.
        /// </summary>
        SignalQualityProcessing mSqProcessor;

        public SignalQualityProcessing SqProcessor {
            get { return mSqProcessor; }
        }

        /// <summary>
        /// Adding a channel does not touch the combo box, so SetupChannelList must run afterwards.
        /// Otherwise the timer sees a non-empty chanList while SelectedChannel has no selection to
        /// read.
        /// </summary>
        public void AddChan(string chanName, SignalQualityProcessing.SQ_AnalogInputBlockChannel sqChan) {
            // A repeated name is ignored, and the first channel added under it is kept.
            lock (this) {
                if (!chanList.ContainsKey(chanName)) {
                    chanList.Add(chanName, sqChan.aibc_chan);
                }
            }
        }

        public object selectedChan;
        /// <summary>
        /// Gates UpdateValues. The timer keeps ticking while this is false, but its ticks change
        /// nothing.
        /// </summary>
        bool running;

        public DialogSignalQuality() {
            InitializeComponent();
            mSqProcessor = new SignalQualityProcessing();
            // Hides the high-scale needle so only one needle shows before the first update.
            var radial = ultraGaugeSNR.Gauges[0] as RadialGauge;
            ((GaugeMarker)radial.Scales[1].Markers[0]).Visible = false;
        }

        public void Start() {
            // InitializeComponent already enables timer1, so ticks can arrive before the first
            // show. They are ignored until this flag is set.
            running = true;
        }

        public void Stop() {
            running = false;
        }

        public int SelectedIndex { get { return comboBoxChanSelector.SelectedIndex; } }
        /// <summary>
        /// Throws if nothing is selected or the selected name is not in chanList.
        /// </summary>
        public object SelectedChannel { get { return chanList[comboBoxChanSelector.SelectedItem.ToString()]; } }
        /// <summary>
        /// The number of pixels the form is raised above the bottom of the working area. It must be
        /// set before the form is shown to take effect.
        /// </summary>
        public int LowerOffset { get; set; }

        protected override void OnShown(EventArgs e) {
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
            // Sits at the bottom-right of the primary working area, raised by LowerOffset. Bottom
            // 1040, height 380 and offset 100 give top 560.
            this.Location = new Point(workingArea.Right - Width, workingArea.Bottom - this.Height - LowerOffset);
            // Updates start only once the form is first shown.
            Start();
            timer1.Enabled = true;
            timer1.Start();
            base.OnShown(e);
        }

        public void SetupChannelList() {
            comboBoxChanSelector.Items.Clear();

            foreach (KeyValuePair<string, object> kvp in chanList) {
                comboBoxChanSelector.Items.Add(kvp.Key);
            }
            // An empty list leaves no selection.
            if (comboBoxChanSelector.Items.Count > 0) {
                comboBoxChanSelector.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// With immediate set, the markers jump straight to the current readings. Otherwise they
        /// blend halfway toward them. The needle colours are then chosen from the displayed marker
        /// values, not the raw readings, so a colour can lag a sudden change by a few ticks. For
        /// example, a baseline reading of 0.000012 scales to 12, which is below 15, so the needle
        /// turns lime.
        /// </summary>
        public void UpdateValues(bool immediate) {
            if (running) {
                // Hidden at the start of every update, so the hint clears once the wait state
                // ends.
                labelInsufficientData.Visible = false;
                // Only the wait-for-sensor result shows the hint. Any other percentage leaves the
                // label hidden.
                var percentComplete = mSqProcessor.PercentHistoryComplete(SelectedChannel);
                if (percentComplete == (int)SignalQualityProcessing.PercentHistoryCompleteResults.pct_wait_for_sensor)
                {
                    labelInsufficientData.Text = Environment.NewLine + Environment.NewLine + "Relax muscle to update baseline estimate";
                    labelInsufficientData.Visible = true;
                }
                // Baseline is scaled by 1e6 and clamped to 0–40 to match the dial's axis.
                if (immediate) {
                    (((RadialGauge)ultraGaugeBaseline.Gauges[0]).Scales[0].Markers[0]).Value =
                        Utilities.Utilities.Clamp(mSqProcessor.NoiseBaseline(SelectedChannel) * 1e6, 0, 40);
                    (((RadialGauge)ultraGaugeLineNoise.Gauges[0]).Scales[0].Markers[0]).Value = mSqProcessor.LineScore(SelectedChannel);
                    // The SNR is clamped before SetSNR picks a scale, so a reading of 55 shows as
                    // 40 on the high needle. The clipping label is left as it was on this path.
                    SetSNR(Utilities.Utilities.Clamp((float)mSqProcessor.SNR(SelectedChannel), 0, 40));
                }
                else {
                    try {
                        double value;

                        // Each tick moves the needle halfway toward the new reading: shown 10 and
                        // new 20 give 15.
                        value = Convert.ToDouble(
                            ((RadialGauge)ultraGaugeBaseline.Gauges[0]).Scales[0].Markers[0].Value);
                        ((RadialGauge)ultraGaugeBaseline.Gauges[0]).Scales[0].Markers[0].Value =
                            0.5 * value + 0.5 * Utilities.Utilities.Clamp(mSqProcessor.NoiseBaseline(SelectedChannel) * 1e6, 0, 40);

                        // Moves halfway toward the line score, as the immediate path shows it:
                        // shown 2 and score 4 give 3.
                        value = Convert.ToDouble(
                            ((RadialGauge)ultraGaugeLineNoise.Gauges[0]).Scales[0].Markers[0].Value);
                        ((RadialGauge)ultraGaugeLineNoise.Gauges[0]).Scales[0].Markers[0].Value =
                            0.5 * value + 0.5 * mSqProcessor.LineScore(SelectedChannel);

                        // Clipping is shown only when the score is strictly above the threshold. A
                        // score equal to it hides the label.
                        if (mSqProcessor.ClippingScore(SelectedChannel) >
                            SignalQualityProcessing.ClippingThreshold)
                            label_clipping.Visible = true;
                        else
                            label_clipping.Visible = false;

                        SetSNR(Utilities.Utilities.Clamp((float)mSqProcessor.SNR(SelectedChannel), 0, 40));
                    }
                    catch
                    {
                        // If any step of the blended update throws, the markers are set straight
                        // from the current readings instead of being averaged.
                        UpdateValues(true);
                    }
                }
                {
                    // The thresholds 15 and 20 must stay in step with the good, fair and poor
                    // range bounds set on the baseline dial.
                    if (Convert.ToDouble(((RadialGauge)ultraGaugeBaseline.Gauges[0]).Scales[0].Markers[0].Value) < 15)
                        ((RadialGradientBrushElement)((RadialGaugeNeedle)((RadialGauge)ultraGaugeBaseline.Gauges[0]).Scales[0].Markers[0]).BackAnchor.BrushElement).CenterColor = Color.Lime;
                    else if (Convert.ToDouble(((RadialGauge)ultraGaugeBaseline.Gauges[0]).Scales[0].Markers[0].Value) < 20)
                        ((RadialGradientBrushElement)((RadialGaugeNeedle)((RadialGauge)ultraGaugeBaseline.Gauges[0]).Scales[0].Markers[0]).BackAnchor.BrushElement).CenterColor = Color.Orange;
                    else
                        ((RadialGradientBrushElement)((RadialGaugeNeedle)((RadialGauge)ultraGaugeBaseline.Gauges[0]).Scales[0].Markers[0]).BackAnchor.BrushElement).CenterColor = Color.Red;
                }
                {
                    // The threshold 2 matches the bound between the good and poor ranges on the
                    // line noise dial.
                    if (Convert.ToDouble(((RadialGauge)ultraGaugeLineNoise.Gauges[0]).Scales[0].Markers[0].Value) < 2)
                        ((RadialGradientBrushElement)((RadialGaugeNeedle)((RadialGauge)ultraGaugeLineNoise.Gauges[0]).Scales[0].Markers[0]).BackAnchor.BrushElement).CenterColor = Color.Lime;
                    else
                        ((RadialGradientBrushElement)((RadialGaugeNeedle)((RadialGauge)ultraGaugeLineNoise.Gauges[0]).Scales[0].Markers[0]).BackAnchor.BrushElement).CenterColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// The SNR dial has two scales: 0–2 from 180° to 270° and up to 40 from 270° to 360°. Only
        /// the needle of the scale the value falls in is shown. Below 2, it turns red under 1.2,
        /// the edge of the poor range.
        /// </summary>
        private void SetSNR(double value) {
            // For example, a value of 1.5 goes to the low needle in lime, 0.8 goes to the low
            // needle in red, and 12 goes to the high needle, which is always lime.
            if (value < 2) {
                ((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[0].Markers[0].Value = value;
                ((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[0].Markers[0].Visible = true;
                ((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[1].Markers[0].Visible = false;

                if (value < 1.2)
                    ((RadialGradientBrushElement)((RadialGaugeNeedle)((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[0].Markers[0]).BackAnchor.BrushElement).CenterColor = Color.Red;
                else
                    ((RadialGradientBrushElement)((RadialGaugeNeedle)((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[0].Markers[0]).BackAnchor.BrushElement).CenterColor = Color.Lime;

            }
            else {
                ((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[1].Markers[0].Value = value;
                ((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[0].Markers[0].Visible = false;
                ((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[1].Markers[0].Visible = true;
                ((RadialGradientBrushElement)((RadialGaugeNeedle)((RadialGauge)ultraGaugeSNR.Gauges[0]).Scales[1].Markers[0]).BackAnchor.BrushElement).CenterColor = Color.Lime;
            }
        }

        /// <summary>
        /// Also runs when SetupChannelList selects index 0.
        /// </summary>
        private void comboBoxChanSelector_SelectedIndexChanged(object sender, EventArgs e) {
            // InitializeComponent wires this handler before the constructor assigns the processor,
            // so the null check skips any selection change raised in that window.
            if (mSqProcessor != null) {
                mSqProcessor.Flush();
            }
        }

        private void DialogSignalQuality_FormClosing(object sender, FormClosingEventArgs e) {
            // A user close only hides the form, keeping its channels for the next Show. Other
            // close reasons go ahead.
            if (e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                Hide();
            }
        }

        /// <summary>
        /// SelectedChannel needs a selection, so there are no updates until a channel exists.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            // The check is on chanList, not on the selector. A channel added without a following
            // SetupChannelList call still leads to an UpdateValues call here.
            if (chanList.Count > 0)
                UpdateValues(false);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            System.Diagnostics.Process.Start("http://www.vendor.example/support/signal-quality/");
        }

        private IContainer components = null;

        /// <summary>
        /// components owns timer1, so disposing the form also disposes the timer and ends its
        /// ticks.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// UpdateValues and SetSNR address the dials by index: Gauges[0] on each control,
        /// Scales[0].Markers[0] for the baseline and line noise needles, and, on the SNR dial,
        /// Scales[0] for the 0–2 scale and Scales[1] for the 0–40 scale. Those indexes follow the
        /// order in which scales and needles are added here, and the casts to RadialGauge,
        /// RadialGaugeNeedle and RadialGradientBrushElement depend on the types created here.
        /// Reordering these additions or changing these types breaks both methods.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            RadialGauge baselineGauge = new RadialGauge();
            SolidFillBrushElement baselineDialBrush = new SolidFillBrushElement();
            SolidFillBrushElement baselineDialStrokeBrush = new SolidFillBrushElement();
            RadialGaugeScale baselineScale = new RadialGaugeScale();
            NumericAxis baselineAxis = new NumericAxis();
            SolidFillBrushElement baselineLabelBrush = new SolidFillBrushElement();
            SolidFillBrushElement baselineMajorTickBrush = new SolidFillBrushElement();
            RadialGaugeNeedle baselineNeedle = new RadialGaugeNeedle();
            SolidFillBrushElement baselineNeedleAnchorBrush = new SolidFillBrushElement();
            RadialGradientBrushElement baselineNeedleBackAnchorBrush = new RadialGradientBrushElement();
            SolidFillBrushElement baselineNeedleBrush = new SolidFillBrushElement();
            SolidFillBrushElement baselineMinorTickBrush = new SolidFillBrushElement();
            RadialGaugeRange baselineGoodRange = new RadialGaugeRange();
            RadialGradientBrushElement baselineGoodRangeBrush = new RadialGradientBrushElement();
            StrokeElement baselineGoodRangeStroke = new StrokeElement();
            RadialGaugeRange baselineFairRange = new RadialGaugeRange();
            RadialGradientBrushElement baselineFairRangeBrush = new RadialGradientBrushElement();
            RadialGaugeRange baselinePoorRange = new RadialGaugeRange();
            RadialGradientBrushElement baselinePoorRangeBrush = new RadialGradientBrushElement();
            StrokeElement baselineGaugeStroke = new StrokeElement();
            RadialGauge snrGauge = new RadialGauge();
            SolidFillBrushElement snrDialBrush = new SolidFillBrushElement();
            SolidFillBrushElement snrDialStrokeBrush = new SolidFillBrushElement();
            RadialGaugeScale snrLowScale = new RadialGaugeScale();
            NumericAxis snrLowAxis = new NumericAxis();
            SolidFillBrushElement snrLowLabelBrush = new SolidFillBrushElement();
            SolidFillBrushElement snrLowMajorTickBrush = new SolidFillBrushElement();
            RadialGaugeNeedle snrLowNeedle = new RadialGaugeNeedle();
            SolidFillBrushElement snrLowNeedleAnchorBrush = new SolidFillBrushElement();
            RadialGradientBrushElement snrLowNeedleBackAnchorBrush = new RadialGradientBrushElement();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DialogSignalQuality));
            SolidFillBrushElement snrLowNeedleBrush = new SolidFillBrushElement();
            SolidFillBrushElement snrLowMinorTickBrush = new SolidFillBrushElement();
            RadialGaugeRange snrGoodRange = new RadialGaugeRange();
            RadialGradientBrushElement snrGoodRangeBrush = new RadialGradientBrushElement();
            StrokeElement snrGoodRangeStroke = new StrokeElement();
            RadialGaugeRange snrPoorRange = new RadialGaugeRange();
            RadialGradientBrushElement snrPoorRangeBrush = new RadialGradientBrushElement();
            RadialGaugeScale snrHighScale = new RadialGaugeScale();
            NumericAxis snrHighAxis = new NumericAxis();
            SolidFillBrushElement snrHighLabelBrush = new SolidFillBrushElement();
            SolidFillBrushElement snrHighMajorTickBrush = new SolidFillBrushElement();
            RadialGaugeNeedle snrHighNeedle = new RadialGaugeNeedle();
            SolidFillBrushElement snrHighNeedleAnchorBrush = new SolidFillBrushElement();
            RadialGradientBrushElement snrHighNeedleBackAnchorBrush = new RadialGradientBrushElement();
            SolidFillBrushElement snrHighNeedleBrush = new SolidFillBrushElement();
            StrokeElement snrGaugeStroke = new StrokeElement();
            RadialGauge lineNoiseGauge = new RadialGauge();
            SolidFillBrushElement lineNoiseDialBrush = new SolidFillBrushElement();
            SolidFillBrushElement lineNoiseDialStrokeBrush = new SolidFillBrushElement();
            RadialGaugeScale lineNoiseScale = new RadialGaugeScale();
            NumericAxis lineNoiseAxis = new NumericAxis();
            SolidFillBrushElement lineNoiseLabelBrush = new SolidFillBrushElement();
            SolidFillBrushElement lineNoiseMajorTickBrush = new SolidFillBrushElement();
            RadialGaugeNeedle lineNoiseNeedle = new RadialGaugeNeedle();
            SolidFillBrushElement lineNoiseNeedleAnchorBrush = new SolidFillBrushElement();
            RadialGradientBrushElement lineNoiseNeedleBackAnchorBrush = new RadialGradientBrushElement();
            SolidFillBrushElement lineNoiseNeedleBrush = new SolidFillBrushElement();
            SolidFillBrushElement lineNoiseMinorTickBrush = new SolidFillBrushElement();
            RadialGaugeRange lineNoiseGoodRange = new RadialGaugeRange();
            RadialGradientBrushElement lineNoiseGoodRangeBrush = new RadialGradientBrushElement();
            StrokeElement lineNoiseGoodRangeStroke = new StrokeElement();
            RadialGaugeRange lineNoisePoorRange = new RadialGaugeRange();
            RadialGradientBrushElement lineNoisePoorRangeBrush = new RadialGradientBrushElement();
            StrokeElement lineNoiseGaugeStroke = new StrokeElement();
            this.comboBoxChanSelector = new ComboBox();
            this.label1 = new Label();
            this.ultraGaugeBaseline = new Infragistics.Win.UltraWinGauge.UltraGauge();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.ultraGaugeSNR = new Infragistics.Win.UltraWinGauge.UltraGauge();
            this.ultraGaugeLineNoise = new Infragistics.Win.UltraWinGauge.UltraGauge();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.labelInsufficientData = new Label();
            this.timer1 = new Timer(this.components);
            this.pictureBox1 = new PictureBox();
            this.label_clipping = new Label();
            this.linkLabel1 = new LinkLabel();
            this.label2 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxChanSelector
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.comboBoxChanSelector, 2);
            this.comboBoxChanSelector.Dock = DockStyle.Fill;
            this.comboBoxChanSelector.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxChanSelector.FormattingEnabled = true;
            this.comboBoxChanSelector.Location = new Point(342, 3);
            this.comboBoxChanSelector.Name = "comboBoxChanSelector";
            this.comboBoxChanSelector.Size = new Size(672, 21);
            this.comboBoxChanSelector.TabIndex = 21;
            this.comboBoxChanSelector.SelectedIndexChanged += new EventHandler(this.comboBoxChanSelector_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(333, 20);
            this.label1.TabIndex = 20;
            this.label1.Text = "Sensor";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ultraGaugeBaseline
            // 
            this.ultraGaugeBaseline.Dock = DockStyle.Fill;
            baselineDialBrush.Color = Color.White;
            baselineGauge.Dial.BrushElements.Add(baselineDialBrush);
            baselineGauge.Dial.StartAngle = 180D;
            baselineDialStrokeBrush.Color = Color.Black;
            baselineGauge.Dial.StrokeElement.BrushElements.Add(baselineDialStrokeBrush);
            baselineGauge.Dial.StrokeElement.Thickness = 2D;
            baselineAxis.EndValue = 40D;
            baselineScale.Axes.Add(baselineAxis);
            baselineScale.EndAngle = 360D;
            baselineLabelBrush.Color = Color.Black;
            baselineScale.Labels.BrushElements.Add(baselineLabelBrush);
            baselineScale.Labels.Extent = 76D;
            baselineScale.Labels.Frequency = 5D;
            baselineScale.Labels.Orientation = RadialLabelOrientation.Horizontal;
            baselineScale.Labels.Shadow.Depth = 1;
            baselineMajorTickBrush.Color = Color.Black;
            baselineScale.MajorTickmarks.BrushElements.Add(baselineMajorTickBrush);
            baselineScale.MajorTickmarks.Frequency = 10D;
            baselineScale.MajorTickmarks.StrokeElement.Color = Color.Black;
            baselineNeedleAnchorBrush.Color = Color.Black;
            baselineNeedle.Anchor.BrushElements.Add(baselineNeedleAnchorBrush);
            baselineNeedle.Anchor.Radius = 5D;
            baselineNeedleBackAnchorBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement8.CenterPoint")));
            baselineNeedleBackAnchorBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement8.FocusScales")));
            baselineNeedleBackAnchorBrush.SurroundColor = Color.Transparent;
            baselineNeedle.BackAnchor.BrushElements.Add(baselineNeedleBackAnchorBrush);
            baselineNeedle.BackAnchor.Radius = 20D;
            baselineNeedleBrush.Color = Color.Black;
            baselineNeedle.BrushElements.Add(baselineNeedleBrush);
            baselineNeedle.EndExtent = 75D;
            baselineNeedle.MidExtent = 60D;
            baselineNeedle.MidWidth = 5D;
            baselineNeedle.Precision = 0D;
            baselineNeedle.StartWidth = 5D;
            baselineNeedle.Value = 0D;
            baselineScale.Markers.Add(baselineNeedle);
            baselineScale.MinorTickmarks.Frequency = 5D;
            baselineMinorTickBrush.Color = Color.Black;
            baselineScale.MinorTickmarks.StrokeElement.BrushElements.Add(baselineMinorTickBrush);
            baselineGoodRangeBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement9.CenterPoint")));
            baselineGoodRangeBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement9.FocusScales")));
            baselineGoodRangeBrush.SurroundColor = Color.Lime;
            baselineGoodRange.BrushElements.Add(baselineGoodRangeBrush);
            baselineGoodRange.EndValue = 15D;
            baselineGoodRange.InnerExtentEnd = 0D;
            baselineGoodRange.InnerExtentStart = 0D;
            baselineGoodRange.Shadow.Depth = 70;
            baselineGoodRange.StartValue = 0D;
            baselineGoodRangeStroke.Thickness = 0D;
            baselineGoodRange.StrokeElement = baselineGoodRangeStroke;
            baselineFairRangeBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement10.CenterPoint")));
            baselineFairRangeBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement10.FocusScales")));
            baselineFairRangeBrush.SurroundColor = Color.Orange;
            baselineFairRange.BrushElements.Add(baselineFairRangeBrush);
            baselineFairRange.EndValue = 20D;
            baselineFairRange.InnerExtentEnd = 0D;
            baselineFairRange.InnerExtentStart = 0D;
            baselineFairRange.StartValue = 15D;
            baselinePoorRangeBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement11.CenterPoint")));
            baselinePoorRangeBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement11.FocusScales")));
            baselinePoorRangeBrush.SurroundColor = Color.Red;
            baselinePoorRange.BrushElements.Add(baselinePoorRangeBrush);
            baselinePoorRange.EndValue = 40D;
            baselinePoorRange.InnerExtentEnd = 0D;
            baselinePoorRange.InnerExtentStart = 0D;
            baselinePoorRange.StartValue = 20D;
            baselineScale.Ranges.Add(baselineGoodRange);
            baselineScale.Ranges.Add(baselineFairRange);
            baselineScale.Ranges.Add(baselinePoorRange);
            baselineScale.StartAngle = 180D;
            baselineGauge.Scales.Add(baselineScale);
            baselineGaugeStroke.Thickness = 0D;
            baselineGauge.StrokeElement = baselineGaugeStroke;
            this.ultraGaugeBaseline.Gauges.Add(baselineGauge);
            this.ultraGaugeBaseline.Location = new Point(342, 67);
            this.ultraGaugeBaseline.Name = "ultraGaugeBaseline";
            this.ultraGaugeBaseline.Size = new Size(333, 222);
            this.ultraGaugeBaseline.TabIndex = 22;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.ultraGaugeSNR, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.ultraGaugeLineNoise, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.ultraGaugeBaseline, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label5, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxChanSelector, 1, 0);
            this.tableLayoutPanel1.Location = new Point(0, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(1017, 292);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // ultraGaugeSNR
            // 
            this.ultraGaugeSNR.Dock = DockStyle.Fill;
            snrDialBrush.Color = Color.White;
            snrGauge.Dial.BrushElements.Add(snrDialBrush);
            snrGauge.Dial.StartAngle = 180D;
            snrDialStrokeBrush.Color = Color.Black;
            snrGauge.Dial.StrokeElement.BrushElements.Add(snrDialStrokeBrush);
            snrGauge.Dial.StrokeElement.Thickness = 2D;
            snrLowAxis.EndValue = 2D;
            snrLowScale.Axes.Add(snrLowAxis);
            snrLowScale.EndAngle = 270D;
            snrLowLabelBrush.Color = Color.Black;
            snrLowScale.Labels.BrushElements.Add(snrLowLabelBrush);
            snrLowScale.Labels.Extent = 76D;
            snrLowScale.Labels.FormatString = "<DATA_VALUE:0.0>";
            snrLowScale.Labels.Frequency = 0.5D;
            snrLowScale.Labels.Orientation = RadialLabelOrientation.Horizontal;
            snrLowScale.Labels.Shadow.Depth = 1;
            snrLowMajorTickBrush.Color = Color.Black;
            snrLowScale.MajorTickmarks.BrushElements.Add(snrLowMajorTickBrush);
            snrLowScale.MajorTickmarks.Frequency = 0.5D;
            snrLowScale.MajorTickmarks.StrokeElement.Color = Color.Black;
            snrLowNeedleAnchorBrush.Color = Color.Black;
            snrLowNeedle.Anchor.BrushElements.Add(snrLowNeedleAnchorBrush);
            snrLowNeedle.Anchor.Radius = 5D;
            snrLowNeedleBackAnchorBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement1.CenterPoint")));
            snrLowNeedleBackAnchorBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement1.FocusScales")));
            snrLowNeedleBackAnchorBrush.SurroundColor = Color.Transparent;
            snrLowNeedle.BackAnchor.BrushElements.Add(snrLowNeedleBackAnchorBrush);
            snrLowNeedle.BackAnchor.Radius = 20D;
            snrLowNeedleBrush.Color = Color.Black;
            snrLowNeedle.BrushElements.Add(snrLowNeedleBrush);
            snrLowNeedle.EndExtent = 75D;
            snrLowNeedle.MidExtent = 60D;
            snrLowNeedle.MidWidth = 5D;
            snrLowNeedle.Precision = 0D;
            snrLowNeedle.StartWidth = 5D;
            snrLowNeedle.Value = 0D;
            snrLowScale.Markers.Add(snrLowNeedle);
            snrLowScale.MinorTickmarks.Frequency = 0D;
            snrLowMinorTickBrush.Color = Color.Black;
            snrLowScale.MinorTickmarks.StrokeElement.BrushElements.Add(snrLowMinorTickBrush);
            snrGoodRangeBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement2.CenterPoint")));
            snrGoodRangeBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement2.FocusScales")));
            snrGoodRangeBrush.SurroundColor = Color.Lime;
            snrGoodRange.BrushElements.Add(snrGoodRangeBrush);
            snrGoodRange.EndValue = 4D;
            snrGoodRange.InnerExtentEnd = 0D;
            snrGoodRange.InnerExtentStart = 0D;
            snrGoodRange.Shadow.Depth = 70;
            snrGoodRange.StartValue = 1.2D;
            snrGoodRangeStroke.Thickness = 0D;
            snrGoodRange.StrokeElement = snrGoodRangeStroke;
            snrPoorRangeBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement3.CenterPoint")));
            snrPoorRangeBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement3.FocusScales")));
            snrPoorRangeBrush.SurroundColor = Color.Red;
            snrPoorRange.BrushElements.Add(snrPoorRangeBrush);
            snrPoorRange.EndValue = 1.2D;
            snrPoorRange.InnerExtentEnd = 0D;
            snrPoorRange.InnerExtentStart = 0D;
            snrPoorRange.StartValue = 0D;
            snrLowScale.Ranges.Add(snrGoodRange);
            snrLowScale.Ranges.Add(snrPoorRange);
            snrLowScale.StartAngle = 180D;
            snrHighAxis.EndValue = 40D;
            snrHighAxis.TickmarkInterval = 5D;
            snrHighScale.Axes.Add(snrHighAxis);
            snrHighScale.EndAngle = 360D;
            snrHighLabelBrush.Color = Color.Black;
            snrHighScale.Labels.BrushElements.Add(snrHighLabelBrush);
            snrHighScale.Labels.Extent = 76D;
            snrHighScale.Labels.Frequency = 2D;
            snrHighScale.Labels.Orientation = RadialLabelOrientation.Horizontal;
            snrHighScale.Labels.PostInitial = 10D;
            snrHighMajorTickBrush.Color = Color.Black;
            snrHighScale.MajorTickmarks.BrushElements.Add(snrHighMajorTickBrush);
            snrHighScale.MajorTickmarks.Frequency = 2D;
            snrHighScale.MajorTickmarks.StrokeElement.Color = Color.Black;
            snrHighNeedleAnchorBrush.Color = Color.Black;
            snrHighNeedle.Anchor.BrushElements.Add(snrHighNeedleAnchorBrush);
            snrHighNeedle.Anchor.Radius = 5D;
            snrHighNeedleBackAnchorBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement4.CenterPoint")));
            snrHighNeedleBackAnchorBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement4.FocusScales")));
            snrHighNeedleBackAnchorBrush.SurroundColor = Color.Transparent;
            snrHighNeedle.BackAnchor.BrushElements.Add(snrHighNeedleBackAnchorBrush);
            snrHighNeedle.BackAnchor.Radius = 20D;
            snrHighNeedleBrush.Color = Color.Black;
            snrHighNeedle.BrushElements.Add(snrHighNeedleBrush);
            snrHighNeedle.EndExtent = 75D;
            snrHighNeedle.MidExtent = 60D;
            snrHighNeedle.MidWidth = 5D;
            snrHighNeedle.Precision = 0D;
            snrHighNeedle.StartWidth = 5D;
            snrHighNeedle.Value = 0D;
            snrHighScale.Markers.Add(snrHighNeedle);
            snrHighScale.MinorTickmarks.Frequency = 0.5D;
            snrHighScale.StartAngle = 270D;
            snrGauge.Scales.Add(snrLowScale);
            snrGauge.Scales.Add(snrHighScale);
            snrGaugeStroke.Thickness = 0D;
            snrGauge.StrokeElement = snrGaugeStroke;
            this.ultraGaugeSNR.Gauges.Add(snrGauge);
            this.ultraGaugeSNR.Location = new Point(3, 67);
            this.ultraGaugeSNR.Name = "ultraGaugeSNR";
            this.ultraGaugeSNR.Size = new Size(333, 222);
            this.ultraGaugeSNR.TabIndex = 24;
            // 
            // ultraGaugeLineNoise
            // 
            this.ultraGaugeLineNoise.Dock = DockStyle.Fill;
            lineNoiseDialBrush.Color = Color.White;
            lineNoiseGauge.Dial.BrushElements.Add(lineNoiseDialBrush);
            lineNoiseGauge.Dial.StartAngle = 180D;
            lineNoiseDialStrokeBrush.Color = Color.Black;
            lineNoiseGauge.Dial.StrokeElement.BrushElements.Add(lineNoiseDialStrokeBrush);
            lineNoiseGauge.Dial.StrokeElement.Thickness = 2D;
            lineNoiseScale.Axes.Add(lineNoiseAxis);
            lineNoiseScale.EndAngle = 360D;
            lineNoiseLabelBrush.Color = Color.Black;
            lineNoiseScale.Labels.BrushElements.Add(lineNoiseLabelBrush);
            lineNoiseScale.Labels.Extent = 76D;
            lineNoiseScale.Labels.Frequency = 2D;
            lineNoiseScale.Labels.Orientation = RadialLabelOrientation.Horizontal;
            lineNoiseScale.Labels.Shadow.Depth = 1;
            lineNoiseMajorTickBrush.Color = Color.Black;
            lineNoiseScale.MajorTickmarks.BrushElements.Add(lineNoiseMajorTickBrush);
            lineNoiseScale.MajorTickmarks.Frequency = 2D;
            lineNoiseScale.MajorTickmarks.StrokeElement.Color = Color.Black;
            lineNoiseNeedleAnchorBrush.Color = Color.Black;
            lineNoiseNeedle.Anchor.BrushElements.Add(lineNoiseNeedleAnchorBrush);
            lineNoiseNeedle.Anchor.Radius = 5D;
            lineNoiseNeedleBackAnchorBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement5.CenterPoint")));
            lineNoiseNeedleBackAnchorBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement5.FocusScales")));
            lineNoiseNeedleBackAnchorBrush.SurroundColor = Color.Transparent;
            lineNoiseNeedle.BackAnchor.BrushElements.Add(lineNoiseNeedleBackAnchorBrush);
            lineNoiseNeedle.BackAnchor.Radius = 20D;
            lineNoiseNeedleBrush.Color = Color.Black;
            lineNoiseNeedle.BrushElements.Add(lineNoiseNeedleBrush);
            lineNoiseNeedle.EndExtent = 75D;
            lineNoiseNeedle.MidExtent = 60D;
            lineNoiseNeedle.MidWidth = 5D;
            lineNoiseNeedle.Precision = 0D;
            lineNoiseNeedle.StartWidth = 5D;
            lineNoiseNeedle.Value = 0D;
            lineNoiseScale.Markers.Add(lineNoiseNeedle);
            lineNoiseMinorTickBrush.Color = Color.Black;
            lineNoiseScale.MinorTickmarks.StrokeElement.BrushElements.Add(lineNoiseMinorTickBrush);
            lineNoiseGoodRangeBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement6.CenterPoint")));
            lineNoiseGoodRangeBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement6.FocusScales")));
            lineNoiseGoodRangeBrush.SurroundColor = Color.Lime;
            lineNoiseGoodRange.BrushElements.Add(lineNoiseGoodRangeBrush);
            lineNoiseGoodRange.EndValue = 2D;
            lineNoiseGoodRange.InnerExtentEnd = 0D;
            lineNoiseGoodRange.InnerExtentStart = 0D;
            lineNoiseGoodRange.Shadow.Depth = 70;
            lineNoiseGoodRange.StartValue = 0D;
            lineNoiseGoodRangeStroke.Thickness = 0D;
            lineNoiseGoodRange.StrokeElement = lineNoiseGoodRangeStroke;
            lineNoisePoorRangeBrush.CenterPoint = ((PointF)(resources.GetObject("radialGradientBrushElement7.CenterPoint")));
            lineNoisePoorRangeBrush.FocusScales = ((PointF)(resources.GetObject("radialGradientBrushElement7.FocusScales")));
            lineNoisePoorRangeBrush.SurroundColor = Color.Red;
            lineNoisePoorRange.BrushElements.Add(lineNoisePoorRangeBrush);
            lineNoisePoorRange.EndValue = 10D;
            lineNoisePoorRange.InnerExtentEnd = 0D;
            lineNoisePoorRange.InnerExtentStart = 0D;
            lineNoisePoorRange.StartValue = 2D;
            lineNoiseScale.Ranges.Add(lineNoiseGoodRange);
            lineNoiseScale.Ranges.Add(lineNoisePoorRange);
            lineNoiseScale.StartAngle = 180D;
            lineNoiseGauge.Scales.Add(lineNoiseScale);
            lineNoiseGaugeStroke.Thickness = 0D;
            lineNoiseGauge.StrokeElement = lineNoiseGaugeStroke;
            this.ultraGaugeLineNoise.Gauges.Add(lineNoiseGauge);
            this.ultraGaugeLineNoise.Location = new Point(681, 67);
            this.ultraGaugeLineNoise.Name = "ultraGaugeLineNoise";
            this.ultraGaugeLineNoise.Size = new Size(333, 222);
            this.ultraGaugeLineNoise.TabIndex = 23;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = DockStyle.Fill;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(3, 44);
            this.label6.Name = "label6";
            this.label6.Size = new Size(333, 20);
            this.label6.TabIndex = 17;
            this.label6.Text = "Estimated SNR";
            this.label6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = DockStyle.Fill;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(681, 44);
            this.label5.Name = "label5";
            this.label5.Size = new Size(333, 20);
            this.label5.TabIndex = 16;
            this.label5.Text = "Line or Clipping Interference";
            this.label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = DockStyle.Fill;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(342, 44);
            this.label4.Name = "label4";
            this.label4.Size = new Size(333, 20);
            this.label4.TabIndex = 15;
            this.label4.Text = "Baseline Noise (uVrms)";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelInsufficientData
            // 
            this.labelInsufficientData.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelInsufficientData.Image = Properties.Resources.help;
            this.labelInsufficientData.ImageAlign = ContentAlignment.TopCenter;
            this.labelInsufficientData.Location = new Point(382, 234);
            this.labelInsufficientData.Name = "labelInsufficientData";
            this.labelInsufficientData.Size = new Size(248, 64);
            this.labelInsufficientData.TabIndex = 4;
            this.labelInsufficientData.Text = "\r\n\r\nInsufficient data";
            this.labelInsufficientData.TextAlign = ContentAlignment.TopCenter;
            this.labelInsufficientData.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 250;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pictureBox1.Image = Properties.Resources.evrelix_patented;
            this.pictureBox1.Location = new Point(243, 328);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(542, 18);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // label_clipping
            // 
            this.label_clipping.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label_clipping.Image = Properties.Resources.clipping_select;
            this.label_clipping.ImageAlign = ContentAlignment.TopCenter;
            this.label_clipping.Location = new Point(735, 234);
            this.label_clipping.Name = "label_clipping";
            this.label_clipping.Size = new Size(248, 64);
            this.label_clipping.TabIndex = 5;
            this.label_clipping.Text = "\r\n\r\nClipping";
            this.label_clipping.TextAlign = ContentAlignment.TopCenter;
            this.label_clipping.Visible = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(629, 312);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(46, 13);
            this.linkLabel1.TabIndex = 6;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "website.";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(340, 312);
            this.label2.Name = "label2";
            this.label2.Size = new Size(296, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "For information about improving signal quality, please visit our ";
            // 
            // DialogSignalQuality
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1029, 353);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label_clipping);
            this.Controls.Add(this.labelInsufficientData);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "DialogSignalQuality";
            this.Opacity = 0.8D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Signal Quality";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.DialogSignalQuality_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ComboBox comboBoxChanSelector;
        private TableLayoutPanel tableLayoutPanel1;
        private Infragistics.Win.UltraWinGauge.UltraGauge ultraGaugeBaseline;
        private Label label1;
        private Infragistics.Win.UltraWinGauge.UltraGauge ultraGaugeLineNoise;
        private Infragistics.Win.UltraWinGauge.UltraGauge ultraGaugeSNR;
        private PictureBox pictureBox1;
        /// <summary>
        /// At 250 ms per tick, halving the gap on every tick leaves a needle within 1/16 of a
        /// steady reading after one second. For example, a gap of 16 shrinks to 8, 4, 2 and then 1.
        /// </summary>
        private Timer timer1;
        private Label label6;
        private Label label5;
        private Label label4;
        private Label labelInsufficientData;
        private Label label_clipping;
        private LinkLabel linkLabel1;
        private Label label2;
    }
}
