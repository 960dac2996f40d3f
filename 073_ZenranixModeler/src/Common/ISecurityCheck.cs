using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Implementation of this interface are run once for every change in a document; any storage objects that object checks
	/// must implement IDocumentObject.
	/// Regular modeler extensions do not need to implement this; it is implemented by designers.
	/// </summary>
	/// <remarks>
	/// When adding/removing/changing checks like these, also think about extending CheckAllTest or CheckAllTestSecurity for that
	/// case.</remarks>
	public interface ISecurityCheck
	{
		/// <summary>
		/// Executes all consistency/security checks that can be automatically performed in this document class
		/// </summary>
		/// <param name="project">The project in which this document resides</param>
		/// <param name="problems">The IProblems object to which to add any consistency or security errors found</param>
		void Check(IProject project, IProblems problems);
	}
}
