/*
 * Identifies one search hit by its key and table name. It can rebuild the matching item object,
 * and it supplies display values: a friendly table name, the key as text, and the Name column read
 * from the database. Two results are equal when their type, key and table all match.
 */
using System.Data.SqlServerCe;

namespace Base
{
    public class DBSearchResult
    {
        private long mKey;
        private string mTable;

        public DBSearchResult(long inKey, string inTable)
        {
            mKey = inKey;
            mTable = inTable;
        }

        /// <summary>
        /// Maps the table name to the item class whose key constructor loads that row. A table not
        /// in the list gives null.
        /// </summary>
        public DBItemBase GetDBItem()
        {
            switch (mTable)
            {
                case "EWDataset":
                    return new DBDataset(mKey);
                case "EWDomain":
                    return new DBDomainItem(mKey);
                case "EWFileMapping":
                    return new DBFileMapping(mKey);
                case "EWProject":
                    return new DBProjectItem(mKey);
                case "EWRepRun":
                    return new DBRepRun(mKey);
                case "EWSetRun":
                    return new DBSetRun(mKey);
                case "EWSystem":
                    return new DBSystemItem(mKey);
                case "EWTestDescription":
                    return new DBTestDescription(mKey);
                case "EWTestRun":
                    return new DBTestRun(mKey);
                case "EWUser":
                    return new DBUserItem(mKey);
                default:
                    return null;
            }
        }
        /// <summary>
        /// Requires the exact same runtime type, then compares key and table name; both must match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (GetType() != obj.GetType())
                return false;
            else
            {
                DBSearchResult other = (DBSearchResult)obj;
                if (!mKey.Equals(other.mKey))
                    return false;
                else if (!mTable.Equals(other.mTable))
                    return false;
                else
                    return true;
            }
        }

        #region VisiblePropertyAccessors

        /// <summary>
        /// Each row pairs a table name with its capitalized display name.
        /// </summary>
        private static string[,] VisibleTableNames = new string[,]
        {
            {"EWDataset", "Data Set"},
            {"EWDomain", "Domain"},
            {"EWFileMapping", "File Mapping"},
            {"EWProject", "Project"},
            {"EWRepRun", "Repetition"},
            {"EWSetRun", "Set"},
            {"EWSystem", "System"},
            {"EWTestDescription", "Test Description"},
            {"EWTestRun", "Test Run"},
            {"EWUser", "User"}
        };

        private static string GetFriendlyName(string inTableName)
        {
            // GetUpperBound(0) is the last row index, 9 for these 10 rows, so the loop uses <=.
            for (int i = 0; i <= VisibleTableNames.GetUpperBound(0); i++)
            {
                if (VisibleTableNames[i, 0] == inTableName)
                    return VisibleTableNames[i, 1];
            }
            // Null for a table that has no display name.
            return null;
        }

        public string FriendlyTableName
        {
            get { return GetFriendlyName(mTable); }
        }

        public string UniqueID
        {
            // The key as decimal text, for example 42 becomes "42".
            get { return mKey.ToString(); }
        }

        public string Name
        {
            get
            {
                SqlCeConnection conn = null;
                string ret = "";
                try
                {
                    conn = DB.Get().GetConnection();
                    SqlCeCommand comm = new SqlCeCommand("SELECT Name FROM " +
                        mTable + " WHERE ID=@id", conn);
                    comm.Parameters.Add("@id", mKey);
                    // The database is queried each time Name is read. The table must have a Name
                    // column. No matching row gives null, and a DBNull value would throw
                    // InvalidCastException.
                    ret = (string)comm.ExecuteScalar();
                }
                catch (SqlCeException ex)
                {
                    throw new DBException(ex);
                }
                return ret;
            }
        }

        #endregion VisiblePropertyAccessors
    }
}
