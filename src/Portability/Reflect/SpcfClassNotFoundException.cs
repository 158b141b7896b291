using System;

namespace Intuit.Jalrato.Foundations.Portability.Reflect
{
    /// <summary>
    /// Thrown when an assembly or a type in it cannot be found.
    /// </summary>
    [Serializable]
    public class SpcfClassNotFoundException : Exception
    {
        public SpcfClassNotFoundException(string message, Exception inner)
            : base(message, inner)
        {}
    }
}
