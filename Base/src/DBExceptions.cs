/*
 * Shared enumerations for database comparisons, collection change reasons and database error
 * categories.
 */
using System.Windows.Forms;

namespace Base
{
    public enum DBComparatorType { LessThan, EqualTo, GreaterThan, Exactly, SimilarTo, Before, After };

    /// <summary>
    /// Values are 0, 1 and 2 in declared order.
    /// </summary>
    public enum EDBCollectionChangedReason { eAdded, eDeleted, eModified }

    /// <summary>
    /// Members take the default numbering 0 to 3.
    /// </summary>
    public enum DBExceptionType
    {
        DB_CANNOT_PERFORM,
        DB_BAD_DATA,
        DB_NOT_ACCESSIBLE,
        DB_GENERAL_ERROR
    }
}
