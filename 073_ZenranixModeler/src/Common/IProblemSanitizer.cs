using Zenranix.Modeler.Core;
using System.Collections.Generic;
#nullable enable

namespace Zenranix.Modeler.Common
{
	/// <summary>
	/// Sanitizes the problems before showing them to an end user.
	/// </summary>
	/// <remarks>
	/// Use this to remove false positive errors caused by/relying on errors/stale data.
	/// <br/>
	/// There can be multiple sanitizers for different `IDocumentType`-s.
	/// </remarks>
	public interface IProblemSanitizer
	{
		/// <summary>
		/// Returns the problems to show. Callers use the returned sequence in place of the input.
		/// </summary>
		IEnumerable<Problem> SanitizeProblems(IProject project, IEnumerable<Problem> problems);
	}
}
