using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Pages
{
	using Zenranix.Modeler.Undo;

	/// <summary>
	/// Element that contributes page variables. CollectVariables reports them to the given
	/// collector.
	/// </summary>
	public interface IPageVariableProvider : IDocumentObject
	{
		/// <summary>
		/// Adds variables that are available in or for this object.
		/// </summary>
		void CollectVariables(IPageVariableCollector collector);
	}
}
