/*
 * Declares an internal class whose only member is an empty public constructor.
 */
namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Exceptions
{
	internal class NamespaceDoc
	{
	    public NamespaceDoc()
        {}
	}
}
