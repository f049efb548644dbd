/*
 * Provides debug tracing, a sample-count time type and small serializable helpers. Logger writes
 * timestamped lines through System.Diagnostics.Trace, filtered by a LoggerSwitch whose integer
 * setting is tested bit by bit against a LoggerLevel. With UseBuffering on, lines collect in a
 * list and reach Trace only when that list is dumped. SampleTime holds a sample index as a long
 * and, given a TimeImagerInfo that supplies a sample rate and start time, converts it to seconds,
 * milliseconds, a DateTime or display text. The remaining classes wrap a Font, y-axis limits and
 * several lists in forms that serialization can handle.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using System.Globalization;
using System.Xml;
using System.Drawing;
using System.Xml.Serialization;


namespace Utilities
{
    //-------------------------------
	//
	#region Class Logger     

	public class Logger
	{
		/// <summary>
		/// Holds the level bits that decide which calls produce output; every tracing method asks
		/// this switch before writing.
		/// </summary>
		private LoggerSwitch     loggerSwitch;

		//-----------------------------------
		private List<string>     mStringBuffer;
		/// <summary>
		/// While true, trace text goes into mStringBuffer and stays there until DumpBuffer, Flush
		/// or a change of UseBuffering writes it out.
		/// </summary>
		private bool             mUseBuffering = false;


		//--------------------------
		//
		public Logger (string switchName)
		{
			// System.Diagnostics.Switch reads its setting from application configuration under
			// this display name; the description is left empty.
			loggerSwitch  = new LoggerSwitch (switchName, "");
			mStringBuffer = new List<string> ();
		}


		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void Enter (string strMethod)
		{
			if (loggerSwitch.EnterExit) 
			{
				// In buffered mode no Indent or Unindent is issued, so buffered entry and exit
				// lines are written without nesting.
				if (UseBuffering)
				{
					BufferOneLine ("Entering : " + strMethod);
				}
				else
				{
					System.Diagnostics.Trace.WriteLine ("Entering : " + strMethod);          
					// Indenting after the entry line makes every line traced inside the method
					// appear nested under it.
					System.Diagnostics.Trace.Indent ();
				}
			}
		}


		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void Exit (string strMethod)
		{
			if (loggerSwitch.EnterExit) 
			{
				if (UseBuffering) 
				{
					BufferOneLine ("Exiting : " + strMethod);
				}
				else
				{
					// Unindenting before writing puts the exit line at the same depth as its
					// matching entry line.
					System.Diagnostics.Trace.Unindent ();
					System.Diagnostics.Trace.WriteLine ("Exiting : " + strMethod);
				}
			}
		}


		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void Trace (LoggerLevel level, string inTraceString)
		{
			Thread t = Thread.CurrentThread;
			// Each line is prefixed with thread id, then minutes, seconds and hundredths, e.g. "5:
			// 07:42:13: text"; the hour is not included.
			String strDebug = t.ManagedThreadId.ToString() + ": " + DateTime.Now.ToString("mm:ss:ff") + ": " + inTraceString;

			// When buffering is on but the level is disabled, control falls to the else branch,
			// where WriteIf with a false condition writes nothing.
			if (UseBuffering && loggerSwitch.Enabled (level))
			{
				BufferOneLine (strDebug);
			}
			else
			{
				// Unlike TraceLine, this writes without a line ending, whereas buffered text is
				// later written one line at a time.
				System.Diagnostics.Trace.WriteIf (loggerSwitch.Enabled (level), strDebug);
			}
		}


		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void TraceLine (LoggerLevel level, string inTraceString, params string [] list)
		{
			Thread t = Thread.CurrentThread;

			StringBuilder strDebug = new StringBuilder (t.ManagedThreadId.ToString ());
			strDebug.Append (": ");
			strDebug.Append (DateTime.Now.ToString ("mm:ss:ff"));
			strDebug.Append (": ");
			strDebug.Append (inTraceString);

			// inTraceString is used as a composite format string after the prefix, so "{0}" in it
			// is replaced by list[0]; the prefix holds no braces, so it never disturbs the
			// formatting.
			if (UseBuffering && loggerSwitch.Enabled (level))
			{
				if (list.Length > 0)
				{
					BufferOneLine (string.Format (strDebug.ToString (), list));
				}
				else
				{
					// With no arguments the text is not passed through string.Format, so braces in
					// it are written literally.
					BufferOneLine (strDebug.ToString ());
				}
			} 
			else
			{
				if (list.Length > 0)
				{
					// string.Format runs while the argument is built, before WriteLineIf tests the
					// level, so a bad format string throws even when the level is disabled.
					System.Diagnostics.Trace.WriteLineIf (loggerSwitch.Enabled (level), string.Format (strDebug.ToString (), list));
				}
				else
				{
					System.Diagnostics.Trace.WriteLineIf (loggerSwitch.Enabled (level), strDebug.ToString ());
				}
			}
			strDebug = null;
		}


		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void Assert (bool condition)
		{
			// Assertions are checked only when the switch has the Assert bit set; otherwise a
			// false condition passes silently.
			if (loggerSwitch.Enabled (LoggerLevel.Assert))
			{
				System.Diagnostics.Trace.Assert (condition);
			}
		}

	
		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void Flush ()
		{
			if (UseBuffering)
			{
				// Buffered lines are written first so that Trace.Flush pushes them out to the
				// listeners along with everything else.
				DumpBuffer ();
			}

			System.Diagnostics.Trace.Flush ();    
		}


		//--------------------------
		//
		public bool LoggingEnabledFor (LoggerLevel level)
		{
			// Unlike most Logger members this is not marked Conditional, so callers can test a
			// level in any build.
			return loggerSwitch.Enabled (level);
		}

	
		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void Indent (LoggerLevel level)
		{
			// Indentation is changed here whether or not buffering is on.
			if (loggerSwitch.Enabled (level))
			{
				System.Diagnostics.Trace.Indent ();
			}
		}


		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void Unindent (LoggerLevel level)
		{
			if (loggerSwitch.Enabled (level))
			{
				System.Diagnostics.Trace.Unindent ();
			}
		}


		//--------------------------
		//
		[Conditional ("DEBUG")]
			public void DumpBuffer ()
		{
			// Lines are written in the order they were buffered, then the list is emptied so a
			// later dump does not repeat them.
			for (int i = 0 ; i < mStringBuffer.Count ; i++)
			{
				System.Diagnostics.Trace.WriteLine (mStringBuffer [i]);
			}

			mStringBuffer.Clear ();
		}

		//--------------------
		//
		[Conditional ("DEBUG")]
			private void BufferOneLine (string inOneLine)
		{
			// Checked again here, so text passed in while buffering is off is dropped rather than
			// stored.
			if (UseBuffering)
			{
				mStringBuffer.Add (inOneLine);
			}
		}


		//--------------------
		//
		public bool UseBuffering
		{
			get
			{
				return mUseBuffering;
			}

			set
			{
				// Write out stored strings and clear buffer.
				if (mUseBuffering)
				{
					// Pending lines are written whenever buffering was on before the set,
					// including when it stays on, so switching it off never loses stored text.
					DumpBuffer ();
				}

				mUseBuffering = value;
			}
		}
	
	} // end of Logger


	#endregion Class Logger     


	//-------------------------------
	//
	#region Class  LoggerSwitch     

	//================================================================
	internal class LoggerSwitch : System.Diagnostics.Switch
	{
		//-------------------------------
		//
		public LoggerSwitch (string displayName, string description) :
			base (displayName, description)
		{
		}


		//------------------------
		//
		internal LoggerLevel Level
		{
			get
			{
				// The integer setting is turned into its decimal string and parsed back;
				// Enum.Parse accepts numeric strings, so combined bits that match no single named
				// member still yield a LoggerLevel.
				return (LoggerLevel)System.Enum.Parse (typeof (LoggerLevel),
					SwitchSetting.ToString ());
			}

			set
			{
				SwitchSetting = (int) value;
			}
		}

    
		//--------------------------
		//
		public bool Enabled (LoggerLevel level)
		{
			// A level is enabled when it shares any bit with the setting, e.g. a setting of 5
			// enables a level of value 4 but not one of value 2, and never when the setting equals
			// LoggerLevel.None.
			return (SwitchSetting & (int) level) > 0 && !None;
		}


		//--------------------------
		//
		public bool EnterExit
		{
			get
			{
				return (SwitchSetting & (int) LoggerLevel.EnterExit) > 0 && !None;
			}
		}


		//--------------------------
		//
		public bool None
		{
			get
			{
				// Compares the whole setting, not single bits, against LoggerLevel.None.
				return SwitchSetting == (int) LoggerLevel.None;
			}
		}

	}// end of LoggerSwitch


	#endregion Class  LoggerSwitch     


	#region Class TimeImagerInfo

	/// <summary>
	/// Holds a sample rate and the time of the first sample; both are set only by the constructors
	/// and are read-only afterwards.
	/// </summary>
	public class TimeImagerInfo
	{
		private double          mSampleRate;
		private System.DateTime mInitialTime;

		//-----------------------------
		//
		private TimeImagerInfo ()
		{
		}

		/// <summary>
		/// Construct a regular TimeImagerInfo
		/// </summary>
		public TimeImagerInfo (double inSampleRate, System.DateTime inInitialTime)
		{
			mSampleRate = inSampleRate;
			mInitialTime = inInitialTime;
		}

		/// <summary>
		/// Construct a TimeImagerInfo obj
		/// </summary>
		public TimeImagerInfo (double inSampleRate)
		{
			mSampleRate = inSampleRate;
			// With no start time, DateTime.MinValue is used, so times from ToDateTime count from
			// zero ticks.
			mInitialTime = DateTime.MinValue;
		}


		//------------------------------
		//
		public double SampleRate 
		{
			get
			{
				return mSampleRate;
			}
		}


		//-------------------------
		//
		public System.DateTime InitialTime 
		{
			get
			{
				return mInitialTime;
			}
		}

	} // end of TimeImagerInfo
	#endregion Class TimeImagerInfo


	#region Class SampleTime
	/// <summary>
	/// An abstraction of the concept Sample Number (an integer giving an index into a string of
	/// samples).  
	/// A SampleTime can be converted to seconds and milliseconds, given an appropriate TimeImagerInfo.
	/// </summary>
	[Serializable]
	public struct SampleTime : IComparable<SampleTime>
	{		
		//------------------------------
		// Usefull constants
		//
		public static SampleTime One = new SampleTime (1);
		/// <summary>
		/// These are static fields rather than constants, so code can reassign them; Abs relies on
		/// Zero when it tests for negative values.
		/// </summary>
		public static SampleTime MinusOne = new SampleTime (-1);
		public static SampleTime Zero = new SampleTime (0);

		/// <summary>
		/// For internal use.
		/// </summary>
		[XmlElement ("TimeAsLong")]
		public long mInt;


		//------------------------------
		// Construction
		//
		public SampleTime (long inInitialSampleNumber)
		{
			mInt = inInitialSampleNumber;
		}

		public SampleTime (int inInitialSampleNumber)
		{
			mInt = inInitialSampleNumber;
		}

		public SampleTime (SampleTime inSampleTime)
		{
			mInt = inSampleTime.mInt;
		}

		public SampleTime (double inSampleTime)
		{
			// Fractional sample counts are rounded to a whole count through Utilities.RoundL.
			mInt = Utilities.RoundL (inSampleTime);
		}

		public SampleTime (TimeImagerInfo inTimeImagerInfo)
		{
			// DateTime ticks are 100 ns each, so dividing by ten million gives seconds; a start
			// time of 10,000,000 ticks at 1000 Hz gives 1000.0 samples before rounding.
			double  seconds = inTimeImagerInfo.InitialTime.Ticks / 10000000.0;
			mInt = Utilities.RoundL (seconds * inTimeImagerInfo.SampleRate);
		}

		public SampleTime (TimeImagerInfo inTimeImagerInfo, double inSeconds)
		{
			// For example 2.5 s at 200 Hz gives 500 samples.
			mInt = Utilities.RoundL(inSeconds * inTimeImagerInfo.SampleRate);
		}

		public SampleTime (long inFromSampleNumber, TimeImagerInfo inFromTII, TimeImagerInfo inToTII)
		{
			// Resamples a count between rates through seconds: 300 samples at 100 Hz is 3 s, which
			// is 144000 samples at 48000 Hz.
			double seconds = inFromSampleNumber/ inFromTII.SampleRate;
			mInt = Utilities.RoundL (seconds * inToTII.SampleRate);
		}


		//------------------------------
		// Conversions
		//
		public static explicit operator int (SampleTime inSampleTime) 
		{
			// Drops the high bits of the long, so counts beyond the int range come back with a
			// different value.
			return (int) inSampleTime.mInt;
		}

		public static implicit operator long (SampleTime inSampleTime) 
		{
			return inSampleTime.mInt;
		}

		public static implicit operator double (SampleTime inSampleTime) 
		{
			return inSampleTime.mInt;
		}


		//------------------------------
		// Operations
		//

		public static SampleTime operator + (SampleTime a, SampleTime b) 
		{
			return new SampleTime (a.mInt + b.mInt);
		}

        public static SampleTime operator +(SampleTime a, int b)
        {
            // The int is widened to long, so the sum is computed in 64 bits.
            return new SampleTime(a.mInt + b);
        }

		public static SampleTime operator - (SampleTime a, SampleTime b) 
		{
			return new SampleTime (a.mInt - b.mInt);
		}

		public static SampleTime operator / (SampleTime a, SampleTime b) 
		{
			// Integer division truncates toward zero, so 7 / 2 gives 3; dividing by Zero throws
			// DivideByZeroException.
			return new SampleTime (a.mInt / b.mInt);
		}

		public static SampleTime operator * (SampleTime a, SampleTime b) 
		{
			return new SampleTime (a.mInt * b.mInt);
		}

		public static SampleTime operator * (SampleTime a, double b) 
		{
			// The product goes through the double constructor, so the result is rounded by RoundL
			// rather than truncated.
			return new SampleTime ((double)a * b);
		}

		public static SampleTime operator / (SampleTime a, double b) 
		{
			return new SampleTime ((double)a / b);
		}

		public static SampleTime Max (SampleTime a, SampleTime b) 
		{
			return new SampleTime (Math.Max (a.mInt, b.mInt));
		}

		public static SampleTime Min (SampleTime a, SampleTime b) 
		{
			return new SampleTime (Math.Min (a.mInt, b.mInt));
		}

		public static SampleTime Abs (SampleTime a) 
		{
			if (a < Zero) {
				// Negation uses a double factor, so the result passes through the double
				// constructor and RoundL.
				return new SampleTime (-1d * a.mInt);
			}
			return a;
		}

		public static bool operator < (SampleTime a, SampleTime b) 
		{
			return a.mInt < b.mInt;
		}

		public static bool operator > (SampleTime a, SampleTime b) 
		{
			return a.mInt > b.mInt;
		}

		public static bool operator == (SampleTime a, SampleTime b) 
		{
			// If both are the same instance, or both are null, they're equal.
			Object aObject = a;
			Object bObject = b;

			if (aObject == bObject)
			{
				return true;
			}

			// If one is null (the other isn't), they're not-equal.
			if ((aObject == null) || (bObject == null))
			{
				return false;
			}

			// Need to use an explicit cast to long to avoid infinite recursion.
			return (long)a == (long)b;
		}

		public static bool operator != (SampleTime a, SampleTime b) 
		{
			// Compares the stored counts directly, giving the negation of the result of ==.
			return !(a.mInt == b.mInt);
		}

		public static bool operator >= (SampleTime a, SampleTime b) 
		{
			return a.mInt >= b.mInt;
		}

		public static bool operator <= (SampleTime a, SampleTime b) 
		{
			return a.mInt <= b.mInt;
		}

		public int CompareTo (SampleTime inOtherObj)
		{
			// Orders by sample count, returning 1, 0 or -1, which lets List sorting and other
			// IComparable users order these values.
			if (this > inOtherObj)
				return 1;
			else if (this == inOtherObj)
				return 0;
			else
				return -1;
		}


		//------------------------------
		// Types of output format
		//
		public enum SampleTimeDisplayFormat : int 
		{
			TimeOfDay    = 0,
			/// <summary>
			/// FormatTimeString has no case for SampleNumber, so it is handled by the default
			/// branch and shown as the raw count.
			/// </summary>
			SampleNumber = 1,
			Seconds      = 2,
			SecondsShort = 3,
			Milliseconds = 4,
			Minutes      = 5
		}


		//------------------------------
		// Equivalent representations
		//
		public double ToSeconds (TimeImagerInfo inTII)
		{
			// The count divided by the rate gives seconds; a rate of zero gives infinity or NaN
			// under double division.
			return mInt / inTII.SampleRate;
		}

		public double ToMilliseconds (TimeImagerInfo inTII)
		{
			return ToSeconds (inTII) * 1000.0;
		}

		public DateTime ToDateTime (TimeImagerInfo inTII)
		{
			DateTime dateTime = new DateTime (inTII.InitialTime.Ticks);
			double secondsAddToTime = mInt / inTII.SampleRate;
			// The offset is converted to ticks and cast to long, truncating any fraction of a
			// tick; 1500 samples at 1000 Hz add 1.5 s, which is 15,000,000 ticks.
			long ticksAdded = (long)(secondsAddToTime * TimeSpan.TicksPerSecond);
			// The DateTime constructor throws ArgumentOutOfRangeException when the sum leaves its
			// tick range, such as when a negative count moves before zero ticks.
			dateTime = new DateTime (dateTime.Ticks + ticksAdded);
			return dateTime;
		}

		public override string ToString ()
		{
			return ((long) this).ToString ();
		}

		public string ToString (TimeImagerInfo inTii)
		{
			DateTime dateTime = ToDateTime (inTii);

			// Create custom format provider to get xx:xx:xx:xxx format only.
			DateTimeFormatInfo dateTimeFormatInfo = new DateTimeFormatInfo ();
			// A new DateTimeFormatInfo is culture-independent, so its long time pattern shows
			// hours, minutes and seconds the same way under every current culture, without a date
			// part.
			string strFormat = dateTimeFormatInfo.LongTimePattern;
			return dateTime.ToString (strFormat, dateTimeFormatInfo);
		}
	

		public static string FormatTimeString (SampleTime inTime, TimeImagerInfo inTii, SampleTimeDisplayFormat inFormat)
		{
			string strFormattedTime = "?";
			switch (inFormat) 
			{
				case SampleTimeDisplayFormat.TimeOfDay:
					strFormattedTime = inTime.ToString (inTii);
					break;
				case SampleTimeDisplayFormat.Seconds:
					// Resolution of data maybe 1ms, so show seconds that way.
					strFormattedTime = inTime.ToSeconds (inTii).ToString("####0.0#s");
					break;
				case SampleTimeDisplayFormat.SecondsShort:
					// Resolution of data maybe 1ms, so show seconds that way.
					strFormattedTime = inTime.ToSeconds (inTii).ToString("####0 s");
					break;
				case SampleTimeDisplayFormat.Milliseconds:
					double sampleRate = inTii.SampleRate;
					// The number of decimals grows with the sample rate, from one below 10 kHz up
					// to four at 1 MHz or more, and at least two integer digits are shown: 40
					// samples at 8000 Hz gives "05.0ms".
					if (sampleRate < 10000.0) 
					{
						strFormattedTime = inTime.ToMilliseconds (inTii).ToString ("###00.0ms");			
					}
					else if (sampleRate < 100000.0) 
					{
						strFormattedTime = inTime.ToMilliseconds (inTii).ToString ("###00.00ms");			
					}
					else if (sampleRate < 1000000.0) 
					{
						strFormattedTime = inTime.ToMilliseconds (inTii).ToString ("###00.000ms");			
					} 
					else 
					{
						strFormattedTime = inTime.ToMilliseconds (inTii).ToString ("###00.0000ms");			
					} 
					break;
				case SampleTimeDisplayFormat.Minutes:
				{
					// Setting the start time to zero ticks makes the time-of-day text show elapsed
					// time, e.g. 90000 samples at 1000 Hz gives "00:01:30"; only the time part is
					// shown, so it starts again from zero after 24 hours.
					strFormattedTime = inTime.ToString (new TimeImagerInfo (inTii.SampleRate, new DateTime (0)));
				}
					break;
				default:
					strFormattedTime = inTime.ToString ();
					break;
			}
			return strFormattedTime;
		}


		public static SampleTime Parse (string inString)
		{
			// Int64.Parse uses the current culture and throws FormatException, OverflowException
			// or ArgumentNullException for bad, out-of-range or null text.
			long retVal = Int64.Parse (inString);
			return new SampleTime (retVal);
		}

		public static SampleTime Parse (string inString, TimeImagerInfo inTII, SampleTimeDisplayFormat inFormat)
		{
			throw new Exception ("Not tested yet");
		}

	}
	#endregion Class SampleTime


	#region Class XmlSerializableFont

	/// <summary>
	/// Wrapper to make a Font xml serializable.
	/// </summary>
	public class XmlSerializableFont
	{
		//Must have the default c'tor for serialization stuff.
		public XmlSerializableFont ()
		{
		}

		//===============================
		// Properties

		public string FontName
		{
			get
			{
				return m_fontName;
			}
			set
			{
				m_fontName = value;
			}
		}


		public float FontSize
		{
			get
			{
				return m_fontSize;
			}
			set
			{
				m_fontSize = value;
			}
		}


		public FontStyle FontStyle
		{
			get
			{
				return m_fontStyle;
			}
			set
			{
				m_fontStyle = value;
			}
		}

		//===============================
		// From/To object interface

		public static XmlSerializableFont FromFont (Font font)
		{
			if (font == null)
				return null;

			// Only name, size and style are copied; the font's unit is not stored, and the
			// three-argument Font constructor used by ToFont treats the size as points.
			XmlSerializableFont retVal = new XmlSerializableFont ();
			retVal.FontName  = font.Name;
			retVal.FontSize  = font.Size;
			retVal.FontStyle = font.Style;
			return retVal;
		}


		public Font ToFont ()
		{
			// Each call creates a new Font, which the caller owns and should dispose.
			return ToFont (this);
		}

		public static Font ToFont (XmlSerializableFont xmlSerializableFont)
		{
			// A null argument throws NullReferenceException when its properties are read.
			Font retVal = new Font (xmlSerializableFont.FontName, xmlSerializableFont.FontSize, xmlSerializableFont.FontStyle);
			return retVal;
		}

		//==============================
		// Private interface
		//
		private string    m_fontName;
		private float     m_fontSize;
		private FontStyle m_fontStyle;
	}

	#endregion Class XmlSerializableFont


	#region Non-templated ObjectList

	/// <summary>
	/// Concrete non-generic subclasses give each element type a fixed named class, marked
	/// serializable, with a public parameterless constructor.
	/// </summary>
	[Serializable]
	public class ObjectList : List<object>
	{
		public ObjectList ()
		{
		}
	}

	[Serializable]
	public class ColorList : List<System.Drawing.Color>
	{
		public ColorList ()
		{
		}
	}

	[Serializable]
	public class FloatList : List<float>
	{
		public FloatList ()
		{
		}
	}


	[Serializable]
	public class DoubleList : List<double>
	{
		public DoubleList ()
		{
		}
	}


	[Serializable]
	public class ControlList : List<System.Windows.Forms.Control>
	{
		public ControlList ()
		{
		}
	}


	/// <summary>
	/// StringList
	/// </summary>
	[Serializable]
	public class StringList : List<string>
	{
		public StringList ()
		{
		}

		/// <summary>
		/// The argument sets the initial capacity of the list, not its count; the list still starts
		/// empty.
		/// </summary>
		public StringList (int inCount) : base (inCount)
		{
		}
	}

	#endregion Non-templated ObjectList


	#region Class YAxisSettings

	[Serializable]
	public class YAxisSettings
	{
		/// <summary>
		/// Public fields with default values, so a new instance autoscales and, when autoscale is
		/// off, spans 0 to 100.
		/// </summary>
		public bool  Autoscale = true;
		public float YMin      = 0f;
		public float YMax      = 100f;

		//-------------------------
		// 
		public override string ToString ()
		{
			if (Autoscale)
			{
				return "autoscale";
			}

			// Values are formatted with the current culture, e.g. "0 to 100"; the limits are shown
			// only when Autoscale is false.
			return (YMin).ToString () + " to " + (YMax).ToString ();
		}
	}

	#endregion Class YAxisSettings

}
