/*
 * Represents one recorded test run, which ties together a test description, system, project,
 * operator and subject by their numeric row IDs, plus a configuration name and a completion code.
 * The attributes label and convert each property for a property editor. The key constructor reads
 * one EWTestRun row and its extra properties from EWTestRunProp. CommitModificationsInternal
 * inserts or updates that row, refreshes the server timestamps and then writes the extra
 * properties.
 */
using System;
using System.Data.SqlServerCe;
using System.ComponentModel;

namespace Base
{
    public class DBTestRun : DBItemBase
    {
        private long mForTest;
        private long mRunOnSystem;
        private long mProjectReference;
        /// <summary>
        /// Name of the configuration used, kept as plain text rather than as a link to a
        /// configuration row.
        /// </summary>
        private string mTestConfigName;
        private long mTestOperatorLink;
        private long mTestSubject;

        [DisplayName("Test type")]
        [TypeConverter(typeof(TestDescriptionLinkConverter))]
        public long ForTestLink
        {
            get { return mForTest; }
            set { mForTest = value; }
        }

        [DisplayName("System where the test was run")]
        [TypeConverter(typeof(SystemLinkConverter))]
        public long RunOnSystem
        {
            get { return mRunOnSystem; }
            set { mRunOnSystem = value; }
        }

        [DisplayName("Member of project")]
        [TypeConverter(typeof(ProjectLinkConverter))]
        public long ProjectReference
        {
            get { return mProjectReference; }
            set { mProjectReference = value; }
        }

        [DisplayName("Run with configuration")]
        public string TestConfigName
        {
            get { return mTestConfigName; }
            set { mTestConfigName = value; }
        }

        [DisplayName("Test operator")]
        [TypeConverter(typeof(UserLinkConverter))]
        public long TestOperatorLink
        {
            get { return mTestOperatorLink; }
            set { mTestOperatorLink = value; }
        }

        [DisplayName("Test subject")]
        [TypeConverter(typeof(UserLinkConverter))]
        public long TestSubjectLink
        {
            get { return mTestSubject; }
            set { mTestSubject = value; }
        }

        private string mDisplayName = "";
        /// <summary>
        /// Excluded from XML serialization and never read or written by the database code below, so
        /// this value exists only in memory.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string DisplayName
        {
            get
            {
                // Trim makes a whitespace-only name count as empty, so it also gets the
                // placeholder text. The field itself is left unchanged.
                if (string.IsNullOrEmpty(mDisplayName.Trim()))
                    return "fix this name thing";

                return mDisplayName;
            }
            set
            {
                mDisplayName = value;
            }
        }

        /// <summary>
        /// Values start at 1, so eConfigDone is 2, eRunOK 3 and eAborted 4. These integers are what
        /// the FinalStatus column holds, so renumbering changes the meaning of stored rows. The
        /// Description attributes carry the display texts.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionOrColor))]
        public enum ECompletionCode { [Description("Unknown")] eUnknown = 1, [Description("Configuration done")] eConfigDone, [Description("OK")] eRunOK, [Description("Aborted")] eAborted};
        private ECompletionCode mFinalStatus = ECompletionCode.eUnknown;
        [DisplayName("Final status of the test run")]
        public ECompletionCode FinalStatus
        {
            get
            {
                return mFinalStatus;
            }
            set
            {
                mFinalStatus = value;
            }
        }

        public DBTestRun()
            : this("Default")
        {
        }

        /// <summary>
        /// Chains to the full constructor with all links 0, empty texts and eUnknown.
        /// </summary>
        public DBTestRun(string inName)
            : this(inName, "", 0, 0, 0, "", 0, 0, ECompletionCode.eUnknown)
        {
        }

        public DBTestRun(string inName, string inDescription, long inTestDesc, long inSystem, long inProjectRef, string inTestConfigName, long inTestOper, long inTestSubj, ECompletionCode inFinalStatus)
        {
            this.Name = inName;
            this.Description = inDescription;
            this.ForTestLink = inTestDesc;
            this.RunOnSystem = inSystem;
            this.ProjectReference = inProjectRef;
            this.TestConfigName = inTestConfigName;
            this.TestOperatorLink = inTestOper;
            this.TestSubjectLink = inTestSubj;
            this.FinalStatus = inFinalStatus;
        }

        /// <summary>
        /// Also sets the key, so a commit updates the row with that ID if it exists. The operator
        /// and subject go to the trailing parameters of the longer overload, which overwrite the
        /// zeros passed for the earlier ones.
        /// </summary>
        public DBTestRun(string inName, string testConfigurationName, long inputkey, long inputTestSubjectLink, long inputTestOperatorLink)
            : this(inName, "", 0, 0, 0, testConfigurationName, 0, 0, ECompletionCode.eUnknown, inputkey, inputTestSubjectLink, inputTestOperatorLink)
        {
        }

