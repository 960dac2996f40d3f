/*
 * Groups the parameter value views of a call action by display category. Update throws away every
 * view and rebuilds them. It first creates an empty group for each category the action declares,
 * then makes one view per mapping through the type manager and files it under its parameter's
 * category, together with the parameter's description. CollectControls lays out one group box per
 * category inside a scrolling panel, with each view followed by its description label.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.CodeActions.CallActions
{
    internal class CodeActionCallActionParameterValueViewStore<TAction, TParameter, TMapping> where TAction : ICodeAction
        where TParameter : class, ICodeActionParameter
        where TMapping : class, ICodeActionParameterMapping<TParameter>
    {
        private readonly ICodeActionCallAction<TAction, TParameter, TMapping> callAction;
        private readonly IParameterTypeManager parameterTypeManager;
        private readonly IDictionary<string, IDictionary<IParameterValueView, string>> valueViewsAndDescriptions;

        /// <summary>
        /// A null or empty category is shown as "Input", so it merges with a category literally
        /// named "Input"; for example, "" and "Input" share one group.
        /// </summary>
        private static string DisplayCategory(string category)
        {
            return string.IsNullOrEmpty(category) ? "Input" : category;
        }

        public CodeActionCallActionParameterValueViewStore(ICodeActionCallAction<TAction, TParameter, TMapping> callAction, IParameterTypeManager parameterTypeManager)
        {
            this.callAction = callAction;
            this.parameterTypeManager = parameterTypeManager;
            valueViewsAndDescriptions = new Dictionary<string, IDictionary<IParameterValueView, string>>();
        }

        public void Update()
        {
            valueViewsAndDescriptions.Clear();

            TAction action = callAction.Action;
            // With no action or no category list, no groups are made in advance, and groups come
            // only from the mappings.
            IReadOnlyList<string> categories = action != null ? action.ParameterCategories : null;
            if (categories != null)
            {
                foreach (string category in categories)
                {
                    // Creating the groups in advance lets declared categories appear as group
                    // boxes even when no parameter maps to them.
                    valueViewsAndDescriptions[DisplayCategory(category)] = new Dictionary<IParameterValueView, string>();
                }
            }

            foreach (TMapping mapping in callAction.ParameterMappings)
            {
                TParameter parameter = IdentifierUtil.Resolve<TParameter>(mapping.ParameterId, callAction);
                string category = DisplayCategory(parameter.Category);
                IParameterValueView valueView = parameterTypeManager.CreateParameterValueView(parameter.Type, mapping.Value);
                // A parameter whose category was not declared gets its group created here, on
                // demand.
                if (!valueViewsAndDescriptions.TryGetValue(category, out IDictionary<IParameterValueView, string> dictionary))
                {
                    dictionary = new Dictionary<IParameterValueView, string>();
                    valueViewsAndDescriptions.Add(category, dictionary);
                }

                dictionary.Add(valueView, parameter.Description);
            }
        }

        public void CollectControls(IGroup form)
        {
            PanelSpec panel = form.AddPanel().AutoScroll(true, 600).Padding(0).Margin(0);

            foreach (KeyValuePair<string, IDictionary<IParameterValueView, string>> category in valueViewsAndDescriptions)
            {
                GroupBoxSpec panelSpec = panel.AddGroupBox(category.Key);
                foreach (IParameterValueView key in category.Value.Keys)
                {
                    key.CollectControls(panelSpec, callAction);
                    var description = category.Value[key];
                    // A null or empty description adds no label beneath the view.
                    if (!string.IsNullOrEmpty(description))
                    {
                        panelSpec.AddLabel(description).IndentControlMargin();
                    }
                }
            }
        }
    }
}
