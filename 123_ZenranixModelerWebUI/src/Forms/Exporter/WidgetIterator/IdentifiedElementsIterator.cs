/*
 * Walks a widget tree depth-first and builds a flat list that pairs each visited form element with
 * the export ID the export context gives it. A snippet call widget is not listed itself. The walk
 * goes into the called snippet's widget instead, using a context with that call pushed, so the
 * snippet's elements are identified under that context. The callback's boolean result decides
 * whether a listed element's children are visited. Only containers the caller's predicate accepts
 * are opened.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Exporter.WidgetIterator {
	internal class IdentifiedElementsIterator : IIdentifiedElementsIterator {
		private readonly IExportContext exportContext;
		public IdentifiedElementsIterator(IExportContext exportContext)	{
			this.exportContext = exportContext;
		}

		private void CollectElements(IStorageObject rootWidget, IExportContext context, Func<IFormsElement, bool> includeNestedElementsPredictate, ICollection<IdentifiedFormElement> result) {
			rootWidget.ForEachStorageObjectDo<IFormsElement>(
				formElement => {
					// For elements that are not snippet call widgets, the as-cast yields null
					// before Apply runs.
					var snippetCall = (formElement as SnippetCallWidget).Apply(widget => widget.SnippetCall);
					if (snippetCall != null) {
						if (snippetCall.Snippet.Widget != null) {
							CollectElements(snippetCall.Snippet.Widget, context.PushCall(snippetCall), includeNestedElementsPredictate, result);
						}
						// Returning false keeps the walk out of the call widget's own children.
						// Its contents are reached only through the recursive call above.
						return false;
					}
					result.Add(IdentifyFormElement(formElement, context));
					// Non-containers always return false, and containers return the predicate's
					// verdict, so a predicate that returns false keeps the list to the top level.
					return formElement is IFormsElementContainer && includeNestedElementsPredictate(formElement);
				});
		}

		private IdentifiedFormElement IdentifyFormElement(IFormsElement formElement, IExportContext context) {
			return new IdentifiedFormElement (formElement, context.GetExportID (formElement));
		}

		/// <summary>
		/// Each call starts from the export context given to the constructor and fills a new list.
		/// </summary>
		public IEnumerable<IdentifiedFormElement> SelectElements(IDocumentObject rootWidget, Func<IFormsElement, bool> includeNestedElementsPredictate) {
			var prefix = new List<IdentifiedFormElement>();
			CollectElements (rootWidget, exportContext, includeNestedElementsPredictate, prefix);
			return prefix;
		}
	}
}
