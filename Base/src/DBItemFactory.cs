using System;

namespace Base
{
    /**
     * Implements the factory pattern for the DBItems (and their subclasses). The normal
     * way to create a DBItem with a key value is to call CreateItemFromKey(long i) with
     * the type you want instantiated (DBProjectItem, DBSystemItem, etc.). The factory pattern
     * solves the problem that you can't explicitly call T's constructor if you just have
     * a generic type. (Not statically anyway).
     */
    public class DBItemFactory<T> where T : DBItemBase
    {
        /// <summary>
        /// T must have a public constructor taking one long. Otherwise Activator throws at run
        /// time, not at compile time.
        /// </summary>
        public static T CreateItemFromKey(long i)
        {
            return (T) Activator.CreateInstance(typeof(T), i);
        }
    }
}
