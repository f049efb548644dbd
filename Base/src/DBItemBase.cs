/*
 * Gives database-backed items a shared identity (key, name, description, timestamps) and a
 * name/value property set kept in a side table. CommitModifications takes a per-item lock and
 * hands the real work to the subclass override. LoadProperties and CommitPropertyModifications
 * sync the property set with rows whose id column equals Key: loading replaces the local set, and
 * committing deletes, updates or inserts rows by comparing against what the table holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Diagnostics;

namespace Base
{
    /// <summary>
    ///     Base class for all objects that have a canonical representation in a database.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [DefaultProperty("Key")]
    public abstract class DBItemBase
    {
        private String mName;
        private DateTime mDateCreated;
        private DateTime mDateModified;
        private String mDescription = "";
        /// <summary>
        /// Starts at -1, and the constructor sets the same value again; Key reads and writes it
        /// with no lock.
        /// </summary>
        protected long mKey = -1;
        private PersistentPropertySet mProps = new PersistentPropertySet();

        /// <summary>
        /// Guards mProps and the whole commit. A C# lock can be re-entered by the same thread, so a
        /// commit override may read Props without deadlocking.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        private object itemSync = new object();

        protected DBItemBase()
        {
            mKey = -1;
        }


        [Category("Common"), PropertyOrder(2)]
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        [XmlIgnore, Browsable(false)]
        public virtual string DisplayName
        {
            get
            {
                // With Name null or empty and Key 42 this gives "Key: 42"; with Key -1 it gives
                // "Key: -1", using the current culture's number format.
                if (string.IsNullOrEmpty(Name))
                    return "Key: " + Key.ToString(CultureInfo.CurrentCulture.NumberFormat);
                else
                    return Name;
            }
        }

        [Category("Common"), PropertyOrder(3)]
        public String Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }


        [ReadOnly(true), Category("Common"), PropertyOrder(1)]
        public long Key
        {
            get { return mKey; }
            set { mKey = value; }
        }

        [ReadOnly(true), Category("Common"), DisplayName("Date created"), PropertyOrder(4)]
        public DateTime DateCreated
        {
            get { return mDateCreated; }
            set { mDateCreated = value; }
        }

        [ReadOnly(true), Category("Common"), DisplayName("Last modified"), PropertyOrder(5)]
        public DateTime DateModified
        {
            get { return mDateModified; }
            set { mDateModified = value; }
        }


        [Category("Common"), DisplayName("Properties"), PropertyOrder(6)]
        public PersistentPropertySet Props
        {
            get 
            {
                // The lock covers only reading or replacing the reference; code that uses the
                // returned set afterwards runs outside it.
                lock (itemSync) { return mProps; }
            }
            set 
            {
                lock (itemSync) { mProps = value; }
            }
        }


        public override String ToString()
        {
            return DisplayName;
        }


        public void CommitModifications()
        {
            // NOTE: We need an item-level lock to be held while we
            //       modify our own fields and talk to the database.
            lock (itemSync)
            {
                // A subclass that does not override this gets the NotSupportedException below,
                // thrown while the lock is held.
                CommitModificationsInternal();
            }
        }

        
        protected virtual void CommitModificationsInternal()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Fills Props from every row of the given table whose id column equals Key, dropping any
        /// local entries first so they never mix with stored ones.
        /// </summary>
        protected void LoadProperties(SqlCeConnection inConn, string inPropTableName, string inPropColumnName)
        {
            //
            // Clear old properties, we don't want to merge anything
            // since "new" local values may overwrite "old" db values.
            //
            Props.Clear();

            //
            // Reread properties from the database
            //
            SqlCeCommand sqlcmd = new SqlCeCommand(
                "SELECT Name, Data FROM " + inPropTableName + " WHERE " + inPropColumnName + "=@id", inConn);
            sqlcmd.Parameters.Add("@id", Key);
            SqlCeDataReader sqlReader = sqlcmd.ExecuteReader();
            while (sqlReader.Read())
            {
                // If two rows share a name, the later one wins. Both casts expect string values,
                // so a database NULL there throws InvalidCastException.
                Props[(string)sqlReader[0]] = (string)sqlReader[1];
            }
        }


        /// <summary>
        /// Makes the table match Props for this Key. For example, with rows {a, b} in the table and
        /// {b, c} locally, it deletes a, updates b and inserts c.
        /// </summary>
        protected void CommitPropertyModifications(SqlCeConnection inConn, string inPropTableName, string inPropColumnName)
        {
            SqlCeCommand sqlcmd;
            SqlCeDataReader sqlReader;
            Dictionary<string, string> propsInDb = new Dictionary<string, string>();

            sqlcmd = new SqlCeCommand(
                "SELECT Name, Data FROM " + inPropTableName + " WHERE " + inPropColumnName + "=@id", inConn);
            sqlcmd.Parameters.Add("@id", Key);
            sqlReader = sqlcmd.ExecuteReader();
            while (sqlReader.Read())
            {
                // This snapshot is taken before any change, so both passes below compare against
                // the table as it was when the method started.
                propsInDb[(string)sqlReader[0]] = (string)sqlReader[1];
            }

            // First, clear old properties
            foreach (var prop in propsInDb)
            {
                // Only names missing from Props are deleted; rows for names still present are left
                // for the update pass.
                if (!Props.ContainsKey(prop.Key))
                {
                    sqlcmd = new SqlCeCommand(
                        "DELETE FROM " + inPropTableName + " WHERE " + inPropColumnName + "=@id AND Name=@name", inConn);
                    sqlcmd.Parameters.Add("@id", Key);
                    sqlcmd.Parameters.Add("@name", prop.Key);
                    int numRows = sqlcmd.ExecuteNonQuery();
                    // Each delete is expected to hit exactly one row, which holds only if names
                    // are unique per id; the check runs in debug builds only.
                    Debug.Assert(numRows == 1);
                }
            }

            // Second, replace existing properties and add new ones
            foreach (var prop in Props)
            {
                // A name found in the snapshot is updated in place; any other name gets a new row.
                if (propsInDb.ContainsKey(prop.Key))
                {
                    sqlcmd = new SqlCeCommand(
                        "UPDATE " + inPropTableName + " SET Data=@data WHERE " + inPropColumnName + "=@id AND Name=@name", inConn);
                    sqlcmd.Parameters.Add("@id", Key);
                    sqlcmd.Parameters.Add("@name", prop.Key);
                    sqlcmd.Parameters.Add("@data", prop.Value);
                    int numRows = sqlcmd.ExecuteNonQuery();
                    Debug.Assert(numRows == 1);
                }
                else
                {
                    sqlcmd = new SqlCeCommand(
                        "INSERT INTO " + inPropTableName + " (" + inPropColumnName + ", Name, Data) VALUES (@id, @name, @data)", inConn);
                    sqlcmd.Parameters.Add("@id", Key);
                    sqlcmd.Parameters.Add("@name", prop.Key);
                    sqlcmd.Parameters.Add("@data", prop.Value);
                    int numRows = sqlcmd.ExecuteNonQuery();
                    // Same one-row expectation for inserts, again checked only in debug builds.
                    Debug.Assert(numRows == 1);
                }
            }
        }

    }
}
