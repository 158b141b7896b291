/*
 * Declares an empty internal class with only a parameterless constructor.
 */
namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Policies {
	internal class NamespaceDoc {
		public NamespaceDoc() {
		}
	}
}
