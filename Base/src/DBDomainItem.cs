/*
 * Holds one row of the EWDomain table, with its name, description and physical location plus extra
 * properties in EWDomainProp, and loads or saves it. The constructor loads by key.
 * CommitModificationsInternal inserts or updates by key count, reads back the server-set dates and
 * commits the properties. DBDomainCollection is the generic collection over the same table.
 */
using System;
using System.Data.SqlServerCe;

namespace Base
{
    public class DBDomainItem : DBItemBase
    {
        public DBDomainItem() : this("Default", "", "") { }
        public DBDomainItem(string inName, string inDescription, string inPhysicalLocation)
        {
            Name = inName;
            Description = inDescription;
            PhysicalLocation = inPhysicalLocation;
        }

        /// <summary>
        /// Reads the row by key, then its EWDomainProp properties; SQL errors become a DBException.
        /// </summary>
        public DBDomainItem(long key)
        {
            mKey = key;

            SqlCeConnection sc = null;
            try
            {
                sc = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT
                    Name, Description, PhysicalLocation, DateCreated, DateModified
                    FROM EWDomain WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                SqlCeDataReader reader = cmd.ExecuteReader();
                // A key with no row, e.g. after the domain was deleted, is a database error.
                if (!reader.Read())
                    throw new DBException();

                Name = (string)reader[0];
                Description = (string)reader[1];
                PhysicalLocation = (string)reader[2];
                DateCreated = (DateTime)reader[3];
                DateModified = (DateTime)reader[4];
                reader.Close();

                LoadProperties(sc, "EWDomainProp", "EWDomainID");
            }
            catch (SqlCeException sqe)
            {
                throw new DBException(sqe);
            }
        }

        private string mPhysicalLocation;

        public string PhysicalLocation
        {
            get { return mPhysicalLocation; }
            set { mPhysicalLocation = value; }
        }

        protected override void CommitModificationsInternal()
        {
            SqlCeConnection sc = null;
            try
            {
                sc = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT COUNT(*) FROM EWDomain
                    WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                // Zero matching rows selects the INSERT, whose parameters lack @id; otherwise the
                // UPDATE targets the row by key.
                int existing = (int)cmd.ExecuteScalar();

                if (existing == 0)
                {
                    cmd = new SqlCeCommand(@"INSERT INTO EWDomain
                        (Name, Description, PhysicalLocation, DateCreated, DateModified)
                        VALUES
                        (@name, @description, @physloc, GETDATE(), GETDATE())", sc);
                }
                else
                {
                    cmd = new SqlCeCommand(@"UPDATE EWDomain SET
                        Name=@name, Description=@description, 
                        PhysicalLocation=@physloc, DateModified=GETDATE()
                        WHERE ID=@id", sc);
                    cmd.Parameters.Add("@id", Key);
                }
                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@description", Description);
                cmd.Parameters.Add("@physloc", PhysicalLocation);
                cmd.ExecuteNonQuery();

                if (existing == 0)
                {
                    // Must follow the INSERT on the same connection so that the new identity is
                    // the one read; the decimal result becomes the key used by the queries below.
                    cmd = new SqlCeCommand("SELECT @@IDENTITY", sc);
                    mKey = Decimal.ToInt64((decimal)cmd.ExecuteScalar());
                }

                // The dates come from GETDATE() on the server, so they are re-read rather than set
                // locally.
                cmd = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWDomain WHERE ID=@id", sc);
                cmd.Parameters.Add("@id", Key);

                SqlCeDataReader reader = cmd.ExecuteReader();
                reader.Read();

                DateCreated = (DateTime)reader[0];
                DateModified = (DateTime)reader[1];

                // Property rows are committed last, once the key of a new domain is known.
                CommitPropertyModifications(sc, "EWDomainProp", "EWDomainID");
            }
            catch (SqlCeException sqe)
            {
                throw new DBException(sqe);
            }
        }
    }

    /// <summary>
    /// Reuses the base collection logic with the EWDomain table name and adds no queries of its
    /// own.
    /// </summary>
    public class DBDomainCollection : DBCollectionBase<DBDomainItem>
    {
        public DBDomainCollection() : base("EWDomain") { }
    }
}
