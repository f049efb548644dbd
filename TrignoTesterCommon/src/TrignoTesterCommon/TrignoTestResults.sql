-- The tester results database's tables that the TableAdapters write (SQLite, SQL Server types
-- as declared). Every table is made if it isn't there yet.
CREATE TABLE IF NOT EXISTS TesterIniFiles (ID INTEGER PRIMARY KEY AUTOINCREMENT, MD5 TEXT UNIQUE NOT NULL, IniText TEXT);
CREATE TABLE IF NOT EXISTS SensorTestResults (ID INTEGER PRIMARY KEY AUTOINCREMENT, TestDate datetime, SensorHWID int, SensorFirmware nvarchar(64), SensorType int, DFPercentage float,
    GainAccX1 float, GainAccY1 float, GainAccZ1 float, GainAccX2 float, GainAccY2 float, GainAccZ2 float,
    OffsetAccX1 float, OffsetAccY1 float, OffsetAccZ1 float, OffsetAccX2 float, OffsetAccY2 float, OffsetAccZ2 float,
    BaselineAccX1 float, BaselineAccY1 float, BaselineAccZ1 float, BaselineAccX2 float, BaselineAccY2 float, BaselineAccZ2 float,
    BaselineEmgRms float, BaselineEmgVpp float, BaselineEmgOffset float);
CREATE TABLE IF NOT EXISTS SensorCmrr (ID INTEGER PRIMARY KEY AUTOINCREMENT, SensorTestResultsID int, InputAmplitude float, CmrrDb float);
CREATE TABLE IF NOT EXISTS SensorFilter (ID INTEGER PRIMARY KEY AUTOINCREMENT, SensorTestResultsID int, InputFs float, Gain float);
CREATE TABLE IF NOT EXISTS BagnoliTestResults (ID INTEGER PRIMARY KEY AUTOINCREMENT, TestDate datetime, DutSerial nvarchar(64), FixtureID nvarchar(64), TestUser nvarchar(64), DutModel int, DutPowerSource bit, TesterIniFileID bigint);
CREATE TABLE IF NOT EXISTS BagnoliTestData (ID INTEGER PRIMARY KEY AUTOINCREMENT, BagnoliTestResultsID int, Channel int, ResultType int, Value float);
CREATE TABLE IF NOT EXISTS BagnoliTestEmgGainSweep (ID INTEGER PRIMARY KEY AUTOINCREMENT, BagnoliTestResultsID int, Channel int, InputFs float, Gain float);
CREATE TABLE IF NOT EXISTS BagnoliTestLineErrorSweep (ID INTEGER PRIMARY KEY AUTOINCREMENT, BagnoliTestResultsID int, Channel int, InputFs int, LineError bit);
