/*
 * Maps configuration items to EWTestDescriptionConfig and, when constructed, upgrades a table that
 * lacks the EWProjectID column.
 */
using System.Data.SqlServerCe;


namespace Base
{
    public class DBTestDescriptionConfigCollection : DBCollectionBase<DBTestDescriptionConfig>
    {
        public DBTestDescriptionConfigCollection()
            : base("EWTestDescriptionConfig")
        {
            string[] cols = DB.GetColumnsInTable(mTableName);
            bool isPresent = false;
            foreach (string col in cols)
                if (col == "EWProjectID")
                    isPresent = true;

            // The change runs only when the column is missing, so building the collection again
            // leaves the table alone. Existing rows take the default 0 as their project link.
            if (isPresent == false)
            {
                SqlCeConnection conn = null;
                try
                {
                    DB.Get().CloseConnection();
                    conn = DB.Get().GetConnection();
                    SqlCeCommand cmd = new SqlCeCommand(@"ALTER TABLE " + mTableName + @" ADD EWProjectID BIGINT DEFAULT(0) NOT NULL REFERENCES EWProject(ID)", conn);
                    cmd.ExecuteScalar();
                }
                catch (SqlCeException ex)
                {
                    throw new DBException(ex);
                }
            }

        }
    }
}
