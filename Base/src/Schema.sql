-- The record database's schema, made by DB on first use (SQL Server Compact types, kept as
-- declared by its SQLite replacement). Every item table has an ID, Name, Description and the
-- creation and modification dates; the ...Prop tables keep each item's named properties, one row
-- per item and name, removed with their item.
CREATE TABLE EWUser (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), FirstName nvarchar(256), LastName nvarchar(256), Description ntext, IsSexMale bit, DateOfBirth datetime, WeightLbs int, HeightInches int, IsOperator bit, AddressLine1 nvarchar(256), AddressLine2 nvarchar(256), Picture ntext, DateCreated datetime, DateModified datetime);
CREATE TABLE EWSystem (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, CanRunTest bit, SystemLocation nvarchar(256), LastTestRun nvarchar(256), IPAddress nvarchar(64), OwnerUser bigint, DateCreated datetime, DateModified datetime);
CREATE TABLE EWDomain (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, PhysicalLocation nvarchar(256), DateCreated datetime, DateModified datetime);
CREATE TABLE EWProject (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, OwnerUser bigint, DateCreated datetime, DateModified datetime);
CREATE TABLE EWTestDescription (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, DateCreated datetime, DateModified datetime);
CREATE TABLE EWTestDescriptionConfig (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, ConfigObject ntext, EWTestDescriptionID bigint, EWProjectID bigint DEFAULT(0) NOT NULL, DateCreated datetime, DateModified datetime);
CREATE TABLE EWTestRun (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, EWTestDescriptionID bigint, EWSystemID bigint, EWProjectID bigint, TestConfigName nvarchar(256), TestOperator bigint, TestSubject bigint, FinalStatus int, DateCreated datetime, DateModified datetime);
CREATE TABLE EWSetRun (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, EWTestRunID bigint, SetNumber int, FinalStatus int, DateCreated datetime, DateModified datetime);
CREATE TABLE EWRepRun (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, EWSetRunID bigint, RepNumber int, FinalStatus int, DateCreated datetime, DateModified datetime);
CREATE TABLE EWDataset (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, EWRepRunID bigint, BasePath nvarchar(1024), DateCreated datetime, DateModified datetime);
CREATE TABLE EWFileMapping (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, EWDatasetID bigint, FileOK bit, FileIsPreview bit, FilePath nvarchar(1024), DateCreated datetime, DateModified datetime);
CREATE TABLE EWUserMark (ID INTEGER PRIMARY KEY AUTOINCREMENT, EWDatasetID bigint, Name nvarchar(256), Description ntext, Sensor nvarchar(256), SampleNumber bigint, Movable bit, ColorHexCode nvarchar(16), DateCreated datetime, DateModified datetime);
CREATE TABLE EWCalibration (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, SensorClass nvarchar(256), CalibrationData ntext, DateCreated datetime, DateModified datetime);
CREATE TABLE EWPipelineConfiguration (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar(256), Description ntext, PipelineConfigurationData ntext, Operator bigint, Machine bigint, Project bigint, DateCreated datetime, DateModified datetime);
CREATE TABLE EWUserProp (EWUserID bigint REFERENCES EWUser(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWUserID, Name));
CREATE TABLE EWSystemProp (EWSystemID bigint REFERENCES EWSystem(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWSystemID, Name));
CREATE TABLE EWDomainProp (EWDomainID bigint REFERENCES EWDomain(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWDomainID, Name));
CREATE TABLE EWProjectProp (EWProjectID bigint REFERENCES EWProject(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWProjectID, Name));
CREATE TABLE EWTestDescriptionProp (EWTestDescriptionID bigint REFERENCES EWTestDescription(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWTestDescriptionID, Name));
CREATE TABLE EWTestRunProp (EWTestRunID bigint REFERENCES EWTestRun(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWTestRunID, Name));
CREATE TABLE EWSetRunProp (EWSetRunID bigint REFERENCES EWSetRun(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWSetRunID, Name));
CREATE TABLE EWRepRunProp (EWRepRunID bigint REFERENCES EWRepRun(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWRepRunID, Name));
CREATE TABLE EWDatasetProp (EWDatasetID bigint REFERENCES EWDataset(ID) ON DELETE CASCADE, Name nvarchar(256), Data ntext, PRIMARY KEY (EWDatasetID, Name));
