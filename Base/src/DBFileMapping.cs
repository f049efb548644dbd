/*
 * Holds one EWFileMapping row, which ties a file path and two status flags to a dataset through
 * its EWDatasetID, and moves it to and from the database. The key constructor loads the row by
 * position. CommitModificationsInternal inserts or updates by key and then reads back the
 * server-set dates. The attributes on the properties set how a property grid names and shows them.
 */
using System;
using System.Linq;
using System.Data.SqlServerCe;
using System.ComponentModel;

namespace Base
{
    public class DBFileMapping : DBItemBase
    {
        /// <summary>
        /// A default mapping is marked OK and not from a preview run, with dataset key 0 and an
        /// empty path.
        /// </summary>
        public DBFileMapping() : this("Default", "", 0, true, false, "") { }
        public DBFileMapping(string inName, string inDescription, long inDatasetID, bool inFileOK, bool inFileIsPreview, string inFilePath)
        {
            Name = inName;
            Description = inDescription;
            ForDataset = inDatasetID;
            FileOK = inFileOK;
            FileIsPreview = inFileIsPreview;
            FullFilePath = inFilePath;
        }

        /// <summary>
        /// Reads the eight columns by position; the casts must follow the SELECT order, with FileOK
        /// and FileIsPreview read as bool.
        /// </summary>
        public DBFileMapping(long key)
        {
            mKey = key;

            SqlCeConnection sc = null;
            try
            {
                sc = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT
                    Name, Description, EWDatasetID, FileOK, FileIsPreview, FilePath,
                    DateCreated, DateModified
                    FROM EWFileMapping WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                SqlCeDataReader reader = cmd.ExecuteReader();
                reader.Read();

                Name = (string)reader[0];
                Description = (string)reader[1];
                ForDataset = (long)reader[2];
                FileOK = (bool)reader[3];
                FileIsPreview = (bool)reader[4];
                FullFilePath = (string)reader[5];
                DateCreated = (DateTime)reader[6];
                DateModified = (DateTime)reader[7];
                reader.Close();
            }
            catch (SqlCeException sqe)
            {
                throw new DBException(sqe);
            }
        }

        private long mForDataset;
        private bool mFileOK = false;
        private bool mFileIsPreview = false;
        /// <summary>
        /// Starts as eHPFFormat.
        /// </summary>
        private EMMFileType mFileType = EMMFileType.eHPFFormat;
        private string mFullFilePath;

        /// <summary>
        /// Stores only the dataset key; the TypeConverter attribute hands its display to
        /// DatasetLinkConverter.
        /// </summary>
        [DisplayName("For dataset"), 
        TypeConverter(typeof(DatasetLinkConverter))]
        public long ForDataset
        {
            get { return mForDataset; }
            set { mForDataset = value; }
        }

        /// <summary>
        /// Marked ReadOnly so that a property grid shows it but does not let users edit it, and
        /// BooleanYesNoConverter controls its display. Code can still use the setter.
        /// </summary>
        [DisplayName("Is the file OK?"), ReadOnly(true),
        TypeConverter(typeof(BooleanYesNoConverter))]
        public bool FileOK
        {
            get { return mFileOK; }
            set { mFileOK = value; }
        }

        [DisplayName("Is the file from a preview run?"), ReadOnly(true),
        TypeConverter(typeof(BooleanYesNoConverter))]
        public bool FileIsPreview
        {
            get { return mFileIsPreview; }
            set { mFileIsPreview = value; }
        }

        [DisplayName("File type"), ReadOnly(true)]
        public EMMFileType FileType
        {
            get { return mFileType; }
            set { mFileType = value; }
        }

        [DisplayName("File path"), ReadOnly(true)]
        public string FullFilePath
        {
            get { return mFullFilePath; }
            set { mFullFilePath = value; }
        }

        protected override void CommitModificationsInternal()
        {
            SqlCeConnection sc = null;
            try
            {
                sc = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT COUNT(*) FROM EWFileMapping
                    WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                // COUNT(*) on the key decides the statement: 0 inserts a new row, and anything
                // else updates the existing one.
                int existing = (int)cmd.ExecuteScalar();

                if (existing == 0)
                {
                    cmd = new SqlCeCommand(@"INSERT INTO EWFileMapping
                        (Name, Description, EWDatasetID, FileOK, FileIsPreview, FilePath,
                        DateCreated, DateModified)
                        VALUES
                        (@name, @description, @dataset, @ok, @preview, @path, 
                        GETDATE(), GETDATE())", sc);
                }
                else
                {
                    cmd = new SqlCeCommand(@"UPDATE EWFileMapping SET
                        Name=@name, Description=@description, EWDatasetID=@dataset,
                        FileOK=@ok, FileIsPreview=@preview, FilePath=@path, DateModified=GETDATE()
                        WHERE ID=@id", sc);
                    cmd.Parameters.Add("@id", Key);
                }
                // These parameters serve both statements; only the UPDATE also binds @id.
                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@description", Description);
                cmd.Parameters.Add("@dataset", ForDataset);
                cmd.Parameters.Add("@ok", FileOK);
                cmd.Parameters.Add("@preview", FileIsPreview);
                cmd.Parameters.Add("@path", FullFilePath);
                cmd.ExecuteNonQuery();

                if (existing == 0)
                {
                    // Read right after the INSERT on the same connection to get the identity it
                    // created; the decimal is converted to the long key.
                    cmd = new SqlCeCommand("SELECT @@IDENTITY", sc);
                    mKey = Decimal.ToInt64((decimal)cmd.ExecuteScalar());
                }

                // The server set both dates with GETDATE(), so they are re-read by the current
                // key, which after an insert is the new one.
                cmd = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWFileMapping WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                SqlCeDataReader reader = cmd.ExecuteReader();
                reader.Read();

                DateCreated = (DateTime)reader[0];
                DateModified = (DateTime)reader[1];
                reader.Close();
            }
            catch (SqlCeException sqe)
            {
                throw new DBException(sqe);
            }
        }
    }
}
