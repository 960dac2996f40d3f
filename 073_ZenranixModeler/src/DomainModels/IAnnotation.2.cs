using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.DomainModels
{
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Gateway;
	using Zenranix.Modeler.Utility;

	/// <summary> 
	/// Interface IAnnotation
	///</summary>
	public partial interface IAnnotation
		:
			IDocumentObject,
			IUndoManagerProvider,
			Zenranix.Modeler.Storage.IStorageObject,
			Zenranix.Modeler.Common.IHelpPageNameProvider,
			Zenranix.Modeler.Projects.IHasContext,
            Zenranix.ModelSDK.Structures.IElement
    {
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>The width.</value>
		int Width
		{
			// Width of the annotation on the domain model diagram.
			get;
			set;
		}

		/// <summary>
		/// Gets the container.
		/// </summary>
		/// <value>The container.</value>
		IDomainModel Container
		{
			// Read-only: the domain model that holds this annotation.
			get;
		}

		/// <summary>
		/// Gets or sets the caption.
		/// </summary>
		/// <value>The caption.</value>
		string Caption
		{
			// Text shown inside the annotation.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the location.
		/// </summary>
		/// <value>The location.</value>
		Location Location
		{
			// Position on the diagram; set it when moving the annotation.
			get;
			set;
		}
	}
}
