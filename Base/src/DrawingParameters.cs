/*
 * Holds the colors, fonts, foreground line thickness and grid flags used for drawing, with
 * defaults set by the field initializers. Each Color and Font is hidden from XmlSerializer and is
 * stored through a twin property instead: colors as ColorTranslator HTML strings and fonts as
 * Utilities.XmlSerializableFont. Each twin is written under the plain property's name as its
 * element. The twins read and write through the plain properties, so both always show the same
 * value, and the class keeps no other state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Base
{
    [Serializable]
    public class DrawingParameters
    {
        /// <summary>
        /// Two background colors are kept, and nothing in this class decides how the second one is
        /// used.
        /// </summary>
        private Color mBackgroundColor = Color.Wheat;
        private Color mBackgroundColor2 = Color.Black;

        private Color mFGLineColor = Color.Black;
        /// <summary>
        /// The setter takes any int, including zero and negatives, without a check.
        /// </summary>
        private int mFGLineThickness = 0;
        private Color mFGColor = Color.MediumBlue;

        private Color mBGLineColor = Color.LightGray;

        /// <summary>
        /// Both fonts start as null, so until one is set the Xml getters pass null to
        /// XmlSerializableFont.FromFont.
        /// </summary>
        private Font mFGFont = null;
        private Color mFGFontColor = Color.Black;

        private Font mBGFont = null;
        private Color mBGFontColor = Color.LightGray;

        /// <summary>
        /// These are protected rather than private, so derived classes can read or set the grid
        /// flags without going through the properties.
        /// </summary>
        protected bool mPlotVGrid = false;
        protected bool mPlotHGrid = false;

        #region Color Properties
        [System.Xml.Serialization.XmlIgnore]
        public Color BackgroundColor
        {
            get { return mBackgroundColor; }
            set { mBackgroundColor = value; }
        }
        /// <summary>
        /// ColorTranslator.ToHtml writes a named color by its name and any other color as #RRGGBB,
        /// dropping alpha. For example, Color.FromArgb(128, 255, 0, 0) is saved as #FF0000 and
        /// reloads as opaque red.
        /// </summary>
        [System.Xml.Serialization.XmlElement("BackgroundColor")]
        public string BackgroundColorHtml
        {
            get { return ColorTranslator.ToHtml(BackgroundColor); }
            set { BackgroundColor = ColorTranslator.FromHtml(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Color BackgroundColor2
        {
            get { return mBackgroundColor2; }
            set { mBackgroundColor2 = value; }
        }
        [System.Xml.Serialization.XmlElement("BackgroundColor2")]
        public string BackgroundColor2Html
        {
            get { return ColorTranslator.ToHtml(BackgroundColor2); }
            set { BackgroundColor2 = ColorTranslator.FromHtml(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Color FGLineColor
        {
            get { return mFGLineColor; }
            set { mFGLineColor = value; }
        }
        [System.Xml.Serialization.XmlElement("FGLineColor")]
        public string FGLineColorHtml
        {
            get { return ColorTranslator.ToHtml(FGLineColor); }
            set { FGLineColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Stored as a plain int element, with no string twin.
        /// </summary>
        public int FGLineThickness
        {
            get { return mFGLineThickness; }
            set { mFGLineThickness = value; }
        }


        [System.Xml.Serialization.XmlIgnore]
        public Color FGColor
        {
            get { return mFGColor; }
            set { mFGColor = value; }
        }
        [System.Xml.Serialization.XmlElement("FGColor")]
        public string FGColorHtml
        {
            get { return ColorTranslator.ToHtml(FGColor); }
            set { FGColor = ColorTranslator.FromHtml(value); }
        }


        [System.Xml.Serialization.XmlIgnore]
        public Color BGLineColor
        {
            get { return mBGLineColor; }
            set { mBGLineColor = value; }
        }
        [System.Xml.Serialization.XmlElement("BGLineColor")]
        public string BGLineColorHtml
        {
            get { return ColorTranslator.ToHtml(BGLineColor); }
            set { BGLineColor = ColorTranslator.FromHtml(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Font FGFont
        {
            get { return mFGFont; }
            set { mFGFont = value; }
        }
        /// <summary>
        /// The getter builds a fresh wrapper from FGFont on each read. The setter calls ToFont on
        /// the incoming value, so it needs a non-null wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElement("FGFont")]
        public Utilities.XmlSerializableFont FGFontXml
        {
            get { return Utilities.XmlSerializableFont.FromFont(FGFont); }
            set { FGFont = value.ToFont(); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Color FGFontColor
        {
            get { return mFGFontColor; }
            set { mFGFontColor = value; }
        }
        [System.Xml.Serialization.XmlElement("FGFontColor")]
        public string FGFontColorHtml
        {
            get { return ColorTranslator.ToHtml(FGFontColor); }
            set { FGFontColor = ColorTranslator.FromHtml(value); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Font BGFont
        {
            get { return mBGFont; }
            set { mBGFont = value; }
        }
        /// <summary>
        /// Follows the same pattern as FGFontXml, mapped onto BGFont.
        /// </summary>
        [System.Xml.Serialization.XmlElement("BGFont")]
        public Utilities.XmlSerializableFont BGFontXml
        {
            get { return Utilities.XmlSerializableFont.FromFont(BGFont); }
            set { BGFont = value.ToFont(); }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Color BGFontColor
        {
            get { return mBGFontColor; }
            set { mBGFontColor = value; }
        }
        [System.Xml.Serialization.XmlElement("BGFontColor")]
        public string BGFontColorHtml
        {
            get { return ColorTranslator.ToHtml(BGFontColor); }
            set { BGFontColor = ColorTranslator.FromHtml(value); }
        }
        #endregion
        /// <summary>
        /// Does nothing itself, because every default comes from the field initializers. A public
        /// parameterless constructor is also what XmlSerializer needs to rebuild the object.
        /// </summary>
        public DrawingParameters()
            : base()
        {
        }
        /// <summary>
        /// The grid flags are plain bools, serialized as they stand, and stay false unless set.
        /// </summary>
        public bool PlotVGrid
        {
            get { return mPlotVGrid; }
            set { mPlotVGrid = value; }
        }
        public bool PlotHGrid
        {
            get { return mPlotHGrid; }
            set { mPlotHGrid = value; }
        }
    }
}
