namespace Intuit.Jalrato.Foundations.PrimarySpecific.ExceptionHandling.Config
{
	/// <summary>
	/// This class exists to provide some .NET specific documentation.  The type is completely
	/// irrelavent as all of the classes in this directory are .NET specific.  The same namespace
	/// is declared for all classes in this directory.
	/// </summary>
	internal class NamespaceDoc
	{
		/// <summary>
		/// Empty constructor; the type exists only to carry the namespace documentation.
		/// </summary>
		public NamespaceDoc()
		{
		}
	}
}
