/*
 * Declares a domain-model annotation with a caption, a location and a width, owned by a domain
 * model.
 */
#nullable disable
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{ 
	public interface IAnnotation : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement, IHasExportLevel
	{
		/// <summary>
		/// Width can be set independently of Location.
		/// </summary>
		int Width { get; set; }
		IDomainModel Container { get; }
		string Caption { get; set; }
		Zenranix.Modeler.Common.Location Location { get; set; }
	}
}
