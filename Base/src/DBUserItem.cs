/*
 * Holds a person known to the test database: name, sex, birth date, size, operator flag, address
 * and picture. Most of these are grouped under "User Specific" for a property editor, in the order
 * PropertyOrder gives. The key constructor loads one EWUser row and its extra properties from
 * EWUserProp, and rebuilds the picture from its stored text form. CommitModificationsInternal
 * turns the picture back into text, inserts or updates the row, rereads the server timestamps and
 * then commits the extra properties.
 */
using System;
using System.Data.SqlServerCe;
using System.Drawing;
using System.ComponentModel;

using Utilities;

namespace Base
{
    public class DBUserItem : DBItemBase
    {
        private string mFirstName = "";
        [Category("User Specific")]
        [PropertyOrder(101)]
        [DisplayName("First name")]
        public string FirstName
        {
            get { return mFirstName; }
            set { mFirstName = value; }
        }

        private string mLastName = "";
        [Category("User Specific")]
        [PropertyOrder(102)]
        [DisplayName("Last name")]
        public string LastName
        {
            get { return mLastName; }
            set { mLastName = value; }
        }

        /// <summary>
        /// New users default to male and operator, with weight and height 0, until these are set.
        /// </summary>
        private bool mIsSexMale = true;
        [Category("User Specific")]
        [PropertyOrder(103)]
        [DisplayName("Is this user male?")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool IsSexMale
        {
            get { return mIsSexMale; }
            set { mIsSexMale = value; }
        }

        /// <summary>
        /// A fixed default computed from DateTime.MaxValue rather than the current time, so every
        /// unsaved user starts with the same birth date.
        /// </summary>
        private DateTime mDateOfBirth = DateTime.MaxValue.AddYears(-7950);
        [Category("User Specific")]
        [PropertyOrder(104)]
        [DisplayName("User date of birth")]
        public DateTime DateOfBirth
        {
            get { return mDateOfBirth; }
            set { mDateOfBirth = value; }
        }

        private int mWeightLbs = 0;
        [Category("User Specific")]
        [PropertyOrder(105)]
        [DisplayName("User weight in lbs")]
        public int WeightLbs
        {
            get { return mWeightLbs; }
            set { mWeightLbs = value; }
        }

        private int mHeightInches = 0;
        [Category("User Specific")]
        [PropertyOrder(106)]
        [DisplayName("User height in inches")]
        public int HeightInches
        {
            get { return mHeightInches; }
            set { mHeightInches = value; }
        }

        private bool mIsOperator = true;
        [Category("User Specific")]
        [PropertyOrder(107)]
        [DisplayName("Is this user an operator?")]
        [TypeConverter(typeof(BooleanYesNoConverter))]
        public bool IsOperator
        {
            get { return mIsOperator; }
            set { mIsOperator = value; }
        }

        private string mAddressLine1 = "";
        [Category("User Specific")]
        [PropertyOrder(108)]
        [DisplayName("Address line 1")]
        public string AddressLine1
        {
            get { return mAddressLine1; }
            set { mAddressLine1 = value; }
        }

        private string mAddressLine2 = "";
        [Category("User Specific")]
        [PropertyOrder(109)]
        [DisplayName("Address line 2")]
        public string AddressLine2
        {
            get { return mAddressLine2; }
            set { mAddressLine2 = value; }
        }

        /// <summary>
        /// Defaults to the users image in the assembly resources. With no Category or
        /// PropertyOrder, this property is not placed in the "User Specific" group.
        /// </summary>
        private Image mPicture = Base.Properties.Resources.users;
        public Image Picture
        {
            get { return mPicture; }
            set { mPicture = value; }
        }

        /// <summary>
        /// Leaves every field at its initializer value. Name and Description are inherited and keep
        /// whatever the base class gives them.
        /// </summary>
        public DBUserItem()
        {
        }

        /// <summary>
        /// Assigns each argument through its property and leaves the key untouched.
        /// </summary>
        public DBUserItem(string inName, string inFirst, string inLast, string inDescription, bool inIsSexMale, DateTime inDOB, int inWeightLbs, int inHeightInches, bool inIsOperator, string inAddressLine1, string inAddressLine2, Image inPicture)
        {
            this.Name = inName;
            this.FirstName = inFirst;
            this.LastName = inLast;
            this.Description = inDescription;
            this.IsSexMale = inIsSexMale;
            this.DateOfBirth = inDOB;
            this.WeightLbs = inWeightLbs;
            this.HeightInches = inHeightInches;
            this.IsOperator = inIsOperator;
            this.AddressLine1 = inAddressLine1;
            this.AddressLine2 = inAddressLine2;
            this.Picture = inPicture;
        }

        /// <summary>
        /// Reads one EWUser row by key. The casts need IsSexMale and IsOperator as bit, WeightLbs
        /// and HeightInches as 32-bit integers, and no nulls in any column. The Picture text is
        /// turned back into an image by the Utilities counterpart of the conversion used when
        /// saving.
        /// </summary>
        public DBUserItem(long key)
        {
            mKey = key;
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT 
                    Name, FirstName, LastName, Description,
                    IsSexMale, DateOfBirth, WeightLbs, HeightInches,
                    IsOperator, AddressLine1, AddressLine2, Picture,
                    DateCreated, DateModified FROM EWUser WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", key);

                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                this.Name = (string)rdr[0];
                this.FirstName = (string)rdr[1];
                this.LastName = (string)rdr[2];
                this.Description = (string)rdr[3];
                this.IsSexMale = (bool)rdr[4];
                this.DateOfBirth = (DateTime)rdr[5];
                this.WeightLbs = (int)rdr[6];
                this.HeightInches = (int)rdr[7];
                this.IsOperator = (bool)rdr[8];
                this.AddressLine1 = (string)rdr[9];
                this.AddressLine2 = (string)rdr[10];
                this.Picture = Utilities.Utilities.MakeImageFromString((string)rdr[11]);
                this.DateCreated = (DateTime)rdr[12];
                this.DateModified = (DateTime)rdr[13];

                // Extra properties are read on the same connection, and only after the main row
                // has been read.
                LoadProperties(conn, "EWUserProp", "EWUserID");
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }

        /// <summary>
        /// Writes the user as one row, choosing INSERT or UPDATE by counting rows with the current
        /// key. The picture is stored as the string made by MakeStringFromImage.
        /// </summary>
        protected override void CommitModificationsInternal()
        {
            SqlCeConnection conn = null;
            try
            {
                conn = DB.Get().GetConnection();
                SqlCeCommand cmd = new SqlCeCommand(@"SELECT COUNT(*) FROM EWUser
                    WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", Key);
                int count = (int)cmd.ExecuteScalar();
                if (count == 0)
                {
                    cmd = new SqlCeCommand(@"INSERT INTO EWUser
                        (Name, FirstName, LastName, Description,
                        IsSexMale, DateOfBirth, WeightLbs, HeightInches,
                        IsOperator, AddressLine1, AddressLine2, Picture,
                        DateCreated, DateModified)
                        VALUES
                        (@name, @first, @last, @desc, 
                        @ismale, @dob, @weight, @height,
                        @isoperator, @addr1, @addr2, @pic,
                        GETDATE(), GETDATE())", conn);
                }
                else
                {
                    cmd = new SqlCeCommand(@"UPDATE EWUser SET
                        Name=@name, FirstName=@first, LastName=@last, Description=@desc,
                        IsSexMale=@ismale, DateOfBirth=@dob, WeightLbs=@weight, HeightInches=@height,
                        IsOperator=@isoperator, AddressLine1=@addr1, AddressLine2=@addr2, Picture=@pic,
                        DateModified=GETDATE()
                        WHERE ID=@id", conn);
                    cmd.Parameters.Add("@id", Key);
                }

                cmd.Parameters.Add("@name", Name);
                cmd.Parameters.Add("@first", FirstName);
                cmd.Parameters.Add("@last", LastName);
                cmd.Parameters.Add("@desc", Description);
                cmd.Parameters.Add("@ismale", IsSexMale);
                cmd.Parameters.Add("@dob", DateOfBirth);
                cmd.Parameters.Add("@weight", WeightLbs);
                cmd.Parameters.Add("@height", HeightInches);
                cmd.Parameters.Add("@isoperator", IsOperator);
                cmd.Parameters.Add("@addr1", AddressLine1);
                cmd.Parameters.Add("@addr2", AddressLine2);
                cmd.Parameters.Add("@pic", Utilities.Utilities.MakeStringFromImage(Picture));
                cmd.ExecuteNonQuery();

                // A new row's identity replaces the key before the timestamp reread and before the
                // extra properties are committed, so both find the new ID.
                if (count == 0)
                {
                    cmd = new SqlCeCommand(@"SELECT @@IDENTITY", conn);
                    mKey = Convert.ToInt64(cmd.ExecuteScalar());
                }

                // GETDATE() is evaluated by the database, so both dates are reread. An update
                // leaves DateCreated as first stored.
                cmd = new SqlCeCommand(@"SELECT DateCreated, DateModified FROM
                    EWUser WHERE ID=@id", conn);
                cmd.Parameters.Add("@id", Key);
                SqlCeDataReader rdr = cmd.ExecuteReader();
                rdr.Read();
                this.DateCreated = (DateTime)rdr[0];
                this.DateModified = (DateTime)rdr[1];

                CommitPropertyModifications(conn, "EWUserProp", "EWUserID");
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }
        }
    }

}
