/*
 * Collection bound to the EWTestDescription table for DBTestDescription items.
 */
using System.Data.SqlServerCe;

namespace Base {
    public class DBTestDescriptionCollection : DBCollectionBase<DBTestDescription> {
        public DBTestDescriptionCollection()
            : base("EWTestDescription") {
        }
    }
}
