/*
 * Declares an empty internal class with only a parameterless constructor.
 */
namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling.Profiling {
	internal class NamespaceDoc {
		public NamespaceDoc() {
		}
	}
}
