using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath
{
	using Zenranix.Modeler.Projects.Postprocessing;
	using Zenranix.Modeler.WebUI.Pages;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DomainModels.Paths;

	/// <summary>
	/// Shared base for XPath-driven sources: an entity path plus an XPath constraint, with variable
	/// use and postprocess and post-insert hooks from the inherited interfaces.
	/// </summary>
	public interface IXPathSourceBase : IEntityContainer, ISourceVariableContainer, IPageVariableContainer, IPostprocess, IPostInsert
	{
		/// <summary>
		/// Gets the entity path.
		/// </summary>
		EntityPath EntityPath { get; }

		/// <summary>
		/// Gets or sets the XPath constraint.
		/// </summary>
		XPathConstraint XPathConstraint { get; set; }
	}
}
