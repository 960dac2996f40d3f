using System.Collections.Generic;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// An implementation of <see cref="IPropertyViewState"/> to provide additional information for a RadioButton based property chooser widget.
    /// </summary>
    /// <param name="ChoiceViewState">The view state of the underlying choice property.</param>
    /// <param name="DisabledValues">A ReadOnly collection of disabled values.</param>
    /// <param name="RenderVertically">A boolean value for indicating whether the radio buttons should be rendered vertically.</param>
    public record RadioButtonPropertyViewState(ChoicePropertyViewState ChoiceViewState, IEnumerable<object> DisabledValues, bool RenderVertically)
        : ChoicePropertyViewState(ChoiceViewState);
}
