/*
 * Builds, for a conditions root widget, a map from each condition attribute to a lookup of
 * attribute value to the widget actions that value triggers. The identified elements under the
 * root are walked, excluding nested conditions roots and the root itself. Each widget's
 * conditional visibility and editability settings are flattened into rows of attribute, value and
 * action. The value "(empty)" is stored as an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter.WidgetIterator;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
    class ConditionsCollector
    {
        readonly IIdentifiedElementsIterator identifiedElementsIterator;

        public ConditionsCollector(IIdentifiedElementsIterator identifiedElementsIterator)
        {
            this.identifiedElementsIterator = identifiedElementsIterator;
        }

        /// <summary>
        /// This pairs the id of an identified widget with an action word: show, hide, enable or
        /// disable.
        /// </summary>
        public class ConditionAction
        {
            public ConditionAction(string widgetId, string action)
            {
                Action = action;
                WidgetId = widgetId;
            }

            public string Action { get; private set; }
            public string WidgetId { get; private set; }
        }

        public IDictionary<AttributeIdentifier, ILookup<string, ConditionAction>> CollectConditions(IConditionsRootWidget rootWidget)
        {
            // Only the root and elements that are not another IConditionsRootWidget are selected,
            // and the root is then dropped by Where. For example, a widget w1 that is shown when
            // attribute A equals "Yes" yields A → "Yes" → (w1, "show").
            return identifiedElementsIterator.SelectElements(rootWidget, w => w == rootWidget || !(w is IConditionsRootWidget))
                .Where(iw => iw.FormElement != rootWidget)
                .Select(iw => new
                {
                    visibilitySettings = iw.Apply(x => x.FormElement as IConditionallyVisible, null).Apply(x => x.ConditionalVisibilitySettings, null),
                    editabilitySettings = iw.Apply(x => x.FormElement as IConditionallyEditable, null).Apply(x => x.ConditionalEditabilitySettings, null),
                    widgetId = iw.Id
                })
                .SelectMany(x => SelectConditions(x.visibilitySettings).Select(y => new { attributeId = y.Item1, attributeValue = y.Item2, action = new ConditionAction(x.widgetId, y.Item3 ? "show" : "hide") })
                            .Concat(SelectConditions(x.editabilitySettings).Select(y => new { attributeId = y.Item1, attributeValue = y.Item2, action = new ConditionAction(x.widgetId, y.Item3 ? "enable" : "disable") })))
                .GroupBy(x => x.attributeId)
                .ToDictionary(x => x.Key,
                                x => x.ToLookup(y => y.attributeValue == "(empty)" ? string.Empty : y.attributeValue, y => y.action));
        }


        /// <summary>
        /// Returns no rows when the settings are null, as for widgets that are not conditional, or
        /// when no attribute is set. Otherwise there is one tuple per condition, with the bool
        /// being EditableVisible.
        /// </summary>
        static IEnumerable<Tuple<AttributeIdentifier, string, bool>> SelectConditions<TContainer>(ConditionalSettings<TContainer> settings)
            where TContainer : class, ICanBeConditional
        {
            if (settings == null || settings.AttributeId == null)
            {
                return Enumerable.Empty<Tuple<AttributeIdentifier, string, bool>>();
            }

            return settings.Conditions.Select(
                condition => Tuple.Create(settings.AttributeId, condition.AttributeValue == "(empty)" ? "" : condition.AttributeValue, condition.EditableVisible));
        }
    }
}
