namespace Intuit.Jalrato.Foundations.Portability.Collections
{
    /// <summary>
    /// Walks a collection once, from the first element to the last.
    /// </summary>
    public interface ISpcfIterator<T>
    {
        bool HasNext();

        T Next();
    }
}
