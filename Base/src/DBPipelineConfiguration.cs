/*
 * Stores a named pipeline configuration in EWPipelineConfiguration with operator, machine and
 * project keys and a payload kept as Base64 text of a GZip-compressed BinaryFormatter stream. The
 * payload lives in two fields, the encoded string and the decoded object. A null string means it
 * must be rebuilt from the object, and both null means a loaded row whose payload column has not
 * been read yet. Loading by key skips the payload, and PipelineConfigurationData fetches and
 * decodes it on first use. CommitModificationsInternal first brings the string up to date, then
 * inserts or updates the row and reads back key and timestamps.
 */
using System;
using System.Data.SqlServerCe;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.IO.Compression;
 
namespace Base
{
    public class DBPipelineConfiguration : DBItemBase
    {
        /// <summary>
        /// Encoded payload. Null means it is stale or not yet loaded, and commit rebuilds or
        /// fetches it before writing.
        /// </summary>
        private string mPipelineConfigurationData;
        /// <summary>
        /// Decoded payload cache. Null after loading by key means the payload column has not been
        /// read yet.
        /// </summary>
        private Object mPipelineConfigurationDataDeserialized;
        private long mOperator;
        private long mMachine;
        private long mProject;

        /// <summary>
        /// The plain Object payload goes through the object setter, so nothing is serialized until
        /// commit.
        /// </summary>
        public DBPipelineConfiguration() : this("Default", "", new Object(), 0, 0, 0) {}
 
        public DBPipelineConfiguration(string inName, string inDescription, object inData, long inOperator,
            long inMachine, long inProject)
        {
            Name = inName;
            Description = inDescription;
            PipelineConfigurationData = inData;
            Operator = inOperator;
            Machine = inMachine;
            Project = inProject;
        }
        
