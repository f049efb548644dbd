/*
 * One search condition, made of a column, a comparator and the WinForms control that holds the
 * value. PerformSearch builds SELECT ID FROM table WHERE column operator @compare, passes the
 * control's text as the parameter, and wraps each matching ID with the table name as a
 * DBSearchResult.
 */
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace Base
{
    public class DBSearchOperation
    {
        private DBSearchColumn      mCol;
        private DBSearchComparator  mComp;
        /// <summary>
        /// Only its Text is used, and it is read when PerformSearch runs, not when the object is
        /// built.
        /// </summary>
        private Control             mVal;

        public DBSearchOperation(DBSearchColumn inCol, DBSearchComparator inComp, Control inVal)
        {
            mCol = inCol;
            mComp = inComp;
            mVal = inVal;
        }

        public List<DBSearchResult> PerformSearch()
        {
            SqlCeConnection conn = null;
            List<DBSearchResult> results = new List<DBSearchResult>();
            try
            {
                conn = DB.Get().GetConnection();
                // For example, column Name of EWProject with SimilarTo gives "SELECT ID FROM
                // EWProject WHERE Name LIKE @compare".
                SqlCeCommand comm = new SqlCeCommand("SELECT "  +
                    "ID FROM " + mCol.TableName +
                    " WHERE " + mCol.ColumnName + mComp.GetOperator() + "@compare", conn);
                // SimilarTo turns the text into a substring match, so "abc" is sent as "%abc%";
                // every other comparator sends the text unchanged.
                if (mComp.ComparatorType == DBComparatorType.SimilarTo)
                    comm.Parameters.Add("@compare", "%" + mVal.Text + "%");
                else
                    comm.Parameters.Add("@compare", mVal.Text);

                SqlCeDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    // Each hit records its table, so GetDBItem can later build the right item
                    // type.
                    results.Add(new DBSearchResult((long)reader[0], mCol.TableName));
                }
                reader.Close();
            }
            catch (SqlCeException ex)
            {
                throw new DBException(ex);
            }

            return results;
        }
    }
}
