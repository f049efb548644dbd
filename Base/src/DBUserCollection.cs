/*
 * Binds user items to the EWUser table through the generic collection base.
 */
using System.Data.SqlServerCe;

namespace Base
{
    public class DBUserCollection : DBCollectionBase<DBUserItem>
    {
        public DBUserCollection()
            : base("EWUser")
        {
        }
    }
}
