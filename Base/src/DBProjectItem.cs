/*
 * A project row in EWProject, with extra properties stored in EWProjectProp under the key
 * EWProjectID. The key constructor reads the row and then its properties. The commit step counts
 * rows with the current key to choose between INSERT and UPDATE. After an insert it reads the new
 * identity, then rereads the dates the server set and finally commits the properties. Every
 * SqlCeException is rethrown as DBException.
 */
using System;
using System.ComponentModel;
using System.Data.SqlServerCe;

namespace Base
{
    /// <summary>
    /// A DBProjectItem is just a container for a set of runs.
    /// </summary>
    public class DBProjectItem : DBItemBase
    {
        // Required by DBItemFactory<T>
        public DBProjectItem() : this("Default", "Default Project", 0)
        {}

        /// <summary>
        /// The owning user's key, which the grid shows through UserLinkConverter.
        /// </summary>
        private long mOwnerUser;

        /// <summary>
        /// No key is set here, so the commit step inserts the project unless a row already has the
        /// key from the base.
        /// </summary>
        public DBProjectItem(string inName, string inDescription, long inOwner)
        {
            Name = inName;
            Description = inDescription;
            OwnerUser = inOwner;
        }

        /// <summary>
        /// Creates a DBProjectItem from its primary key. The item will contain all
        /// of the properties contained in the database.
        /// </summary>
        /// <param name="key">Primary key</param>
        public DBProjectItem(long key)
        {
            mKey = key;
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                SqlCeCommand comm = new SqlCeCommand("SELECT " +
                    "Name, Description, OwnerUser, " +
                    "DateCreated, DateModified FROM EWProject WHERE ID=@id", conn);
                comm.Parameters.Add("@id", key);

                SqlCeDataReader reader = comm.ExecuteReader();
                // The SELECT column order fixes the indexes below: 0 Name, 1 Description, 2
                // OwnerUser, 3 DateCreated, 4 DateModified.
                reader.Read();
                Name = (string) reader[0];
                Description = (string) reader[1];
                // Each cast needs a non-null value of the matching type; a DBNull value would
                // throw InvalidCastException.
                OwnerUser = (long) reader[2];
                DateCreated = (DateTime) reader[3];
                DateModified = (DateTime) reader[4];
                reader.Close();

                // Properties load only after the main row, on the same connection.
                LoadProperties(conn, "EWProjectProp", "EWProjectID");
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }

        #region MutableProperties

        [DisplayName("Project owner")]
        [TypeConverter(typeof(UserLinkConverter))]
        public long OwnerUser
        {
            get { return mOwnerUser; }
            set { mOwnerUser = value; }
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
                    "SELECT COUNT(*) FROM EWProject " +
                    "WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                // COUNT(*) comes back boxed as int; 0 means no row has this key yet, so the
                // project is inserted.
                int count = (int) comm.ExecuteScalar();

                if (count == 0)
                {
                    // On insert, the server's GETDATE() sets both dates; the object's own date
                    // values are not sent.
                    comm = new SqlCeCommand(
                        "INSERT INTO EWProject " +
                        "(Name, Description, OwnerUser, DateCreated, DateModified) " +
                        "VALUES " +
                        "(@name, @description, @owner, GETDATE(), GETDATE())", conn);
                }
                else
                {
                    // On update, DateCreated is left alone and only DateModified is refreshed.
                    comm = new SqlCeCommand(
                        "UPDATE EWProject SET " +
                        "Name=@name, Description=@description, " +
                        "OwnerUser=@owner, DateModified=GETDATE() " +
                        "WHERE ID=@id", conn);
                    comm.Parameters.Add("@id", Key);
                }

                // These parameters are added after the statement is chosen, because INSERT and
                // UPDATE use the same names.
                comm.Parameters.Add("@name", Name);
                comm.Parameters.Add("@description", Description);
                comm.Parameters.Add("@owner", OwnerUser);

                comm.ExecuteNonQuery();

                if (count == 0)
                {
                    //get the new key
                    comm = new SqlCeCommand("SELECT @@IDENTITY", conn);
                    // SQL CE returns @@IDENTITY as a decimal, so it is unboxed as decimal before
                    // the conversion to long. The query must run on this connection right after
                    // the INSERT.
                    mKey = (long)((decimal) comm.ExecuteScalar());
                }

                //get datecreated and datemodified
                comm = new SqlCeCommand("SELECT DateCreated, DateModified FROM " +
                    "EWProject WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                SqlCeDataReader reader = comm.ExecuteReader();
                reader.Read();
                DateCreated = (DateTime)reader[0];
                DateModified = (DateTime)reader[1];
                reader.Close();

                // Runs after the key is settled, so for a new project it sees the identity just
                // read.
                CommitPropertyModifications(conn, "EWProjectProp", "EWProjectID");
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
    }
}
