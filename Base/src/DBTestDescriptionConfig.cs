/*
 * Keeps a named configuration object for a test description and project, storing it in
 * EWTestDescriptionConfig as Base64 text of a GZip-compressed BinaryFormatter stream. Two fields
 * cache the object and its text form, and they are kept in step. Loading by key defers the blob
 * until ConfigObject is first read, and assigning either form replaces the other.
 * CommitModificationsInternal re-encodes the object when its text is missing, then inserts or
 * updates the row and reads back the server timestamps. Binder limits which types may be created
 * when stored text is decoded.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data.SqlServerCe;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

using Utilities;

namespace Base
{
    public class DBTestDescriptionConfig : DBItemBase
    {
        /// <summary>
        /// Base64 text of the compressed stream. It is null after loading by key until ConfigObject
        /// is read, and after ConfigObject is assigned until the next commit.
        /// </summary>
        private string mConfigObject;
        private object mConfigObjectDeserialized;
        private long mTestDescriptionLink;
        private long mProjectLink;

        public DBTestDescriptionConfig()
            : this("Default", "", new object(), 0, 0)
        {
        }

        public DBTestDescriptionConfig(string inName, string inDescription, object inConfig, long inTestDescId, long inProjectId)
        {
            this.Name = inName;
            this.Description = inDescription;
            this.ConfigObject = inConfig;
            this.TestDescriptionLink = inTestDescId;
            this.ProjectLink = inProjectId;
        }

        /// <summary>
        /// Reads every column except ConfigObject and leaves both cached forms null, so the blob is
        /// only fetched and decoded on first access to ConfigObject. The casts expect 64-bit link
        /// columns and non-null dates.
        /// </summary>
        public DBTestDescriptionConfig(long key)
        {
            mKey = key;
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT 
                    Name, Description, EWTestDescriptionID, EWProjectID,
                    DateCreated, DateModified FROM EWTestDescriptionConfig WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", key);

                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                this.Name = (string)rdr[0];
                this.Description = (string)rdr[1];
                mConfigObject = null;
                mConfigObjectDeserialized = null;
                this.TestDescriptionLink = (long)rdr[2];
                this.ProjectLink = (long)rdr[3];
                this.DateCreated = (DateTime)rdr[4];
                this.DateModified = (DateTime)rdr[5];
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }

        /// <summary>
        /// ConfigObject is excluded from XML serialization, so XmlSerializer carries the
        /// configuration through this text form instead, and the setter rebuilds the object when it
        /// is read back.
        /// </summary>
        public string ConfigObjectRaw
        {
            get
            {
                return mConfigObject;
            }
            set
            {
                // Decoding reverses the commit's encoding: Base64 to bytes, GZip inflate, then
                // BinaryFormatter limited by Binder. Malformed Base64 throws FormatException from
                // Convert.
                mConfigObject = value;

                byte[] bytes = Convert.FromBase64String(mConfigObject);
                MemoryStream memStr = new MemoryStream(bytes);
                GZipStream gzStr = new GZipStream(memStr, CompressionMode.Decompress);
                BinaryFormatter bin = new BinaryFormatter();
                bin.Binder = new Binder();
                mConfigObjectDeserialized = bin.Deserialize(gzStr);
            }
        }

        [XmlIgnore]
        public object ConfigObject
        {
            get
            {
                // A null object means it has not been decoded, or that null was assigned. The text
                // is then reread from the row with ID mKey rather than taken from mConfigObject.
                if (mConfigObjectDeserialized == null)
                {
                    SqlCeConnection conn = null;
                    try
                    {
                        conn = DB.Get().GetConnection();
                        SqlCeCommand cmd = new SqlCeCommand(@"SELECT ConfigObject FROM EWTestDescriptionConfig WHERE ID=@id", conn);
                        cmd.Parameters.Add("@id", mKey);

                        SqlCeDataReader rdr = cmd.ExecuteReader();
                        rdr.Read();
                        mConfigObject = (string)rdr[0];
                    }
                    catch (SqlCeException ex)
                    {
                        throw new DBException(ex);
                    }

                    byte[] bytes = Convert.FromBase64String(mConfigObject);
                    MemoryStream memStr = new MemoryStream(bytes);
                    GZipStream gzStr = new GZipStream(memStr, CompressionMode.Decompress);
                    BinaryFormatter bin = new BinaryFormatter();
                    bin.Binder = new Binder();
                    mConfigObjectDeserialized = bin.Deserialize(gzStr);
                }
                return mConfigObjectDeserialized;
            }

            set
            {
                // Clearing the text marks it stale, so the next commit serializes this object
                // instead of writing the old blob. Assigning null clears both forms, and the next
                // read reloads the stored blob.
                mConfigObjectDeserialized = value;
                mConfigObject = null;
            }
        }

        public long TestDescriptionLink
        {
            get
            {
                return mTestDescriptionLink;
            }

            set
            {
                mTestDescriptionLink = value;
            }
        }

        public long ProjectLink
        {
            get
            {
                return mProjectLink;
            }

            set
            {
                mProjectLink = value;
            }
        }

        /// <summary>
        /// First turns the object into text if needed. A COUNT on the current key then picks INSERT
        /// for an unseen key and UPDATE otherwise, and the server-set timestamps are copied back
        /// into this object.
        /// </summary>
        protected override void CommitModificationsInternal()
        {
            // An item loaded by key and never read has neither form. Reading ConfigObject pulls
            // the stored blob, so the row is rewritten with its existing configuration rather than
            // with null.
            if (mConfigObject == null && mConfigObjectDeserialized == null)
            {
                object o = this.ConfigObject;
            }
            // Closing the GZip stream before ToArray writes its final block and footer. ToArray
            // still works on the closed MemoryStream.
            if (mConfigObject == null)
            {
                MemoryStream memStr = new MemoryStream();
                GZipStream gzStr = new GZipStream(memStr, CompressionMode.Compress);
                BinaryFormatter bin = new BinaryFormatter();
                bin.Serialize(gzStr, mConfigObjectDeserialized);
                gzStr.Flush();
                gzStr.Close();

                mConfigObject = Convert.ToBase64String(memStr.ToArray());
            }

            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT COUNT(*) FROM EWTestDescriptionConfig
                    WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", Key);
                int count = (int)cmd.ExecuteScalar();
                // Example: a loaded item with key 7 finds one row and is updated in place, keeping
                // its DateCreated. A key that matches no row gives count 0 and an insert.
                if (count == 0)
                {
                    cmd = new SqlCeCommand(@"INSERT INTO EWTestDescriptionConfig
                        (Name, Description, ConfigObject, EWTestDescriptionID, EWProjectID, DateCreated, DateModified)
                        VALUES
                        (@name, @description, @config, @testid, @proj, GETDATE(), GETDATE())", conn);
                }
                else
                {
                    cmd = new SqlCeCommand(@"UPDATE EWTestDescriptionConfig SET 
                        Name=@name, Description=@description, 
                        ConfigObject=@config, EWTestDescriptionID=@testid, EWProjectID=@proj, DateModified=GETDATE()
                        WHERE ID=@id", conn);
                    cmd.Parameters.Add("@id", Key);
                }

                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@description", Description);
                cmd.Parameters.Add("@config", mConfigObject);
                cmd.Parameters.Add("@testid", TestDescriptionLink);
                cmd.Parameters.Add("@proj", ProjectLink);
                cmd.ExecuteNonQuery();

                // After an insert the new identity replaces mKey, so the timestamp query below and
                // later commits address the new row.
                if (count == 0)
                {
                    cmd = new SqlCeCommand(@"SELECT @@IDENTITY", conn);
                    mKey = Convert.ToInt64(cmd.ExecuteScalar());
                }

                // GETDATE() runs on the server, so both timestamps are reread rather than set
                // locally. An update changes only DateModified.
                cmd = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWTestDescriptionConfig WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", Key);
                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                this.DateCreated = (DateTime)rdr[0];
                this.DateModified = (DateTime)rdr[1];
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
    }

    /// <summary>
    /// Maps type names in a stored stream to types in assemblies already loaded in this AppDomain,
    /// matching assemblies by short name only, so the assembly version recorded in the stream need
    /// not equal the loaded one. Any type that IsAllowed rejects causes an exception.
    /// </summary>
    public class Binder : SerializationBinder
    {
        /// <summary>
        /// Static cache shared by every Binder, keyed by short assembly name. Only successful
        /// lookups are stored, so an assembly that is not loaded is searched for again on each
        /// call.
        /// </summary>
        private static Dictionary<string, Assembly> mTypeToAssemblyMapping = new Dictionary<string, Assembly>();

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type typeToDeserialize = null;
            string sShortAssemblyName = assemblyName.Split(',')[0];
            Assembly assemblyToLookIn;

            if (!mTypeToAssemblyMapping.TryGetValue(sShortAssemblyName, out assemblyToLookIn)) // Cache the assemblies we lookup. They do not change.
            {
                var domains = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies()); // Avoid loading new assemblies
                domains = domains.FindAll(target => sShortAssemblyName == target.FullName.Split(',')[0]); // Filter for assemblies with the same name
                if (domains.Count > 0)
                {
                    // If several loaded assemblies share the short name, the first one returned by
                    // GetAssemblies is used.
                    assemblyToLookIn = domains[0];
                    mTypeToAssemblyMapping.Add(sShortAssemblyName, assemblyToLookIn);
                }
            }

            try
            {
                if (assemblyToLookIn != null)
                    typeToDeserialize = assemblyToLookIn.GetType(typeName); // try load from the assembly we were told to.
            }
            catch (Exception)
            {
                string sOriginalTypename = typeName;
                while (sOriginalTypename.IndexOf("Version=") != -1)
                {
                    int iTokenStart = sOriginalTypename.IndexOf("Version=");
                    int iTokenEnd = sOriginalTypename.IndexOf(",", iTokenStart);
                    sOriginalTypename = sOriginalTypename.Substring(0, iTokenStart) + sOriginalTypename.Substring(iTokenEnd + 1);
                }
                if (assemblyToLookIn != null)
                    typeToDeserialize = assemblyToLookIn.GetType(sOriginalTypename); // Try again.
            }
            // Uses the full names from the stream as a last resort, which may load an assembly not
            // yet in the AppDomain.
            if (typeToDeserialize == null)
                typeToDeserialize = Type.GetType(typeName + ", " + assemblyName);
            // A null answer would let the formatter load the type itself, so a type that may not be read is refused here.
            if (typeToDeserialize == null || !IsAllowed(typeToDeserialize))
                throw new SerializationException("Stored data names a type that may not be read: " + typeName);
            return typeToDeserialize;
        }

        /// <summary>
        /// Stored data holds the program's own classes and the framework's values, strings and
        /// collections; any other framework class (a delegate, a class that acts while it is read)
        /// is refused.
        /// </summary>
        private static bool IsAllowed(Type type)
        {
            // Array elements and generic arguments are checked recursively, and then the generic
            // type itself is checked. So List<MyConfig> passes, while List<Action> fails at its
            // argument.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType)
                foreach (Type argument in type.GetGenericArguments())
                    if (!IsAllowed(argument))
                        return false;
            // Types from assemblies that are neither the core library holding object nor in the
            // GAC count as the program's own and are allowed as they are.
            if (type.Assembly != typeof(object).Assembly && !type.Assembly.GlobalAssemblyCache)
                return true;
            return type.IsValueType || type == typeof(string) ||
                type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic";
        }
    }
}
