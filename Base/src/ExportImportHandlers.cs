/*
 * Exports test runs with all their dependent records to an XML file and reads such files back.
 * DBExportCmd walks each test run down through its set runs, rep runs, datasets and file mappings.
 * It serializes the keyed result as a dictionary of TestRunExport and can optionally pack the XML
 * and the referenced data files into a zip, first rewriting file paths to bare names. XMLImportCmd
 * only deserializes that dictionary. Callers fill TestRuns before Do and read ExportCollection
 * after it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;

using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;

namespace Base
{
    public class DBExportCmd : CmdBase
    {
        /// <summary>
        /// Filled by callers through TestRuns before Do. Each key becomes the key of the matching
        /// TestRunExport in the output.
        /// </summary>
        private Dictionary<string, DBTestRun> mTestRuns;

        private string mPath;
        private string mName;
        private bool mMakeZip = false;
 
        public DBExportCmd(string inName, string inPath)
        {
            mTestRuns = new Dictionary<string, DBTestRun>();
            
            mName = inName;
            mPath = inPath;
        }
 
        public override void Do()
        {
            base.Do();
 
            SerializableDictionary<string, TestRunExport> dict = new SerializableDictionary<string, TestRunExport>();
 
            foreach(KeyValuePair<string, DBTestRun> kvp in mTestRuns)
            {
                dict.Add(kvp.Key, MakeExportCollection(kvp.Value));
            }
 
            // transform export dataset paths if requested
            List<string> srcFiles = new List<string>();
            // Original paths are collected before rewriting so the zip step can still find the
            // files. The rewrite keeps only the file name: C:\data\run1\a.dat becomes .\a.dat,
            // matching the flat layout inside the zip.
            if (MakeZip)
            {
                foreach(TestRunExport export in dict.Values)
                {
                    foreach(DBFileMapping fm in export.FileMappings)
                    {
                        srcFiles.Add(fm.FullFilePath);
                        // transform only the last component of the original path
                        int ix = fm.FullFilePath.LastIndexOf(Path.DirectorySeparatorChar);
                        // A path with no directory separator is left unchanged.
                        if (ix != -1)
                            fm.FullFilePath = "." + fm.FullFilePath.Substring(ix);
                    }
                }
            }
 
            // now serialize the collection:
            StreamWriter sw = new StreamWriter(new FileStream(mPath + "\\" + mName + ".emtx", FileMode.Create, FileAccess.Write));
            XmlSerializer xs = new XmlSerializer(typeof(SerializableDictionary<string, TestRunExport>));
            xs.Serialize(sw, dict);
            sw.Close();
 
            // compress if requested
            if (MakeZip)
            {
                // The zip is created next to the XML as the name plus .zip. Each NameTransform
                // strips the file's own directory, so the XML and every data file sit at the zip
                // root. Files that no longer exist are skipped, and the .emtx is deleted
                // afterwards, leaving only the zip.
                ZipFile zf = ZipFile.Create(mPath + Path.DirectorySeparatorChar + mName + ".zip");
                zf.BeginUpdate();
                zf.NameTransform = new ZipNameTransform(new FileInfo(TargetFilePath).DirectoryName);
                zf.Add(TargetFilePath);
                foreach (string srcFile in srcFiles)
                {
                    if (File.Exists(srcFile))
                    {
                        zf.NameTransform = new ZipNameTransform(new FileInfo(srcFile).DirectoryName);
                        zf.Add(srcFile);
                    }
                }
                zf.CommitUpdate();
                zf.Close();
 
                File.Delete(TargetFilePath);
            }
        }
 
        /// <summary>
        /// Collects the test description and every descendant record level by level into flat
        /// lists. In debug builds, each Debug.Assert checks that a lookup returned only children of
        /// the current parent.
        /// </summary>
        private TestRunExport MakeExportCollection(DBTestRun tr)
        {
            TestRunExport export = new TestRunExport();
            export.TestRun = tr;
            export.TestDescription = DB.Get().TestDescriptionCollection.FindItemByKey(tr.ForTestLink);
            
            foreach(DBSetRun sr in DB.Get().SetRunCollection.FindForTestRun(tr))
            {
                Debug.Assert(sr.ForRunLink == tr.Key);
                export.SetRuns.Add(sr);
                
                foreach(DBRepRun rr in DB.Get().RepRunCollection.FindForSetRun(sr))
                {
                    Debug.Assert(rr.ForSetRunLink == sr.Key);
                    export.RepRuns.Add(rr);
                    
                    foreach(DBDataset ds in DB.Get().DatasetCollection.FindForRepRun(rr))
                    {
                        Debug.Assert(ds.ForRepRun == rr.Key);
                        export.Datasets.Add(ds);
                        
                        foreach(DBFileMapping fm in DB.Get().FileMappingCollection.FindForDataset(ds))
                        {
                            Debug.Assert(fm.ForDataset == ds.Key);
                            export.FileMappings.Add(fm);
                        }
                    }
                }
            }
            
            return export;
        }
 
        public Dictionary<string, DBTestRun> TestRuns
        {
            get { return mTestRuns; }
        }
 
        /// <summary>
        /// Must name the same file the writer in Do creates, since the zip step adds and deletes
        /// the file by this path.
        /// </summary>
        public string TargetFilePath
        {
            get { return mPath + "\\" + mName + ".emtx"; }
        }
 
        public bool MakeZip
        {
            get { return mMakeZip; }
            set { mMakeZip = value; }
        }
    }
  
    public class XMLImportCmd : CmdBase
    {
        private string mPath;
        private SerializableDictionary<string, TestRunExport> mCollection;
 
        public XMLImportCmd(string inPath)
        {
            mPath = inPath;
            mCollection = new SerializableDictionary<string, TestRunExport>();
        }
 
        /// <summary>
        /// Replaces the collection with the deserialized dictionary. A missing file or malformed
        /// XML throws here and leaves the previous, initially empty, collection in place.
        /// </summary>
        public override void Do()
        {
            base.Do();
 
            StreamReader sr = new StreamReader(new FileStream(mPath, FileMode.Open, FileAccess.Read));
            XmlSerializer xs = new XmlSerializer(typeof(SerializableDictionary<string, TestRunExport>));
            mCollection = (SerializableDictionary<string, TestRunExport>)xs.Deserialize(sr);
            sr.Close();
        }
 
        public SerializableDictionary<string, TestRunExport> ExportCollection
        {
            get { return mCollection; }
        }
    }
  
    /// <summary>
    /// Holds one test run with its records in flat lists rather than nested objects. Parent links
    /// live in the key fields each record carries, as asserted in MakeExportCollection.
    /// </summary>
    public class TestRunExport
    {
        public DBTestDescription TestDescription;
        public DBTestRun TestRun;
        public DBUserItem TestSubject;
        public SerializableList<DBSetRun> SetRuns;
        public SerializableList<DBRepRun> RepRuns;
        public SerializableList<DBDataset> Datasets;
        public SerializableList<DBFileMapping> FileMappings;
 
        /// <summary>
        /// The lists are created up front so MakeExportCollection can add to them directly.
        /// </summary>
        public TestRunExport()
        {
            SetRuns = new SerializableList<DBSetRun>();
            RepRuns = new SerializableList<DBRepRun>();
            Datasets = new SerializableList<DBDataset>();
            FileMappings = new SerializableList<DBFileMapping>();
        }
    }
}
