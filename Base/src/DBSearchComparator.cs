/*
 * Pairs a comparison kind with two forms. ToString gives a lowercase phrase for display.
 * GetOperator gives the SQL operator that DBSearchOperation places between the column name and its
 * parameter. SimilarTo also makes DBSearchOperation wrap the value in wildcards.
 */
namespace Base
{
    public class DBSearchComparator
    {
        /// <summary>
        /// Set once in the constructor; for a DBComparatorType value not listed in the switch it
        /// stays null, and ToString then returns null.
        /// </summary>
        private string mComparatorString;
        private DBComparatorType mComparatorType;

        public DBSearchComparator(DBComparatorType inType)
        {
            mComparatorType = inType;
            switch (mComparatorType)
            {
                case DBComparatorType.LessThan:
                    mComparatorString = "less than";
                    break;
                case DBComparatorType.EqualTo:
                    mComparatorString = "equal to";
                    break;
                case DBComparatorType.GreaterThan:
                    mComparatorString = "greater than";
                    break;
                // Exactly and EqualTo differ only in their phrase; both produce "=".
                case DBComparatorType.Exactly:
                    mComparatorString = "exactly";
                    break;
                case DBComparatorType.SimilarTo:
                    mComparatorString = "similar to";
                    break;
                // Before and After share the operators of LessThan and GreaterThan and differ only
                // in wording.
                case DBComparatorType.Before:
                    mComparatorString = "before";
                    break;
                case DBComparatorType.After:
                    mComparatorString = "after";
                    break;
            }
        }
        public override string ToString()
        {
            return mComparatorString;
        }

        public string GetOperator()
        {
            switch (mComparatorType)
            {
                case DBComparatorType.LessThan:
                    return "<";
                case DBComparatorType.EqualTo:
                    return "=";
                case DBComparatorType.GreaterThan:
                    return ">";
                case DBComparatorType.Exactly:
                    return "=";
                case DBComparatorType.SimilarTo:
                    // The spaces matter because the operator is placed directly between the column
                    // name and @compare: this gives "Name LIKE @compare", whereas without them it
                    // would give "NameLIKE@compare".
                    return " LIKE ";
                case DBComparatorType.Before:
                    return "<";
                case DBComparatorType.After:
                    return ">";
                // Any other comparator falls back to equality.
                default:
                    return "=";
            }
        }

        public DBComparatorType ComparatorType
        {
            get { return mComparatorType; }
        }
    }
}
