using System.Collections.Generic;

namespace Intuit.Jalrato.Foundations.Portability.Collections
{
    /// <summary>
    /// An ordered list that allows duplicates and null.
    /// </summary>
    public class SpcfArrayList<T>
    {
        private List<T> mItems = new List<T>();

        protected SpcfArrayList()
        {}

        public static SpcfArrayList<T> CreateInstance()
        {
            return new SpcfArrayList<T>();
        }

        public virtual void Add(T item)
        {
            mItems.Add(item);
        }

        /// <summary>
        /// Compares with Equals.
        /// </summary>
        public virtual bool Contains(T item)
        {
            return mItems.Contains(item);
        }

        /// <summary>
        /// Removes the first element equal to item, if there is one.
        /// </summary>
        public virtual void Remove(T item)
        {
            mItems.Remove(item);
        }

        /// <summary>
        /// A new iterator on each read, over the live list.
        /// </summary>
        public virtual ISpcfIterator<T> Iterator
        {
            get { return new SpcfArrayListIterator<T>(mItems); }
        }
    }
}
