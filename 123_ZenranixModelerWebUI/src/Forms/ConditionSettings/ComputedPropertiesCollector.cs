/*
 * Gathers, for each widget under a conditions root, the computed visibility and editability
 * expressions and returns them as one array. The iterator walks the root with a predicate that
 * accepts the root itself but rejects any other IConditionsRootWidget. The root is then dropped
 * from the results, and widgets that have neither expression are left out.
 */
namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
	using System.Linq;

	using Zenranix.Modeler.Microflows.Expressions;
	using Zenranix.Modeler.WebUI.Forms.Elements;
	using Zenranix.Modeler.WebUI.Forms.Exporter;
	using Zenranix.Modeler.WebUI.Forms.Exporter.WidgetIterator;

	internal class ComputedPropertiesCollector
	{
		private readonly IIdentifiedElementsIterator identifiedElementsIterator;

		public ComputedPropertiesCollector(IIdentifiedElementsIterator identifiedElementsIterator)
		{
			this.identifiedElementsIterator = identifiedElementsIterator;
		}

		/// <summary>
		/// A widget that is only IConditionallyVisible, or whose settings have no computed
		/// expression, gets null through the ?. chain; for example, a widget with a visibility
		/// expression and no editability yields (id, expr, null) and is still kept.
		/// </summary>
		public ComputedProperties[] CollectComputedProperties(IConditionsRootWidget rootWidget)
		{
			return this.identifiedElementsIterator
			           .SelectElements(rootWidget, w => w == rootWidget || !(w is IConditionsRootWidget))
			           .Where(iw => iw.FormElement != rootWidget)
			           .Select(iw => new ComputedProperties(
				           iw.Id,
				           (iw.FormElement as IConditionallyVisible)?.ConditionalVisibilitySettings?.ComputedExpression
				                                                    ?.Expr,
				           (iw.FormElement as IConditionallyEditable)?.ConditionalEditabilitySettings?.ComputedExpression
				                                                     ?.Expr
			           ))
			           .Where(cp => cp.Visible != null || cp.Editable != null)
			           .ToArray();
		}

		#region Nested Classes

		public class ComputedProperties
		{
			public ComputedProperties(string widgetId, Expr visible, Expr editable)
			{
				this.WidgetId = widgetId;
				this.Visible = visible;
				this.Editable = editable;
			}

			public string WidgetId { get; }
			public Expr Visible { get; }
			public Expr Editable { get; }
		}

		#endregion
	}
}