        /// <summary>
        /// The last three arguments are applied after the others, so inTestSubjectLink and
        /// inTestOperatorLink replace the values set from inTestSubj and inTestOper. Example:
        /// inTestOper 5, inTestSubj 6, inTestSubjectLink 9 and inTestOperatorLink 8 give operator 8
        /// and subject 9.
        /// </summary>
        public DBTestRun(string inName, string inDescription, long inTestDesc, long inSystem, long inProjectRef, string inTestConfigName, long inTestOper, long inTestSubj, ECompletionCode inFinalStatus, long inkey, long inTestSubjectLink, long inTestOperatorLink)
        {
            this.Name = inName;
            this.Description = inDescription;
            this.ForTestLink = inTestDesc;
            this.RunOnSystem = inSystem;
            this.ProjectReference = inProjectRef;
            this.TestConfigName = inTestConfigName;
            this.TestOperatorLink = inTestOper;
            this.TestSubjectLink = inTestSubj;
            this.FinalStatus = inFinalStatus;
            this.mKey = inkey;
            this.mTestSubject = inTestSubjectLink;
            this.mTestOperatorLink = inTestOperatorLink;
        }

        /// <summary>
        /// Reads the run row by key, then its extra properties on the same connection. FinalStatus
        /// is read as int and cast to the enum. A stored number outside 1 to 4 still casts and
        /// yields an unnamed value.
        /// </summary>
        public DBTestRun(long key)
        {
            mKey = key;
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT
                    Name, Description, EWTestDescriptionID, 
                    EWSystemID, EWProjectID, TestConfigName, 
                    TestOperator, TestSubject, 
                    FinalStatus, DateCreated, DateModified
                    FROM EWTestRun WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", Key);
                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                this.Name = (string)rdr[0];
                this.Description = (string)rdr[1];
                this.ForTestLink = (long)rdr[2];
                this.RunOnSystem = (long)rdr[3];
                this.ProjectReference = (long)rdr[4];
                this.TestConfigName = (string)rdr[5];
                this.TestOperatorLink = (long)rdr[6];
                this.TestSubjectLink = (long)rdr[7];
                this.FinalStatus = (ECompletionCode)(int)rdr[8];
                this.DateCreated = (DateTime)rdr[9];
                this.DateModified = (DateTime)rdr[10];

                LoadProperties(conn, "EWTestRunProp", "EWTestRunID");
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }

        /// <summary>
        /// Upserts on the current key. A COUNT of 0 means insert, with both timestamps set by the
        /// server. Otherwise the row is updated and only DateModified is refreshed. FinalStatus is
        /// written as its integer value.
        /// </summary>
        protected override void CommitModificationsInternal()
        {
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT COUNT(*) FROM EWTestRun
                    WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", Key);
                int count = (int)cmd.ExecuteScalar();
                if (count == 0)
                {
                    cmd = new SqlCeCommand(@"INSERT INTO EWTestRun
                        (Name, Description, EWTestDescriptionID, 
                        EWSystemID, EWProjectID, TestConfigName, 
                        TestOperator, TestSubject,
                        FinalStatus, DateCreated, DateModified)
                        VALUES
                        (@name, @description, @descriptionid, 
                        @system, @project, @config,
                        @operator, @subject, 
                        @status, GETDATE(), GETDATE())", conn);
                }
                else
                {
                    cmd = new SqlCeCommand(@"UPDATE EWTestRun SET 
                        Name=@name, Description=@description, 
                        EWTestDescriptionID=@descriptionid, 
                        EWSystemID=@system, EWProjectID=@project,
                        TestConfigName=@config,
                        TestOperator=@operator, TestSubject=@subject, 
                        FinalStatus=@status, DateModified=GETDATE()
                        WHERE ID=@id", conn);
                    cmd.Parameters.Add("@id", Key);
                }

                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@description", Description);
                cmd.Parameters.Add("@descriptionid", ForTestLink);
                cmd.Parameters.Add("@system", RunOnSystem);
                cmd.Parameters.Add("@project", ProjectReference);
                cmd.Parameters.Add("@config", TestConfigName);
                cmd.Parameters.Add("@operator", TestOperatorLink);
                cmd.Parameters.Add("@subject", TestSubjectLink);
                cmd.Parameters.Add("@status", (int)FinalStatus);

                cmd.ExecuteNonQuery();

                // For a new row the identity becomes the key before the timestamps are reread and
                // before the extra properties are committed, so both use the new ID.
                if (count == 0)
                {
                    cmd = new SqlCeCommand(@"SELECT @@IDENTITY", conn);
                    mKey = Convert.ToInt64(cmd.ExecuteScalar());
                }

                cmd = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWTestRun WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", Key);
                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                this.DateCreated = (DateTime)rdr[0];
                this.DateModified = (DateTime)rdr[1];

                CommitPropertyModifications(conn, "EWTestRunProp", "EWTestRunID");
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
    }

}
