/*
 * Represents one machine that can run tests, stored as an EWSystem row plus property rows through
 * EWSystemProp. As with DBSetRun, plain constructors build items in memory and the key constructor
 * loads a row and its properties. CommitModificationsInternal inserts or updates by key and
 * reloads the server dates. ThisSystem ties the class to the running computer: it finds or creates
 * the computer's record through the system collection and caches it for the life of the process.
 */
using System;
using System.Data.SqlServerCe;
using System.Net;
using System.ComponentModel;

namespace Base {
    public class DBSystemItem : DBItemBase {
        public DBSystemItem()
            : this("Default", "", true, "local", "127.0.0.1", 0) { }
        public DBSystemItem(string inName)
            : this(inName, "", true, "local", "127.0.0.1", 0) { }
        /// <summary>
        /// Initial values hold only until a constructor overwrites them; mDomain is left at 0 by
        /// every constructor shown.
        /// </summary>
        private bool mCanRunTest = true;
        private long mDomain = 0;
        private long mOwnerUser = 0;
        private string mSystemLocation = "";
        private string mLastTestRun = "";
        private string mIPAddress = "";
        public DBSystemItem(string inName, string inDescription,
            bool inCanRunTest,
            string inSystemLocation, string inIPAddress, long inOwnerUser) {
            Name = inName; Description = inDescription;
            CanRunTest = inCanRunTest;
            SystemLocation = inSystemLocation; LastTestRun = "";
            IPAddress = inIPAddress; OwnerUser = inOwnerUser;
        }
        /// <summary>
        /// Reader indexes follow the SELECT column order. The casts expect CanRunTest to come back
        /// as bool, OwnerUser as long and the text columns as non-null strings; a DBNull value
        /// fails its cast with InvalidCastException, which is not wrapped.
        /// </summary>
        public DBSystemItem(long key) {
            mKey = key;
            SqlCeConnection conn = null;
            try {
                conn = DB.Get().GetConnection();
                SqlCeCommand comm = new SqlCeCommand(@"SELECT
                    Name, Description, CanRunTest, SystemLocation, LastTestRun, 
                    IPAddress, OwnerUser, DateCreated, DateModified
                    FROM EWSystem WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                SqlCeDataReader reader = comm.ExecuteReader();
                reader.Read();
                Name = (string)reader[0];
                Description = (string)reader[1];
                CanRunTest = (bool)reader[2];
                SystemLocation = (string)reader[3];
                LastTestRun = (string)reader[4];
                IPAddress = (string)reader[5];
                OwnerUser = (long)reader[6];
                DateCreated = (DateTime)reader[7];
                DateModified = (DateTime)reader[8];
                LoadProperties(conn, "EWSystemProp", "EWSystemID");
            }
            catch (SqlCeException ex) { throw new DBException(ex); }
        }
        [Category("System Specific")]
        [PropertyOrder(101)]
        [DisplayName("Can the system run a test?")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool CanRunTest {
            get { return mCanRunTest; }
            set { mCanRunTest = value; }
        }

        [Category("System Specific")]
        [PropertyOrder(102)]
        [DisplayName("System domain")]
        [TypeConverter(typeof(DomainLinkConverter))]
        public long Domain {
            get { return mDomain; }
            set { mDomain = value; }
        }
        [Category("System Specific")]
        [PropertyOrder(103)]
        [DisplayName("System owner")]
        [TypeConverter(typeof(UserLinkConverter))]
        public long OwnerUser {
            get { return mOwnerUser; }
            set { mOwnerUser = value; }
        }
        [Category("System Specific")]
        [PropertyOrder(104)]
        [DisplayName("Description of where the system is located")]
        public string SystemLocation {
            get { return mSystemLocation; }
            set { mSystemLocation = value; }
        }
        [Category("System Specific")]
        [PropertyOrder(105)]
        [DisplayName("The name of the last test run on this machine")]
        public string LastTestRun {
            get { return mLastTestRun; }
            set { mLastTestRun = value; }
        }
        [Category("System Specific")]
        [PropertyOrder(106)]
        [DisplayName("System IP address")]
        public string IPAddress {
            get { return mIPAddress; }
            set { mIPAddress = value; }
        }

        /// <summary>
        /// Cache for ThisSystem. Once set, it is returned on every later call without touching the
        /// database, so later changes to that row made elsewhere are not picked up.
        /// </summary>
        protected static DBSystemItem smDBSys = null;
        /// <summary>
        /// Builds a candidate from the machine name, the OS version text and the first address
        /// Dns.GetHostAddresses gives for the local host (the empty string), which can be IPv4 or
        /// IPv6. It then looks up an existing record with that name. Only when none exists is the
        /// candidate added and committed, after which the lookup is repeated, so both paths cache
        /// the result of FindItemByName.
        /// </summary>
        public static DBSystemItem ThisSystem() {
            if(smDBSys!=null) return smDBSys;
            DBSystemItem itm = new DBSystemItem(Environment.MachineName,
                Environment.OSVersion.ToString(), true, "The lab",
                Dns.GetHostAddresses("")[0].ToString(), 0);
            smDBSys =
                DB.Get().SystemCollection.FindItemByName(itm.Name);
            if (smDBSys != null) return smDBSys;
            DB.Get().SystemCollection.Add(itm);
            DB.Get().SystemCollection.CommitModifications(itm);
            smDBSys =
                DB.Get().SystemCollection.FindItemByName(itm.Name);
            return smDBSys;
        }
        protected override void CommitModificationsInternal() {
            SqlCeConnection conn = null;
            try {
                conn = DB.Get().GetConnection();
                SqlCeCommand comm = new SqlCeCommand(@"SELECT COUNT(*) FROM EWSystem
                  WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                int foundCount = (int)comm.ExecuteScalar();
                if (foundCount == 0)
                    comm = new SqlCeCommand(@"INSERT INTO EWSystem
                        (Name, Description, CanRunTest, SystemLocation, LastTestRun,
                        IPAddress, OwnerUser, DateCreated, DateModified)
                        VALUES
                        (@name, @description, @canruntest, @location, @lastrun,
                        @ipaddr, @owneruser, GETDATE(), GETDATE())", conn);
                else {
                    comm = new SqlCeCommand(@"UPDATE EWSystem SET
                        Name=@name, Description=@description, CanRunTest=@canruntest, 
                        SystemLocation=@location, LastTestRun=@lastrun, IPAddress=@ipaddr, 
                        OwnerUser=@owneruser, DateModified=GETDATE()
                        WHERE ID=@id", conn);
                    comm.Parameters.Add("@id", Key);
                }
                comm.Parameters.Add("@name", Name);
                comm.Parameters.Add("@description", Description);
                // Sent as a bool, matching the bool cast used when loading.
                comm.Parameters.Add("@canruntest", CanRunTest);
                comm.Parameters.Add("@location", SystemLocation);
                comm.Parameters.Add("@lastrun", LastTestRun);
                comm.Parameters.Add("@ipaddr", IPAddress);
                comm.Parameters.Add("@owneruser", OwnerUser);
                comm.ExecuteNonQuery();
                if (foundCount == 0) {
                    comm = new SqlCeCommand("SELECT @@IDENTITY", conn);
                    mKey = Decimal.ToInt64((decimal)comm.ExecuteScalar());
                }
                // Runs after the identity step so an inserted item queries with its new key.
                comm = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWSystem WHERE ID=@id", conn);
                comm.Parameters.Add("@id", Key);
                SqlCeDataReader reader = comm.ExecuteReader();
                reader.Read();
                DateCreated = (DateTime)reader[0];
                DateModified = (DateTime)reader[1];
                CommitPropertyModifications(conn, "EWSystemProp", "EWSystemID");
            }
            catch (SqlCeException ex) { throw new DBException(ex); }
        }
    }
}
