using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
    /// <summary>
    /// An element whose visibility or editability can depend on a condition (a page element: its
    /// dialogs edit it in its transaction, its conversions and checks address it).
    /// </summary>
    public interface ICanBeConditional : IDocumentObject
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
