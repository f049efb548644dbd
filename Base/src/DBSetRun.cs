/*
 * Represents one set within a test run, mirrored to a row of the EWSetRun table plus property rows
 * kept through EWSetRunProp. The constructors without a database read build an item in memory; the
 * key-taking constructor reads an existing row and then its properties.
 * CommitModificationsInternal inserts or updates depending on whether a row with the current key
 * exists. After an insert it takes the new identity key, and in both cases it reloads the
 * server-assigned dates. The public properties carry grid attributes for category, order and
 * label.
 */
using System;
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Base {
    [Serializable]
    public class DBSetRun : DBItemBase {
        /// <summary>
        /// Saved in the FinalStatus column as its int value, and the loading constructor unboxes
        /// that value straight back to this enum, so renumbering members would misread rows already
        /// saved.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionOrColor))]
        public enum ECompletionCode {
            [Description("Unknown")] eUnknown = 0,
            [Description("Started")] eSetStarted = 1,
            [Description("OK")] eSetOK = 2,
            [Description("Aborted")] eSetAborted = 3,
        }
        /// <summary>
        /// Key of the test run this set belongs to; saved to and loaded from the EWTestRunID
        /// column, which is the column DBSetRunCollection.FindForTestRun filters on.
        /// </summary>
        private long mForRunLink = new long();
        [Category("Set Run Specific")]
        [PropertyOrder(101)]
        [ReadOnly(true)]
        [DisplayName("ID of the run to which the set belongs")]
        public long ForRunLink {
            get { return mForRunLink; }
            set { mForRunLink = value; }
        }
        /// <summary>
        /// Saved in the SetNumber column and read back with an int cast.
        /// </summary>
        private int mSetNum = new int();
        [Category("Set Run Specific")]
        [PropertyOrder(102)]
        [DisplayName("Sequence number of this set")]
        public int SetNum {
            get { return mSetNum; }
            set { mSetNum = value; }
        }
        private string mDisplayName = "";
        /// <summary>
        /// XmlIgnore keeps this out of XML serialization, and the database code here neither reads
        /// nor writes it. The getter treats an empty or whitespace-only value as unset and returns
        /// a fixed fallback text instead.
        /// </summary>
        [XmlIgnore]
        public string DisplayName {
            get {
                if (!String.IsNullOrEmpty(mDisplayName.Trim())) return mDisplayName;
                else return "fix this name thing";
            }
            set { mDisplayName = value; }
        }
        private ECompletionCode mFinalStatus = ECompletionCode.eUnknown;
        [Category("Set Run Specific")]
        [PropertyOrder(103)]
        [DisplayName("Final status of the set run")]
        public ECompletionCode FinalStatus {
            get { return mFinalStatus; }
            set { mFinalStatus = value; }
        }
        /// <summary>
        /// Constructors without a key leave Key at the base class default; the first commit inserts
        /// only if no row already has that key.
        /// </summary>
        public DBSetRun()
            : this("Default", "", 0, 0, ECompletionCode.eUnknown) { }
        public DBSetRun(string inName)
            : this(inName, "", 0, 0, ECompletionCode.eUnknown) { }
        public DBSetRun(string inName, string inDescription,
            long inTest, int inSetNum,
            ECompletionCode inFinalStatus) {
            Name = inName; Description = inDescription;
            ForRunLink = inTest; SetNum = inSetNum;
            FinalStatus = inFinalStatus;
        }
        /// <summary>
        /// Sets Key without reading the database. A commit then updates the row with that key if
        /// one exists; otherwise it inserts and replaces Key with the new identity value.
        /// </summary>
        public DBSetRun(string inName, long inKey)
            : this(inName, "", 0, 0, ECompletionCode.eUnknown, inKey) { }
        public DBSetRun(string inName, string inDescription,
            long inTest, int inSetNum,
            ECompletionCode inFinalStatus, long inKey) {
            Name = inName; Description = inDescription;
            ForRunLink = inTest; SetNum = inSetNum;
            FinalStatus = inFinalStatus; Key = inKey;
        }
        /// <summary>
        /// Reader indexes follow the SELECT column order, and each cast must match the stored type
        /// (EWTestRunID unboxed as long, SetNumber as int, FinalStatus as the enum's int). A
        /// mismatch or DBNull raises InvalidCastException, which the handler does not wrap, since
        /// only SqlCeException becomes DBException.
        /// </summary>
        public DBSetRun(long key) {
            mKey = key;
            SqlCeConnection conn = null;
            try {
                conn = DB.Get().GetConnection();
                SqlCeCommand comm = new SqlCeCommand(@"SELECT
                    Name, Description, EWTestRunID, SetNumber, 
                    FinalStatus, DateCreated, DateModified
                    FROM EWSetRun WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                SqlCeDataReader reader = comm.ExecuteReader();
                reader.Read();
                Name = (string)reader[0];
                Description = (string)reader[1];
                ForRunLink = (long)reader[2];
                SetNum = (int)reader[3];
                FinalStatus = (ECompletionCode)reader[4];
                DateCreated = (DateTime)reader[5];
                DateModified = (DateTime)reader[6];
                // The reader is closed before LoadProperties runs its own commands on the same
                // connection.
                reader.Close();
                LoadProperties(conn, "EWSetRunProp", "EWSetRunID");
            }
            catch (SqlCeException ex) { throw new DBException(ex); }
        }
        protected override void CommitModificationsInternal() {
            SqlCeConnection conn = null;
            try {
                conn = DB.Get().GetConnection();
                SqlCeCommand comm = new SqlCeCommand(@"SELECT COUNT(*) FROM EWSetRun
                    WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                int foundCount = (int)comm.ExecuteScalar();
                if (foundCount == 0)
                    comm = new SqlCeCommand(@"INSERT INTO EWSetRun
                        (Name, Description, EWTestRunID, SetNumber,
                        FinalStatus, DateCreated, DateModified)
                        VALUES
                        (@name, @description, @testid, @setnum,
                        @status, GETDATE(), GETDATE())", conn);
                else {
                    // Only the UPDATE needs @id; DateCreated is not in the SET list, so it keeps
                    // the value from the original insert.
                    comm = new SqlCeCommand(@"UPDATE EWSetRun SET 
                        Name=@name, Description=@description,
                        EWTestRunID=@testid, SetNumber=@setnum,
                        FinalStatus=@status, DateModified=GETDATE()
                        WHERE ID=@id", conn);
                    comm.Parameters.Add("@id", Key);
                }
                // Debug.Assert is compiled only into debug builds, so release builds do not check
                // Name here.
                System.Diagnostics.Debug.Assert(Name != null);
                comm.Parameters.Add("@name", Name);
                comm.Parameters.Add("@description", Description);
                comm.Parameters.Add("@testid", ForRunLink);
                comm.Parameters.Add("@setnum", SetNum);
                // Cast to int to match the unboxing cast used when loading.
                comm.Parameters.Add("@status", (int)FinalStatus);
                comm.ExecuteNonQuery();
                if (foundCount == 0) {
                    // @@IDENTITY gives the last identity value created on this connection and
                    // comes back as a decimal, hence the conversion to long.
                    comm = new SqlCeCommand("SELECT @@IDENTITY", conn);
                    mKey = Decimal.ToInt64((decimal)comm.ExecuteScalar());
                }
                // Both dates are set on the server by GETDATE(), so they are read back rather than
                // computed locally. Because this runs after the identity step, an inserted item
                // queries with its new key.
                comm = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWSetRun WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                SqlCeDataReader reader = comm.ExecuteReader();
                reader.Read();
                DateCreated = (DateTime)reader[0];
                DateModified = (DateTime)reader[1];
                // Property rows are written only after the main row and its key are settled.
                CommitPropertyModifications(conn, "EWSetRunProp", "EWSetRunID");
            }
            catch (SqlCeException ex) { throw new DBException(ex); }
        }
    }
}
