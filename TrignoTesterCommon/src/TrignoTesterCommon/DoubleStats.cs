/*
 * Holds a signal's average, RMS, AC RMS and peak-to-peak values with a unit suffix, and renders
 * them as text in three layouts.
 */
using System.Runtime.CompilerServices;

namespace TrignoTesterCommon
{
    public class DoubleStats  //example = 1.4V 0.23 0.33, V is a common unit
    {
        /// <summary>
        /// RMS appears in none of the text forms below.
        /// </summary>
        public double AVG, RMS, AC_RMS, PKPK;
        public string Unit; //Example "V"

        public DoubleStats()
        {
            Unit = "V";
        }
        public DoubleStats(string unit)
        {
            Unit = unit;
        }

        /// <summary>
        /// Gives AC_RMS then PKPK, split by the caller's linebreak; AVG is left out.
        /// </summary>
        public string ToString(string linebreak)
        {
            return
                MathUtil.Format(AC_RMS) + Unit + "rms" + linebreak +
           MathUtil.Format(PKPK) + Unit + "pkpk";
        }

        public string ToStringOneLine()
        {
            return
            MathUtil.Format(AVG) + Unit + "avg " +
            MathUtil.Format(AC_RMS) + Unit + "ac " +
            MathUtil.Format(PKPK) + Unit + "pkpk";
        }

        /// <summary>
        /// Same three values as ToStringOneLine, each on its own CRLF-separated line.
        /// </summary>
        public override string ToString()
        {
            return
           MathUtil.Format(AVG) + Unit +"avg\r\n" +
           MathUtil.Format(AC_RMS) + Unit + "ac\r\n" +
           MathUtil.Format(PKPK) + Unit + "pkpk";
        }
  
    }
}
