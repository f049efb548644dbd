/*
 * Gives test runs a collection backed by EWTestRun, with a lookup of every run that belongs to one
 * project.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace Base
{
    public class DBTestRunCollection : DBCollectionBase<DBTestRun>
    {
        public DBTestRunCollection() : base("EWTestRun")
        {
        }

        /// <summary>
        /// Collects the matching IDs while holding collectionSync and builds each run with the key
        /// constructor, which runs its own queries, so the list returned is fully loaded. An empty
        /// list comes back when no run names the project.
        /// </summary>
        public IEnumerable<DBTestRun> FindForProject(DBProjectItem inProject)
        {
            SqlCeConnection conn = null;
            List<DBTestRun> tRetV = new List<DBTestRun>();
            lock (collectionSync)
            {
                try
                {
                    conn = DB.Get().GetConnection();
                    SqlCeCommand cmd = new SqlCeCommand(@"SELECT ID FROM " + mTableName + @" WHERE EWProjectID=@projid", conn);
                    cmd.Parameters.Add("@projid", inProject.Key);
                    SqlCeDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        tRetV.Add(new DBTestRun((long)rdr[0]));
                    }
                    rdr.Close();
                }
                catch (SqlCeException ex)
                {
                    throw new DBException(ex);
                }
            }
            return tRetV;
        }
    }

}
