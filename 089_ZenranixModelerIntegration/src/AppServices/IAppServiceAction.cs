/*
 * Describes one action of a consumed app service as a named, identifiable, storable document
 * object that supplies its owning service, a caption, an image, a description, a return type, a
 * linked microflow and its parameters.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.AppServices
{
	public interface IAppServiceAction : IDocumentObject, IUndoManagerProvider, IHelpPageNameProvider, IIdentifiable, INamedObject, IStorageObject, IHasContext
	{
		/// <summary>
		/// The consumed service whose Actions enumeration includes this action.
		/// </summary>
		IConsumedAppService Container { get; }
		Identifier<IAppServiceAction> TypedIdentifier { get; }
		string Caption { get; }
		Image Image { get; }
		string Description { get; }
		DataType ReturnType { get; }
		IMicroflow Microflow { get; }
		IEnumerable<IAppServiceActionParameter> Parameters { get; }
	}
}
