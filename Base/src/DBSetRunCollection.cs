/*
 * Collection over the EWSetRun table that adds a lookup of every set linked to one test run.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;

namespace Base {
    public class DBSetRunCollection : DBCollectionBase<DBSetRun> {
        public DBSetRunCollection()
            : base("EWSetRun") {
        }
        /// <summary>
        /// Selects matching IDs under collectionSync, then builds each DBSetRun through its key
        /// constructor, which runs its own query per row. The list is complete before return, so
        /// callers enumerate it outside the lock; no match gives an empty list.
        /// </summary>
        public IEnumerable<DBSetRun> FindForTestRun(DBTestRun inTestRun) {
            SqlCeConnection conn = null;
            List<DBSetRun> found = new List<DBSetRun>();
            lock (collectionSync) {
                try {
                    conn = DB.Get().GetConnection();
                    SqlCeCommand comm = new SqlCeCommand(
                        "SELECT ID FROM " + mTableName +
                        " WHERE EWTestRunID=@testid", conn);
                    comm.Parameters.Add("@testid", inTestRun.Key);
                    SqlCeDataReader reader = comm.ExecuteReader();
                    while (reader.Read()) {
                        found.Add(new DBSetRun((long)reader[0]));
                    }
                    reader.Close();
                }
                catch (SqlCeException ex) { throw new DBException(ex); }
            }
            return found;
        }
    }
}
