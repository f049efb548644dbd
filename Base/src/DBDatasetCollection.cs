/*
 * Adds to the generic collection over the EWDataset table a lookup of every dataset linked to a
 * given repetition.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace Base
{
    public class DBDatasetCollection: DBCollectionBase<DBDataset>
    {
        public DBDatasetCollection() : base("EWDataset") { }

        /// <summary>
        /// Runs under the collection lock, gathers the matching IDs and loads each dataset by key.
        /// The list is complete before it returns and is empty when nothing matches.
        /// </summary>
        public IEnumerable<DBDataset> FindForRepRun(DBRepRun inRepRun) 
        {
            SqlCeConnection sc = null;
            List<DBDataset> retval = new List<DBDataset>();

            lock (collectionSync)
            {
                try
                {
                    sc = DB.Get().GetConnection();
                    SqlCeCommand cmd = new SqlCeCommand(@"SELECT ID FROM " + mTableName + @" WHERE EWRepRunID=@rep", sc);
                    cmd.Parameters.Add("@rep", inRepRun.Key);

                    SqlCeDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        retval.Add(new DBDataset((long)reader[0]));
                    }
                    reader.Close();
                }
                catch (SqlCeException sqe)
                {
                    throw new DBException(sqe);
                }
            }

            return retval;
        }
    }
}
