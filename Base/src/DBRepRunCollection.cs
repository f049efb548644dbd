/*
 * Binds rep runs to the EWRepRun table and finds every rep run that belongs to one set run, each
 * loaded through its key constructor, under the collection's lock.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace Base
{
    public class DBRepRunCollection : DBCollectionBase<DBRepRun>
    {
        public DBRepRunCollection() : base("EWRepRun")
        {}

        public IEnumerable<DBRepRun> FindForSetRun(DBSetRun inSetRun)
        {
            SqlCeConnection conn = null;

            List<DBRepRun> results = new List<DBRepRun>();
            // Shares collectionSync with the other locked lookups, so they do not run at the same
            // time.
            lock (collectionSync)
            {
                try
                {
                    conn = DB.Get().GetConnection();
                    SqlCeCommand comm = new SqlCeCommand(
                        "SELECT ID FROM " + mTableName + " WHERE EWSetRunID=@setid", conn);
                    // inSetRun must not be null.
                    comm.Parameters.Add("@setid", inSetRun.Key);

                    SqlCeDataReader reader = comm.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each ID is loaded in full through DBRepRun's key constructor.
                        results.Add(new DBRepRun((long)reader[0]));
                    }
                    reader.Close();
                }
                catch (SqlCeException ex)
                {
                    throw new DBException(ex);
                }
            } // end lock
            
            return results;
        }
    }
}
