using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.CallableDocument;

namespace Zenranix.Modeler.Microflows
{
	/// <summary>
	/// UIName sets "Parameter" as the name shown for this interface.
	/// </summary>
	[UIName("Parameter")]
	public interface IMicroflowParameter : IMicroflowObject, IIdentifiable, ICallableDocumentParameter
	{
		DataType Type { get; }

		/// <summary>
		/// The documentation of the parameter, exported with the documentation of its microflow.
		/// </summary>
		string Documentation { get; }
	}
}
