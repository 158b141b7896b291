using System;

namespace Intuit.Jalrato.Foundations.Primary.ExceptionHandling {


	/// <summary>
	/// EXCEPTION HANDLING SERVICE<br/>
	/// The Exception Handling Service (SpcfExceptionHandling) is a framework 
	/// that allows the handling of .NET Framework exceptions to 
	/// be implemented through a service.<br/>
	/// <br/>
	/// Exception Handling Service provides the ability for
	/// application developers to specify exception handling 
	/// requirements, including logging and replacement exceptions,
	/// without embedding that logic in the exception handling code.<br/>
	/// <br/>
	/// The Exception Handling Service introduces the concept of exception
	/// policies. Policies are a set of exceptions and a handling
	/// method to specify how each type of exception should be handled.<br/>
	/// <br/>
	/// When an exception has been identified for special handling,
	/// options are available for how that exception is handled.
	/// For example, one approach might be to log the original exception, 
	/// hide the original exception, and then replace the original exception 
	/// with a custom exception.<br/>
	/// <br/>
	/// <OL>
	/// <LI><STRONG>Policies (ISpcfPolicy and SpcfPolicy)</STRONG></LI>
	/// <UL>
	/// <LI>HandleException</LI>
	/// <LI>AddHandler</LI>
	/// </UL>
	/// </OL>
	/// <br/><br/>
	/// 
	/// </summary>
	internal class NamespaceDoc {
		/// <summary>
		/// Holds the namespace summary above and has no behaviour of its own. The summary describes
		/// policies as named sets of handlers that decide how each exception type is handled, for
		/// example by logging it and replacing it with a custom exception.
		/// </summary>
		public NamespaceDoc() {
		}
	}

}
