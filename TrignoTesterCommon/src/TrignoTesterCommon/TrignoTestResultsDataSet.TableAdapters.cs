namespace TrignoTesterCommon.TrignoTestResultsDataSetTableAdapters {
    using System;
    using Mono.Data.Sqlite;
    
    /// <summary>
    /// The tester results database (SQLite through Mono.Data.Sqlite, in place of the station's SQL
    /// Server) that the TableAdapters write; TesterSettings.TrignoTestResultsConnectionString names
    /// it, and its tables (TrignoTestResults.sql) are made on first use.
    /// </summary>
    internal static class TrignoTestResultsDatabase {
        
        /// <summary>
        /// The connection string the create script last ran for in this process. It starts as null,
        /// so the first Open always runs the script.
        /// </summary>
        private static string createdFor;
        
        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] nameValues) {
            SqliteCommand command = new SqliteCommand(sql, connection);
            for (int i = 0; (i < nameValues.Length); i = (i + 2)) {
                command.Parameters.AddWithValue(((string)(nameValues[i])), nameValues[(i + 1)]);
            }
            return command;
        }
        
        /// <summary>
        /// The caller owns the returned open connection and must dispose it. The create script runs
        /// on the first open for a given connection string in this process, and again whenever that
        /// string changes. It can therefore meet tables that already exist, so it has to tolerate
        /// them.
        /// </summary>
        private static SqliteConnection Open() {
            string connectionString = global::TrignoTesterCommon.TesterSettings.TrignoTestResultsConnectionString;
            SqliteConnection connection = new SqliteConnection(connectionString);
            connection.Open();
            // This check comes after Open, so a connection string that fails to open is never
            // marked as created.
            if ((createdFor != connectionString)) {
                string script;
                // The resource name must match the embedded TrignoTestResults.sql under the
                // assembly's default namespace. If it does not match, the stream is null and the
                // StreamReader constructor throws ArgumentNullException.
                using (global::System.IO.Stream stream = typeof(TrignoTestResultsDatabase).Assembly.GetManifestResourceStream("TrignoTesterCommon.TrignoTestResults.sql"))
                using (global::System.IO.StreamReader reader = new global::System.IO.StreamReader(stream)) {
                    script = reader.ReadToEnd();
                }
                using (SqliteCommand create = new SqliteCommand(script, connection)) {
                    create.ExecuteNonQuery();
                }
                // This is set only after the script succeeds, so a script that throws is run again
                // on the next Open.
                createdFor = connectionString;
            }
            return connection;
        }
        
        /// <summary>
        /// Each call opens and closes its own connection, so consecutive calls share no
        /// transaction. Returns the affected row count, which is 1 for the single-row inserts here.
        /// </summary>
        internal static int Execute(string sql, params object[] nameValues) {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, nameValues)) {
                return command.ExecuteNonQuery();
            }
        }
        
        /// <summary>
        /// ExecuteScalar gives null when the query returns no row. Callers test for that to mean
        /// "not found".
        /// </summary>
        internal static object Scalar(string sql, params object[] nameValues) {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, nameValues)) {
                return command.ExecuteScalar();
            }
        }
        
        /// <summary>The new row's ID.</summary>
        internal static long Insert(string sql, params object[] nameValues) {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, nameValues))
            using (SqliteCommand lastID = new SqliteCommand("SELECT last_insert_rowid()", connection)) {
                command.ExecuteNonQuery();
                // SQLite returns integers as Int64, so the boxed result unboxes to long. If no
                // insert happened on this connection, it is 0.
                return ((long)(lastID.ExecuteScalar()));
            }
        }
    }
    
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class SensorTestResultsTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SensorTestResultsTableAdapter() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual object InsertAndReturnID(global::System.DateTime TestDate, int SensorHWID, string SensorFirmware, int SensorType, double DFPercentage, double GainAccX1, double GainAccY1, double GainAccZ1, double GainAccX2, double GainAccY2, double GainAccZ2, double OffsetAccX1, double OffsetAccY1, double OffsetAccZ1, double OffsetAccX2, double OffsetAccY2, double OffsetAccZ2, double BaselineAccX1, double BaselineAccY1, double BaselineAccZ1, double BaselineAccX2, double BaselineAccY2, double BaselineAccZ2, double BaselineEmgRms, double BaselineEmgVpp, double BaselineEmgOffset) {
            // The long row ID is boxed as a decimal. Callers must unbox this object as decimal,
            // not long.
            return new decimal(TrignoTestResultsDatabase.Insert("INSERT INTO SensorTestResults (TestDate, SensorHWID, SensorFirmware, SensorType, DFPercentage, GainAccX1, GainAccY1, GainAccZ1, GainAccX2, GainAccY2, GainAccZ2, OffsetAccX1, OffsetAccY1, OffsetAccZ1, OffsetAccX2, OffsetAccY2, OffsetAccZ2, BaselineAccX1, BaselineAccY1, BaselineAccZ1, BaselineAccX2, BaselineAccY2, BaselineAccZ2, BaselineEmgRms, BaselineEmgVpp, BaselineEmgOffset) VALUES (@TestDate, @SensorHWID, @SensorFirmware, @SensorType, @DFPercentage, @GainAccX1, @GainAccY1, @GainAccZ1, @GainAccX2, @GainAccY2, @GainAccZ2, @OffsetAccX1, @OffsetAccY1, @OffsetAccZ1, @OffsetAccX2, @OffsetAccY2, @OffsetAccZ2, @BaselineAccX1, @BaselineAccY1, @BaselineAccZ1, @BaselineAccX2, @BaselineAccY2, @BaselineAccZ2, @BaselineEmgRms, @BaselineEmgVpp, @BaselineEmgOffset)", "@TestDate", TestDate, "@SensorHWID", SensorHWID, "@SensorFirmware", SensorFirmware, "@SensorType", SensorType, "@DFPercentage", DFPercentage, "@GainAccX1", GainAccX1, "@GainAccY1", GainAccY1, "@GainAccZ1", GainAccZ1, "@GainAccX2", GainAccX2, "@GainAccY2", GainAccY2, "@GainAccZ2", GainAccZ2, "@OffsetAccX1", OffsetAccX1, "@OffsetAccY1", OffsetAccY1, "@OffsetAccZ1", OffsetAccZ1, "@OffsetAccX2", OffsetAccX2, "@OffsetAccY2", OffsetAccY2, "@OffsetAccZ2", OffsetAccZ2, "@BaselineAccX1", BaselineAccX1, "@BaselineAccY1", BaselineAccY1, "@BaselineAccZ1", BaselineAccZ1, "@BaselineAccX2", BaselineAccX2, "@BaselineAccY2", BaselineAccY2, "@BaselineAccZ2", BaselineAccZ2, "@BaselineEmgRms", BaselineEmgRms, "@BaselineEmgVpp", BaselineEmgVpp, "@BaselineEmgOffset", BaselineEmgOffset));
        }
    }
    
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class SensorCmrrTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SensorCmrrTableAdapter() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int SensorTestResultsID, double InputAmplitude, double CmrrDb) {
            // SensorTestResultsID is an int here, while the ID comes back as a decimal-wrapped
            // long, so callers narrow it before passing it in.
            return TrignoTestResultsDatabase.Execute("INSERT INTO SensorCmrr (SensorTestResultsID, InputAmplitude, CmrrDb) VALUES (@SensorTestResultsID, @InputAmplitude, @CmrrDb)", "@SensorTestResultsID", SensorTestResultsID, "@InputAmplitude", InputAmplitude, "@CmrrDb", CmrrDb);
        }
    }
    
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class SensorFilterTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public SensorFilterTableAdapter() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int SensorTestResultsID, double InputFs, double Gain) {
            return TrignoTestResultsDatabase.Execute("INSERT INTO SensorFilter (SensorTestResultsID, InputFs, Gain) VALUES (@SensorTestResultsID, @InputFs, @Gain)", "@SensorTestResultsID", SensorTestResultsID, "@InputFs", InputFs, "@Gain", Gain);
        }
    }
    
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class TesterIniFilesTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public TesterIniFilesTableAdapter() {
        }
        
        /// <summary>
        /// The ID of the settings text with this MD5, stored the first time it is seen.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual object InsertOnlyUniqueAndReturnID(string MD5, string IniText) {
            // Rows are matched on MD5 alone, so IniText is never compared. A second text with an
            // existing MD5 gets the first row's ID and is not stored.
            object found = TrignoTestResultsDatabase.Scalar("SELECT ID FROM TesterIniFiles WHERE MD5 = @MD5", "@MD5", MD5);
            if ((found != null)) {
                // This path and the insert below both return a boxed long, unlike the decimal
                // returned by the InsertAndReturnID methods.
                return ((long)(found));
            }
            // The lookup and this insert use separate connections with no transaction between
            // them.
            return TrignoTestResultsDatabase.Insert("INSERT INTO TesterIniFiles (MD5, IniText) VALUES (@MD5, @IniText)", "@MD5", MD5, "@IniText", IniText);
        }
    }
    
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class BagnoliTestResultsTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BagnoliTestResultsTableAdapter() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public virtual object InsertAndReturnID(global::System.DateTime TestDate, string DutSerial, string FixtureID, string TestUser, int DutModel, bool DutPowerSource, long TesterIniFileID) {
            // Same decimal boxing as SensorTestResults. The TesterIniFileID is the long returned
            // by TesterIniFilesTableAdapter.InsertOnlyUniqueAndReturnID.
            return new decimal(TrignoTestResultsDatabase.Insert("INSERT INTO BagnoliTestResults (TestDate, DutSerial, FixtureID, TestUser, DutModel, DutPowerSource, TesterIniFileID) VALUES (@TestDate, @DutSerial, @FixtureID, @TestUser, @DutModel, @DutPowerSource, @TesterIniFileID)", "@TestDate", TestDate, "@DutSerial", DutSerial, "@FixtureID", FixtureID, "@TestUser", TestUser, "@DutModel", DutModel, "@DutPowerSource", DutPowerSource, "@TesterIniFileID", TesterIniFileID));
        }
    }
    
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class BagnoliTestDataTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BagnoliTestDataTableAdapter() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int BagnoliTestResultsID, int Channel, int ResultType, double Value) {
            // BagnoliTestResultsID takes an int here, while the ID comes back from
            // BagnoliTestResultsTableAdapter.InsertAndReturnID as a decimal-wrapped long, so
            // callers narrow it first.
            return TrignoTestResultsDatabase.Execute("INSERT INTO BagnoliTestData (BagnoliTestResultsID, Channel, ResultType, Value) VALUES (@BagnoliTestResultsID, @Channel, @ResultType, @Value)", "@BagnoliTestResultsID", BagnoliTestResultsID, "@Channel", Channel, "@ResultType", ResultType, "@Value", Value);
        }
    }
    
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class BagnoliTestEmgGainSweepTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BagnoliTestEmgGainSweepTableAdapter() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int BagnoliTestResultsID, int Channel, double InputFs, double Gain) {
            return TrignoTestResultsDatabase.Execute("INSERT INTO BagnoliTestEmgGainSweep (BagnoliTestResultsID, Channel, InputFs, Gain) VALUES (@BagnoliTestResultsID, @Channel, @InputFs, @Gain)", "@BagnoliTestResultsID", BagnoliTestResultsID, "@Channel", Channel, "@InputFs", InputFs, "@Gain", Gain);
        }
    }
    
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    public partial class BagnoliTestLineErrorSweepTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public BagnoliTestLineErrorSweepTableAdapter() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(int BagnoliTestResultsID, int Channel, int InputFs, bool LineError) {
            return TrignoTestResultsDatabase.Execute("INSERT INTO BagnoliTestLineErrorSweep (BagnoliTestResultsID, Channel, InputFs, LineError) VALUES (@BagnoliTestResultsID, @Channel, @InputFs, @LineError)", "@BagnoliTestResultsID", BagnoliTestResultsID, "@Channel", Channel, "@InputFs", InputFs, "@LineError", LineError);
        }
    }
}
