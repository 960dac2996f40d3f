/*
 * Interfaces for a tree of export mapping elements. A container lists its child elements and
 * accepts new ones. A container element also points back to its own container and carries
 * occurrence, nillability, choice and source settings.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	public interface IExportMappingElementContainer : IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext
	{
		IEnumerable<ExportMappingElement> Children { get; }
		void AddChild(ExportMappingElement newMe);
	}

	public interface IExportMappingElementContainerElement : IExportMappingElementContainer
	{
		IExportMappingElementContainer Container { get; }
		bool IsMany { get; }
		int MinOccurs { get; }
		bool Nillable { get; }
		bool IsChoiceAlternative { get; }
		ExportEntitySource ExportEntitySource { get; }
		string Occurrence { get; }
		bool MustBeMapped { get; }
	}
}
