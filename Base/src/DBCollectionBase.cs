namespace Base
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Data.SqlServerCe;

    /// <summary>
    /// Items are loaded from the table by their ID key, and every change is written through to the
    /// table immediately.
    /// </summary>
    public class DBCollectionBase<T> : System.Collections.Generic.IEnumerable<T> where T : DBItemBase, new()
    {
        // The name of the table in the DB that holds this collection.
        protected string mTableName = null;

        /// <summary>
        /// Guards enumeration, indexing, adding and deleting against each other.
        /// </summary>
        protected Object collectionSync = new Object();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="inTableName">Name of the table holding this collection.</param>
        public DBCollectionBase(string inTableName)
        {
            this.mTableName = inTableName;
        }

        /// <summary>
        /// Count property.
        /// </summary>
        /// <value>Number of objects in the collection.</value>
        public int Count
        {
            get
            {
                SqlCeConnection cn = null;
                int cnt = 0;

                try
                {
                    cn = DB.Get().GetConnection();
                    SqlCeCommand cmd = new SqlCeCommand(@"SELECT COUNT(*) 
                                                  FROM " + mTableName, cn);
                    // COUNT(*) comes back as an int here, so the cast is direct. Only
                    // SqlCeException is wrapped in DBException; other exceptions pass through
                    // unchanged.
                    cnt = (int)cmd.ExecuteScalar();
                }
                catch (SqlCeException e)
                {
                    throw new DBException(e);
                }

                return cnt;
            }
        }

        public delegate void DBCollectionChangedEvent(DBCollectionBase<T> sender, DBCollectionChangedEventArgs e);
        /// <summary>
        /// Carries why the collection changed and which item was involved.
        /// </summary>
        public class DBCollectionChangedEventArgs
        {
            public EDBCollectionChangedReason mReason;
            public T mItemChanged;

            public DBCollectionChangedEventArgs(EDBCollectionChangedReason inReason, T inItemChanged)
            {
                this.mReason = inReason;
                this.mItemChanged = inItemChanged;
            }
        };

        /// <summary>
        /// Event handler for notifications of changes to the collection.
        /// </summary>
        public event DBCollectionChangedEvent DBCollectionChanged;

        private delegate void OnDBCollectionChangedCallback(DBCollectionBase<T> sender, DBCollectionChangedEventArgs e);

        protected void OnDBCollectionChanged(object sender, DBCollectionChangedEventArgs e)
        {
            // A call from a thread other than the one owning Sysout.MF is sent through Invoke and
            // re-enters this method there. Invoke waits until the listeners have returned.
            if (Sysout.MF != null && Sysout.MF.InvokeRequired)
            {
                /* cross-thread operation requested */
                OnDBCollectionChangedCallback d = new OnDBCollectionChangedCallback(OnDBCollectionChanged);
                Sysout.MF.Invoke(d, new object[] { this, e });
            }
            else
            {
                // Listeners always receive this collection as sender, whatever sender the Raise
                // helpers were given.
                if (this.DBCollectionChanged != null)
                    this.DBCollectionChanged(this, e);
            }
        }

        protected void RaiseItemAdded(DBCollectionBase<T> inChangedCollection, T inItemChanged)
        {
            DBCollectionChangedEventArgs e = new DBCollectionChangedEventArgs(EDBCollectionChangedReason.eAdded, inItemChanged);
            this.OnDBCollectionChanged(inChangedCollection, e);
        }

        protected void RaiseItemDeleted(DBCollectionBase<T> inChangedCollection, T inItemChanged)
        {
            DBCollectionChangedEventArgs e = new DBCollectionChangedEventArgs(EDBCollectionChangedReason.eDeleted, inItemChanged);
            this.OnDBCollectionChanged(inChangedCollection, e);
        }

        protected void RaiseItemModified(DBCollectionBase<T> inChangedCollection, T inItemChanged)
        {
            DBCollectionChangedEventArgs e = new DBCollectionChangedEventArgs(EDBCollectionChangedReason.eModified, inItemChanged);
            this.OnDBCollectionChanged(inChangedCollection, e);
        }

        /// <summary>
        /// Defines indexing on the collection.
        /// </summary>
        /// <param name="idx"></param>
        /// <returns>The item in the collection at position idx.</returns>
        public T this[long idx]
        {
            get
            {
                System.Collections.Generic.IEnumerator<T> enumer;

                lock (this.collectionSync)
                {
                    enumer = this.GetEnumerator();

                    // Each read re-runs the full table query and steps idx + 1 times, so this[2]
                    // calls MoveNext three times. Rows come back in whatever order the SELECT
                    // yields, since no ORDER BY is given.
                    for (int i = 0; i <= idx; i++)
                        enumer.MoveNext();

                    return enumer.Current;
                }
            }
        }

        /// <summary>
        /// Given the Key for an item (presumably we know it exists).
        /// </summary>
        /// <param name="inKey">The unique Key of the item to find.</param>
        /// <returns>An object of the collection's item type.</returns>
        public T FindItemByKey(long inKey)
        {
            // Any exception, not only a missing key, comes back as null.
            try
            {
              return DBItemFactory<T>.CreateItemFromKey(inKey);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Given the name of an item.
        /// </summary>
        /// <param name="inName">The name of the item to find.</param>
        /// <returns>An object of the collection's item type.</returns>
        public T FindItemByName(string inName)
        {
            SqlCeConnection cn = null;
            T theItem = null;

            try
            {
                cn = DB.Get().GetConnection();

                SqlCeCommand cmd = new SqlCeCommand(@"SELECT ID FROM " + this.mTableName + " WHERE Name=@name", cn);
                cmd.Parameters.Add("@name", inName);
                SqlCeDataReader rdr = cmd.ExecuteReader();
                // Only the first matching row is used. With duplicate names, which row that is
                // depends on the order the engine returns. No match gives null.
                if (rdr.Read())
                    theItem = DBItemFactory<T>.CreateItemFromKey((long)rdr[0]);
            }
            catch (SqlCeException e)
            {
                throw new DBException(e);
            }

            return theItem;
        }

        /// <summary>
        /// Given a portion of the name of an item.
        /// </summary>
        /// <param name="inName">The name of the item to find.</param>
        /// <returns>An object of the collection's item type.</returns>
        public T FindItemBySimilarName(string inName)
        {
            SqlCeConnection cn = null;
            T theItem = null;

            try
            {
                cn = DB.Get().GetConnection();

                // inName is used unchanged as the LIKE pattern, so the caller must supply any % or
                // _ wildcards. Among several matches, the most recently modified one is returned.
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT ID FROM " + this.mTableName + " WHERE Name LIKE @name ORDER BY DateModified DESC", cn);
                cmd.Parameters.Add("@name", inName);
                SqlCeDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                    theItem = DBItemFactory<T>.CreateItemFromKey((long)rdr[0]);
            }
            catch (SqlCeException e)
            {
                throw new DBException(e);
            }

            return theItem;
        }

        /// <summary>
        /// Add a blank entry to the collection.
        /// </summary>
        /// <returns>The newly added (blank) item.</returns>
        public T Add()
        {
            // A default-constructed item is committed as it is, and that same object is returned.
            T newItem = new T();

            lock (this.collectionSync)
            {
                newItem.CommitModifications();
            }
            // Listeners are notified after collectionSync is released: a listener on the UI
            // thread that reads the collection would otherwise wait for the lock while this
            // thread waits for it.
            this.RaiseItemAdded(this, newItem);

            return newItem;
        }

        /// <summary>
        /// Add an entry to the collection.
        /// </summary>
        /// <param name="inNewItem">Item to be added to the collection.</param>
        public virtual void Add(T inNewItem)
        {
            lock (this.collectionSync)
            {
                inNewItem.CommitModifications();
            }
            // Unlike Add(), the notification is raised after collectionSync has been released.
            this.RaiseItemAdded(this, inNewItem);
        }

        /// <summary>
        /// Delete an entry from the collection.
        /// </summary>
        /// <param name="inVictimItem">Item to be deleted from the collection.</param>
        public void Delete(T inVictimItem)
        {
            lock (this.collectionSync)
            {
                SqlCeConnection cn = null;
              
                try
                {
                    cn = DB.Get().GetConnection();
                    SqlCeCommand cmd = new SqlCeCommand(@"DELETE FROM " + this.mTableName + " WHERE ID=@id", cn);
                    cmd.Parameters.Add("@id", inVictimItem.Key);
                    cmd.ExecuteNonQuery();
                }
                catch (SqlCeException e)
                {
                    throw new DBException(e);
                }
            }
            // Raised only after the DELETE has run without a SqlCeException, and outside
            // collectionSync, as in Add.
            this.RaiseItemDeleted(this, inVictimItem);
        }

        public void SetDateCreatedAndModified(T inVictimItem, DateTime inCreation, DateTime inModification)
        {
            SqlCeConnection cn = null;

            try
            {
                cn = DB.Get().GetConnection();

                /* Be sure item is in the table ... */
                SqlCeCommand cmd = new SqlCeCommand("SELECT COUNT(*) FROM " + this.mTableName + " WHERE ID=@id", cn);
                cmd.Parameters.Add("@id", inVictimItem.Key);
                int cnt = (int)cmd.ExecuteScalar();
                if (cnt == 0)
                {
                    throw new DBException();
                }

                /* Update the item */
                cmd = new SqlCeCommand("UPDATE " + this.mTableName +
                    @" SET DateCreated=@created, DateModified=@modified
                    WHERE ID=@id", cn);
                cmd.Parameters.Add("@id", inVictimItem.Key);
                cmd.Parameters.Add("@created", inCreation);
                cmd.Parameters.Add("@modified", inModification);
                cmd.ExecuteNonQuery();

                /* Update the item in memory */
                cmd = new SqlCeCommand("SELECT DateCreated, DateModified FROM " + this.mTableName + " WHERE ID=@id", cn);
                cmd.Parameters.Add("@id", inVictimItem.Key);

                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                inVictimItem.DateCreated = (DateTime)rdr[0];
                inVictimItem.DateModified = (DateTime)rdr[1];
            }
            catch (SqlCeException e)
            {
                throw new DBException(e);
            }
        }

        public virtual void CommitModifications(T inItem)
        {
            // A null item is ignored and raises no event.
            if (inItem != null)
            {
                /* put it in the DB */
                inItem.CommitModifications();

                this.RaiseItemModified(this, inItem);
            }
        }

        #region IEnumerable Members

        public System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            SqlCeConnection cn = null;
            List<T> itemsList = new List<T>();

            // The whole table is read into a list under the lock, so enumeration works on a
            // snapshot and later adds or deletes are not seen. Each row costs one further item
            // load by key.
            lock (this.collectionSync)
            {
                try
                {
                    cn = DB.Get().GetConnection();

                    SqlCeCommand cmd = new SqlCeCommand(@"SELECT ID FROM " + this.mTableName, cn);
                    SqlCeDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        itemsList.Add(DBItemFactory<T>.CreateItemFromKey((long)rdr[0]));
                    }
                }
                catch (SqlCeException e)
                {
                    throw new DBException(e);
                }
            }

            return itemsList.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
