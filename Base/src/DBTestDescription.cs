/*
 * Stores one test description as a row in the EWTestDescription table of a SQL Server Compact
 * database, with extra properties kept in EWTestDescriptionProp. The key constructor reads an
 * existing row. CommitModificationsInternal inserts or updates depending on whether a row with the
 * current key exists, reads back a new identity, and then rereads the timestamps the database
 * assigned. Static helpers build and split "name:version" qualified names. GetConfigsOwned finds
 * the EWTestDescriptionConfig rows that point to this description's key, optionally filtered by
 * name, and wraps each ID in a DBTestDescriptionConfig.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Base
{
    /// <summary>
    /// Test description is a description of a configuration and a snapIn. It's analogous
    /// to test map
    /// </summary>
    public class DBTestDescription : DBItemBase
    {
        private string mQualifiedName;
        private string mTestVersion;
        private DBUserItem mDesigner; // The user that's designing this test


        public DBTestDescription()
            : this("Default", "")
        {
        }

        public DBTestDescription(string inName)
            : this(inName, "")
        {
        }

        /// <summary>
        /// Starts as an empty string rather than null, so the DisplayName getter can call Trim and
        /// falls back to QualifiedName until a non-blank name is assigned.
        /// </summary>
        private string mDisplayName = "";
        public DBTestDescription(string inName, string inDescription)
        {
            Name = inName;
            Description = inDescription;
        }
        /// <summary>
        /// Sets mKey before any query, then fills Name, Description and both dates from the row
        /// with that ID and loads its properties over the same connection.
        /// </summary>
        public DBTestDescription(long key)
        {
            mKey = key;
            SqlCeConnection cn = null;
            try
            {
                cn = DB.Get().GetConnection();
                
                SqlCeCommand cmd = new SqlCeCommand
                    ("SELECT \r\n                    Name, Description,\r\n" +
                    "                    DateCreated, DateModified FROM EWTestDescription WHERE ID=@id", cn);
                cmd.Parameters.Add("@id", key);
                SqlCeDataReader r = cmd.ExecuteReader();
                r.Read();
                
                
                // Columns are read by position, so their order must match the SELECT list, and
                // direct casts mean a database NULL in any of these columns throws
                // InvalidCastException.
                Name = (string) r[0];
                Description = (string) r[1];
                DateCreated = (DateTime) r[2];
                DateModified = (DateTime) r[3];
                
                LoadProperties(cn, "EWTestDescriptionProp", "EWTestDescriptionID");
            }
            catch (SqlCeException e)
            {
                // Only SqlCeException is wrapped in DBException; any other exception propagates
                // unchanged.
                throw new DBException(e);
            }
        }

        /// <summary>
        /// This is the fully qualified name for this test
        /// </summary>
        [Browsable(false)]
        public string QualifiedName
        {
            get { return mQualifiedName; }
            set { mQualifiedName = value; }
        }

        [DisplayName("Test version")]
        [Category("Test Description Specifc"), PropertyOrder(101)]
        [ReadOnly(true)]
        public string TestVersion
        {
            get { return mTestVersion; }
            set { mTestVersion = value; }
        }

        /// <summary>
        /// Who is currently designing this test
        /// </summary>
        [Browsable(false)]
        public DBUserItem Designer
        {
            get { return mDesigner; }
            set { mDesigner = value; }
        }


        /// <summary>
        /// This is the name in the base, but it might have a nicer name for presentation
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                // A whitespace-only display name counts as unset, so "  " returns QualifiedName.
                if (string.IsNullOrEmpty(mDisplayName.Trim()))
                    return QualifiedName;
                else
                    return mDisplayName;
            }
            set { mDisplayName = value; }
        }

        /// <summary>
        /// How do we turn a snap description to a test qualified name
        /// </summary>
        /// <param name="inSnapDesc"></param>
        /// <returns></returns>
        public static string MakeTestQualifiedName(SnapInDescription inSnapDesc)
        {
            // The version is formatted with the current culture, and ParseQualifiedName's
            // int.Parse also uses it; for example, SnapinName "Foo" with version 3 gives "Foo:3".
            return inSnapDesc.SnapinName + ":" + inSnapDesc.Version.ToString
                (System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
        }

        /// <summary>
        /// How do we parse a test qualified name to name and version
        /// </summary>
        /// <param name="inString"></param>
        /// <param name="outName"></param>
        /// <param name="outVersion"></param>
        public static void ParseQualifiedName(string inString, out string outName, out int outVersion)
        {
            // Split always returns at least one element, so the name is always set. "Foo:3" yields
            // ("Foo", 3), "Foo" yields ("Foo", 0), and any text after a second colon is ignored. A
            // non-numeric version makes int.Parse throw FormatException.
            string[] components = inString.Split(':');

            outName = "";
            if (components.Length > 0)
                outName = components[0];

            if (components.Length > 1)
                outVersion = int.Parse(components[1]);
            else
                outVersion = 0;
        }

        /// <summary>
        /// This method form the base class is implemented
        /// </summary>
        protected override void CommitModificationsInternal()
        {
            SqlCeConnection cn = null;
            try
            {
                cn = DB.Get().GetConnection();
                // Save the description
                SqlCeCommand cmd = new SqlCeCommand("SELECT COUNT(*) FROM EWTestDescription\r\n" +
                    "                    WHERE ID=@id", cn);
                
                cmd.Parameters.Add("@id", Key);
                // The row count for this Key chooses the branch: zero inserts a new row, any other
                // count updates the existing one.
                int count = ((int)cmd.ExecuteScalar());
                if (count == 0)
                {
                    cmd = new SqlCeCommand("INSERT INTO EWTestDescription\r\n" +
                        "                        (Name, Description, DateCreated, DateModified)\r\n" +
                        "                        VALUES\r\n" +
                        "                        (@name, @description, GETDATE(), GETDATE())", cn);
                }
                else
                {
                    // Update existing
                    cmd = new SqlCeCommand("UPDATE EWTestDescription SET \r\n" +
                        "                        Name=@name, Description=@description, DateModified=GETDATE()\r\n" +
                        "                        WHERE ID=@id", cn);
                    // @id is added only here, because the INSERT text has no @id parameter and the
                    // database generates the ID.
                    cmd.Parameters.Add("@id", Key);
                }
                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@description", Description);
                cmd.ExecuteNonQuery();

                if (count == 0)
                {
                    // @@IDENTITY is read on the same connection right after the insert to get the
                    // generated ID, which comes back as a decimal and is converted to long.
                    cmd = new SqlCeCommand("SELECT @@IDENTITY", cn);
                    mKey = decimal.ToInt64((decimal)cmd.ExecuteScalar());
                }

                // Fetch the modification - creation time
                cmd = new SqlCeCommand("SELECT DateCreated, DateModified FROM\r\n" +
                    "                    EWTestDescription WHERE ID=@id", cn);
                // DateCreated and DateModified are set by GETDATE in the database, so they are
                // read back to keep this object in step with the stored row.
                cmd.Parameters.Add("@id", Key);
                SqlCeDataReader r = cmd.ExecuteReader();
                r.Read();

                DateCreated = (DateTime) r[0];
                DateModified = (DateTime) r[1];

                // Runs after mKey has been assigned, so for a newly inserted description the key
                // already holds the generated ID.
                CommitPropertyModifications(cn, "EWTestDescriptionProp",
                    "EWTestDescriptionID");
            }
            catch (SqlCeException e)
            {
                throw new DBException(e);
            }
        }

        /// <summary>
        /// Passing null leaves out the name filter, so every config owned by this description is
        /// returned.
        /// </summary>
        public List<DBTestDescriptionConfig> GetConfigsOwned()
        {
            return GetConfigsOwned(null);
        }

        /// <summary>
        /// Return the currently owned test description configs by this description
        /// </summary>
        /// <returns></returns>
        public List<DBTestDescriptionConfig> GetConfigsOwned(string inName)
        {
            List<DBTestDescriptionConfig> ret = new List<DBTestDescriptionConfig>();

            SqlCeConnection cn = null;
            try
            {
                cn = DB.Get().GetConnection();
                // The Name condition and its parameter are added only when a name is given, and
                // both values go in as parameters rather than as text in the SQL.
                SqlCeCommand cmd = new SqlCeCommand
                    ("SELECT ID FROM EWTestDescriptionConfig\r\n" +
                    "                    WHERE EWTestDescriptionID=@id" +
                    (inName != null ? " AND Name=@name" : ""), cn);

                cmd.Parameters.Add("@id", Key);
                if (inName != null)
                    cmd.Parameters.Add("@name", inName);

                SqlCeDataReader r = cmd.ExecuteReader();
                while (r.Read())
                {
                    // Each matching ID is cast to long and passed to the DBTestDescriptionConfig
                    // key constructor. When nothing matches, the method returns an empty list, not
                    // null.
                    ret.Add(new DBTestDescriptionConfig((long)r[0]));
                }
                r.Close();
            }
            catch (SqlCeException e)
            {
                throw new DBException(e);
            }
            
            return ret;
        }
    }
}
