/*
 * Declares an empty internal class with no members in this namespace.
 */
namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.TypeConverters
{
    class NamespaceDoc
    {
    }
}
