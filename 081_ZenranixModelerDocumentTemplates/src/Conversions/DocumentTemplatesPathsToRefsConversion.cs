/*
 * Copies the old path value of every stored entity widget, attribute widget, grid column and sort
 * item in the project into its current path property, and collects the documents those objects
 * belong to, then calls FixIDs once per collected document after all copies are done.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.DocumentTemplates.Conversions {
	/// <summary>
	/// Migrate from attribute paths to references. 
	/// </summary>
	class DocumentTemplatesPathsToRefsConversion : OneTimeConversionBase {
		
		public override string Name => nameof(DocumentTemplatesPathsToRefsConversion);
		
		public override void Convert(Core.IProject project) {
			// A set, so a document holding many converted objects is passed to FixIDs only once.
			var documents = new HashSet<Common.IDocument>();
			foreach (var entityWidget in project.GetAllStorageObjects<EntityWidget>()) {
				documents.Add(entityWidget.GetDocument());
				entityWidget.EntityPath = entityWidget.OldEntityPath;
			}
			foreach (var attributeWidget in project.GetAllStorageObjects<AttributeWidget>()) {
				documents.Add(attributeWidget.GetDocument());
				attributeWidget.AttributePath = attributeWidget.OldAttributePath;
			}
			foreach (var dataGridColumn in project.GetAllStorageObjects<DataGridColumn>()) {
				documents.Add(dataGridColumn.GetDocument());
				dataGridColumn.AttributePath = dataGridColumn.OldAttributePath;
			}
			foreach (var docGridSortPath in project.GetAllStorageObjects<DocGridSortItem>()) {
				documents.Add(docGridSortPath.GetDocument());
				// Unlike the other three loops, a null old path here keeps the current
				// AttributePath instead of overwriting it with null.
				docGridSortPath.AttributePath = docGridSortPath.OldAttributePath ?? docGridSortPath.AttributePath;
			}
			foreach (var document in documents) {
				FixIDs(document);
			}
		}
	}
}
