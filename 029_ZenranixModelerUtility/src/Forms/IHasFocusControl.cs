/*
 * Describes an element that owns a focusable control, with a name, an editability flag and a
 * validation function.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Utility.Forms
{
    interface IHasFocusControl
    {
        bool Focused { get; }
        Func<Validation> Validation { get; }
        Control FocusControl { get; }
        string Name { get; }
        bool Editable { get; set; }
    }
}
