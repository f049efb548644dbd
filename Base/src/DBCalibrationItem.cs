/*
 * Stores a named calibration record for one sensor class in the EWCalibration table, keeping its
 * payload as Base64 text of a GZip-compressed BinaryFormatter stream. Objects built in memory get
 * their payload through the CalibrationData setter, which encodes it at once. The key constructor
 * copies every column, including the already-encoded payload, straight into the fields.
 * CommitModificationsInternal counts rows with the current key to choose between insert and
 * update, writes the encoded string, then reads back the database-assigned key and timestamps.
 */
using System;
using System.Data.SqlServerCe;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.IO.Compression;

namespace Base
{
    public class DBCalibrationItem : DBItemBase
    {
        private string mSensorClass;
        /// <summary>
        /// Holds the encoded payload, not the object itself, and the CalibrationData getter decodes
        /// it again on every call.
        /// </summary>
        private string mCalibrationData;

        /// <summary>
        /// The plain Object payload still goes through the CalibrationData setter, so even a blank
        /// item ends up with a non-null encoded string.
        /// </summary>
        public DBCalibrationItem() : this("", "", "", new Object()) {}

        /// <summary>
        /// Assigns through the properties, so inCalibrationData is serialized right here and a
        /// non-serializable object makes BinaryFormatter throw in the constructor rather than at
        /// commit.
        /// </summary>
        public DBCalibrationItem(string inName, string inDescription, string inSensorClass, object inCalibrationData)
        {
            Name = inName;
            Description = inDescription;
            SensorClass = inSensorClass;
            CalibrationData = inCalibrationData;
        }
        
        /// <summary>
        /// Loads the row with this ID and keeps the payload column as encoded text without decoding
        /// it. A SqlCeException is rethrown wrapped in DBException.
        /// </summary>
        public DBCalibrationItem(long key)
        {
            mKey = key;

            SqlCeConnection sqlConn = null;

            try
            {
                sqlConn = DB.Get().GetConnection();

                SqlCeCommand cmd = new SqlCeCommand("SELECT \r\n                    Name, Description, SensorClass, CalibrationData,\r\n                    DateCreated, DateModified FROM EWCalibration WHERE ID=@id", sqlConn);

                cmd.Parameters.Add("@id", key);

                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();

                Name = (string)rdr[0];
                Description = (string)rdr[1];
                SensorClass = (string)rdr[2];
                mCalibrationData = (string)rdr[3];
                DateCreated = (DateTime)rdr[4];
                DateModified = (DateTime)rdr[5];
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
        
        /// <summary>
        /// Reports existence by whether the SELECT yields a first row. A key of -1 returns false
        /// without a query, and any SqlCeException is also reported as false.
        /// </summary>
        public static bool KeyExists(long calibrationRecordKey)
        {
            if (calibrationRecordKey == -1) return false;

            SqlCeConnection sqlConn = null;

            try
            {
                sqlConn = DB.Get().GetConnection();

                SqlCeCommand cmd = new SqlCeCommand("SELECT \r\n                    Name, Description, SensorClass, CalibrationData,\r\n                    DateCreated, DateModified FROM EWCalibration WHERE ID=@id", sqlConn);

                cmd.Parameters.Add("@id", calibrationRecordKey);

                SqlCeDataReader rdr = cmd.ExecuteReader();
                return rdr.Read();
            }
            catch (SqlCeException)
            {
                return false;
            }
        }
        
        public string SensorClass
        {
            get { return mSensorClass; }
            set { mSensorClass = value; }
        }

        /// <summary>
        /// Exposes the encoded string so XML serialization can carry the payload as text while
        /// CalibrationData is XmlIgnore. A malformed string is accepted here and only fails when
        /// CalibrationData is next read.
        /// </summary>
        public string CalibrationDataRaw
        {
            get { return mCalibrationData; }

            set
            {
                mCalibrationData = value;
            }
        }

        [XmlIgnore]
        public Object CalibrationData
        {
            // Decodes on every access: Base64 to bytes, GZip decompression, then deserialization
            // through the assigned Binder. Each call builds a new object graph, so changes to the
            // returned object are lost unless it is assigned back.
            get
            {
                MemoryStream mstr = new MemoryStream(Convert.FromBase64String(mCalibrationData));
                GZipStream gzs = new GZipStream(mstr, CompressionMode.Decompress);

                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new Binder();
                Object val = formatter.Deserialize(gzs);
                return val;
            }

            set
            {
                MemoryStream mstr = new MemoryStream();
                GZipStream gzs = new GZipStream(mstr, CompressionMode.Compress);

                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(gzs, value);
                // The GZip stream writes its final block when closed, so it must be closed before
                // mstr is read. MemoryStream.ToArray still works after the stream has been closed
                // along with it.
                gzs.Flush();
                gzs.Close();

                mCalibrationData = Convert.ToBase64String(mstr.ToArray());
            }
        }

        /// <summary>
        /// Upserts the row: a count of 0 for the current key means INSERT, otherwise UPDATE.
        /// GETDATE() sets the dates on the database side, so they are read back afterwards.
        /// </summary>
        protected override void CommitModificationsInternal()
        {
            SqlCeConnection sqlConn = null;

            try
            {
                sqlConn = DB.Get().GetConnection();

                SqlCeCommand cmd = new SqlCeCommand("SELECT COUNT(*) FROM EWCalibration\r\n                    WHERE ID=@id", sqlConn);
                cmd.Parameters.Add("@id", Key);

                int count = (int)cmd.ExecuteScalar();
                
                if (count == 0)
                {
                    cmd = new SqlCeCommand("INSERT INTO EWCalibration\r\n                        (Name, Description, SensorClass, CalibrationData,\r\n                        DateCreated, DateModified)\r\n                        VALUES\r\n                        (@name, @desc, @sensor, @data,\r\n                        GETDATE(), GETDATE())", sqlConn);
                }
                else
                {
                    cmd = new SqlCeCommand("UPDATE EWCalibration SET\r\n                        Name=@name, Description=@desc, SensorClass=@sensor, CalibrationData=@data,\r\n                        DateModified=GETDATE()\r\n                        WHERE ID=@id", sqlConn);
                    // @id is bound only for UPDATE because the INSERT lets the table assign the
                    // ID.
                    cmd.Parameters.Add("@id", Key);
                }

                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@desc", Description);
                cmd.Parameters.Add("@sensor", SensorClass);
                cmd.Parameters.Add("@data", mCalibrationData);
                cmd.ExecuteNonQuery();

                if (count == 0)
                {
                    // @@IDENTITY gives the ID generated by the insert on this connection; it comes
                    // back as decimal, hence the double cast.
                    cmd = new SqlCeCommand("SELECT @@IDENTITY", sqlConn);
                    mKey = (long)((decimal)cmd.ExecuteScalar());
                }

                // Relies on Key already holding the new ID after an insert, so this query must
                // follow the identity read.
                cmd = new SqlCeCommand("SELECT DateCreated, DateModified FROM\r\n                    EWCalibration WHERE ID=@id", sqlConn);
                cmd.Parameters.Add("@id", Key);

                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();

                DateCreated = (DateTime)rdr[0];
                DateModified = (DateTime)rdr[1];
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
    }
    
    /// <summary>
    /// Binds DBCalibrationItem to the EWCalibration table through the generic collection base.
    /// </summary>
    public class DBCalibrationCollection : DBCollectionBase<DBCalibrationItem>
    {
        public DBCalibrationCollection() : base("EWCalibration") {}
    }
}
