using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
	public static class GotoPageGenerator
	{
		public static void RegisterGenerateGotoPageAction(ReferenceSelector referenceSelector, TaskRegistry registry, string categoryName) {
			// The action is always registered, but it is enabled only when the attribute path
			// resolves. Otherwise the reason is shown.
			bool attributeSelected = (referenceSelector.AttributePath != null &&
			                          referenceSelector.AttributePath.AttributeId != null &&
			                          referenceSelector.AttributePath.AttributeId.ApplyResolve(referenceSelector) != null);
			const string description = "Generate go-to page...";
			registry.RegisterAction(description, delegate {
				// A single undo step covers both the new page and the PageId change.
				UndoManager.Do(referenceSelector, "generate go-to page", delegate {
					GenerateGotoPage(referenceSelector);
				});
			}, categoryName, Zenranix.Modeler.Utility.Result.Conditional(attributeSelected, "No valid attribute selected.")); 
		}

		private static void GenerateGotoPage(ReferenceSelector referenceSelector) {
			FormBase form = (FormBase) referenceSelector.GetDocument();
			IEntity entity = referenceSelector.AttributePath.AttributeId.ApplyResolve(referenceSelector).Container;
			// The "_NewEdit" suffix matches the edit-page identifier that OverviewPageGenerator
			// gives its New and Edit buttons. The page is made as the page settings' "Generate page"
			// makes one: for the platform of the selector's page, in the default language.
			Documents.Pages.Page page = EditPageGenerator.Generate(form.Container, entity, form.GetPlatform(), form.GetProject().Settings.LanguageSettings.DefaultLanguageCode).ValueOrDefault();
			// If no page was created, the selector keeps its previous go-to page.
			if (page != null) {
				referenceSelector.GotoPageSettings.PageId = page.Identifier;
			}
		}
	}
}
