using System.Collections.Generic;

namespace Intuit.Jalrato.Foundations.Portability.Collections
{
    /// <summary>
    /// The iterator of SpcfArrayList: it reads the list by position, so elements added while it
    /// walks are still reached.
    /// </summary>
    internal class SpcfArrayListIterator<T> : ISpcfIterator<T>
    {
        private List<T> mItems;
        private int mPosition;

        internal SpcfArrayListIterator(List<T> items)
        {
            mItems = items;
        }

        public bool HasNext()
        {
            return mPosition < mItems.Count;
        }

        public T Next()
        {
            return mItems[mPosition++];
        }
    }
}
