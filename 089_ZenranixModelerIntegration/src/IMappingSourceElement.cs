using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Integration
{
	public interface IMappingSourceElement : IElement, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, Zenranix.ModelSDK.Structures.IElement
	{
		/// <summary>
		/// Only element type Array counts, so wrappers do not (implementers answer
		/// ElementType == ElementType.Array; net48 has no default interface members).
		/// </summary>
		bool IsArray { get; }
	}
}
