/*
 * Lists the database tables open to search and the columns of each. GetAll keeps only tables with
 * an entry in the display-name table, and each DBSearchTable reports its columns as DBSearchColumn
 * objects. ToString returns the lowercase display name.
 */
using System.Collections.Generic;

namespace Base
{
    public class DBSearchTable
    {
        /// <summary>
        /// Being in this table is what makes a table searchable; the names here are lowercase,
        /// unlike those in DBSearchResult.
        /// </summary>
        private static string[,] VisibleTableNames = new string[,]
        {
            {"EWDataset", "data set"},
            {"EWDomain", "domain"},
            {"EWFileMapping", "file mapping"},
            {"EWProject", "project"},
            {"EWRepRun", "repetition"},
            {"EWSetRun", "set"},
            {"EWSystem", "system"},
            {"EWTestDescription", "test description"},
            {"EWTestRun", "test run"},
            {"EWUser", "user"}
        };

        private string mTableName;
        public DBSearchTable(string inTableName)
        {
            mTableName = inTableName;
        }

        /// <summary>
        /// Returns null for a table that has no entry in VisibleTableNames.
        /// </summary>
        public override string ToString()
        {
            return GetFriendlyName(mTableName);
        }

        public DBSearchColumn[] GetColumns()
        {
            List<DBSearchColumn> results = new List<DBSearchColumn>();
            // Every column of the table is offered, each tagged with the table name.
            string[] columns = DB.GetColumnsInTable(mTableName);
            foreach (string sCol in columns)
                results.Add(new DBSearchColumn(mTableName, sCol));
            return results.ToArray();
        }

        public static DBSearchTable[] GetAll()
        {
            List<DBSearchTable> results = new List<DBSearchTable>();
            string[] tblNames = DB.GetTableNames();
            foreach (string sTbl in tblNames)
            {
                // Database tables without a display name are left out.
                if (GetFriendlyName(sTbl) != null)
                    results.Add(new DBSearchTable(sTbl));
            }
            return results.ToArray();
        }

        private static string GetFriendlyName(string inTableName)
        {
            // GetUpperBound(0) is the last row index, hence <= in the loop.
            for (int i = 0; i <= VisibleTableNames.GetUpperBound(0); i++)
            {
                if (VisibleTableNames[i, 0] == inTableName)
                    return VisibleTableNames[i, 1];
            }
            return null;
        }
    }
}
