/*
 * Holds one user mark (dataset link, name, description, sensor, sample number, movable flag and
 * color) and moves it to and from the EWUserMark table. An item is either built in memory by the
 * value constructors or loaded from an existing row by the key constructor, which the mark
 * collection uses for each ID its time query returns. CommitModificationsInternal then writes it
 * back: it inserts when no row carries the item's key and updates otherwise. After either write it
 * reads the server-set dates back into the item.
 */
using System;
using System.Data.SqlServerCe;
using System.ComponentModel;
using Base;

namespace Base
{
    public class DBUserMarkItem : DBItemBase
    {
        /// <summary>
        /// Backing fields for the mark-specific properties; Name, Description and the two dates are
        /// assigned here but declared on DBItemBase.
        /// </summary>
        private long mForDataset;
        private string mSensor;
        private long mSampleNumber;
        private bool mMovable;
        private System.Drawing.Color mColor;

        /// <summary>
        /// Blank constructor with defaults - this is an item that does not yet
        /// exist in the database or is not connected to it. Once committed,
        /// it will be.
        /// </summary>
        public DBUserMarkItem()
            : this(0, "", "", "", 0, false, System.Drawing.Color.Black)
        {
        }

        /// <summary>
        /// General constructor for a new user mark. Uncommitted, the key 
        /// will be zero until committed.
        /// </summary>
        /// <param name="inForDataset"></param>
        /// <param name="inName"></param>
        /// <param name="inDescription"></param>
        /// <param name="inSensor"></param>
        /// <param name="inSampleNumber"></param>
        /// <param name="inMovable"></param>
        /// <param name="inColor"></param>
        public DBUserMarkItem(long inForDataset, string inName, string inDescription,
            string inSensor, long inSampleNumber, bool inMovable, System.Drawing.Color inColor)
        {
            // Values go through the properties, so any behaviour added to a setter also applies on
            // construction.
            ForDataset = inForDataset;
            Name = inName;
            Description = inDescription;
            Sensor = inSensor;
            SampleNumber = inSampleNumber;
            Movable = inMovable;
            Color = inColor;
        }

