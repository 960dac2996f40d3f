using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Specfies what values will be shown in a combo box for a given property spec.
    /// </summary>
    internal interface IChoicePropertySpec
    {
        /// <summary>
        /// Values that will be shown in a combo box for the corresponding property.
        /// </summary>
        IEnumerable<object> AllowedValues { get; }

        /// <summary>
        /// Specifies whether the combo box may also contain values not listed in AllowedValues.
        /// </summary>
        bool AllowTyping { get; }

        /// <summary>
        /// Gets the caption for the specified object.
        /// </summary>
        string GetCaption(object o);
    }
}
