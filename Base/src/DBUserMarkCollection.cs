using System.Data.SqlServerCe;
using System.Collections.Generic;

namespace Base
{
    /// <summary>
    /// The collection remembers the last range fetched from the database per dataset, so repeated
    /// or narrower queries are answered from memory.
    /// </summary>
    public class DBUserMarkCollection : DBCollectionBase<DBUserMarkItem>
    {
        /// <summary>
        /// -1 means no range has been cached yet.
        /// </summary>
        private long mCacheT1 = -1;
        private long mCacheT2 = -1;
        private long mCacheDataset = -1;
        private List<DBUserMarkItem> mCacheResults = new List<DBUserMarkItem>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public DBUserMarkCollection() : base("EWUserMark") { }

        public List<DBUserMarkItem> FindMarksByTime(long dataset, long t1, long t2)
        {
            // The cache's list and bounds are read and replaced together under the lock.
            lock (collectionSync)
            {
                // Some simple checks to see if we've just returned
                // this query - in which case, we can return our previous
                // result.
                if (dataset == mCacheDataset && t1 == mCacheT1 && t2 == mCacheT2)
                    return mCacheResults;

                // Check to see if we are looking within a range, which
                // would mean we can just take some before and after as a
                // past cached result.
                if (dataset == mCacheDataset && t1 >= mCacheT1 && t2 <= mCacheT2)
                {
                    // A narrower query gets a new filtered list. For example, with 0–1000 cached, a
                    // query for 200–300 keeps only samples in 200..300. An exact repeat instead
                    // returns the cached list itself.
                    List<DBUserMarkItem> results = new List<DBUserMarkItem>();
                    for (int i = 0; i < mCacheResults.Count; i++)
                    {
                        if (mCacheResults[i].SampleNumber >= t1 && mCacheResults[i].SampleNumber <= t2)
                            results.Add(mCacheResults[i]);
                    }
                    return results;
                }

                // No cache possible, retrieve into a new list, so a list handed out earlier
                // keeps its marks.
                List<DBUserMarkItem> fetched = new List<DBUserMarkItem>();

                SqlCeConnection cn = null;
                try
                {

                    cn = DB.Get().GetConnection();

                    SqlCeCommand cmd = new SqlCeCommand(
                        "SELECT " +
                        "ID FROM EWUserMark WHERE EWDatasetID=@ds " +
                        "AND SampleNumber>=@t1 AND SampleNumber<= @t2", cn);
                    cmd.Parameters.Add("@ds", dataset);
                    cmd.Parameters.Add("@t1", t1);
                    cmd.Parameters.Add("@t2", t2);

                    SqlCeDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        fetched.Add(
                                new DBUserMarkItem((long)rdr[0]));
                    }
                }
                catch (SqlCeException e)
                {
                    throw new DBException(e);
                }

                // The list and the bounds are recorded only after the fetch completes, so a failed
                // query leaves the previous cache as it was.
                mCacheResults = fetched;
                mCacheT1 = t1;
                mCacheT2 = t2;
                mCacheDataset = dataset;

                return mCacheResults;
            }
        }

        public override void Add(DBUserMarkItem inNewItem)
        {
            base.Add(inNewItem);

            // A new mark inside the cached dataset and range is appended so later cache hits
            // include it without a requery. For example, with dataset 3 and 0–1000 cached, a mark
            // at sample 500 is added.
            if (inNewItem.ForDataset == mCacheDataset &&
                inNewItem.SampleNumber >= mCacheT1 && inNewItem.SampleNumber <= mCacheT2)
                lock (collectionSync)
                {
                    mCacheResults.Add(inNewItem);
                }
        }
    }
}
