/*
 * Declares an empty internal class with no state or behavior.
 */
namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Handlers{
	internal class NamespaceDoc {
		public NamespaceDoc() {}
	}
}
