/*
 * Describes one searchable column of a database table for a search form. Its label comes from a
 * fixed table of column names. The input control and the list of comparison choices both depend on
 * the column's type as reported by DB.GetColumnType. String, Int64 and DateTime columns each get a
 * matching control and comparator set; any other type gets an empty Panel and no comparators. The
 * type checks in GetValueControl and GetComparators are kept in step, so adding a type means
 * extending both methods.
 */
using System;
using System.Windows.Forms;

namespace Base {
    public class DBSearchColumn {
        /// <summary>
        /// Table and column names are set only by the constructor and exposed read-only through
        /// TableName and ColumnName. Both are passed to DB.GetColumnType on every control or
        /// comparator request.
        /// </summary>
        private string mTableName;
        private string mColName;
        /// <summary>
        /// Row i pairs a database column name (index 0) with its display label (index 1). Lookup
        /// uses the column name alone, not the table, so a column name shared by several tables
        /// gets one label everywhere, and the first matching row wins.
        /// </summary>
        private static
            string[,] VisibleColumnNames = new string[,]
            {
                { "ID", "unique ID" },
                { "Name", "name" },
                { "Description", "description" },
                { "EWRepRunID", "repetiton ID" },
                { "BasePath", "base path" },
                { "DateCreated", "date created" },
                { "DateModified", "date modified" },
                { "EWDatasetID", "data set ID" },
                { "Data", "data" },
                { "PhysicalLocation", "physical location" },
                { "EWDomainID", "domain ID" },
                { "FileOK", "file OK flag" },
                { "FilePath", "file path" },
                { "OwnerUser", "owner" },
                { "EWProjectID", "project ID" },
                { "EWSetRunID", "set run ID" },
                { "RepNumber", "repetition number" },
                { "FinalStatus", "final status flag" },
                { "EWTestRunID", "test run ID" },
                { "TestOperator", "test operator" },
                { "SetNumber", "set number" },
                { "CanRunTest", "can run test flag" },
                { "SystemLocation", "system location" },
                { "LastTestRun", "last test run" },
                { "IPAddress", "IP address" },
                { "EWSystemID", "system ID" },
                { "EWProjectID", "project ID" },
                { "EWTestDescriptionID", "test description ID" },
                { "TestSubject", "test subject" },
                { "FirstName", "first name" },
                { "LastName", "last name" },
                { "CanEditTest", "can edit test flag" },
                { "CanTakeTest", "can take test flag" },
                { "OfficePhone", "office phone number" },
                { "CellPhone", "cell phone number" },
                { "HomePhone", "home phone number" },
                { "OfficeLocation", "office location" },
                { "EWUserID", "user ID" },
            };
        public DBSearchColumn(string inTableName, string inColName) {
            mTableName = inTableName;
            mColName = inColName;
        }
        /// <summary>
        /// Returns the label from VisibleColumnNames, or null when the column name is not listed.
        /// </summary>
        public override string ToString() {
            return GetFriendlyName(mColName);
        }
        /// <summary>
        /// Always returns a new control: a 250-pixel-wide TextBox for strings, a NumericUpDown for
        /// Int64, a DateTimePicker for DateTime, and an empty Panel for any other type, so callers
        /// never receive null.
        /// </summary>
        public Control GetValueControl() {
            Type ty = DB.GetColumnType(mTableName, mColName);
            if (ty.Equals(typeof(string))) {
                TextBox tb = new TextBox();
                tb.Width = 250;
                return tb;
            }
            if (ty.Equals(typeof(Int64))) {
                // The default range ends at 100, which would keep larger IDs and numbers out.
                NumericUpDown nud = new NumericUpDown();
                // Maximum is a decimal, so Int64.MaxValue converts without loss; Minimum keeps its
                // default of 0, so negative values cannot be entered.
                nud.Maximum = Int64.MaxValue;
                return nud;
            }
            if (ty.Equals(typeof(DateTime))) {
                return new DateTimePicker();
            }
            return new Panel();
        }
        /// <summary>
        /// Returns a new array on each call whose choices match the control from GetValueControl:
        /// exact or similar for strings, less/equal/greater for Int64, before/after for DateTime.
        /// Other types get an empty array rather than null.
        /// </summary>
        public DBSearchComparator[] GetComparators() {
            Type ty = DB.GetColumnType(mTableName, mColName);
            if (ty.Equals(typeof(string))) {
                DBSearchComparator equal =
                    new DBSearchComparator(DBComparatorType.Exactly);
                DBSearchComparator contains =
                    new DBSearchComparator(DBComparatorType.SimilarTo);
                return new DBSearchComparator[] {equal, contains};
            }
            if (ty.Equals(typeof(Int64))) {
                DBSearchComparator lt =
                    new DBSearchComparator(DBComparatorType.LessThan);
                DBSearchComparator equal =
                    new DBSearchComparator(DBComparatorType.EqualTo);
                DBSearchComparator gt =
                    new DBSearchComparator(DBComparatorType.GreaterThan);
                return new DBSearchComparator[] {lt, equal, gt};
            }
            if (ty.Equals(typeof(DateTime))) {
                DBSearchComparator before =
                    new DBSearchComparator(DBComparatorType.Before);
                DBSearchComparator after =
                    new DBSearchComparator(DBComparatorType.After);
                return new DBSearchComparator[] {before, after};
            }
            return new DBSearchComparator[] {};
        }
        private static string GetFriendlyName(string inColName) {
            // GetUpperBound(0) is the last row index, so the <= bound visits every row, here rows
            // 0 through 37. The == comparison is ordinal and case-sensitive: "id" would not match
            // "ID" and would fall through to null.
            for (int i = 0; i <= VisibleColumnNames.GetUpperBound(0); i++) {
                if (VisibleColumnNames[i, 0] == inColName) {
                    return VisibleColumnNames[i, 1];
                }
            }
            return null;
        }
        public string TableName {
            get {
                return mTableName;
            }
        }
        public string ColumnName {
            get {
                return mColName;
            }
        }
    }
}
