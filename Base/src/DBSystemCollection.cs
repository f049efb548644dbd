/*
 * Collection bound to the EWSystem table, holding DBSystemItem records.
 */
namespace Base {
    public class DBSystemCollection : DBCollectionBase<DBSystemItem> {
        public DBSystemCollection()
            : base("EWSystem") {
        }
    }
}
