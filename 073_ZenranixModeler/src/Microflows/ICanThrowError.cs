/*
 * Document object with error handling: a settable type, a default type, the allowed types as a
 * read-only list, and whether it throws a custom error.
 */
using System.Collections.Generic;
using System.Security.Principal;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public interface ICanThrowError : IDocumentObject
	{
		bool ThrowsCustomError { get; }
		ErrorHandlingType ErrorHandlingType { get; set; }
		ErrorHandlingType DefaultErrorHandlingType { get; }
		IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes();
	}
}
