/*
 * Binds a DBProjectItem collection to the EWProject table with no extra queries.
 */
namespace Base
{
    public class DBProjectCollection : DBCollectionBase<DBProjectItem>
    {
        public DBProjectCollection() : base("EWProject")
        {}
    }
}
