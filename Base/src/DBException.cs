/*
 * Wraps SQL Server Compact errors in one exception type that carries a coarse category and a
 * message meant for the user. Setting the wrapped SqlCeException maps its native error number to a
 * DBExceptionType. Message turns that category into fixed text and appends the native number when
 * a SQL error is held. Building the exception from a SqlCeException also reports that message to
 * the user through Sysout, so each wrap shows the error once, before it is thrown.
 */
using System;
using System.Data.SqlServerCe;

namespace Base
{
    public class DBException : Exception
    {
        /// <summary>
        /// Stays null for exceptions made with the parameterless constructor, and Message checks
        /// this before appending a code.
        /// </summary>
        private SqlCeException mSqlException;
        /// <summary>
        /// Starts as the general category, which any native number not listed in the setter's
        /// switch keeps.
        /// </summary>
        private DBExceptionType mExceptionType = DBExceptionType.DB_GENERAL_ERROR;

        /// <summary>
        /// Used where no SQL error exists, such as a missing row; Message then gives the general
        /// text with no code.
        /// </summary>
        public DBException() : base() { }
        /// <summary>
        /// The SqlCeException is kept in the SqlException property rather than passed to the base
        /// constructor as an inner exception.
        /// </summary>
        public DBException(SqlCeException inException)
        {
            SqlException = inException;
            // Must come after the property is set, since Message reads the category and native
            // number that the setter fills in.
            Sysout.Get().DisplayUserMessage(EMessageSeverity.eError, Message);
        }

        public SqlCeException SqlException
        {
            get { return mSqlException; }
            // Stores the error and derives the category in one step, so ExceptionType reflects the
            // error only after this setter has run.
            set
            {
                mSqlException = value;
                // Each listed native number selects one of four categories. A number with no case,
                // such as 25006, falls through and leaves mExceptionType as it was.
                switch (value.NativeError)
                {
                    // Example: 25001 sets the cannot-perform category, so Message later gives the
                    // cannot-perform text followed by (25001).
                    case 25001: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25002: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    // 25003 maps to bad data, so the user sees the text saying the entered data is
                    // not valid.
                    case 25003: mExceptionType = DBExceptionType.DB_BAD_DATA; break;
                    case 25004: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25005: mExceptionType = DBExceptionType.DB_BAD_DATA; break;
                    case 25008: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    // 25009 through 25011 all map to not accessible, as do other scattered numbers
                    // further down.
                    case 25009: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25010: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25011: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25012: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25014: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25016: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25017: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25018: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25020: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25022: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25025: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25026: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25027: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25028: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25030: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25033: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25034: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25035: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25037: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25038: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25039: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25044: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25046: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25047: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25048: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25049: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25050: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25051: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25053: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25054: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25056: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25058: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25059: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25060: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25064: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25065: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25066: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25067: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25070: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25072: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25073: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    // Bad data is chosen by only a few numbers in the whole table; 25074 is one of
                    // them.
                    case 25074: mExceptionType = DBExceptionType.DB_BAD_DATA; break;
                    case 25075: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25077: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25078: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25079: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25080: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25081: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25083: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25084: mExceptionType = DBExceptionType.DB_BAD_DATA; break;
                    case 25085: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25086: mExceptionType = DBExceptionType.DB_BAD_DATA; break;
                    case 25087: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    // These cases assign the same value as the field's initial one. On a fresh
                    // exception they change nothing, but they do overwrite a category set by an
                    // earlier assignment.
                    case 25089: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    case 25090: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    case 25091: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    case 25092: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    // Numbers jump from 25092 to 25100 here; 25093 to 25099 have no case and keep
                    // the current category.
                    case 25100: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25101: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25102: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25103: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25104: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25105: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    case 25106: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25107: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25108: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25109: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    case 25110: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25111: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25112: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25113: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25114: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25115: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25116: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25117: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25118: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25119: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25120: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25122: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    case 25123: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25124: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25125: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    case 25126: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25127: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    case 25128: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25129: mExceptionType = DBExceptionType.DB_BAD_DATA; break;
                    case 25130: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25131: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25132: mExceptionType = DBExceptionType.DB_NOT_ACCESSIBLE; break;
                    case 25133: mExceptionType = DBExceptionType.DB_GENERAL_ERROR; break;
                    // The 25200 group is the last one listed; numbers above 25210 or between the
                    // listed ones keep the current category.
                    case 25200: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25201: mExceptionType = DBExceptionType.DB_BAD_DATA; break;
                    case 25206: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25207: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;
                    case 25210: mExceptionType = DBExceptionType.DB_CANNOT_PERFORM; break;                    
                }
            }
        }

        /// <summary>
        /// Read-only view of the category chosen by the SqlException setter, or the general
        /// category if no SQL error was set.
        /// </summary>
        public DBExceptionType ExceptionType
        {
            get { return mExceptionType; }
        }

        /// <summary>
        /// Overrides the base message so that every DBException, wrapped or not, reads from its
        /// category; callers and the Sysout report see the same text.
        /// </summary>
        public override string Message
        {
            get 
            {
                // Stays empty if the category matches none of the four cases below.
                string retval = "";
                switch (this.ExceptionType)
                {
                    case DBExceptionType.DB_BAD_DATA :
                        retval = "The data entered is not valid.";
                        break;
                    case DBExceptionType.DB_CANNOT_PERFORM :
                        retval = "The database cannot perform that operation.";
                        break;
                    case DBExceptionType.DB_GENERAL_ERROR :
                        retval = "A database error occurred.";
                        break;
                    case DBExceptionType.DB_NOT_ACCESSIBLE :
                        retval = "The database cannot be accessed.  It may be missing or corrupt.";
                        break;
                }
                // Without a wrapped error the plain category text is returned, such as A database
                // error occurred. for the parameterless constructor.
                if (this.SqlException == null)
                    return retval;
                // Appends the native number in parentheses: the not-accessible category with 25009
                // gives The database cannot be accessed.  It may be missing or corrupt. (25009).
                return retval + " (" + this.SqlException.NativeError + ")";
            }
        }
    }
}
