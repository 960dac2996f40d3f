/*
 * Describes a choice property: its allowed values, a caption for each, and whether typing is
 * allowed.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Forms
{
    internal interface IChoicePropertySpec
    {
        IEnumerable<object> AllowedValues { get; }
        string GetCaption(object o);
        bool AllowTyping { get; }
    }
}