        /// <summary>
        /// Loads every column except the payload and sets both payload fields to null. The payload
        /// column is then read and decoded only if PipelineConfigurationData is used.
        /// </summary>
        public DBPipelineConfiguration(long key)
        {
            mKey = key;
 
            SqlCeConnection sqlConn = null;
 
            try
            {
                sqlConn = DB.Get().GetConnection();
 
                SqlCeCommand cmd = new SqlCeCommand("SELECT \r\n                    Name, Description, Operator, Machine, Project,\r\n                    DateCreated, DateModified FROM EWPipelineConfiguration WHERE ID=@id", sqlConn);
 
                cmd.Parameters.Add("@id", key);
 
                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
 
                Name = (string)rdr[0];
                Description = (string)rdr[1];
                mPipelineConfigurationData = null;
                mPipelineConfigurationDataDeserialized = null;
                // The direct casts need Operator, Machine and Project to come back as 64-bit
                // integers; any other column type throws InvalidCastException.
                Operator = (long)rdr[2];
                Machine = (long)rdr[3];
                Project = (long)rdr[4];
                DateCreated = (DateTime)rdr[5];
                DateModified = (DateTime)rdr[6];
                rdr.Close();
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
 
        /// <summary>
        /// Setting the raw string decodes it at once and replaces the cached object. An invalid
        /// Base64 or payload string therefore throws in this setter.
        /// </summary>
        public string PipelineConfigurationDataRaw
        {
            get { return mPipelineConfigurationData; }
 
            set
            {
                mPipelineConfigurationData = value;
                MemoryStream mstr = new MemoryStream(Convert.FromBase64String(mPipelineConfigurationData));
                GZipStream gzs = new GZipStream(mstr, CompressionMode.Decompress);
 
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new Binder();
                mPipelineConfigurationDataDeserialized = formatter.Deserialize(gzs);
            }
        }
 
        [XmlIgnore]
        public Object PipelineConfigurationData
        {
            // Returns the cached object when present. Otherwise it reads the encoded string from
            // the row with mKey and decodes it once, so later calls return the same instance.
            get
            {
                if (mPipelineConfigurationDataDeserialized == null)
                {
                    // lazy instantiation:
 
                    SqlCeConnection sqlConn = null;
 
                    try
                    {
                        sqlConn = DB.Get().GetConnection();
 
                        SqlCeCommand cmd = new SqlCeCommand("SELECT PipelineConfigurationData FROM EWPipelineConfiguration WHERE ID=@id", sqlConn);
 
                        cmd.Parameters.Add("@id", mKey);
 
                        SqlCeDataReader rdr = cmd.ExecuteReader();
                        rdr.Read();
 
                        // Overwrites any string already held, so the cache always reflects the
                        // stored row at the moment of first access.
                        mPipelineConfigurationData = (string)rdr[0];
                        rdr.Close();
                    }
                    catch (SqlCeException ex)
                    {
                        throw new DBException(ex);
                    }
 
                    MemoryStream mstr = new MemoryStream(Convert.FromBase64String(mPipelineConfigurationData));
                    GZipStream gzs = new GZipStream(mstr, CompressionMode.Decompress);
 
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new Binder();
                    mPipelineConfigurationDataDeserialized = formatter.Deserialize(gzs);
                }
 
                return mPipelineConfigurationDataDeserialized;
            }
 
            // Clearing the string marks it stale so the next commit reserializes this object. The
            // value is not checked for serializability until then.
            set
            {
                mPipelineConfigurationDataDeserialized = value;
                mPipelineConfigurationData = null;
            }
        }
 
        public long Operator
        {
            get { return mOperator; }
            set { mOperator = value; }
        }
 
        public long Machine
        {
            get { return mMachine; }
            set { mMachine = value; }
        }
 
        public long Project
        {
            get { return mProject; }
            set { mProject = value; }
        }
 
        protected override void CommitModificationsInternal()
        {
            // update the data string representation:
            if (mPipelineConfigurationData == null && mPipelineConfigurationDataDeserialized == null)
            {
                // Key -1 has no stored row to load from, so a placeholder Object is assigned.
                // Otherwise reading the property fetches the stored payload, which also fills the
                // string field, so the stored text is written back unchanged.
                if (Key == -1)
                    PipelineConfigurationData = new Object();
                else { Object obj = PipelineConfigurationData; } // force lazy loading
            }
            // Reached when the object was set directly or the placeholder was assigned above. The
            // object is serialized, compressed and Base64-encoded, and the GZip stream is closed
            // first so its last block reaches mstr.
            if (mPipelineConfigurationData == null)
            {
                MemoryStream mstr = new MemoryStream();
                GZipStream gzs = new GZipStream(mstr, CompressionMode.Compress);
 
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(gzs, mPipelineConfigurationDataDeserialized);
                gzs.Flush();
                gzs.Close();
 
                mPipelineConfigurationData = Convert.ToBase64String(mstr.ToArray());
            }
 
            SqlCeConnection sqlConn = null;
 
            try
            {
                sqlConn = DB.Get().GetConnection();
 
                // A count of 0 means no row has this key, so a new row is inserted; otherwise the
                // existing one is updated.
                SqlCeCommand cmd = new SqlCeCommand("SELECT COUNT(*) FROM EWPipelineConfiguration\r\n                    WHERE ID=@id", sqlConn);
                cmd.Parameters.Add("@id", Key);
 
                int count = (int)cmd.ExecuteScalar();
 
                if (count == 0)
                {
                    cmd = new SqlCeCommand("INSERT INTO EWPipelineConfiguration\r\n                        (Name, Description, PipelineConfigurationData, Operator, Machine, Project, DateCreated, DateModified)\r\n                        VALUES\r\n                        (@name, @description, @data, @operator, @machine, @project, GETDATE(), GETDATE())", sqlConn);
                }
                else
                {
                    cmd = new SqlCeCommand("UPDATE EWPipelineConfiguration SET \r\n                        Name=@name, Description=@description, \r\n                        PipelineConfigurationData=@data, Operator=@operator, Machine=@machine, Project=@project, DateModified=GETDATE()\r\n                        WHERE ID=@id", sqlConn);
                    // @id is bound only for UPDATE because on INSERT the table generates the ID.
                    cmd.Parameters.Add("@id", Key);
                }
 
                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@description", Description);
                cmd.Parameters.Add("@data", mPipelineConfigurationData);
                cmd.Parameters.Add("@operator", Operator);
                cmd.Parameters.Add("@machine", Machine);
                cmd.Parameters.Add("@project", Project);
                cmd.ExecuteNonQuery();
 
                if (count == 0)
                {
                    cmd = new SqlCeCommand("SELECT @@IDENTITY", sqlConn);
                    // @@IDENTITY returns a decimal, which is converted to the new row's key. The
                    // timestamp query below needs that key.
                    mKey = (long)((decimal)cmd.ExecuteScalar());
                }
 
                cmd = new SqlCeCommand("SELECT DateCreated, DateModified FROM\r\n                    EWPipelineConfiguration WHERE ID=@id", sqlConn);
                cmd.Parameters.Add("@id", Key);
 
                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
 
                // The dates come from GETDATE() on the server, so they are read back to keep the
                // in-memory values equal to the stored ones.
                DateCreated = (DateTime)rdr[0];
                DateModified = (DateTime)rdr[1];
                rdr.Close();
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
    }
    
    /// <summary>
    /// Binds DBPipelineConfiguration to the EWPipelineConfiguration table through the generic
    /// collection base.
    /// </summary>
    public class DBPipelineConfigurationCollection : DBCollectionBase<DBPipelineConfiguration>
    {
        public DBPipelineConfigurationCollection() : base("EWPipelineConfiguration") {}
    }
}
