/*
 * Tests for the database layer. Each test starts with FreshDatabase, which points the static
 * DB.DatabasePath at a file in a new temporary folder, so each test uses its own file. Covered
 * here: users and systems added, changed and deleted through commands, and change events across
 * threads. Also covered: name and time lookups, the project to file-mapping hierarchy, serialized
 * objects kept in columns, search by text, number and date, export to a zip with import back, and
 * how a database error reaches the caller and the message bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base;
using Xunit;

namespace Tests
{
	public class DatabaseTests
	{
		/// <summary>
		/// Makes a uniquely named folder under the temp path and sets DB.DatabasePath to
		/// records.sdf inside it. It returns the folder, which tests also use for data and export
		/// files.
		/// </summary>
		static string FreshDatabase()
		{
			string dir = Path.Combine(Path.GetTempPath(), "db-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			DB.DatabasePath = Path.Combine(dir, "records.sdf");
			return dir;
		}

		/// <summary>
		/// Builds a user with a fixed birth date, the given weight, a 4x4 picture and one property,
		/// hand = left, so each kind of field can be checked after reading back.
		/// </summary>
		static DBUserItem User(string name, int weight)
		{
			var user = new DBUserItem(name, "First " + name, "Last", "a subject", false, new DateTime(1980, 5, 17), weight, 70, false, "1 Main St", "", new Bitmap(4, 4));
			user.Props["hand"] = "left";
			return user;
		}

		[Fact]
		public void UsersAndSystemsAreStoredChangedAndRemoved()
		{
			FreshDatabase();
			CommandStack.Get().PushAndDo(new UserCmdAddUser(User("ann", 120)));
			CommandStack.Get().PushAndDo(new UserCmdAddUser(User("bob", 180)));
			// Each user was added through a command pushed on the stack. Reading back checks text,
			// date, number, bool, the property set and the picture.
			DBUserItem ann = DB.Get().UserCollection.FindItemByName("ann");
			Assert.Equal("First ann", ann.FirstName);
			Assert.Equal(new DateTime(1980, 5, 17), ann.DateOfBirth);
			Assert.Equal(120, ann.WeightLbs);
			Assert.False(ann.IsSexMale);
			Assert.Equal("left", ann.Props["hand"]);
			Assert.Equal(4, ann.Picture.Width);
			Assert.Equal(180, DB.Get().UserCollection.FindItemByName("bob").WeightLbs);
			Assert.Equal(2, DB.Get().UserCollection.Count);

			ann.WeightLbs = 125;
			ann.Props.Remove("hand");
			ann.Props["eyes"] = "green";
			// After the weight change and the property swap, the stored set is replaced as a
			// whole: only eyes remains and hand is gone.
			CommandStack.Get().PushAndDo(new UserCmdModifyUser(ann));
			DBUserItem back = DB.Get().UserCollection.FindItemByKey(ann.Key);
			Assert.Equal(125, back.WeightLbs);
			Assert.Equal(new[] { "eyes" }, back.Props.Keys.ToArray());
			CommandStack.Get().PushAndDo(new UserCmdDeleteUser(back));
			Assert.Null(DB.Get().UserCollection.FindItemByName("ann"));
			Assert.Equal(1, DB.Get().UserCollection.Count);
			// A link to a deleted user shows as an empty name.
			var userLinks = new UserLinkConverter();
			Assert.Equal("", userLinks.ConvertTo(null, null, ann.Key, typeof(string)));
			Assert.Equal("bob", userLinks.ConvertTo(null, null, DB.Get().UserCollection.FindItemByName("bob").Key, typeof(string)));

			// ThisSystem describes the machine running the test and is named after
			// Environment.MachineName.
			DBSystemItem me = DBSystemItem.ThisSystem();
			Assert.Equal(Environment.MachineName, me.Name);
			// A second system goes through the same add, modify and delete commands.
			CommandStack.Get().PushAndDo(new SystemCmdAddSystem(new DBSystemItem("rig-2")));
			DBSystemItem rig = DB.Get().SystemCollection.FindItemByName("rig-2");
			rig.SystemLocation = "lab 4";
			CommandStack.Get().PushAndDo(new SystemCmdModifySystem(rig));
			Assert.Equal("lab 4", DB.Get().SystemCollection.FindItemByName("rig-2").SystemLocation);
			CommandStack.Get().PushAndDo(new SystemCmdDeleteSystem(rig));
			Assert.Null(DB.Get().SystemCollection.FindItemByName("rig-2"));
		}

		[Fact]
		public void ListenerOnTheUiThreadReadsTheCollectionWhileAnotherThreadChangesIt()
		{
			FreshDatabase();
			// Sysout.MF is set to the session's form while a worker thread adds and deletes a user
			// and the listener runs on change events.
			using (var s = new FormSession(() => new Form()))
			{
				Sysout.MF = s.Form;
				DBUserCollection users = DB.Get().UserCollection;
				var seen = new List<int>();
				// Each change event records how many users the collection lists at that moment.
				// The expected 1 then 0 shows that the listener sees the state after each change.
				DBCollectionBase<DBUserItem>.DBCollectionChangedEvent listener = (sender, e) => seen.Add(users.ToList().Count);
				users.DBCollectionChanged += listener;
				Exception error = null;
				// Errors on the worker are caught and kept so they can be asserted on the test
				// thread.
				var worker = new System.Threading.Thread(() => { try { DBUserItem dan = User("dan", 150); users.Add(dan); users.Delete(dan); } catch (Exception e) { error = e; } }) { IsBackground = true };
				worker.Start();
				// Join waits at most 10 s so a hang fails the test instead of blocking it. The
				// listener and Sysout.MF are reset before the assertions run.
				bool done = worker.Join(10000);
				users.DBCollectionChanged -= listener;
				Sysout.MF = null;
				Assert.True(done);
				Assert.Null(error);
				Assert.Equal(new[] { 1, 0 }, seen.ToArray());
			}
		}

		[Fact]
		public void SimilarNameFindsTheNewestMatch()
		{
			FreshDatabase();
			DB.Get().UserCollection.Add(User("walk-1", 100));
			DB.Get().UserCollection.Add(User("walk-2", 100));
			DB.Get().UserCollection.Add(User("run-1", 100));
			// FindItemBySimilarName takes a LIKE pattern, where % matches any run of characters,
			// and returns the newest match: walk-2 was added after walk-1.
			Assert.Equal("walk-2", DB.Get().UserCollection.FindItemBySimilarName("walk%").Name);
			DBUserItem first = DB.Get().UserCollection.FindItemByName("walk-1");
			// Committing walk-1 makes it the most recently changed match, so it is found now. A
			// pattern with no match gives null.
			DB.Get().UserCollection.CommitModifications(first);
			Assert.Equal("walk-1", DB.Get().UserCollection.FindItemBySimilarName("walk%").Name);
			Assert.Null(DB.Get().UserCollection.FindItemBySimilarName("swim%"));
		}

		/// <summary>A project, a test run with two set runs, a rep run each, a dataset and a mapped file.</summary>
		static DBTestRun Hierarchy(string dir, out DBProjectItem project, out List<DBDataset> datasets)
		{
			project = new DBProjectItem("gait", "gait study", 0);
			DB.Get().ProjectCollection.Add(project);
			var description = new DBTestDescription("Walk test", "walking");
			DB.Get().TestDescriptionCollection.Add(description);
			// Each object is added before its Key is used as a link one level down.
			var run = new DBTestRun("run-1", "", description.Key, 0, project.Key, "config", 0, 0, DBTestRun.ECompletionCode.eUnknown);
			new DBTestRunCollection().Add(run);
			datasets = new List<DBDataset>();
			for (int s = 1; s <= 2; s++)
			{
				// Each level points up to its parent through a link set to the parent's Key: set
				// to run, rep to set, dataset to rep and file mapping to dataset.
				var set = new DBSetRun("set-" + s) { ForRunLink = run.Key, SetNum = s };
				DB.Get().SetRunCollection.Add(set);
				var rep = new DBRepRun("rep-" + s) { ForSetRunLink = set.Key, RepNum = 1 };
				DB.Get().RepRunCollection.Add(rep);
				var ds = new DBDataset(run, set, rep) { ForRepRun = rep.Key, BasePath = dir };
				DB.Get().DatasetCollection.Add(ds);
				datasets.Add(ds);
				// A real file is written for each dataset so the mapping points at something an
				// export can copy.
				string file = Path.Combine(dir, "data-" + s + ".hpf");
				File.WriteAllText(file, "samples " + s);
				DB.Get().FileMappingCollection.Add(new DBFileMapping("file-" + s, "", ds.Key, true, false, file));
			}
			return run;
		}

		[Fact]
		public void TestHierarchyIsFoundBackLinkByLink()
		{
			string dir = FreshDatabase();
			DBProjectItem project;
			List<DBDataset> datasets;
			DBTestRun run = Hierarchy(dir, out project, out datasets);
			// Each Find call walks one link down: project to runs, run to sets, set to reps and
			// rep to datasets, then dataset to file mappings.
			Assert.Equal(new[] { "run-1" }, new DBTestRunCollection().FindForProject(project).Select(r => r.Name).ToArray());
			DBSetRun[] sets = DB.Get().SetRunCollection.FindForTestRun(run).ToArray();
			Assert.Equal(new[] { "set-1", "set-2" }, sets.Select(s => s.Name).ToArray());
			DBRepRun rep = DB.Get().RepRunCollection.FindForSetRun(sets[1]).Single();
			Assert.Equal("rep-2", rep.Name);
			DBDataset ds = DB.Get().DatasetCollection.FindForRepRun(rep).Single();
			// The dataset's name joins the run, set and rep names with underscores.
			Assert.Equal("run-1_set-2_rep-2", ds.Name);
			Assert.Equal("file-2", DB.Get().FileMappingCollection.FindForDataset(ds).Single().Name);
			Assert.Equal(2, DB.Get().FileMappingCollection.FilterByTestRun(run).Count);
			// FilterByTestRun finds both mappings of the run, and MostRecentHPFData(1) returns
			// only the mapping added last.
			Assert.Equal(new[] { "file-2" }, DB.Get().FileMappingCollection.MostRecentHPFData(1).Select(f => f.Name).ToArray());
		}

		/// <summary>
		/// Builds text in the form ConfigObjectRaw takes here: the object written by
		/// BinaryFormatter into a GZip stream, then encoded as Base64.
		/// </summary>
		static string Stored(object value)
		{
			var bytes = new MemoryStream();
			using (var zip = new System.IO.Compression.GZipStream(bytes, System.IO.Compression.CompressionMode.Compress))
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(zip, value);
			// The GZipStream is disposed before ToArray so its last compressed bytes have reached
			// the MemoryStream.
			return Convert.ToBase64String(bytes.ToArray());
		}

		[Fact]
		public void StoredObjectsReadBackEqual()
		{
			FreshDatabase();
			var configs = new DBTestDescriptionConfigCollection();
			var config = new DBTestDescriptionConfig("cfg", "", new List<string> { "a", "b" }, 3, 4);
			configs.Add(config);
			// A config object given to the constructor reads back from the store as an equal list.
			Assert.Equal(new List<string> { "a", "b" }, (List<string>)configs.FindItemByKey(config.Key).ConfigObject);
			// Stored data naming another framework class is refused.
			Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new DBTestDescriptionConfig().ConfigObjectRaw = Stored(new System.Text.StringBuilder("x")));
			// An int array set through ConfigObjectRaw reads back through ConfigObject.
			Assert.Equal(new[] { 5 }, (int[])new DBTestDescriptionConfig { ConfigObjectRaw = Stored(new[] { 5 }) }.ConfigObject);

			var pipeline = new DBPipelineConfiguration("pipe", "", new List<int> { 1, 2, 3 }, 5, 6, 7);
			new DBPipelineConfigurationCollection().Add(pipeline);
			// Built from a Key, the configuration is read from the database. Its list and the
			// second number, 6, come back as stored.
			var pipeBack = new DBPipelineConfiguration(pipeline.Key);
			Assert.Equal(new List<int> { 1, 2, 3 }, (List<int>)pipeBack.PipelineConfigurationData);
			Assert.Equal(6, pipeBack.Machine);

			var calibration = new DBCalibrationItem("cal", "", "EMG", new List<double> { 1.5 });
			new DBCalibrationCollection().Add(calibration);
			Assert.Equal(new List<double> { 1.5 }, (List<double>)new DBCalibrationItem(calibration.Key).CalibrationData);
			// KeyExists is true for the stored key and false for a key 100 higher that was never
			// used.
			Assert.True(DBCalibrationItem.KeyExists(calibration.Key));
			Assert.False(DBCalibrationItem.KeyExists(calibration.Key + 100));
		}

		[Fact]
		public void MarksAreFoundInTheirTimeWindow()
		{
			FreshDatabase();
			var marks = new DBUserMarkCollection();
			marks.Add(new DBUserMarkItem(9, "start", "", "EMG 1", 100, true, Color.Red));
			marks.Add(new DBUserMarkItem(9, "end", "", "EMG 1", 900, false, Color.Blue));
			marks.Add(new DBUserMarkItem(8, "other", "", "EMG 1", 150, false, Color.Blue));
			// With first argument 9 and the window 50 to 200, only start (at 100) is found. end
			// (900) lies outside, and other (150) has first argument 8. The colour comes back with
			// the same ARGB value.
			List<DBUserMarkItem> found = marks.FindMarksByTime(9, 50, 200);
			Assert.Equal(new[] { "start" }, found.Select(m => m.Name).ToArray());
			Assert.Equal(Color.Red.ToArgb(), found[0].Color.ToArgb());
			// No mark of 9 lies between 200 and 800.
			Assert.Empty(new DBUserMarkCollection().FindMarksByTime(9, 200, 800));
			// A later query of another window leaves the list handed out earlier as it was.
			Assert.Single(marks.FindMarksByTime(8, 0, 1000));
			Assert.Equal(new[] { "start" }, found.Select(m => m.Name).ToArray());
		}

		[Fact]
		public void SearchListsTablesAndFindsByEqualAndLike()
		{
			FreshDatabase();
			DB.Get().UserCollection.Add(User("carol", 100));
			Assert.Contains("user", DBSearchTable.GetAll().Select(t => t.ToString()));
			DBSearchTable users = DBSearchTable.GetAll().Single(t => t.ToString() == "user");
			DBSearchColumn name = users.GetColumns().Single(c => c.ColumnName == "Name");
			Assert.Contains("WeightLbs", users.GetColumns().Select(c => c.ColumnName));
			// GetColumnType maps the Name column to string and ID to long.
			Assert.Equal(typeof(string), DB.GetColumnType("EWUser", "Name"));
			Assert.Equal(typeof(long), DB.GetColumnType("EWUser", "ID"));

			// Searches the Name column with the given comparator kind, taking the text from a
			// TextBox.
			Func<DBComparatorType, string, List<DBSearchResult>> search = (kind, text) =>
				new DBSearchOperation(name, new DBSearchComparator(kind), new TextBox { Text = text }).PerformSearch();
			Assert.Equal("carol", search(DBComparatorType.Exactly, "carol").Single().Name);
			// SimilarTo matches text within the name: "aro" finds carol.
			Assert.Single(search(DBComparatorType.SimilarTo, "aro"));
			// Exactly with empty text finds nothing.
			Assert.Empty(search(DBComparatorType.Exactly, ""));

			// A number column takes values past 100.
			DBSearchColumn id = users.GetColumns().Single(c => c.ColumnName == "ID");
			// The ID column's value control is a NumericUpDown. Setting it to 1000 must be
			// accepted, and the first comparator with that value finds carol.
			var number = (NumericUpDown)id.GetValueControl();
			number.Value = 1000;
			Assert.Equal("carol", new DBSearchOperation(id, id.GetComparators()[0], number).PerformSearch().Single().Name);
		}

		[Fact]
		public void DateSearchFindsTheUsersCreatedBeforeOrAfterThePickedDate()
		{
			FreshDatabase();
			DBUserCollection users = DB.Get().UserCollection;
			foreach (string name in new[] { "old", "recent", "new" })
				users.Add(User(name, 100));
			// old is backdated 60 days and recent 10 days; new keeps today's date.
			users.SetDateCreatedAndModified(users.FindItemByName("old"), DateTime.Today.AddDays(-60), DateTime.Today);
			users.SetDateCreatedAndModified(users.FindItemByName("recent"), DateTime.Today.AddDays(-10), DateTime.Today);
			DBSearchColumn created = new DBSearchColumn("EWUser", "DateCreated");
			// comparator indexes the column's comparators, and daysAgo sets the picker's date; the
			// names found are sorted before comparing.
			Func<int, int, string[]> search = (comparator, daysAgo) =>
			{
				var picker = (DateTimePicker)created.GetValueControl();
				picker.CreateControl();
				picker.Value = DateTime.Today.AddDays(-daysAgo);
				return new DBSearchOperation(created, created.GetComparators()[comparator], picker).PerformSearch().Select(r => r.Name).OrderBy(n => n).ToArray();
			};
			// With a date 30 days back, comparator 0 finds only old (60 days) and comparator 1
			// finds recent and new. With a date 1 day back, comparator 1 finds only new.
			Assert.Equal(new[] { "old" }, search(0, 30));
			Assert.Equal(new[] { "new", "recent" }, search(1, 30));
			Assert.Equal(new[] { "new" }, search(1, 1));
		}

		[Fact]
		public void ExportWritesTheRunsIntoAZipAndImportReadsThemBack()
		{
			string dir = FreshDatabase();
			DBProjectItem project;
			List<DBDataset> datasets;
			DBTestRun run = Hierarchy(dir, out project, out datasets);
			var second = new DBTestRun("run-2");
			new DBTestRunCollection().Add(second);
			// With MakeZip the export ends as study.zip in the folder, and no separate file is
			// left at TargetFilePath.
			var export = new DBExportCmd("study", dir) { MakeZip = true };
			// Runs are exported under the names given here; run-2 has no sets or files.
			export.TestRuns.Add("first", run);
			export.TestRuns.Add("second", second);
			CommandStack.Get().PushAndDo(export);
			string zip = Path.Combine(dir, "study.zip");
			Assert.True(File.Exists(zip));
			Assert.False(File.Exists(export.TargetFilePath));
			using (var zf = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
			{
				// The zip holds both data files and study.emtx; the emtx entry is copied out so it
				// can be imported.
				Assert.Equal(new[] { "data-1.hpf", "data-2.hpf", "study.emtx" }, zf.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray());
				using (Stream entry = zf.GetInputStream(zf.GetEntry("study.emtx")))
				using (FileStream copy = File.Create(Path.Combine(dir, "back.emtx")))
					entry.CopyTo(copy);
			}
			var import = new XMLImportCmd(Path.Combine(dir, "back.emtx"));
			CommandStack.Get().PushAndDo(import);
			// Import gives one entry per exported name. Under "first" are the two set runs, the
			// file path made relative as ./data-1.hpf, and the linked test description.
			Assert.Equal(new[] { "first", "second" }, import.ExportCollection.Keys.OrderBy(k => k).ToArray());
			Assert.Equal(2, import.ExportCollection["first"].SetRuns.Count);
			Assert.Equal("./data-1.hpf", import.ExportCollection["first"].FileMappings[0].FullFilePath);
			Assert.Equal("Walk test", import.ExportCollection["first"].TestDescription.Name);
		}

		[Fact]
		public void DatabaseErrorReachesTheCallerAndTheMessageBar()
		{
			FreshDatabase();
			var bar = new MessageBar();
			Sysout.Get().MessageBar = bar;
			// A search on a table that does not exist throws DBException to the caller. After
			// pending messages are handled, the bar's text ends with the same message.
			var missing = new DBSearchColumn("EWNoSuchTable", "Name");
			var error = Assert.Throws<DBException>(() => new DBSearchOperation(missing, new DBSearchComparator(DBComparatorType.Exactly), new TextBox { Text = "x" }).PerformSearch());
			Application.DoEvents();
			Assert.EndsWith(error.Message, bar.TextControl.Text);
			Sysout.Get().MessageBar = null;
		}
	}
}
