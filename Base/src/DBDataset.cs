/*
 * Keeps one EWDataset row, which links a named dataset and a base path to a repetition, and moves
 * it between memory and the database. Constructors either build an unsaved dataset or load one by
 * key. CommitModificationsInternal inserts or updates by key, re-reads the server-set dates and
 * then commits the EWDatasetProp properties. GetFileMappingsOwned loads the file mappings that
 * point at this dataset, and SQL errors are rethrown as DBException.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Base
{
    public class DBDataset : DBItemBase
    {
        public DBDataset() : this("Default", "", 0, "") { }
        public DBDataset(string inName) : this(inName, "", 0, "") { }
        /// <summary>
        /// Builds an unsaved dataset named from the test, set and repetition names and linked to
        /// the repetition's key, with an empty description and base path.
        /// </summary>
        public DBDataset(DBTestRun inTestRun, DBSetRun inSetRun, DBRepRun inRepRun) : 
            this(MakeDatasetName(inTestRun, inSetRun, inRepRun), "", inRepRun.Key, "") { }

        public DBDataset(string inName, string inDescription, long inRepID, string inBasePath)
        {
            Name = inName;
            Description = inDescription;
            ForRepRun = inRepID;
            BasePath = inBasePath;
        }

        /// <summary>
        /// Loads the row for the key, then its properties. The columns are read by position, so the
        /// casts must follow the order of the SELECT list.
        /// </summary>
        public DBDataset(long key)
        {
            mKey = key;

            SqlCeConnection sc = null;
            try
            {
                sc = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT
                    Name, Description, EWRepRunID, BasePath, DateCreated, DateModified
                    FROM EWDataset WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                SqlCeDataReader reader = cmd.ExecuteReader();
                reader.Read();

                Name = (string)reader[0];
                Description = (string)reader[1];
                ForRepRun = (long)reader[2];
                BasePath = (string)reader[3];
                DateCreated = (DateTime)reader[4];
                DateModified = (DateTime)reader[5];
                reader.Close();

                // Runs once the reader is closed, on the same connection, to load the
                // EWDatasetProp rows linked through EWDatasetID.
                LoadProperties(sc, "EWDatasetProp", "EWDatasetID");
            }
            catch (SqlCeException sqe)
            {
                throw new DBException(sqe);
            }
        }

        private string mBasePath = @"C:\EW4Data\";
        private long mForRepRun;

        private string mDisplayName = "";

        [DisplayName("For repetition"),
        TypeConverter(typeof(RepRunLinkConverter))]
        public long ForRepRun
        {
            get { return mForRepRun; }
            set { mForRepRun = value; }
        }

        public string BasePath
        {
            get { return mBasePath; }
            set { mBasePath = value; }
        }
        /// <summary>
        /// Plain concatenation with no separator added, so BasePath must end with one: a base path
        /// of C:\Runs\ and the name A_B_C give C:\Runs\A_B_C.
        /// </summary>
        public string DatasetRootName
        {
            get {return BasePath + Name;}
        }

        [XmlIgnore]
        public string DisplayName
        {
            get 
            {
                // An empty or whitespace-only value yields a fixed text instead; the property is
                // excluded from XML serialization.
                if (string.IsNullOrEmpty(mDisplayName.Trim()))
                    return "fix this name thing";
                return mDisplayName; 
            }
            set { mDisplayName = value; }
        }

        protected override void CommitModificationsInternal()
        {
            SqlCeConnection sc = null;
            try
            {
                sc = DB.Get().GetConnection();
                // Counts the rows with this key to choose between INSERT and UPDATE; a key with no
                // row, such as that of a dataset never committed, leads to an insert.
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT COUNT(*) FROM EWDataset
                    WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                int existing = (int)cmd.ExecuteScalar();

                if (existing == 0)
                {
                    cmd = new SqlCeCommand(@"INSERT INTO EWDataset
                        (Name, Description, EWRepRunID, BasePath, DateCreated, DateModified)
                        VALUES
                        (@name, @description, @rep, @path, GETDATE(), GETDATE())", sc);
                }
                else
                {
                    cmd = new SqlCeCommand(@"UPDATE EWDataset SET
                        Name=@name, Description=@description, EWRepRunID=@rep,
                        BasePath=@path, DateModified=GETDATE()
                        WHERE ID=@id", sc);
                    cmd.Parameters.Add("@id", Key);
                }
                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@description", Description);
                cmd.Parameters.Add("@rep", ForRepRun);
                cmd.Parameters.Add("@path", BasePath);
                cmd.ExecuteNonQuery();

                if (existing == 0)
                {
                    // @@IDENTITY gives the last identity value made on this connection, so it must
                    // run right after the INSERT; it comes back as a decimal and is narrowed to
                    // the long key.
                    cmd = new SqlCeCommand("SELECT @@IDENTITY", sc);
                    mKey = Decimal.ToInt64((decimal)cmd.ExecuteScalar());
                }

                // DateCreated and DateModified are set by GETDATE() on the server, so they are
                // read back to keep the object in step with the row.
                cmd = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWDataset WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                SqlCeDataReader reader = cmd.ExecuteReader();
                reader.Read();

                DateCreated = (DateTime)reader[0];
                DateModified = (DateTime)reader[1];
                reader.Close();

                // Runs last, once a new dataset's key is known.
                CommitPropertyModifications(sc, "EWDatasetProp", "EWDatasetID");
            }
            catch (SqlCeException sqe)
            {
                throw new DBException(sqe);
            }
        }

        /// <summary>
        /// Returns one loaded file mapping per EWFileMapping row whose EWDatasetID equals this key,
        /// or an empty list; each mapping runs its own query through its key constructor.
        /// </summary>
        public List<DBFileMapping> GetFileMappingsOwned()
        {
            List<DBFileMapping> retval = new List<DBFileMapping>();

            SqlCeConnection sc = null;
            try
            {
                sc = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT ID FROM EWFileMapping
                    WHERE EWDatasetID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                SqlCeDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    retval.Add(new DBFileMapping((long)reader[0]));
                }
                reader.Close();
            }
            catch (SqlCeException sqe)
            {
                throw new DBException(sqe);
            }

            return retval;
        }

        // ensures that reps get named consistently.
        public static string MakeDatasetName(DBTestRun inTestRun, DBSetRun inSetRun, DBRepRun inRepRun)
        {
            // Spaces become underscores before the path check: test Load Test, set Set 1 and
            // repetition Rep 2 give Load_Test_Set_1_Rep_2, which is then passed through
            // MakeValidPath.
            string retval = inTestRun.Name + "_" + inSetRun.Name + "_" + inRepRun.Name;
            retval = retval.Replace(" ", "_");
            retval = Utilities.Utilities.MakeValidPath(retval);
            return retval;
        }
    }
}
