/*
 * A string-to-string dictionary built on SerializableDictionary, adding only a parameterless
 * constructor.
 */
using Base;

namespace Base
{
    public class PersistentPropertySet : SerializableDictionary<string, string>
    {
        public PersistentPropertySet()
            : base()
        {
        }
    }
}
