/*
 * Declares a consumed app service document: a named document with a typed identifier that lists
 * the actions it offers.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.AppServices
{
	public interface IConsumedAppService : INamedDocument
	{
		Identifier<IConsumedAppService> TypedIdentifier { get; }
		IEnumerable<IAppServiceAction> Actions { get; }
	}
}
