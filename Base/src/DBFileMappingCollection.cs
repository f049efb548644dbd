/*
 * Reads file-mapping IDs from EWFileMapping and turns each into a DBFileMapping through its key
 * constructor. There are three lookups: the newest mappings by DateCreated, every mapping for one
 * dataset, and every mapping linked to one test run through its dataset, rep run and set run.
 * MostRecentHPFData and FilterByTestRun drop mappings whose FileOK is false or whose FullFilePath
 * does not exist on disk; FindForDataset keeps them all. Only FindForDataset holds collectionSync,
 * and every method rethrows SqlCeException wrapped in DBException.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.IO;

namespace Base
{
    public class DBFileMappingCollection : DBCollectionBase<DBFileMapping>
    {
        /// <summary>
        /// Ties this collection to the EWFileMapping table through the base constructor.
        /// </summary>
        public DBFileMappingCollection() : base("EWFileMapping")
        {}

        /// <summary>
        /// Return a list of the file mappings in the database sorted by DateCreated, with
        /// the most recent mapping first. Will return at most inCount entries.
        /// </summary>
        /// <param name="inCount">The max number of results to include in the list.</param>
        /// <returns>A list of the most recently created fmaps.</returns>
        public List<DBFileMapping> MostRecentHPFData(int inCount)
        {
            // The capacity is inCount, so a negative inCount throws ArgumentOutOfRangeException
            // here, before any query runs.
            List<DBFileMapping> results = new List<DBFileMapping>(inCount);
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                // The SQL returns every ID, newest first; the inCount limit is applied only in the
                // loop below.
                SqlCeCommand comm = new SqlCeCommand("SELECT " +
                                     "ID FROM EWFileMapping " +
                                     "ORDER BY DateCreated DESC", conn);
                comm.Parameters.Add("@count", inCount);

                SqlCeDataReader reader = comm.ExecuteReader();
                // The limit counts only kept mappings, so skipped files do not use up slots. For
                // example, with inCount 3 and five rows where the second row's file is missing,
                // the result holds rows 1, 3 and 4. With inCount 0 the result is always empty.
                while (reader.Read() && results.Count < inCount)
                {
                    DBFileMapping map = new DBFileMapping((long) reader[0]);
                    // skip non-existent files
                    if (map.FileOK && File.Exists(map.FullFilePath))
                        results.Add(map);
                }

                reader.Close();
            }
            catch (SqlCeException ex)
            {
                // Callers see DBException rather than the provider's SqlCeException.
                throw new DBException(ex);
            }

            return results;
        }

        /// <summary>
        /// Find all file mappings for a dataset.
        /// </summary>
        public IEnumerable<DBFileMapping> FindForDataset(DBDataset inDataset)
        {
            SqlCeConnection conn = null;

            List<DBFileMapping> results = new List<DBFileMapping>();
            // This query runs under collectionSync, so it is serialized with other code that locks
            // the same object.
            lock (collectionSync)
            {
                try
                {
                    conn = DB.Get().GetConnection();
                    SqlCeCommand comm = new SqlCeCommand(
                        "SELECT ID FROM " + mTableName + " WHERE EWDatasetID=@dataset", conn);
                    // inDataset must not be null, because its Key is read here.
                    comm.Parameters.Add("@dataset", inDataset.Key);

                    SqlCeDataReader reader = comm.ExecuteReader();
                    while (reader.Read())
                    {
                        // Unlike the other two lookups, no FileOK or file-exists check is made, so
                        // mappings with missing files are returned too.
                        results.Add(new DBFileMapping((long)reader[0]));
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

        public List<DBFileMapping> FilterByTestRun(DBTestRun inTestRun)
        {
            List<DBFileMapping> results = new List<DBFileMapping>();

            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                // The joins walk up the chain from file mapping to dataset, rep run, set run and
                // test run, and match only on the test run's ID.
                SqlCeCommand comm = new SqlCeCommand("SELECT " +
                                     "EWFileMapping.ID FROM EWFileMapping, EWDataset, EWRepRun, EWSetRun " +
                                     "WHERE EWFileMapping.EWDatasetID = EWDataset.ID AND " +
                                     "      EWDataset.EWRepRunID = EWRepRun.ID AND " +
                                     "      EWRepRun.EWSetRunID = EWSetRun.ID AND " +
                                     "      EWSetRun.EWTestRunID = @testrun", conn);
                comm.Parameters.Add("@testrun", inTestRun.Key);

                SqlCeDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    // Each mapping is built from its key and then kept only if its file is marked
                    // OK and still exists on disk.
                    DBFileMapping map = new DBFileMapping((long)reader[0]);
                    // skip non-existent files
                    if (map.FileOK && File.Exists(map.FullFilePath))
                        results.Add(map);
                }

                reader.Close();
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }

            return results;
        }
    }
}
