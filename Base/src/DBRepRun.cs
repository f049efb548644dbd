/*
 * A repetition row in EWRepRun that belongs to a set run through EWSetRunID, with extra properties
 * in EWRepRunProp. It loads by key in the same way as the other item classes and saves through a
 * count-then-INSERT-or-UPDATE commit. FinalStatus is stored as the enum's integer value. Some
 * constructors set the key directly, so a commit updates the row with that key if one exists.
 */
using System;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Xml.Serialization;

namespace Base
{
    /// <summary>
    /// A DBRepRun is a single repetition that was executed as part of a set run.
    /// </summary>
    public class DBRepRun : DBItemBase
    {
        /// <summary>
        /// The implicit values are eUnknown 0, eRepStarted 1, eRepOK 2 and eRepAborted 3. These
        /// numbers are what the FinalStatus column holds, so reordering the members would change
        /// the meaning of stored rows.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionOrColor))]
        public enum ECompletionCode
        {
            [Description("Unknown")]
            eUnknown,
            [Description("Started")]
            eRepStarted,
            [Description("OK")]
            eRepOK,
            [Description("Aborted")]
            eRepAborted
        }

        // Required by DBItemFactory<T>
        public DBRepRun() : this("Default", "", 0, 0, ECompletionCode.eUnknown)
        {}

        // For testing only
        public DBRepRun(string inName) : this(inName, "", 0, 0, ECompletionCode.eUnknown)
        {}


        #region AdditionalFields
        
        // Name of the repetition run, if entered
        private string mDisplayName = "";

        /// <summary>
        /// The key of the owning set run, saved as EWSetRunID.
        /// </summary>
        private long mForSetRunLink;
        /// <summary>
        /// Saved in the RepNumber column.
        /// </summary>
        private int mRepNum;
        private ECompletionCode mFinalStatus = ECompletionCode.eUnknown;

        #endregion AdditionalFields

        /// <summary>
        /// Leaves the key unset, so a commit inserts a new row unless the base's key already
        /// matches one.
        /// </summary>
        public DBRepRun(string inName, string inDescription,
            long inSetRun, int inRepNum, ECompletionCode inFinalStatus)
        {
            Name = inName;
            Description = inDescription;
            ForSetRunLink = inSetRun;
            RepNum = inRepNum;
            FinalStatus = inFinalStatus;
        }

        // For testing only
        public DBRepRun(string inName, long inKey) : this(inName, "", 0, 0, ECompletionCode.eUnknown, inKey)
        {}

        /// <summary>
        /// Sets Key, so a commit counts rows with inKey and updates that row if it exists;
        /// otherwise it inserts a new row and replaces the key with the new identity.
        /// </summary>
        public DBRepRun(string inName, string inDescription,
            long inSetRun, int inRepNum, ECompletionCode inFinalStatus, long inKey)
        {
            Name = inName;
            Description = inDescription;
            ForSetRunLink = inSetRun;
            RepNum = inRepNum;
            FinalStatus = inFinalStatus;
            Key = inKey;
        }