        /// <summary>
        /// Constructor attached to an existing resource. This generally is
        /// used internally by the collection class when requesting data from
        /// the database.
        /// </summary>
        public DBUserMarkItem(long key)
        {
            // The key is stored first and is the only input to the lookup below.
            this.mKey = key;

            SqlCeConnection cn = null;
            try
            {
                cn = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(
                    @"SELECT 
                    EWDatasetID, Name, Description, Sensor, SampleNumber, Movable, ColorHexCode,
                    DateCreated, DateModified FROM EWUserMark WHERE ID=@id", cn);
                cmd.Parameters.Add("@id", key);
                SqlCeDataReader rdr = cmd.ExecuteReader();
                // The read is expected to land on exactly one row, since the query filters on the
                // ID column.
                rdr.Read();

                // Column casts follow the SELECT order above; a NULL in any column fails its cast,
                // and that exception is not a SqlCeException.
                ForDataset = (long)rdr[0];
                Name = (string)rdr[1];
                Description = (string)rdr[2];
                Sensor = (string)rdr[3];
                SampleNumber = (long)rdr[4];
                Movable = (bool)rdr[5];
                // Colors are stored as HTML text, and FromHtml accepts both a known name such as
                // Black and a #RRGGBB value.
                Color = System.Drawing.ColorTranslator.FromHtml((string)rdr[6]);
                DateCreated = (DateTime)rdr[7];
                DateModified = (DateTime)rdr[8];
            }
            catch (SqlCeException e)
            {
                // Only SQL CE errors are wrapped into DBException; other exceptions reach the
                // caller unchanged.
                throw new DBException(e);
            }
        }

        /// <summary>
        /// These properties share one category, and their order values run from 101 to 105 in
        /// declaration order.
        /// </summary>
        [CategoryAttribute("User Mark Specific"),
         DisplayName("Dataset Link"),
         PropertyOrderAttribute(101)]
        public long ForDataset
        {
            get { return mForDataset; }
            set { mForDataset = value; }
        }

        [CategoryAttribute("User Mark Specific"),
         DisplayName("Sensor"),
         PropertyOrderAttribute(102)]
        public string Sensor
        {
            get { return mSensor; }
            set { mSensor = value; }
        }

        [CategoryAttribute("User Mark Specific"),
         DisplayName("Sample Number"),
         PropertyOrderAttribute(103)]
        public long SampleNumber
        {
            get { return mSampleNumber; }
            set { mSampleNumber = value; }
        }

        [CategoryAttribute("User Mark Specific"),
         DisplayName("Movable"),
         PropertyOrderAttribute(104)]
        public bool Movable
        {
            get { return mMovable; }
            set { mMovable = value; }
        }

        [CategoryAttribute("User Mark Specific"),
         DisplayName("Color"),
         PropertyOrderAttribute(105)]
        public System.Drawing.Color Color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        protected override void CommitModificationsInternal()
        {
            SqlCeConnection cn = null;
            try
            {
                cn = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(
                    @"SELECT COUNT(*) FROM EWUserMark
                    WHERE ID=@id", cn);
                cmd.Parameters.Add("@id", Key);

                // COUNT(*) comes back as an int, and the count decides between insert and update.
                int isThere = (int)cmd.ExecuteScalar();

                // A key that matches no row, such as one on an item never committed, takes the
                // insert path, and the table assigns the new ID.
                if (isThere == 0)
                {
                    cmd = new SqlCeCommand(
                        @"INSERT INTO EWUserMark
                        (EWDatasetID, Name, Description, Sensor,
                        SampleNumber, Movable, ColorHexCode,
                        DateCreated, DateModified)
                        VALUES
                        (@datasetid, @name, @desc, @chan,
                        @sample, @move, @color,
                        GETDATE(), GETDATE())", cn);
                }
                else
                {
                    cmd = new SqlCeCommand(
                        @"UPDATE EWUserMark SET
                        EWDatasetID=@datasetid, Name=@name, Description=@desc, Sensor=@chan,
                        SampleNumber=@sample, Movable=@move, ColorHexCode=@color,
                        DateModified=GETDATE()
                        WHERE ID=@id", cn);
                    // Only the UPDATE has an @id placeholder; the INSERT names no ID column.
                    cmd.Parameters.Add("@id", Key);

                }

                // These parameters are added after the statement is chosen because both statements
                // use the same names; @chan carries Sensor.
                cmd.Parameters.Add("@datasetid", ForDataset);
                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@desc", Description);
                cmd.Parameters.Add("@chan", Sensor);
                cmd.Parameters.Add("@sample", SampleNumber);
                cmd.Parameters.Add("@move", Movable);
                // ToHtml writes a color name for known colors (Black becomes Black) and #RRGGBB
                // otherwise, so the stored text can take either form.
                cmd.Parameters.Add("@color", System.Drawing.ColorTranslator.ToHtml(Color));
                cmd.ExecuteNonQuery();

                if (isThere == 0)
                {
                    // @@IDENTITY is read on the same connection just after the insert; SQL CE
                    // returns it as a decimal, so it is converted to a long key.
                    cmd = new SqlCeCommand(@"SELECT @@IDENTITY", cn);
                    mKey = decimal.ToInt64((decimal)cmd.ExecuteScalar());
                }

                // GETDATE() set the dates on the server, so they are read back by the current key,
                // new or existing, to keep the item in step with its row.
                cmd = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWUserMark WHERE ID=@id", cn);
                cmd.Parameters.Add("@id", Key);
                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();

                DateCreated = (DateTime)rdr[0];
                DateModified = (DateTime)rdr[1];
            }
            catch (SqlCeException e)
            {
                throw new DBException(e);
            }
        }
    }
}
