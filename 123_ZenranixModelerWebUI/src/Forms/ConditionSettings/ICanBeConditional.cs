using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
    /// <summary>
    /// An element whose visibility or editability can depend on a condition.
    /// </summary>
    public interface ICanBeConditional
    {
    }

    public static class CanBeConditionalExtensions
    {
        /// <summary>
        /// The conditions set on the element: its conditional visibility and editability
        /// settings, those it has.
        /// </summary>
        public static IEnumerable<ConditionalSettings> GetConditions(this ICanBeConditional element)
        {
            if (element is IConditionallyVisible visible && visible.ConditionalVisibilitySettings != null)
            {
                yield return visible.ConditionalVisibilitySettings;
            }
            if (element is IConditionallyEditable editable && editable.ConditionalEditabilitySettings != null)
            {
                yield return editable.ConditionalEditabilitySettings;
            }
        }
    }
}