        /// <summary>
        /// Creates a DBRepRun from its primary key. The item will contain all
        /// of the properties contained in the database.
        /// </summary>
        /// <param name="key">Primary key</param>
        public DBRepRun(long key)
        {
            mKey = key;
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                // The column order fixes the indexes below, from 0 Name to 6 DateModified.
                SqlCeCommand comm = new SqlCeCommand("SELECT " +
                    "Name, Description, EWSetRunID, RepNumber, " +
                    "FinalStatus, DateCreated, DateModified " +
                    "FROM EWRepRun WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);

                SqlCeDataReader reader = comm.ExecuteReader();
                reader.Read();
                Name = (string)reader[0];
                Description = (string)reader[1];
                ForSetRunLink = (long)reader[2];
                RepNum = (int)reader[3];
                // The boxed int unboxes straight to the enum because the enum's underlying type is
                // int. A stored number outside 0 to 3 still loads, as an undefined enum value.
                FinalStatus = (ECompletionCode)reader[4];
                DateCreated = (DateTime)reader[5];
                DateModified = (DateTime)reader[6];

                // Properties come from EWRepRunProp and are matched on EWRepRunID.
                LoadProperties(conn, "EWRepRunProp", "EWRepRunID");
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }

        #region MutableProperties

        /// <summary>
        /// Read-only only in the property grid; code can still set it.
        /// </summary>
        [Category("Repetition Specific")]
        [PropertyOrder(101)]
        [ReadOnly(true)]
        [DisplayName("ID of the set to which the rep belongs")]
        public long ForSetRunLink
        {
            get { return mForSetRunLink; }
            set { mForSetRunLink = value; }
        }

        [Category("Repetition Specific")]
        [PropertyOrder(102)]
        [DisplayName("Sequence number of this rep")]
        public int RepNum
        {
            get { return mRepNum; }
            set { mRepNum = value; }
        }

        // Never serialized to XML
        [XmlIgnore]
        public string DisplayName
        {
            get
            {
                // Trim makes a whitespace-only name count as empty; in that case a fixed text is
                // returned instead of the stored value.
                if (String.IsNullOrEmpty(mDisplayName.Trim()))
                    return "fix this name thing";
                else
                    return mDisplayName;
            }
            set { mDisplayName = value; }
        }
        
        [Category("Repetition Specific")]
        [PropertyOrder(103)]
        [DisplayName("Final status of the rep run")]
        public ECompletionCode FinalStatus
        {
            get { return mFinalStatus; }
            set { mFinalStatus = value; }
        }

        #endregion MutableProperties

        protected override void CommitModificationsInternal()
        {
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                // Test if this item is new or if it exists in the database already
                SqlCeCommand comm = new SqlCeCommand(
                    "SELECT COUNT(*) FROM EWRepRun " +
                    "WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                // 0 means no row has this key, so the rep run is inserted; otherwise that row is
                // updated.
                int count = (int)comm.ExecuteScalar();

                if (count == 0)
                {
                    // Both dates come from the server's GETDATE() on insert.
                    comm = new SqlCeCommand(
                        "INSERT INTO EWRepRun " +
                        "(Name, Description, EWSetRunID, RepNumber, " +
                        "FinalStatus, DateCreated, DateModified) " +
                        "VALUES " +
                        "(@name, @description, @setid, @repnum, " +
                        "@status, GETDATE(), GETDATE())", conn);
                }
                else
                {
                    comm = new SqlCeCommand(
                        "UPDATE EWRepRun SET " +
                        "Name=@name, Description=@description, " +
                        "EWSetRunID=@setid, RepNumber=@repnum, " +
                        "FinalStatus=@status, DateModified=GETDATE() " +
                        "WHERE ID=@id", conn);
                    comm.Parameters.Add("@id", Key);
                }

                comm.Parameters.Add("@name", Name);
                comm.Parameters.Add("@description", Description);
                comm.Parameters.Add("@setid", ForSetRunLink);
                comm.Parameters.Add("@repnum", RepNum);
                // The enum is stored as its integer, so eRepOK is written as 2.
                comm.Parameters.Add("@status", (int) FinalStatus);

                comm.ExecuteNonQuery();

                if (count == 0)
                {
                    //get the new key
                    comm = new SqlCeCommand("SELECT @@IDENTITY", conn);
                    // @@IDENTITY comes back as decimal and must be read on the same connection
                    // right after the INSERT.
                    mKey = (long) ((decimal) comm.ExecuteScalar());
                }

                //get datecreated and datemodified
                comm = new SqlCeCommand("SELECT DateCreated, DateModified FROM " +
                    "EWRepRun WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                SqlCeDataReader reader = comm.ExecuteReader();
                reader.Read();
                DateCreated = (DateTime)reader[0];
                DateModified = (DateTime)reader[1];

                // Runs after the key is final, so properties are saved against the right rep run.
                CommitPropertyModifications(conn, "EWRepRunProp", "EWRepRunID");
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
    }
}
